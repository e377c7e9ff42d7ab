/*
 * Empty class with no members, so its instances carry no data.
 */
namespace GartaZa
{
    public class InviteData
    {
    }
}
