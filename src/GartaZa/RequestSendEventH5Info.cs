/*
 * Request carrying a link and its type, both as strings.
 */
namespace GartaZa
{
    public class RequestSendEventH5Info
    {
        public string link;
        public string type;
    }
}
