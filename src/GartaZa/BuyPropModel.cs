/*
 * Model whose init, dispose and listener hooks are all empty, so it keeps no state and registers
 * no listeners of its own.
 */
using FGUI.Arrow_game;
using FairyGUI;
using DG.Tweening;
using System.Data.Common;

namespace GartaZa
{
    public class BuyPropModel : BaseModel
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
