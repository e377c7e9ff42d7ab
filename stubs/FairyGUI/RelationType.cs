// Stand-in for FairyGUI's RelationType: how an object follows another's size or position.
namespace FairyGUI
{
    public enum RelationType
    {
        Width,
        Size
    }
}
