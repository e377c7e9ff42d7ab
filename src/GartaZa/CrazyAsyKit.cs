/*
 * Static front end to one shared AsyncKitUnityBehaviour. Coroutines are started and stopped on it,
 * and keyed delay timers are registered with it as AsyncDealData. The behaviour is fetched lazily
 * from SingletonUnity on first use and cached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = System.Object;

namespace GartaZa
{
    public static class CrazyAsyKit
    {
        #region 本我协程
        private static readonly Object SynClock = new Object();
        private static AsyncKitUnityBehaviour sAsyncKitUnityBehaviour = null;
        private static AsyncKitUnityBehaviour mAsyncKitUnityBehaviour
        {
            get
            {
                if (sAsyncKitUnityBehaviour != null)
                {
                    return sAsyncKitUnityBehaviour;
                }

                // With double-checked locking, the second test inside the lock keeps two threads
                // from both fetching and renaming the instance.
                lock (SynClock)
                {
                    if (sAsyncKitUnityBehaviour != null)
                    {
                        return sAsyncKitUnityBehaviour;
                    }

                    sAsyncKitUnityBehaviour = SingletonUnity<AsyncKitUnityBehaviour>.Instance;

                    if (sAsyncKitUnityBehaviour != null)
                    {
                        // Setting a component's name renames its GameObject, which labels the host
                        // object in the hierarchy.
                        sAsyncKitUnityBehaviour.name = "[ CrazyAsyKit ]";
                    }
                }

                return sAsyncKitUnityBehaviour;
            }       
        }

        public static Coroutine StartCoroutine(IEnumerator enumerator)
        {
            return mAsyncKitUnityBehaviour.StartCoroutine(enumerator);
        }

        public static void StopCoroutine(Coroutine enumerator)
        {
            mAsyncKitUnityBehaviour.StopCoroutine(enumerator);
        }
        #endregion

        #region 新的异步计时器
        /// <summary>
        /// Builds a timer from the callback, delay and repeat count. Registering under a key
        /// already in use replaces that timer.
        /// </summary>
        public static void StartAction(string key, AsyncDealData.DealMethod method, float delayTime, int repeat = 1)
        {
            AsyncDealData dealData = new AsyncDealData()
            {
                dealMethod = method,
                DelayTime = delayTime,
                RepeatCount = repeat
            };
            mAsyncKitUnityBehaviour.AddAsyncData(key, dealData);
        }
        
        public static void StopAction(string key)
        {
            mAsyncKitUnityBehaviour.RemoveAsyncData(key);
        }
        #endregion
    }
}
