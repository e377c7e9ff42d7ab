// Stand-in for the game's server API: answers POST /api/{path} with the {code, msg, data}
// envelope that the game's NetCore reads, for every path the game posts. Bodies are plain JSON
// (the game encrypts them only in release builds).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed class ApiReply
    {
        public int Status = 200;
        public int Code;
        public string Msg = "ok";
        public JsonNode Data;

        public string ToJson()
        {
            var envelope = new JsonObject
            {
                ["code"] = Code,
                ["msg"] = Msg,
                ["data"] = Data
            };
            return envelope.ToJsonString(GameServerHost.JsonOptions);
        }

        public static ApiReply Ok(JsonNode data = null)
        {
            return new ApiReply { Data = data };
        }

        public static ApiReply Fail(int status, int code, string msg)
        {
            return new ApiReply { Status = status, Code = code, Msg = msg };
        }
    }

    public sealed class GameApi
    {
        // The paths that the game posts without a token.
        private static readonly HashSet<string> NoTokenPaths = new HashSet<string>
        {
            "login",
            "event/funnelLogin",
            "event/cliDebugLog"
        };

        // How long a token issued by login or tokenRefresh is valid, in seconds.
        private const long TokenLifetimeSeconds = 86400;

        private readonly GameState _state;
        private readonly GameServerOptions _options;
        private readonly Func<string> _cdnUrl;
        private readonly Func<string> _baseUrl;

        public GameApi(GameState state, GameServerOptions options, Func<string> baseUrl, Func<string> cdnUrl)
        {
            _state = state;
            _options = options;
            _baseUrl = baseUrl;
            _cdnUrl = cdnUrl;
        }

        public ApiReply Handle(string path, string token, string body)
        {
            // The game's literal "/event/incrN" gives a doubled slash after /api/.
            path = (path ?? "").Trim('/');
            _state.RecordPost(path, body);

            JsonObject request;
            try
            {
                request = string.IsNullOrWhiteSpace(body) ? new JsonObject() : JsonNode.Parse(body) as JsonObject;
            }
            catch (JsonException)
            {
                return ApiReply.Fail(400, 400, "body is not JSON");
            }
            request ??= new JsonObject();

            if (path == "login")
                return Login(request);

            Account account = null;
            if (!NoTokenPaths.Contains(path))
            {
                account = _state.FindByToken(token);
                if (account == null)
                    return ApiReply.Fail(401, 401, "invalid or expired token");
            }

            switch (path)
            {
                case "tokenRefresh":
                    return TokenRefresh(account);
                case "settingRefresh":
                    return ApiReply.Ok(LoginReply(account, null, 0, false));
                case "user/userData":
                    return ApiReply.Ok(_state.With(account, a => a.PlayData ?? "{}"));
                case "user/updateData":
                    return UpdateData(account, request, false);
                case "user/deltaUpdateData":
                    return UpdateData(account, request, true);
                case "user/health":
                case "game/settleUp":
                    return ApiReply.Ok();
                case "game/regulate":
                    // The board set: 1 is the config key GameBoard, n is GameBoard_n.
                    return ApiReply.Ok(new JsonObject { ["conf_num"] = 1 });
                case "shop/pixPayIn":
                case "shop/paMPayIn":
                    return PayIn(account, path, request);
                case "shop/pixPayOrderQuery":
                case "shop/paMPayOrderQuery":
                    return OrderQuery(account, request);
                case "shop/payOutUserInfo":
                    return PayOut(account);
                case "shop/applePayCreate":
                    return ApiReply.Ok(request.DeepClone());
                case "chat/initiateAi":
                    return ChatInitiate(account, request);
                case "chat/sendAiMsg":
                    return ChatSend(account, request);
                case "chat/resetAiChat":
                    return ChatReset(account, request);
                case "chat/checkAiReply":
                    return ChatCheck(account);
            }

            // Events are taken and answered with what was sent.
            if (path.StartsWith("event/", StringComparison.Ordinal))
                return ApiReply.Ok(request.DeepClone());

            return ApiReply.Fail(404, 404, "unknown path: " + path);
        }

        private ApiReply Login(JsonObject request)
        {
            var deviceId = Str(request, "device_id");
            if (string.IsNullOrEmpty(deviceId))
                return ApiReply.Fail(400, 400, "device_id is missing");
            var channel = Str(request, "channel");
            if (string.IsNullOrEmpty(channel))
                channel = "organic";

            var account = _state.Login(deviceId, channel, out var created);
            var token = _state.IssueToken(account.Uid, TokenLifetimeSeconds, out var expiresAt);
            bool newPlayer = _options.NewPlayer == NewPlayerMode.Auto && created;
            return ApiReply.Ok(LoginReply(account, token, expiresAt, newPlayer, true));
        }

        private JsonObject LoginReply(Account account, string token, long expiresAt, bool newPlayer,
            bool isLogin = false)
        {
            long now = _state.Now();
            return _state.With(account, a =>
            {
                long lastLogin = a.LastLoginTime > 0 ? a.LastLoginTime : a.RegTime;
                if (isLogin)
                    a.LastLoginTime = now;
                var reply = new JsonObject
                {
                    ["is_magic"] = _options.IsMagic,
                    ["uid"] = a.Uid,
                    ["login_time"] = now,
                    ["new_player"] = newPlayer,
                    ["invite_code"] = a.InviteCode,
                    ["country"] = "us",
                    ["reg_time"] = a.RegTime,
                    ["last_login_time"] = lastLogin,
                    ["cdn_url"] = _cdnUrl(),
                    ["enwp"] = _options.Enwp,
                    ["debug_log"] = true,
                    ["play_data"] = a.PlayData ?? "",
                    ["play_data_ver"] = a.PlayDataVer,
                    ["setting"] = _options.Setting
                };
                if (token != null)
                {
                    reply["token"] = token;
                    reply["expires_at"] = expiresAt;
                }
                return reply;
            });
        }

        private ApiReply TokenRefresh(Account account)
        {
            var token = _state.IssueToken(account.Uid, TokenLifetimeSeconds, out var expiresAt);
            return ApiReply.Ok(new JsonObject { ["token"] = token, ["expires_at"] = expiresAt });
        }

        private ApiReply UpdateData(Account account, JsonObject request, bool delta)
        {
            var data = Str(request, "data");
            if (data == null)
                return ApiReply.Fail(400, 400, "data is missing");
            JsonObject sent;
            try
            {
                sent = JsonNode.Parse(data) as JsonObject;
            }
            catch (JsonException)
            {
                sent = null;
            }
            if (sent == null)
                return ApiReply.Fail(400, 400, "data is not a JSON object");
            long version = Long(request, "version");

            _state.With(account, a =>
            {
                if (delta && !string.IsNullOrEmpty(a.PlayData))
                {
                    // A delta update changes only the keys it carries.
                    var stored = JsonNode.Parse(a.PlayData) as JsonObject ?? new JsonObject();
                    foreach (var pair in sent.ToList())
                        stored[pair.Key] = pair.Value?.DeepClone();
                    a.PlayData = stored.ToJsonString();
                }
                else
                {
                    a.PlayData = sent.ToJsonString();
                }
                a.PlayDataVer = version;
                return 0;
            });
            return ApiReply.Ok(new JsonObject { ["version"] = version });
        }

        private ApiReply PayIn(Account account, string path, JsonObject request)
        {
            // Nothing is charged: the order is answered unpaid until a test marks it paid.
            var order = _state.CreateOrder(account.Uid, path, (int)Long(request, "amount"), 3);
            return ApiReply.Ok(new JsonObject
            {
                ["order_id"] = order.OrderId,
                ["pay_url"] = _baseUrl() + "pay/" + order.OrderId,
                ["code"] = 0
            });
        }

        private ApiReply OrderQuery(Account account, JsonObject request)
        {
            var order = _state.FindOrder(account.Uid, Str(request, "order_id"));
            if (order == null)
                return ApiReply.Fail(200, 404, "order not found");
            return ApiReply.Ok(new JsonObject { ["order_id"] = order.OrderId, ["status"] = order.Status });
        }

        private ApiReply PayOut(Account account)
        {
            // The payout account is taken; no payout is ever made, so the order stays pending.
            var order = _state.CreateOrder(account.Uid, "shop/payOutUserInfo", 0, 1);
            return ApiReply.Ok(new JsonObject { ["order_id"] = order.OrderId, ["status"] = order.Status });
        }

        private ApiReply ChatInitiate(Account account, JsonObject request)
        {
            var role = Str(request, "role");
            if (string.IsNullOrEmpty(role))
                return ApiReply.Fail(400, 400, "role is missing");
            var style = Str(request, "style");
            var greeting = string.IsNullOrEmpty(style)
                ? $"Hi, I'm {role}. Nice to meet you!"
                : $"Hi, I'm {role}, and people say I'm {style}. Nice to meet you!";
            QueueReply(account, role, greeting);
            return ApiReply.Ok(new JsonObject { ["role"] = role, ["status"] = "pending" });
        }

        private ApiReply ChatSend(Account account, JsonObject request)
        {
            var role = Str(request, "role");
            var content = Str(request, "content");
            if (string.IsNullOrEmpty(role) || string.IsNullOrEmpty(content))
                return ApiReply.Fail(400, 400, "role or content is missing");
            QueueReply(account, role, $"You said: \"{content.Trim()}\". Tell me more!");
            return ApiReply.Ok(new JsonObject { ["role"] = role, ["status"] = "pending" });
        }

        private ApiReply ChatReset(Account account, JsonObject request)
        {
            var role = Str(request, "role");
            if (string.IsNullOrEmpty(role))
                return ApiReply.Fail(400, 400, "role is missing");
            _state.With(account, a => a.PendingReplies.Remove(role));
            return ApiReply.Ok(new JsonObject { ["role"] = role });
        }

        private ApiReply ChatCheck(Account account)
        {
            var list = _state.With(account, a =>
            {
                var items = new JsonArray();
                foreach (var pair in a.PendingReplies)
                {
                    var contents = new JsonArray();
                    foreach (var text in pair.Value)
                        contents.Add(new JsonObject { ["type"] = 1, ["content"] = text });
                    items.Add(new JsonObject { ["role"] = pair.Key, ["list"] = contents, ["status"] = "done" });
                }
                a.PendingReplies.Clear();
                return items;
            });
            return ApiReply.Ok(list);
        }

        private void QueueReply(Account account, string role, string text)
        {
            _state.With(account, a =>
            {
                if (!a.PendingReplies.TryGetValue(role, out var replies))
                {
                    replies = new List<string>();
                    a.PendingReplies[role] = replies;
                }
                replies.Add(text);
                return 0;
            });
        }

        private static string Str(JsonObject obj, string name)
        {
            if (!obj.TryGetPropertyValue(name, out var node) || node == null)
                return null;
            if (node is JsonValue value && value.TryGetValue(out string s))
                return s;
            return node.ToJsonString();
        }

        private static long Long(JsonObject obj, string name)
        {
            if (!obj.TryGetPropertyValue(name, out var node) || node is not JsonValue value)
                return 0;
            if (value.TryGetValue(out long l))
                return l;
            if (value.TryGetValue(out double d))
                return (long)d;
            if (value.TryGetValue(out string s) && long.TryParse(s, out l))
                return l;
            return 0;
        }
    }
}
