/*
 * Model whose init, dispose and listener overrides are all empty, so it adds nothing to BaseModel.
 */
namespace GartaZa
{
    public class ArrowGameResultModel : BaseModel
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
