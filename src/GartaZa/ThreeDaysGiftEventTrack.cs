using PrivoVel.NetKit;

namespace GartaZa
{
    /// <summary>
    /// Keys of the three-days gift tracking event.
    /// </summary>
    public static class ThreeDaysGiftEventTrack
    {
        public static readonly string Event = TrackEvent.Register("ThreeDaysGiftEvent");

        public static class Property
        {
            /// <summary>
            /// One key per day, day 1 to 3, each registered as a plain key without the prefix flag.
            /// </summary>
            public static readonly string three_day1_success = TrackProperty.Register("three_day1_success");
            public static readonly string three_day2_success = TrackProperty.Register("three_day2_success");
            public static readonly string three_day3_success = TrackProperty.Register("three_day3_success");
        }
    }
}
