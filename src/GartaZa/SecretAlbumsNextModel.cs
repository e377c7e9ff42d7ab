/*
 * Model whose init, dispose and listener hooks are all empty, so it keeps no state and registers
 * no handlers.
 */
using UnityEngine;

namespace GartaZa
{
    public class SecretAlbumsNextModel : BaseModel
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
