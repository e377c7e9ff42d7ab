
/*
 * Tips model with empty init and dispose hooks; it holds no state.
 */
namespace GartaZa
{
    public class ArrowTipsModel : BaseModel
    {
        protected override void OnInit()
        {
        }
        protected override void OnDispose()
        {
        }
    }
}
