/*
 * Model whose init and dispose hooks are empty; it keeps no state of its own.
 */
namespace GartaZa
{
    public class UnlockLevelModel : BaseModel
    {
        protected override void OnInit()
        {
           
        }

        protected override void OnDispose()
        {
           
        }
    }
}
