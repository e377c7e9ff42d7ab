/*
 * Model with no state; its initialisation and disposal hooks do nothing.
 */
namespace GartaZa
{
    public class H5Model : BaseModel
    {
        protected override void OnInit()
        {
        }

        protected override void OnDispose()
        {
        }
    }
}
