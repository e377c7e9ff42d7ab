/*
 * Plain data for one invite entry: amount, timestamp, title, uid, origin and icon.
 */
namespace GartaZa 
{
    //邀请记录
    public class InviteRecord
    {
        public float amount;
        public long time_stamp;
        public string title;
        public long uid;
        public InviteRecordOrigin origin;
        public string icon;
    }
}
