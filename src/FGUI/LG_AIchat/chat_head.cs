/*
 * Wraps a LG_AIchat button and keeps the loader at child index 1, looked up when FairyGUI finishes
 * constructing the button.
 */
namespace FGUI.LG_AIchat
{
	public class chat_head : FairyGUI.GButton
	{
		public FairyGUI.GLoader load_avatar;
		public const string URL = "ui://tksc66j2ljeg29";

		public static chat_head CreateInstance()
		{
			return (chat_head)FairyGUI.UIPackage.CreateObject("LG_AIchat", "chat_head");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			this.load_avatar = (FairyGUI.GLoader)this.GetChildAt(1);
		}
	}
}
