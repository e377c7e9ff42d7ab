using PrivoVel.NetKit;

namespace GartaZa
{
    /// <summary>
    /// Keys of the rewarded-video behaviour tracking event.
    /// </summary>
    public static class VideoBehaviorTrack
    {
        public static readonly string Event = TrackEvent.Register("VideoBehavior");

        public static class Property
        {
            /// <summary>
            /// Plain keys, registered without the prefix flag, once per run.
            /// </summary>
            public static readonly string watch_ad_people = TrackProperty.Register("watch_ad_people");
            public static readonly string Rewarded_videos_trigger_number = TrackProperty.Register("Rewarded_videos_trigger_number");
        }
    }
}
