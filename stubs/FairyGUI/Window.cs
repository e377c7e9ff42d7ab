// Stand-in for FairyGUI's Window: a component that the game finds on GRoot (as a layer of its
// windows); it behaves as any component.
namespace FairyGUI
{
    public class Window : GComponent
    {
    }
}
