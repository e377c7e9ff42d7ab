// Stand-in for the Spine runtime's Spine.Animation: a plain stand-in; the game only names the
// type (in a using alias) and uses none of its members.
namespace Spine
{
    public class Animation
    {
    }
}
