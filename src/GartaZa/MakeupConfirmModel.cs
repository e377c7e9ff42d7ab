/*
 * Model with empty init and dispose hooks; it holds no state.
 */
using UnityEngine;
using PrivoVel.NetKit;

namespace GartaZa
{
    public class MakeupConfirmModel : BaseModel
    {
        protected override void OnInit()
        {
        }

        protected override void OnDispose()
        {
        }
    }
}
