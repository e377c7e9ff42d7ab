/*
 * A model with empty init and dispose hooks. It holds no state.
 */
using UnityEngine;
using UnityEngine.Video;

namespace GartaZa
{
    public class LiveModel : BaseModel
    {
        #region Protected Methods

        protected override void OnInit()
        {
        }

        protected override void OnDispose()
        {
        }

        #endregion // Protected Methods
    }
}
