// Stand-in for the publisher SDK's cash-out types (TCJPLYRM1xJTSDK.WithDrawConfig, WithDrawOrder,
// PaymentTypeCode): a plain stand-in with the members the game reads.
namespace TCJPLYRM1xJTSDK
{
    public enum PaymentTypeCode
    {
        Wise
    }

    public class WithDrawConfig
    {
        public string SecneId { get; set; }
    }

    public class WithDrawOrder
    {
    }
}
