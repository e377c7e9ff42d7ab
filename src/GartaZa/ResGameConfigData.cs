/*
 * Response data whose conf_num is read from the JSON "conf_num" key.
 */
using Newtonsoft.Json;

namespace GartaZa
{
    public class ResGameConfigData
    {
        [JsonProperty("conf_num")]
        public int conf_num;
    }
}
