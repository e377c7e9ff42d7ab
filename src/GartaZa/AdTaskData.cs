namespace GartaZa
{
    //广告任务数据
    public class AdTaskData
    {
        /// <summary>
        /// 观看视频次数
        /// </summary>
        public int videoCount;

        //观看视频任务状态
        public AdTaskState state;
    }
}
