/*
 * Model with no state; its initialisation and disposal hooks do nothing.
 */
namespace GartaZa
{
    public class GuideViewModel : BaseModel
    {
        protected override void OnInit()
        {
        }

        protected override void OnDispose()
        {
        }
    }
}
