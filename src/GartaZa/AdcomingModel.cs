/*
 * A model whose lifecycle and listener hooks are all empty, so it keeps no state and reacts to no
 * messages.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace GartaZa
{
    public class AdcomingModel : BaseModel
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
