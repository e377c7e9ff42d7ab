/*
 * Model whose init and dispose hooks are empty; it holds no state.
 */
using FGUI.LG_AIchat;

namespace GartaZa
{
    public class ChatChooseModel : BaseModel
    {
        protected override void OnInit()
        {
        }
        protected override void OnDispose()
        {
        }
    }
}
