/*
 * Publishes itself as the static Instance on init and resets it to null on dispose.
 */
using FGUI.LG_AIchat;

namespace GartaZa
{
    public class ChatCtrl : BaseCtrl
    {
        private ChatModel model;
        public static ChatCtrl Instance { get; private set; }
        protected override void OnInit()
        {
            Instance = this;
        }
        protected override void OnDispose()
        {
            Instance = null;
        }
    }

}
