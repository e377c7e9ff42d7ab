/*
 * Result model whose lifecycle and listener hooks are all empty.
 */
namespace GartaZa
{
    public class GameResultModel : BaseModel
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
