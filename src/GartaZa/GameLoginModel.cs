/*
 * Login model with empty init and dispose hooks.
 */
namespace GartaZa
{
    public class GameLoginModel : BaseModel
    {
        protected override void OnInit()
        {

        }

        protected override void OnDispose()
        {
        }
    }
}
