/*
 * Model with no state of its own; its initialisation, disposal and listener hooks are all left
 * empty.
 */
namespace GartaZa
{
    public class GetTaskRewardModel : BaseModel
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
