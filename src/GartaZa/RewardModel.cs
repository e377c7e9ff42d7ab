/*
 * A reward model whose init and dispose hooks are empty; it holds no state.
 */
namespace GartaZa
{
    public class RewardModel : BaseModel
    {
        protected override void OnInit()
        {
        }

        protected override void OnDispose()
        {
        }
    }
}
