/*
 * Empty model for the network-loading screen; both lifecycle hooks do nothing.
 */
using UnityEngine;

namespace GartaZa
{
    public class NetLoadingModel : BaseModel
    {

        protected override void OnInit()
        {
        }

        protected override void OnDispose()
        {
        }

    }
}
