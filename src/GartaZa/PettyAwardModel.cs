
/*
 * Model with no data of its own; each lifecycle hook is empty.
 */
namespace GartaZa
{
    public class PettyAwardModel : BaseModel
    {
        protected override void OnInit()
        {

        }

        protected override void OnDispose()
        {

        }
        protected override void AddListener() { }

        protected override void RemoveListener() { }
    }
}
