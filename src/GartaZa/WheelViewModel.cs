/*
 * Supplies the wheel popup's countdown text to the next allowed spin.
 */
namespace GartaZa
{
    public class WheelViewModel : BaseModel
    {
        public string NextOpenWheelTimeStr
        {
            get
            {
                // If the stored stamp is 1000 and now is 940, the remaining 60 is formatted; at or
                // after the stamp, zeros are shown instead.
                int time = (int)(DataMgr.NextOpenWheelStampTime.Value - GameHelper.GetNowTime());
                if (time > 0)
                {
                    return CommonHelper.FormatTime(time, CountDownType.Hour);
                }
                return "00:00:00";
            }
        }

        protected override void OnInit() { }
        protected override void OnDispose() { }
        protected override void AddListener() { }
        protected override void RemoveListener() { }
    }
}
