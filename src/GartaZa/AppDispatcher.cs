/*
 * Singleton dispatcher type built on BaseDispatcher, with uint keys and object payloads.
 */
using UnityEngine;

namespace GartaZa
{
    public class AppDispatcher: BaseDispatcher<AppDispatcher, uint, object>
    {
    }
}
