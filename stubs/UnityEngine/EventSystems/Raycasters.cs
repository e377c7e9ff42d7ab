// Stand-in for Unity's UnityEngine.EventSystems raycaster components: they can be switched on and off.
namespace UnityEngine.EventSystems
{
    public class PhysicsRaycaster : Behaviour
    {
    }

    public class Physics2DRaycaster : PhysicsRaycaster
    {
    }
}
