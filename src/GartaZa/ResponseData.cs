/*
 * Response envelope: an integer code, a message string and an untyped data object.
 */
namespace GartaZa
{
    public class ResponseData
    {
        public int code;
        public string msg;
        public object data;
    }
}
