/*
 * A model with empty init and dispose hooks. It holds no state.
 */
using UnityEngine;

namespace GartaZa
{
    public class LanguageViewModel : BaseModel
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
