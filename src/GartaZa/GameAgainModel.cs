/*
 * Model for the replay prompt whose lifecycle and listener hooks are all empty.
 */
using UnityEngine;

namespace GartaZa
{
    public class GameAgainModel : BaseModel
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
