/*
 * A model whose init and dispose hooks do nothing.
 */
namespace GartaZa
{
    public class UnlockLevelNewModel : BaseModel
    {
        protected override void OnInit()
        {
        }

        protected override void OnDispose()
        {
        }
    }
}
