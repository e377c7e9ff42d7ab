/*
 * Moves one VideoPlayer under another Transform and shows its render texture in a FairyGUI loader,
 * then puts it back. TakeOver records the first parent and the first non-null loader it sees.
 * Return reparents the player, updates that loader and clears all three fields, so the next
 * TakeOver records afresh.
 */
using DG.Tweening;
using FairyGUI;
using UnityEngine;
using UnityEngine.Video;

namespace GartaZa
{
    public static class VideoPlayerHandover
    {
        private static VideoPlayer currentPlayer;
        private static Transform originalParent;
        private static GLoader originalLoader;

        public static void TakeOver(VideoPlayer player, Transform newParent, GLoader newLoader, System.Action callback = null)
        {
            if (player == null) return;

            currentPlayer = player;
            // Repeated TakeOver calls keep the first parent, so Return goes back to where the
            // player started.
            if (originalParent == null)
                originalParent = player.transform.parent;

            if (originalLoader == null && newLoader != null)
                originalLoader = newLoader;

            player.transform.SetParent(newParent, worldPositionStays: false);
            
            // The texture is bound 0.05 seconds later on scaled time, because ignoreTimeScale is
            // false; callback runs even when no texture or loader is available.
            DOVirtual.DelayedCall(0.05f, () => {
                if (player.targetTexture != null && newLoader != null)
                {
                    newLoader.texture = new NTexture(player.targetTexture);
                    newLoader.visible = true;
                }
                callback?.Invoke();
            }, false);
        }

        public static void Return()
        {
            if (currentPlayer == null) return;

            currentPlayer.transform.SetParent(originalParent, worldPositionStays: false);

            if (originalLoader != null)
            {
                if (currentPlayer.targetTexture == null)
                {
                    originalLoader.visible = false;
                }
                else
                {
                    originalLoader.texture = new NTexture(currentPlayer.targetTexture);
                    originalLoader.visible = true;
                }
            }

            currentPlayer = null;
            originalParent = null;
            originalLoader = null;
        }
    }
}
