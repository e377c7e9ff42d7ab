/*
 * Model with no state; its initialisation and disposal hooks do nothing.
 */
namespace GartaZa
{
    public class GoldRewardModel : BaseModel
    {
        protected override void OnInit()
        {
        }

        protected override void OnDispose()
        {
        }
    }
}
