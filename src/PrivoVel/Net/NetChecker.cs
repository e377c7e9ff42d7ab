/*
 * Polls internet reachability on a repeating coroutine and keeps the result in a nullable flag
 * that stays null until the first check finishes. The loop starts when the component is enabled or
 * Init is called, and it stops when the component is disabled. Each pass first checks the device
 * reachability, which is skipped in the editor. It then either pings every configured address or
 * sends GET requests to the check URLs, remembering the URL that last succeeded so the next pass
 * tries it alone. Callers read the state through GetConnectionStatus or wait on it with
 * WaitUntilNetworkConnected.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PrivoVel.Common.Base;
using PrivoVel.Common.Helper;
using PrivoVel.NetKit;
using UnityEngine;
using UnityEngine.Networking;

namespace PrivoVel.Net
{
    public class NetChecker : SingletonMonoBehaviour<NetChecker>
    {
        /// <summary>
        /// The interval sets the pause between passes and also the time limit of each check: 2 s
        /// for pings, 5 s for web requests.
        /// </summary>
        private const float WebRequestInterval = 5f;
        private const float PingInterval = 2f;

        /// <summary>
        /// Copied into a new list, so AddCheckUrl and RemoveCheckUrl do not change the config's own
        /// list.
        /// </summary>
        [SerializeField] private List<string> checkUrls = new(ConfigManager.NetworkConfig.checkUrls);

        [SerializeField] private bool usePingCheck;

        private readonly List<string> _pingAddresses = new(ConfigManager.NetworkConfig.pingAddresses);

        /// <summary>
        /// A non-null handle means a loop is running, and StartCheckingInternet will not start a
        /// second one.
        /// </summary>
        private Coroutine _checkInternetCoroutine;
        private float _checkInterval = WebRequestInterval;
        /// <summary>
        /// Set for the length of one pass; a loop that finds it already set ends itself.
        /// </summary>
        private bool _isChecking;
        /// <summary>
        /// Starts false, so a first result of true is logged as a change and a first result of
        /// false is not.
        /// </summary>
        private bool _lastConnected;
        /// <summary>
        /// Null makes the next web check send requests to every check URL at once.
        /// </summary>
        private string _preferredUrl;
        /// <summary>
        /// Null means no pass has finished yet; GetConnectionStatus reports this as Uninitialized.
        /// </summary>
        private bool? IsConnected { get; set; }

        private void OnEnable()
        {
            StartCheckingInternet();
        }

        private void OnDisable()
        {
            StopCheckingInternet();
        }

        /// <summary>
        /// Both phases share one timeout, and elapsed counts the summed intervals, not measured
        /// time. For example, with timeout 15 and interval 1, a first false result at 3 s leaves 12
        /// more polls. The callback runs once and gets true only if the flag is true at the end.
        /// </summary>
        public IEnumerator WaitUntilNetworkConnected(float timeout, float checkInterval, System.Action<bool> callback)
        {
            var elapsed = 0f;
            while (IsConnected == null && elapsed < timeout)
            {
                yield return new WaitForSeconds(checkInterval);
                elapsed += checkInterval;
            }

            // The flag never left null within the timeout, so the wait reports failure without
            // entering the second phase.
            if (IsConnected == null)
            {
                Log.Net.Warning("网络检测初始化超时！");
                callback(false);
                yield break;
            }

            while (IsConnected == false && elapsed < timeout)
            {
                Log.Net.Warning($"网络异常，等待中... 已耗时: {elapsed:F1}s");
                yield return new WaitForSeconds(checkInterval);
                elapsed += checkInterval;
            }

            var result = IsConnected == true;
            if (!result) Log.Net.Warning("网络连接等待超时！");
            callback(result);
        }

        public ConnectionStatus GetConnectionStatus()
        {
            return IsConnected switch
            {
                true => ConnectionStatus.Connected,
                false => ConnectionStatus.Disconnected,
                _ => ConnectionStatus.Uninitialized
            };
        }

        public void Init()
        {
            StartCheckingInternet();
        }

        private void StartCheckingInternet()
        {
            _checkInterval = usePingCheck ? PingInterval : WebRequestInterval;
            // OnEnable and Init both call this method, and ??= keeps a second call from starting a
            // duplicate loop.
            _checkInternetCoroutine ??= StartCoroutine(CheckInternetRoutine());
        }

        private void StopCheckingInternet()
        {
            if (_checkInternetCoroutine == null) return;
            StopCoroutine(_checkInternetCoroutine);
            _checkInternetCoroutine = null;
            // Without this reset, a loop stopped in the middle of a pass would leave the flag set,
            // and the next loop would exit at its first guard.
            _isChecking = false;
        }

        private IEnumerator CheckInternetRoutine()
        {
            while (true)
            {
                if (_isChecking) yield break;
                _isChecking = true;


                // When the device reports no reachability, the pass records a disconnect without
                // probing the network.
                if (QuickNetDeviceCheck())
                    yield return usePingCheck ? CheckWithPing() : CheckWithUnityWebRequest();
                else
                    IsConnected = false;

                // Only transitions are logged; a null result is skipped.
                if (IsConnected != null)
                    if (_lastConnected != IsConnected.Value)
                    {
                        Log.Net.Info($"网络状态变化: {IsConnected}");
                        _lastConnected = IsConnected.Value;
                    }

                _isChecking = false;
                // Realtime waits keep the polling rate independent of Time.timeScale.
                yield return new WaitForSecondsRealtime(_checkInterval);
            }
        }

        private IEnumerator CheckWithPing()
        {
            // All pings run at once. The check succeeds when any of them is done with a
            // non-negative time before one interval passes, polling every 0.1 s, so about 20 polls
            // for a 2 s interval.
            var pings = _pingAddresses.Select(ip => new Ping(ip)).ToList();
            var startTime = Time.realtimeSinceStartup;

            var success = false;

            while (Time.realtimeSinceStartup - startTime < _checkInterval)
            {
                foreach (var ping in pings)
                    if (ping.isDone && ping.time >= 0)
                    {
                        success = true;
                        break;
                    }

                if (success) break;
                yield return new WaitForSecondsRealtime(0.1f);
            }

            Debug.Log($"isconnected: {success}");
            IsConnected = success;
        }

        /// <summary>
        /// The URL that last succeeded is tried alone first. If it fails, it is cleared and every
        /// check URL is requested together.
        /// </summary>
        private IEnumerator CheckWithUnityWebRequest()
        {
            // 优先使用成功过的URL
            if (!string.IsNullOrEmpty(_preferredUrl))
            {
                var request = UnityWebRequest.Get(_preferredUrl);
                // Timeout is in whole seconds; the 5 s web interval gives 5.
                request.timeout = (int)_checkInterval;
                yield return request.SendWebRequest();
                if (request.result == UnityWebRequest.Result.Success)
                {
                    IsConnected = true;
                    request.Dispose();
                    yield break;
                }

                Log.Net.Warning($"CheckNet 首选URL请求失败: {_preferredUrl}, 错误: {request.error}");
                _preferredUrl = null;
                request.Dispose();
            }

            // 并发请求所有 URL
            var operations = new List<UnityWebRequestAsyncOperation>();
            var requests = new List<UnityWebRequest>();
            foreach (var url in checkUrls)
            {
                var r = UnityWebRequest.Get(url);
                r.timeout = (int)_checkInterval;
                operations.Add(r.SendWebRequest());
                requests.Add(r);
            }

            // Runs as a nested coroutine, and that coroutine sets both IsConnected and
            // _preferredUrl.
            yield return StartCoroutine(WaitForAnyRequest(operations));

            // 释放所有请求资源
            foreach (var r in requests) r.Dispose();
        }

        /// <summary>
        /// Polls each frame and stops when any request has succeeded or all are done. An empty list
        /// skips the loop and yields a disconnect.
        /// </summary>
        private IEnumerator WaitForAnyRequest(List<UnityWebRequestAsyncOperation> ops)
        {
            while (ops.Any(op => !op.isDone))
            {
                if (ops.Any(op => op.isDone && op.webRequest.result == UnityWebRequest.Result.Success)) break;
                yield return null;
            }

            // The first success in list order becomes the preferred URL for the next pass.
            var result = ops.FirstOrDefault(op => op.webRequest.result == UnityWebRequest.Result.Success);
            // Failures are logged only when nothing succeeded, and only for requests that
            // finished.
            if (result == null)
                foreach (var op in ops.Where(op => op.isDone))
                    Log.Net.Warning($"请求失败: {op.webRequest.url}, 错误: {op.webRequest.error}");

            IsConnected = result != null;
            _preferredUrl = result?.webRequest.url;
        }

        public void AddCheckUrl(string url)
        {
            // Contains prevents duplicates. The list is read at the start of each web check, so a
            // change applies from the next pass.
            if (!checkUrls.Contains(url)) checkUrls.Add(url);
        }

        public void RemoveCheckUrl(string url)
        {
            if (checkUrls.Contains(url)) checkUrls.Remove(url);
        }

        public void AddPingTarget(string ip)
        {
            if (!_pingAddresses.Contains(ip)) _pingAddresses.Add(ip);
        }

        public void RemovePingTarget(string ip)
        {
            if (_pingAddresses.Contains(ip)) _pingAddresses.Remove(ip);
        }

        public void SetUsePingCheck(bool enablePing)
        {
            usePingCheck = enablePing;
            // The new interval applies from the next wait, and the new check method from the next
            // pass.
            _checkInterval = usePingCheck ? PingInterval : WebRequestInterval;
        }


        private bool QuickNetDeviceCheck()
        {
            // The editor always passes the device check, so the network probe decides the result
            // there.
            if (Application.isEditor)
                return true;
            return Application.internetReachability != NetworkReachability.NotReachable;
        }
    }
}
