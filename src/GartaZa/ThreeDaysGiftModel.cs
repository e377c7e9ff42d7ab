/*
 * Model whose init and dispose hooks are empty; it keeps no state of its own.
 */
namespace GartaZa
{
    public class ThreeDaysGiftModel : BaseModel
    {
        protected override void OnInit()
        {
           
        }

        protected override void OnDispose()
        {
           
        }
    }
}
