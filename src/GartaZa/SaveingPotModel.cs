/*
 * Model whose init and dispose hooks are both empty, so it holds no state.
 */
namespace GartaZa
{
    using UnityEngine;

    public class SaveingPotModel : BaseModel
    {
        protected override void OnInit()
        {
            
        }
        protected override void OnDispose()
        {

        }

    }
}
