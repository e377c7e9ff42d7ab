using PrivoVel.NetKit;

namespace GartaZa
{
    /// <summary>
    /// Keys of the purchase revenue tracking event.
    /// </summary>
    public static class AfPurchaseTrack
    {
        public static readonly string Event = TrackEvent.Register("af_purchase");

        public static class Property
        {
            public static readonly string af_revenue = TrackProperty.Register("af_revenue");
        }
    }
}
