/*
 * A model whose lifecycle and listener hooks are all empty, so it holds no state and handles no
 * messages.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace GartaZa
{
    public class AddViewModel : BaseModel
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
