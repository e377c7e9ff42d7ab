/*
 * Model whose init and dispose hooks are empty, so it keeps no state of its own.
 */
using UnityEngine;
using FairyGUI;
namespace GartaZa
{
    public class UnlockTipsModel : BaseModel
    {
        protected override void OnInit()
        {
           
            
        }

        protected override void OnDispose()
        {
            
        }
    }
}
