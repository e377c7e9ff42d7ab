/*
 * Login funnel record: long uid, then strings for trace id, device, package, version, channel,
 * type and payload.
 */
namespace GartaZa
{
    public class RespLoginFunnelData
    {
        public long uid;
        public string trace_id;
        public string device_id;
        public string pack_name;
        public string version;
        public string channel;
        public string type;
        public string payload;
    }
}
