using PrivoVel.Common.Data;
using PrivoVel.Common.Extensions;
using PrivoVel.Event;
using UnityEngine;

namespace GartaZa
{
    /// <summary>
    /// Holds no state yet.
    /// </summary>
    public class AlubumModel : BaseModel
    {
        protected override void OnInit()
        {
        }

        protected override void OnDispose()
        {

        }
    }
}
