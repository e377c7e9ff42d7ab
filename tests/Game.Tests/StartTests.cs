using System;
using System.IO;
using System.Linq;
using System.Threading;
using FairyGUI;
using GameServer;
using GartaZa;
using Player;
using PrivoVel.Net;
using PrivoVel.NetKit;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The program's start: boot, loading screen, login, cloud save, config, the entry page and its
    /// links, tips, analytics and the GM tool.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void Boot_logs_in_with_the_attribution_and_shows_the_entry_page() => Isolated.Run(BootLogsIn);

        [Fact]
        public void A_failed_login_keeps_the_loading_screen_shows_the_retry_tips_and_the_retry_logs_in() => Isolated.Run(FailedLoginRetries);

        [Fact]
        public void The_login_keeps_the_token_and_the_heartbeat_reaches_the_server() => Isolated.Run(TokenAndHeartbeat);

        [Fact]
        public void Another_players_save_is_wiped_and_the_newer_cloud_save_loaded_then_sent_back() => Isolated.Run(CloudSaveReplacesAnotherPlayers);

        [Fact]
        public void The_same_players_local_save_is_kept_and_uploaded_over_an_older_cloud_save() => Isolated.Run(LocalSaveKept);

        [Fact]
        public void A_value_read_before_the_login_takes_the_newer_cloud_value() => Isolated.Run(ReadBeforeNewerCloudSave);

        [Fact]
        public void The_config_named_by_the_login_loads_and_reloads_only_when_the_setting_changes() => Isolated.Run(ConfigLoadsAndRefreshes);

        [Fact]
        public void The_entry_page_links_open_the_terms_and_the_privacy_texts() => Isolated.Run(EntryPageLinks);

        [Fact]
        public void A_toast_shows_the_localized_text_and_closes() => Isolated.Run(ToastShowsAndCloses);

        [Fact]
        public void The_busy_spinner_shows_while_a_cash_out_is_queued_and_closes() => Isolated.Run(SpinnerShowsAndCloses);

        [Fact]
        public void Funnel_events_play_time_and_track_events_reach_the_server() => Isolated.Run(AnalyticsReachTheServer);

        [Fact]
        public void The_gm_items_change_the_games_data() => Isolated.Run(GmItemsChangeData);

        [Fact]
        public void The_gm_token_items_refresh_the_token_and_log_in_again() => Isolated.Run(GmTokenItems);

        [Fact]
        public void A_second_start_continues_the_same_player_from_the_servers_folder()
        {
            // Isolated.Run takes methods without arguments, so the two runs find this folder
            // through the variable ServerVariable names and pass it on as DataFolder.
            var server = Directory.CreateTempSubdirectory("game-server-");
            Environment.SetEnvironmentVariable(ServerVariable, server.FullName);
            try
            {
                Isolated.Run(ReachLevelSeven);
                Isolated.Run(ComeBackAtLevelSeven);
            }
            finally
            {
                // The variable is cleared before the folder goes, so nothing later in this process
                // is handed a deleted folder.
                Environment.SetEnvironmentVariable(ServerVariable, null);
                // Deleted with its contents, since the server wrote its data files into it.
                server.Delete(true);
            }
        }

        /// <summary>
        /// The device id the game logs in with here; the tests find and pre-create server accounts
        /// by it.
        /// </summary>
        private const string DeviceId = "TestUser001";

        private const string ServerVariable = "START_TESTS_SERVER";

        private static GameDriver EnterHall(GameServerOptions options = null)
        {
            // A null options argument starts a server with default options.
            var game = Steps.Enter(options ?? new GameServerOptions());
            Assert.Contains("[HallUI]", game.Show());
            return game;
        }

        /// <summary>
        /// The bodies the server received on this path, in the order it received them; an empty
        /// array when there are none.
        /// </summary>
        private static string[] Posted(GameDriver game, string path)
        {
            return game.Server.State.Posts().Where(p => p.Path == path).Select(p => p.Body).ToArray();
        }

        /// <summary>
        /// Requests travel on the network's own time, not the game's: gives the server up to 5 s of
        /// wall time to have received what the game sent.
        /// </summary>
        private static void AwaitServer(Func<bool> received)
        {
            // Returns quietly when the 5 s run out; the caller's next assert then reports what is
            // missing.
            var until = DateTime.UtcNow.AddSeconds(5);
            while (!received() && DateTime.UtcNow < until)
            {
                // Polls every 20 ms of real time.
                Thread.Sleep(20);
            }
        }

        private static void BootLogsIn()
        {
            // Read by the game during boot, so it must be set before Start.
            Environment.SetEnvironmentVariable("GAME_ATTRIBUTION", "1");
            try
            {
                using var game = GameDriver.Start(new GameServerOptions());
                // Time waited in game time, enough for the attribution callback and the login
                // answer.
                game.Wait(6);
                var shown = game.Show();
                Assert.Contains("[GameLoginUI]", shown);
                Assert.Contains("[OpenBgUI]", shown);
                Assert.DoesNotContain("[LoadingUI]", shown);
                // The SDK's attribution callback sent the login, with its channel.
                Assert.Equal("non_organic", game.Server.State.FindByDevice(DeviceId).Channel);
                // The attribution callback must not add a second login.
                Assert.Single(Posted(game, "login"));
                Assert.IsType<MainScene>(SceneManager.Instance.CurrScene);
                Assert.NotNull(UIPackage.GetByName("ZM_Common_01"));
                Assert.NotNull(UIPackage.GetByName("LG_Common"));
                // The login button leaves the entry page; the background page closes a second
                // later.
                Assert.Null(game.Click("btn_login"));
                game.Wait(1);
                Assert.DoesNotContain("[OpenBgUI]", game.Show());
            }
            finally
            {
                // Cleared even when an assert fails, so the attribution does not leak into other
                // tests in this process.
                Environment.SetEnvironmentVariable("GAME_ATTRIBUTION", null);
            }
        }

        private static void FailedLoginRetries()
        {
            using var game = GameDriver.Start(new GameServerOptions());
            // The host is kept so the second server starts where the game's retry will look.
            var host = game.Server.Host;
            // Stopped before the first login can be answered, so every try fails.
            game.Server.Stop();
            game.Wait(3);
            var shown = game.Show();
            Assert.Contains("[LoadingUI]", shown);
            Assert.Contains("[OpenBgUI]", shown);
            Assert.Contains("[NetworkErrorTipsUI]\n  state = 0", shown);
            // The bar eases to 98 over 12 s while the login is tried.
            var progress = (GProgressBar)game.Find("LoadingUI/com_pb");
            // At 3 s into the 12 s ease the bar is neither at its start nor near 98.
            Assert.InRange(progress.value, 10, 90);
            // 13 s in: the ease has ended at 98 and the tips have moved to state 1.
            game.Wait(10);
            Assert.Contains("[NetworkErrorTipsUI]\n  state = 1", game.Show());
            Assert.Equal(98, progress.value);
            // Five tries, 5 s apart, each after up to 15 s of waiting for the network (its check
            // URL is the stopped server), then the retry tips.
            game.Wait(90);
            shown = game.Show();
            Assert.Contains("[TipsViewUI]", shown);
            Assert.DoesNotContain("[NetworkErrorTipsUI]", shown);
            // Same host and options as the first server, so the retry reaches this one.
            using var server = GameServerHost.Start(host, game.Server.Options);
            Assert.Null(game.Click("btn_relog"));
            game.Wait(6);
            shown = game.Show();
            Assert.Contains("[GameLoginUI]", shown);
            Assert.DoesNotContain("[LoadingUI]", shown);
            Assert.DoesNotContain("[TipsViewUI]", shown);
            // The retry button sends exactly one login to the new server.
            Assert.Single(server.State.Posts(), p => p.Path == "login");
        }

        private static void TokenAndHeartbeat()
        {
            // The last session went to the background a second before its next heartbeat.
            PlayerPrefs.SetInt("HeartbeatForegroundTime", 1);
            // The server's clock runs two hours ahead of this machine's.
            using var game = GameDriver.Start(new GameServerOptions { ClockOffsetSeconds = 7200 });
            game.Wait(6);
            // Where the token is kept on the device; the server must know it and tie it to the
            // logged-in uid.
            var token = PlayerPrefs.GetString("JarvisToken");
            var account = game.Server.State.FindByToken(token);
            Assert.Equal(LoginKit.Instance.LoginModel.Uid, account.Uid);
            Assert.Equal(LoginKit.Instance.LoginModel.ExpiresAt.ToString(), PlayerPrefs.GetString("JarvisTokenExpiresAt"));
            var local = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            Assert.InRange(ServerClock.GetCurrentServerTime() - local, 7190, 7210);
            Assert.InRange(DateTimeManager.Instance.GetCurrTimestamp() - local, 7190, 7210);
            // The heartbeat keeps the wall clock's time.
            Thread.Sleep(1100);
            game.Wait(2);
            // The heartbeat goes out on the network's time, so the server is polled before the
            // check.
            AwaitServer(() => Posted(game, "user/health").Length > 0);
            Assert.NotEmpty(Posted(game, "user/health"));
        }

        private static void CloudSaveReplacesAnotherPlayers()
        {
            // This device last saved another player's data.
            ES3.Save("UserID", 555L);
            ES3.Save("coin", 77);
            ES3.Save("propBackNum", 3);
            using var game = GameDriver.Start(new GameServerOptions());
            var state = game.Server.State;
            // Created before the game's login answers, so the login finds this account and its
            // version 6 data.
            var account = state.Login(DeviceId, "organic", out _);
            state.With(account, a =>
            {
                a.PlayData = "{\"playerName\":\"Zed\",\"gameLevel\":4}";
                a.PlayDataVer = 6;
                return 0;
            });
            game.Wait(6);
            // The local user id is replaced by the account's uid.
            Assert.Equal(account.Uid, DataMgr.UserID.Value);
            Assert.Equal("Zed", DataMgr.PlayerName.Value);
            Assert.Equal(4, DataMgr.GameLevel.Value);
            // The local 3 is gone, not merged: the cloud data has no propBackNum, so it falls back
            // to 0.
            Assert.Equal(0, DataMgr.PropBackNum.Value);
            Assert.Null(game.Click("btn_login"));
            game.Wait(3);
            // Changed after entering, so quitting has new data to upload.
            DataMgr.PropRemoveNum.Value = 2;
            game.Quit();
            // The upload raises the server's version past 6; the wait covers the request in flight
            // after Quit.
            AwaitServer(() => state.With(account, a => a.PlayDataVer) > 6);
            var saved = Newtonsoft.Json.Linq.JObject.Parse(state.With(account, a => a.PlayData));
            Assert.Equal("Zed", (string)saved["playerName"]);
            Assert.Equal(2, (int)saved["propRemoveNum"]);
            Assert.True(state.With(account, a => a.PlayDataVer) > 6);
        }

        private static void LocalSaveKept()
        {
            // This device last saved the data of the player the server knows as 100001.
            ES3.Save("UserID", 100001L);
            ES3.Save("coin", 77);
            ES3.Save("DataVersion", 3L);
            // No new account is made, so the server's record for this device keeps uid 100001,
            // matching the local UserID.
            using var game = GameDriver.Start(new GameServerOptions { NewPlayer = NewPlayerMode.Never });
            game.Wait(6);
            Assert.Equal(77, DataMgr.Coin.Value);
            var account = game.Server.State.FindByDevice(DeviceId);
            Assert.Equal(100001, account.Uid);
            // The server starts with no play data here; it only appears once the game uploads the
            // local save.
            AwaitServer(() => game.Server.State.With(account, a => a.PlayData) != null);
            var saved = Newtonsoft.Json.Linq.JObject.Parse(game.Server.State.With(account, a => a.PlayData));
            Assert.Equal(77, (int)saved["coin"]);
            // The uploaded version is the local DataVersion, 3.
            Assert.Equal(3, game.Server.State.With(account, a => a.PlayDataVer));
        }

        private static void ReadBeforeNewerCloudSave()
        {
            ES3.Save("UserID", 100001L);
            ES3.Save("coin", 77);
            ES3.Save("DataVersion", 3L);
            using var game = GameDriver.Start(new GameServerOptions { NewPlayer = NewPlayerMode.Never });
            var state = game.Server.State;
            var account = state.Login(DeviceId, "organic", out _);
            state.With(account, a =>
            {
                a.PlayData = "{\"UserID\":100001,\"coin\":500}";
                // Version 6 beats the local 3, so the cloud value of 500 must win.
                a.PlayDataVer = 6;
                return 0;
            });
            // Read before the login has answered, so the value is cached.
            Assert.Equal(77, DataMgr.Coin.Value);
            game.Wait(6);
            // The 77 cached by the early read is replaced once the login answers.
            Assert.Equal(500, DataMgr.Coin.Value);
            game.Quit();
            AwaitServer(() => state.With(account, a => a.PlayDataVer) > 6);
            // Quitting uploads the cloud 500, not the cached 77.
            Assert.Equal(500, (int)Newtonsoft.Json.Linq.JObject.Parse(state.With(account, a => a.PlayData))["coin"]);
        }

        private static void ConfigLoadsAndRefreshes()
        {
            var options = new GameServerOptions();
            using var game = EnterHall(options);
            Assert.Equal("v1", ConfigSystem.GetCommonConf().ResVersion);
            // The image URL is the CDN root followed by the ResVersion folder.
            Assert.Equal(game.Server.CdnUrl + "v1/", TextureHelper.imgUrl);
            Assert.Equal("config_v1", PlayerPrefs.GetString("configFileName"));
            // 305 s of game time hold exactly one settingRefresh request.
            game.Wait(305);
            Assert.Single(Posted(game, "settingRefresh"));
            // A refresh that names the same config does not load it again, so loadFinish is still
            // sent only once.
            Assert.Equal(1, Posted(game, "event/funnelLogin").Count(b => b.Contains("\"loadFinish\"")));
            var shown = game.Show();
            Assert.Contains("[HallUI]", shown);
            Assert.DoesNotContain("[GameLoginUI]", shown);

            // The server names another config: the next refresh loads it.
            options.ConfigRoot = Steps.ServedConfig(("Common", common => common["ResVersion"] = "v2"));
            options.Setting = "config_v2";
            // Another 305 s holds the next refresh, which now names config_v2.
            game.Wait(305);
            Assert.Equal("v2", ConfigSystem.GetCommonConf().ResVersion);
            Assert.Equal(game.Server.CdnUrl + "v2/", TextureHelper.imgUrl);
            Assert.Equal("config_v2", PlayerPrefs.GetString("configFileName"));
        }

        private static void EntryPageLinks()
        {
            using var game = GameDriver.Start(new GameServerOptions());
            game.Wait(6);
            // link_href opens the terms and link_href1 the privacy text, each filled from the text
            // file copied next to the tests.
            Assert.Null(game.ClickLink("text_privacy_user/text_privacy_user", "link_href"));
            game.Wait(1);
            var text = ((GComponent)game.Find("PrivacyUI/text_list")).GetChildAt(0).text;
            Assert.Equal(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources/GartaZaAssets/TextAsset/Term.txt")), text);
            Assert.Equal("Terms of Service", game.Find("PrivacyUI/title").text);
            Assert.Null(game.Click("PrivacyUI/btn_close"));
            game.Wait(1);
            Assert.DoesNotContain("[PrivacyUI]", game.Show());
            Assert.Null(game.ClickLink("text_privacy_user/text_privacy_user", "link_href1"));
            game.Wait(1);
            text = ((GComponent)game.Find("PrivacyUI/text_list")).GetChildAt(0).text;
            Assert.Equal(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources/GartaZaAssets/TextAsset/Privacy.txt")), text);
            Assert.Equal("Privacy Policy", game.Find("PrivacyUI/title").text);
        }

        private static void ToastShowsAndCloses()
        {
            using var game = EnterHall();
            Assert.Null(game.Click("btn_setting"));
            game.Wait(1);
            Assert.Null(game.Type("MenuUI/edit_name/input", "Ann"));
            Assert.Null(game.Click("MenuUI/btn_amend"));
            // Short enough that the toast is still shown.
            game.Wait(0.2f);
            Assert.Contains("[JoastUI]", game.Show());
            Assert.Equal("Name saved.", game.Find("JoastUI/text_tips").text);
            Assert.Equal("Ann", DataMgr.PlayerName.Value);
            // Within 4 s the toast has closed by itself.
            game.Wait(4);
            Assert.DoesNotContain("[JoastUI]", game.Show());
        }

        private static void SpinnerShowsAndCloses()
        {
            using var game = Steps.Enter(new GameServerOptions { IsMagic = true });
            // Entering with IsMagic set shows this award window first, which must be closed.
            Assert.Null(game.Click("PettyAwardUI/btn_close"));
            game.Wait(1);
            // An earlier session left the first cash-out with its account given and its ads watched.
            var order = DataMgr.MakeupTaskHistory.Value[0];
            var makeup = MakeupModel.GetData(order.tableId);
            order.ExchangeAccount = "ann@example.com";
            order.SetStatus(MakeupTaskStatus.Task);
            order.videoCount = makeup.ad_need;
            DataMgr.Ticket.Value = makeup.item_need;
            Assert.Null(game.Click("com_money"));
            game.Wait(1);
            Assert.Null(game.Click("MakeupConfirmUI/btn_chout"));
            // 0.2 s after the tap the request is still queued and the spinner is up.
            game.Wait(0.2f);
            Assert.Contains("[NetLoadingUI]", game.Show());
            Assert.NotNull(((GLoader)game.Find("NetLoadingUI/loader_gameicon")).texture);
            game.Wait(2);
            Assert.DoesNotContain("[NetLoadingUI]", game.Show());
            // Once the spinner closes, the order has moved from Task to Inline.
            Assert.Equal(MakeupTaskStatus.Inline, order.status);
        }

        private static void AnalyticsReachTheServer()
        {
            using var game = EnterHall();
            Assert.Null(game.Click("btn_play"));
            // 20 s on the puzzle before the other buttons.
            game.Wait(20);
            Assert.Null(game.Click("RainPlayUI/btn_vip"));
            game.Wait(1);
            Assert.Null(game.Click("VipClubViewUI/btn_close"));
            game.Wait(1);
            Assert.Null(game.Click("btn_game_menu"));
            game.Wait(1);
            Assert.Null(game.Click("btn_back_home"));
            game.Wait(2);
            Assert.Contains("[HallUI]", game.Show());
            AwaitServer(() => Posted(game, "event/gameTime").Length > 0);
            // Each step of the login funnel once.
            var funnel = Posted(game, "event/funnelLogin")
                .Select(b => (string)Newtonsoft.Json.Linq.JObject.Parse(b)["type"]).OrderBy(t => t).ToArray();
            // Sorted, so only the set of steps is checked and the order they were sent in does not
            // matter.
            Assert.Equal(new[] { "afRecv", "afSend", "bootstrap", "enterButtonClick", "enterButtonShow", "enterHall", "loadBegin", "loadFinish", "loginRecv", "loginSend" },
                funnel);
            var track = Newtonsoft.Json.Linq.JObject.Parse(Assert.Single(Posted(game, "event/incrN")));
            Assert.Equal("Subscription", (string)track["event"]);
            Assert.Equal("vip_show_page", (string)track["property"]);
            // The seconds played on the tile puzzle, reported on the way back to the hall.
            var time = Newtonsoft.Json.Linq.JObject.Parse(Assert.Single(Posted(game, "event/gameTime")));
            // The waits from btn_play to the hall total 25 s; 20–26 holds whether or not the time
            // in the menus counts.
            Assert.InRange((int)time["second"], 20, 26);
            Assert.Equal(0, PlayerPrefs.GetInt("game_times"));
        }

        private static void GmItemsChangeData()
        {
            using var game = EnterHall();
            DataMgr.SignState.Value = new System.Collections.Generic.List<long> { 1 };
            Assert.Null(game.Gm("清空签到记录"));
            Assert.Empty(DataMgr.SignState.Value);
            // Two test sign-ins are stored a day apart: 86400 s, or 86401.
            Assert.Null(game.Gm("测试签到"));
            Assert.Null(game.Gm("测试签到"));
            var day = DataMgr.SignState.Value[1] - DataMgr.SignState.Value[0];
            Assert.InRange(day, 86400, 86401);
            Assert.Null(game.Gm("打开礼包界面"));
            game.Wait(1);
            Assert.Contains("[LuckyPackUI]", game.Show());
            var ads = DataMgr.AdWatchCount.Value;
            Assert.Null(game.Gm("加广告次数+1"));
            Assert.Null(game.Gm("加广告次数+10"));
            Assert.Equal(ads + 11, DataMgr.AdWatchCount.Value);
            var ticket = DataMgr.Ticket.Value;
            Assert.Null(game.Gm("类型测试+10"));
            Assert.Equal(ticket + 10, DataMgr.Ticket.Value);
            // An empty item name only returns the GM tool's text, used here to read its labels and
            // messages.
            Assert.Contains($"Label: {ticket + 10} 类型测试", game.Gm(""));
            Assert.Null(game.Gm("客户端日志上传"));
            var level = DataMgr.GameLevel.Value;
            Assert.Null(game.Gm("关卡+1"));
            Assert.Equal(level + 1, DataMgr.GameLevel.Value);
            Assert.Null(game.Gm("设置等级 7"));
            Assert.Equal(7, DataMgr.GameLevel.Value);
            // A level that is not a number leaves level 7 and writes an error line to that text.
            Assert.Null(game.Gm("设置等级 seven"));
            Assert.Equal(7, DataMgr.GameLevel.Value);
            Assert.Contains("等级输入错误：seven", game.Gm(""));
            Assert.Null(game.Gm("打开 跳过广告"));
            // The callback must run before ShowVideoAd returns, since it is checked with no wait.
            bool? watched = null;
            GameHelper.ShowVideoAd("reward_lobby", ok => watched = ok);
            Assert.True(watched);
            Assert.Contains("当前网络状态：Connected", game.Gm(""));
            Assert.Contains($"loginModel uid：{LoginKit.Instance.LoginModel.Uid}", game.Gm(""));
        }

        private static void GmTokenItems()
        {
            using var game = EnterHall();
            var first = PlayerPrefs.GetString("JarvisToken");
            // Less than an hour left: the next request refreshes the token.
            Assert.Null(game.Gm("Token刷新测试"));
            // 305 s is long enough for a request to go out and find the token close to expiry.
            game.Wait(305);
            Assert.Single(Posted(game, "tokenRefresh"));
            var second = PlayerPrefs.GetString("JarvisToken");
            Assert.NotEqual(first, second);
            Assert.NotNull(game.Server.State.FindByToken(second));
            // Expired: the next request logs in again.
            Assert.Null(game.Gm("Token过期测试"));
            game.Wait(305);
            // The boot login plus the one that replaced the expired token.
            Assert.Equal(2, Posted(game, "login").Length);
            var third = PlayerPrefs.GetString("JarvisToken");
            Assert.NotEqual(second, third);
            Assert.Contains($"Token: {third}", game.Gm(""));
        }

        private static void ReachLevelSeven()
        {
            using var game = EnterHall(new GameServerOptions { DataFolder = Environment.GetEnvironmentVariable(ServerVariable) });
            Assert.Null(game.Gm("设置等级 7"));
            // Quitting uploads the save; the wait holds the server open until level 7 has arrived.
            game.Quit();
            var account = game.Server.State.FindByDevice(DeviceId);
            AwaitServer(() => game.Server.State.With(account, a => a.PlayData)?.Contains("\"gameLevel\":7") == true);
        }

        // A new server and a new player data folder: the server's folder alone brings the player back.
        private static void ComeBackAtLevelSeven()
        {
            using var game = EnterHall(new GameServerOptions { DataFolder = Environment.GetEnvironmentVariable(ServerVariable) });
            // The uid known to the server's folder makes this a returning player.
            Assert.False(LoginKit.Instance.LoginModel.NewPlayer);
            Assert.Equal("Level 7", game.Find("HallUI/btn_play/text_lv").text);
            // A claim made after a returning player's data is cleared goes into the save object
            // that is saved.
            Assert.Null(game.Gm("清空数据"));
            Assert.Null(game.Click("btn_shop"));
            game.Wait(1);
            Assert.Null(game.Click("BuygoldUI/gold_list/0/btn_buy"));
            game.Wait(3);
            Assert.NotEqual(0, DataMgr.SaveObject.Value._goldtime[0]);
        }
    }
}
