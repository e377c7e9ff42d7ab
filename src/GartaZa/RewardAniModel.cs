/*
 * A model whose init, dispose and listener hooks are all empty, so it keeps no state.
 */
namespace GartaZa
{
    public class RewardAniModel : BaseModel
    {
        protected override void OnInit()
        {
        }

        protected override void OnDispose()
        {
        }

        protected override void AddListener()
        {
        }

        protected override void RemoveListener()
        {
        }
    }
}
