/*
 * Model with empty init and dispose hooks and no state.
 */
using FGUI.LG_AIchat;

namespace GartaZa
{
    public class ChatModel : BaseModel
    {
        protected override void OnInit()
        {
        }
        protected override void OnDispose()
        {
        }
    }

}
