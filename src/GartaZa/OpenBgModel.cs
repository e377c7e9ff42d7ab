/*
 * Model whose init and dispose hooks are empty; it holds no state.
 */
using DontConfuse;

namespace GartaZa
{
    public class OpenBgModel : BaseModel
    {
        protected override void OnInit()
        {
        }
        protected override void OnDispose()
        {
        }
    }
}
