using System;
using System.Collections;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using UnityEngine.Video;

namespace GartaZa
{
    /// <summary>
    /// Loads videos into their players one after another: each request waits for the one before
    /// it, then runs LiveVideoManager.LoadVideoToPlayer (local file or download, render texture
    /// on the loader, prepare, play or pause). The callback gets the prepared player, or null
    /// when the load failed.
    /// </summary>
    public static class VideoLoadScheduler
    {
        private class LoadRequest
        {
            public VideoPlayer player;
            public string fileName;
            public GLoader loader;
            public Action<VideoPlayer> onPrepared;
            public bool play;
        }

        private static readonly Queue<LoadRequest> pending = new Queue<LoadRequest>();

        /// <summary>
        /// The coroutine working through the queue; null while the queue is idle.
        /// </summary>
        private static Coroutine running;

        public static void EnqueueLoad(VideoPlayer player, string fileName, GLoader loader, Action<VideoPlayer> onPrepared, bool play = true)
        {
            pending.Enqueue(new LoadRequest
            {
                player = player,
                fileName = fileName,
                loader = loader,
                onPrepared = onPrepared,
                play = play
            });

            if (running == null)
            {
                running = CrazyAsyKit.StartCoroutine(RunQueue());
            }
        }

        /// <summary>
        /// Drops every waiting request and stops the one in progress, without calling their
        /// callbacks: the list calls this when it scrolls, before it takes the players back.
        /// </summary>
        public static void ClearAll()
        {
            pending.Clear();
            if (running != null)
            {
                CrazyAsyKit.StopCoroutine(running);
                running = null;
            }
        }

        private static IEnumerator RunQueue()
        {
            while (pending.Count > 0)
            {
                LoadRequest request = pending.Dequeue();
                yield return LiveVideoManager.LoadVideoToPlayer(request.player, request.fileName, request.loader,
                    request.onPrepared, request.play);
            }

            running = null;
        }
    }
}
