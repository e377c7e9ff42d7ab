/*
 * Model holding two public decimal display values, showCoin and showDollar, for other code to read
 * and write; its lifecycle and listener hooks are empty.
 */
using UnityEngine;

namespace GartaZa
{
    public class HallModel : BaseModel
    {
        

        public decimal showCoin;
        public decimal showDollar;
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
