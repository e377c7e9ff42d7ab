/*
 * Response pairing a link string with an integer times count.
 */
namespace GartaZa
{
    public class ResponseSendEventH5Info
    {
        public string link;
        public int times;
    }
}
