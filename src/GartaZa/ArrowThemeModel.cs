
/*
 * Theme model with empty lifecycle and listener hooks; it holds no state and subscribes to
 * nothing.
 */
namespace GartaZa
{
    public class ArrowThemeModel : BaseModel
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
