/*
 * A redeem code model whose init and dispose hooks are empty; it holds no state.
 */
namespace GartaZa
{
    public class RedeemCodeModel : BaseModel
    {
        protected override void OnInit()
        {
        }

        protected override void OnDispose()
        {
        }
    }
}
