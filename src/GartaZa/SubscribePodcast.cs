/*
 * Config row holding two strings, user_name and Subscribe, read elsewhere as comma lists.
 */
namespace GartaZa
{
    [PrivoVel.ConfigLoader.ConfigKey("SubscribePodcast", true)]
    public class SubscribePodcast
    {
        public string user_name;
        public string Subscribe;
    }
}
