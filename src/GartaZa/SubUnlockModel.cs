/*
 * An empty BaseModel subclass whose init and dispose overrides do nothing.
 */
using TCJPLYRM1xJTSDK;
using UnityEngine;
using UnityEngine.Networking;

namespace GartaZa
{
    public class SubUnlockModel : BaseModel
    {
        protected override void OnInit()
        {
        }

        protected override void OnDispose()
        {
        }
    }
}
