/*
 * Singleton dispatcher type built on BaseDispatcher, with string keys and object payloads.
 */
namespace GartaZa
{
    public class DataDispatcher : BaseDispatcher<DataDispatcher, string, object>
    {
    }
}
