/*
 * Receives calls that carry a single string and turns them into game effects. These effects are a
 * NetworkManager SIM-card flag, a tip popup through GameHelper.ShowTips, and close messages sent
 * through the UICtrlDispatcher singleton. It derives its singleton plumbing from BaseUnityManager.
 */
namespace IgnoreOPS
{
    public class UnityManager : GartaZa.BaseUnityManager<UnityManager>
    {
        /// <summary>
        /// 有simCard
        /// TRUE：有
        /// FALSE：没有
        /// </summary>
        /// <param name="have"></param>
        public void haveSimCard(string have)
        {
            PrivoVel.Common.Helper.Log.Info("UnityManager", "haveSimCard: " + have, true);

            // Only the exact string TRUE sets the flag. Any other value, including lowercase true
            // or null, leaves the flag as it was, so this method never clears it.
            if (have == "TRUE")
            {
                GartaZa.NetworkManager.haveSimCard = true;
            }
        }

        /// <summary>
        /// Show弹窗
        /// </summary>
        /// <param name="tips"></param>
        public void Showtips(string tips)
        {
            GartaZa.GameHelper.ShowTips(tips, true);
        }

        /// <summary>
        /// 关闭下载UI
        /// </summary>
        /// <param name="tips"></param>
        public void CloseDownloadUI(string tips)
        {
            // The tips argument is ignored. The album, live and secret detail close messages are
            // sent in that order, each with a null payload.
            GartaZa.BaseDispatcher<GartaZa.UICtrlDispatcher, uint, object>.Instance.Dispatch(GartaZa.UICtrlMsg.AlbumDetailUI_Close, null);
            GartaZa.BaseDispatcher<GartaZa.UICtrlDispatcher, uint, object>.Instance.Dispatch(GartaZa.UICtrlMsg.LiveDetailUI_Close, null);
            GartaZa.BaseDispatcher<GartaZa.UICtrlDispatcher, uint, object>.Instance.Dispatch(GartaZa.UICtrlMsg.SecretDetailUI_Close, null);
        }

    }
}
