using PrivoVel.NetKit;

namespace GartaZa
{
    /// <summary>
    /// Keys of the hall behaviour tracking event.
    /// </summary>
    public static class HallBehaviorTrack
    {
        public static readonly string Event = TrackEvent.Register("HallBehavior");

        public static class Property
        {
            public static readonly string collect_fly_number = TrackProperty.Register("collect_fly_number");
        }
    }
}
