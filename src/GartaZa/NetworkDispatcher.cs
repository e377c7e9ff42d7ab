/*
 * Singleton dispatcher type built on BaseDispatcher, with uint keys and object payloads.
 */
namespace GartaZa
{
    public class NetworkDispatcher : BaseDispatcher<NetworkDispatcher, uint, object>
    {
        
    }
}
