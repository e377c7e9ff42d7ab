/*
 * Login request fields: device, package, app version, channel and a sim flag.
 */
namespace GartaZa
{
    public class RequestLoginData
    {
        public string device_id;
        public string pack_name;
        public string app_version;
        public string channel;
        public bool sim;
    }
}
