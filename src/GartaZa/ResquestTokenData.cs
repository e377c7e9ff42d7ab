/*
 * Token string paired with a long expires_at value.
 */
namespace GartaZa
{
    public class ResquestTokenData
    {
        public string token;
        public long expires_at;
    }
}
