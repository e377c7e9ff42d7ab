/*
 * Debug report fields: a long uid plus string device, OS version, network, device id, package,
 * version, level, message, stack trace and channel.
 */
namespace GartaZa
{
    public class RespDebugData
    {
        public long uid;
        public string device;
        public string os_ver;
        public string network;
        public string device_id;
        public string pack_name;
        public string version;
        public string level;
        public string message;
        public string stacktrace;
        public string channel;
    }
}
