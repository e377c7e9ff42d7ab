/*
 * Save request pairing a long version with the play data as a string.
 */
namespace GartaZa
{
    public class RequestSavePlayData
    {
        public long version;
        public string data;
    }
}
