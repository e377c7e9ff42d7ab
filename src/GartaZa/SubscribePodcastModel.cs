/*
 * Splits the first SubscribePodcast config row's user_name and Subscribe strings on commas into
 * two static lists, built once when the type initializes. A missing row or an empty string gives
 * an empty list.
 */
using System.Linq;
using System.Collections.Generic;

namespace GartaZa
{
    public class SubscribePodcastModel
    {
        public SubscribePodcastModel()
        {
        }
        /// <summary>
        /// Static initializers run in text order, so _item must stay above the two lists that read
        /// it. Split keeps empty parts and spaces, so "a,,b" yields three entries, one of them
        /// empty.
        /// </summary>
        private static SubscribePodcast _item = ConfigSystem.GetConfig<SubscribePodcast>().FirstOrDefault();
        /// <summary>
        /// 用户名配置id
        /// </summary>
        public static List<string> config_name_list { get; private set; } = !string.IsNullOrEmpty(_item?.user_name) ? _item.user_name.Split(',').ToList() : new List<string>();
        /// <summary>
        /// VIP等级配置id
        /// </summary>
        public static List<string> config_vip_level_list { get; private set; } = !string.IsNullOrEmpty(_item?.Subscribe) ? _item.Subscribe.Split(',').ToList() : new List<string>();
    }
}
