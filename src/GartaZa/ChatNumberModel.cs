/*
 * Model with empty init and dispose hooks and no fields.
 */
using FGUI.LG_AIchat;

namespace GartaZa
{
    public class ChatNumberModel : BaseModel
    {
        protected override void OnInit()
        {
        }
        protected override void OnDispose()
        {
        }
    }
}
