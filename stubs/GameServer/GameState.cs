// Stand-in for the game's server: what the real server keeps in its database, kept here in memory
// for one run (accounts by device id, tokens with their expiry, the cloud save per uid, pay orders,
// chat replies waiting to be fetched and the log of requests); the accounts with their cloud saves
// and the next uid also in a file of the data folder, if the options name one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace GameServer
{
    public sealed class Account
    {
        public long Uid;
        public string InviteCode;
        [JsonIgnore]
        public string Channel;
        public long RegTime;
        public long LastLoginTime;

        /// <summary>
        /// The cloud save as the game last sent it to user/updateData (a JSON object as text).
        /// </summary>
        public string PlayData;
        public long PlayDataVer;

        /// <summary>
        /// Chat replies per role that checkAiReply has not handed out yet.
        /// </summary>
        [JsonIgnore]
        public readonly Dictionary<string, List<string>> PendingReplies = new Dictionary<string, List<string>>();
    }

    public sealed class PayOrder
    {
        public string OrderId;
        public long Uid;
        public string Path;
        public int Amount;

        /// <summary>
        /// As the game reads it: 1 pending, 2 paid, 3 failed.
        /// </summary>
        public int Status;
    }

    public sealed class GameState
    {
        private readonly object _lock = new object();
        private readonly Dictionary<string, Account> _accountsByDevice = new Dictionary<string, Account>();
        private readonly Dictionary<long, Account> _accountsByUid = new Dictionary<long, Account>();
        private readonly Dictionary<string, (long uid, long expiresAt)> _tokens = new Dictionary<string, (long, long)>();
        private readonly Dictionary<string, PayOrder> _orders = new Dictionary<string, PayOrder>();
        private readonly List<(string Path, string Body)> _posts = new List<(string Path, string Body)>();
        private long _nextUid = 100001;
        private long _nextOrder = 1;

        private readonly long _clockOffsetSeconds;
        private static readonly JsonSerializerOptions FileOptions = new JsonSerializerOptions(GameServerHost.JsonOptions) { IncludeFields = true };
        private readonly string _file;
        private string _saved;

        public GameState(long clockOffsetSeconds = 0, string dataFolder = null)
        {
            _clockOffsetSeconds = clockOffsetSeconds;
            _file = dataFolder == null ? null : Path.Combine(dataFolder, "server.json");
            if (_file == null || !File.Exists(_file))
                return;
            _saved = File.ReadAllText(_file);
            var saved = JsonNode.Parse(_saved);
            _nextUid = (long)saved["NextUid"];
            foreach (var pair in saved["Accounts"].AsObject())
            {
                var account = pair.Value.Deserialize<Account>(FileOptions);
                _accountsByDevice[pair.Key] = account;
                _accountsByUid[account.Uid] = account;
            }
        }

        // Writes the accounts and the next uid to the data folder's file when they have changed.
        private void Save()
        {
            var text = _file == null ? null : JsonSerializer.Serialize(new { NextUid = _nextUid, Accounts = _accountsByDevice }, FileOptions);
            if (text == null || text == _saved)
                return;
            Directory.CreateDirectory(Path.GetDirectoryName(_file));
            File.WriteAllText(_file, text);
            _saved = text;
        }

        /// <summary>
        /// The server's clock in Unix seconds: this machine's, moved by the clock offset.
        /// </summary>
        public long Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds() + _clockOffsetSeconds;
        }

        /// <summary>
        /// Finds the account of the device id or makes one; created tells which.
        /// </summary>
        public Account Login(string deviceId, string channel, out bool created)
        {
            lock (_lock)
            {
                created = false;
                if (!_accountsByDevice.TryGetValue(deviceId, out var account))
                {
                    long uid = _nextUid++;
                    account = new Account
                    {
                        Uid = uid,
                        InviteCode = "Player" + uid,
                        Channel = channel,
                        RegTime = Now(),
                        PlayData = null,
                        PlayDataVer = 0
                    };
                    _accountsByDevice[deviceId] = account;
                    _accountsByUid[uid] = account;
                    created = true;
                    Save();
                }
                return account;
            }
        }

        public string IssueToken(long uid, long lifetimeSeconds, out long expiresAt)
        {
            var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();
            expiresAt = Now() + lifetimeSeconds;
            lock (_lock)
            {
                _tokens[token] = (uid, expiresAt);
            }
            return token;
        }

        /// <summary>
        /// The account of a token this run issued and that has not expired, else null.
        /// </summary>
        public Account FindByToken(string token)
        {
            if (string.IsNullOrEmpty(token))
                return null;
            lock (_lock)
            {
                if (!_tokens.TryGetValue(token, out var entry))
                    return null;
                if (entry.expiresAt <= Now())
                {
                    _tokens.Remove(token);
                    return null;
                }
                return _accountsByUid.TryGetValue(entry.uid, out var account) ? account : null;
            }
        }

        public Account FindByDevice(string deviceId)
        {
            lock (_lock)
            {
                return _accountsByDevice.TryGetValue(deviceId, out var account) ? account : null;
            }
        }

        /// <summary>
        /// Runs an action on an account under the state's lock, for the handlers that change it.
        /// </summary>
        public T With<T>(Account account, Func<Account, T> action)
        {
            lock (_lock)
            {
                var result = action(account);
                Save();
                return result;
            }
        }

        public PayOrder CreateOrder(long uid, string path, int amount, int status)
        {
            lock (_lock)
            {
                var order = new PayOrder
                {
                    OrderId = DateTime.UtcNow.ToString("yyyyMMdd") + (_nextOrder++).ToString("D8"),
                    Uid = uid,
                    Path = path,
                    Amount = amount,
                    Status = status
                };
                _orders[order.OrderId] = order;
                return order;
            }
        }

        /// <summary>
        /// The order of that id if it belongs to the uid, else null.
        /// </summary>
        public PayOrder FindOrder(long uid, string orderId)
        {
            if (string.IsNullOrEmpty(orderId))
                return null;
            lock (_lock)
            {
                return _orders.TryGetValue(orderId, out var order) && order.Uid == uid ? order : null;
            }
        }

        /// <summary>
        /// Marks a web-pay order paid. Nothing in the stand-in calls this: only a test does, to
        /// play a purchase through.
        /// </summary>
        public bool MarkOrderPaid(string orderId)
        {
            lock (_lock)
            {
                if (!_orders.TryGetValue(orderId, out var order))
                    return false;
                order.Status = 2;
                return true;
            }
        }

        public List<PayOrder> Orders()
        {
            lock (_lock)
            {
                return _orders.Values.ToList();
            }
        }

        /// <summary>
        /// Notes a request to the API: its path and body, as a server's request log keeps them.
        /// </summary>
        public void RecordPost(string path, string body)
        {
            lock (_lock)
            {
                _posts.Add((path, body));
            }
        }

        /// <summary>
        /// The API requests of this run, oldest first (e.g. the events and heartbeats received).
        /// </summary>
        public List<(string Path, string Body)> Posts()
        {
            lock (_lock)
            {
                return _posts.ToList();
            }
        }
    }
}
