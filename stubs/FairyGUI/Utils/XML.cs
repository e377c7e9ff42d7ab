// Stand-in for FairyGUI's FairyGUI.Utils.XML: the type of ConstructFromXML's argument, which the
// package loader always passes as null (components are built from the package descriptions).
namespace FairyGUI.Utils
{
    public class XML
    {
    }
}
