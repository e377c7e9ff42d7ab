/*
 * Keeps the live controller in the static Instance, which OnInit sets and OnDispose clears back to
 * null.
 */
namespace GartaZa
{

    /// <summary>
    /// rewardlobby界面
    /// </summary>
    public class RewardMulNewCtrl : BaseCtrl
    {


        private RewardMulNewModel model;

        public static RewardMulNewCtrl Instance { get; private set; }

        protected override void OnInit()
        {
            Instance = this;
        }
        protected override void OnDispose()
        {
            Instance = null;
        }

    }
}
