/*
 * A model for the privacy screen; its init and dispose hooks are empty and it holds no state.
 */
namespace GartaZa
{
    public class PrivacyModel : BaseModel
    {

        protected override void OnInit()
        {
        }

        protected override void OnDispose()
        {
        }
    }
}
