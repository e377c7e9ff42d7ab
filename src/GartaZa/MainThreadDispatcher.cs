/*
 * Singleton dispatcher type built on BaseMainThreadDispatcher, with uint keys and object payloads.
 */
namespace GartaZa
{
    public class MainThreadDispatcher : BaseMainThreadDispatcher<MainThreadDispatcher, uint, object>
    {
    }
}
