/*
 * Exposes the container's first child as panel, typed only as GComponent, so any component
 * subclass placed at index 0 in the package satisfies the cast.
 */
namespace FGUI.Arrow_game
{
    public class view_container_parent : FairyGUI.GComponent
    {
        public FairyGUI.GComponent panel;
        public const string URL = "ui://sjl9teijrto31q";

        public static view_container_parent CreateInstance()
        {
            return (view_container_parent)FairyGUI.UIPackage.CreateObject("Arrow_game", "view_container_parent");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            panel = (FairyGUI.GComponent)GetChildAt(0);
        }
    }
}
