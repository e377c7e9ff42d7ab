/*
 * Model whose init and dispose hooks are both empty, so it holds no state of its own.
 */
namespace GartaZa
{
    using UnityEngine;

    /// <summary>
    /// rewardlobby界面
    /// </summary>
    public class RewardMulNewModel : BaseModel
    {
        protected override void OnInit()
        {
            
        }
        protected override void OnDispose()
        {

        }

    }
}
