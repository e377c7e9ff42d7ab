/*
 * Holds the access token and its expiry in seconds, kept in PlayerPrefs, and hands the token to
 * requests through GetToken. A valid token is returned at once. When under an hour remains, a
 * background refresh runs through the injected refresh delegate, at most one start per 10 s, with
 * up to three attempts. A missing or expired token runs the injected reauthenticate delegate
 * instead. Concurrent callers wait up to 3 s for a running reauthentication and get null if it is
 * still going. Expiry is compared against ServerClock time.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using PrivoVel.Common.Base;
using PrivoVel.Common.Extensions;
using PrivoVel.Common.Helper;
using UnityEngine;
using UnityEngine.Events;

namespace PrivoVel.Net
{
    public class TokenManager : SingletonMonoBehaviour<TokenManager>
    {
        /// <summary>
        /// Both delegates report a token and its expiry through onCompleted; a null or whitespace
        /// token counts as failure.
        /// </summary>
        public delegate IEnumerator RefreshTokenDelegate(UnityAction<string, long> onCompleted);

        public delegate IEnumerator ReauthenticateDelegate(UnityAction<string, long> onCompleted);

        private const string JarvisTokenKey = "JarvisToken";
        private const string JarvisTokenExpiresAtKey = "JarvisTokenExpiresAt";

        private const float MinRefreshInterval = 10f;
        /// <summary>
        /// Only the 10 most recent tokens are kept in the record.
        /// </summary>
        private const int MaxTokenRecordCount = 10;
        private long _cachedExpiresAt;
        private string _cachedToken;
        private bool _isReauthenticating;
        private bool _isRefreshing;
        private float _lastRefreshTime;

        private readonly List<string> _tokenRecord = new();

        private ReauthenticateDelegate _reauthenticateHandler;

        private RefreshTokenDelegate _refreshTokenHandler;

        public string CachedToken
        {
            get
            {
                // Empty counts as not loaded, so a read with nothing cached goes back to
                // PlayerPrefs each time.
                if (string.IsNullOrEmpty(_cachedToken)) _cachedToken = PlayerPrefs.GetString(JarvisTokenKey, null);
                return _cachedToken;
            }
            set
            {
                _cachedToken = value;
                // An empty value deletes the stored key instead of saving an empty string.
                if (!string.IsNullOrEmpty(value))
                    PlayerPrefs.SetString(JarvisTokenKey, value);
                else
                    PlayerPrefs.DeleteKey(JarvisTokenKey);
            }
        }

        public long CachedExpiresAt
        {
            get
            {
                // Zero counts as not loaded. An unparseable stored value resets to 0, which makes
                // the token count as expired.
                if (_cachedExpiresAt == 0 &&
                    !long.TryParse(PlayerPrefs.GetString(JarvisTokenExpiresAtKey, "0"), out _cachedExpiresAt))
                    _cachedExpiresAt = 0;
                return _cachedExpiresAt;
            }
            set
            {
                _cachedExpiresAt = value;
                PlayerPrefs.SetString(JarvisTokenExpiresAtKey, value.ToString());
            }
        }

        /// <summary>
        /// For example, an expiry of 5000 with a server time of 4000 leaves 1000 s: still valid,
        /// but under the 3600 s buffer, so a refresh starts.
        /// </summary>
        private long RemainingTokenSeconds => CachedExpiresAt - ServerClock.GetCurrentServerTime();

        public void InitHandlers(RefreshTokenDelegate refreshTokenHandler, ReauthenticateDelegate reauthenticateHandler)
        {
            _refreshTokenHandler = refreshTokenHandler;
            _reauthenticateHandler = reauthenticateHandler;
        }

        public IEnumerator GetToken(UnityAction<string> callback)
        {
            // Waits at most 6 × 0.5 s = 3 s; a flag still set after that returns null.
            yield return WaitForReauthenticationComplete();
            if (_isReauthenticating)
            {
                callback?.Invoke(null);
                yield break;
            }

            if (IsTokenValid())
            {
                // The caller gets the current token before the refresh starts, so the request does
                // not wait for the refresh.
                callback?.Invoke(CachedToken);

                if (IsTokenExpiringSoon() && ShouldStartRefresh())
                {
                    // Stamped before starting, so calls in the next 10 s do not start another
                    // refresh.
                    _lastRefreshTime = Time.realtimeSinceStartup;
                    StartCoroutine(RefreshTokenRoutine());
                }
            }
            else
            {
                // This also reports null when another reauthentication is already running or no
                // handler is set.
                yield return ReauthenticateRoutine(success => callback?.Invoke(success ? CachedToken : null));
            }
        }

        private IEnumerator WaitForReauthenticationComplete()
        {
            var waitCount = 0;
            const int maxWaitCount = 6;

            while (_isReauthenticating && waitCount < maxWaitCount)
            {
                yield return new WaitForSeconds(0.5f);
                waitCount++;
            }
        }

        private IEnumerator RefreshTokenRoutine()
        {
            // Only one refresh runs at a time, and calls made while one is running are dropped.
            if (_isRefreshing || _refreshTokenHandler is null)
            {
                if (_refreshTokenHandler is null)
                    Log.Net.Error($"未设置 RefreshTokenHandler 委托，请先调用 InitHandlers 进行注入！");
                yield break;
            }

            _isRefreshing = true;
            var retryCount = 0;
            var refreshSuccess = false;

            // Up to three attempts with 1 s pauses after failures. If all of them fail, the cached
            // token stays unchanged.
            while (!refreshSuccess && retryCount < 3)
            {
                retryCount++;

                Log.Net.Info($"Token快过期了, 尝试刷新Token, 次数: {retryCount}");
                yield return _refreshTokenHandler(
                    (token, expiresAt) =>
                    {
                        refreshSuccess = !token.IsNullOrWhiteSpace();
                        if (refreshSuccess) UpdateTokenCache(token, expiresAt);
                    }
                );

                if (!refreshSuccess) yield return new WaitForSeconds(1f);
            }

            if (!refreshSuccess) Log.Net.Error($"Token刷新失败");

            _isRefreshing = false;
        }

        private IEnumerator ReauthenticateRoutine(UnityAction<bool> onCompleted)
        {
            if (_isReauthenticating || _reauthenticateHandler is null)
            {
                if (_reauthenticateHandler is null)
                    Log.Net.Error($"未设置 ReauthenticateHandler 委托，请先调用 InitHandlers 进行注入！");
                onCompleted?.Invoke(false);
                yield break;
            }

            _isReauthenticating = true;

            Log.Net.Error($"Token过期，开始重新登录流程");
            yield return _reauthenticateHandler(
                (token, expiresAt) =>
                {
                    var success = !token.IsNullOrWhiteSpace();
                    if (success) UpdateTokenCache(token, expiresAt);
                    onCompleted?.Invoke(success);
                }
            );

            // Cleared after the handler's coroutine ends, whatever the result, which releases
            // callers waiting in GetToken.
            _isReauthenticating = false;
        }

        private bool IsTokenValid()
        {
            // Both a non-empty token and a positive number of remaining seconds are required.
            return !string.IsNullOrEmpty(CachedToken) && RemainingTokenSeconds > 0;
        }

        private bool IsTokenExpiringSoon()
        {
            const int expirationBufferSeconds = 3600;
            return RemainingTokenSeconds < expirationBufferSeconds;
        }

        public void UpdateTokenCache(string token, long expiresAt)
        {
            CachedToken = token;
            CachedExpiresAt = expiresAt;

            _tokenRecord.Add(token);

            // Drops the oldest entry once the record exceeds 10.
            if (_tokenRecord.Count > MaxTokenRecordCount) _tokenRecord.RemoveAt(0);
        }

        private bool ShouldStartRefresh()
        {
            // _lastRefreshTime starts at 0, so no refresh can start in the first 10 s after the
            // app starts.
            return !_isRefreshing && Time.realtimeSinceStartup - _lastRefreshTime > MinRefreshInterval;
        }

        public List<string> GetTokenRecord()
        {
            // Returns the live list rather than a copy, so changes made by the caller affect the
            // record.
            return _tokenRecord;
        }
    }
}
