/*
 * Registers the ZM_AddCell_12 package's custom classes with FairyGUI's object factory, so items at
 * these URLs are built as btn_claim, com_addView and com_goldreward.
 */
using FairyGUI;

namespace FGUI.ZM_AddCell_12
{
    public class ZM_AddCell_12Binder
    {
        /// <summary>
        /// 绑定所有自定义组件
        /// </summary>
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension("ui://cwrkvs4612tre19", typeof(btn_claim));
            UIObjectFactory.SetPackageItemExtension("ui://cwrkvs469eoj0", typeof(com_addView));
            UIObjectFactory.SetPackageItemExtension(com_goldreward.URL, typeof(com_goldreward));
        }
    }
}
