using System;
using System.Linq;
using FairyGUI;
using GameServer;
using GartaZa;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class HallTests
    {
        [Fact]
        public void The_hall_shows_the_player_and_each_button_opens_its_screen() => Isolated.Run(HallButtons);

        [Fact]
        public void The_album_opens_the_pictures_of_finished_levels_and_their_download_costs_coins() => Isolated.Run(Album);

        [Fact]
        public void A_live_video_unlocks_by_ads_and_coins_and_then_plays() => Isolated.Run(LiveVideo);

        [Fact]
        public void The_secret_albums_unlock_for_coins_once_there_are_enough() => Isolated.Run(SecretUnlock);

        [Fact]
        public void The_battle_pass_gives_its_free_rewards_and_ads_unlock_the_paid_ones() => Isolated.Run(BattlePass);

        [Fact]
        public void Sign_in_takes_one_day_a_day_and_starts_over_after_a_missed_day()
        {
            var device = System.IO.Directory.CreateTempSubdirectory("hall-device-");
            Environment.SetEnvironmentVariable(DeviceVariable, device.FullName);
            try
            {
                Isolated.Run(SignInOnTheFirstDay);
                Isolated.Run(SignInOnTheNextDay);
                Isolated.Run(ComeBackAfterAMissedDay);
            }
            finally
            {
                Environment.SetEnvironmentVariable(DeviceVariable, null);
                device.Delete(true);
            }
        }

        [Fact]
        public void The_wheel_spins_once_per_ad_with_a_cooldown_and_a_daily_limit() => Isolated.Run(Wheel);

        [Fact]
        public void Tasks_of_levels_play_time_and_ads_pay_their_coins_once() => Isolated.Run(Tasks);

        [Fact]
        public void An_egg_pays_coins_and_then_waits_its_cooldown() => Isolated.Run(Egg);

        [Fact]
        public void Settings_switch_music_and_sound_and_change_name_language_and_avatar() => Isolated.Run(Settings);

        // The hall's buttons, the screen each opens and the button that closes it.
        private static readonly (string Button, string Window, string Close)[] Screens =
        {
            ("btn_wheel", "WheelViewUI", "close"),
            ("btn_sign", "SignInViewUI", "close"),
            ("btn_setting", "MenuUI", "btn_back"),
            ("btn_head", "MenuUI", "btn_close"),
            ("btn_task", "NewTaskUI", "btn_close"),
            ("btn_record", "RecordViewUI", "btn_close"),
            ("btn_pass", "PassViewUI", "close"),
            ("btn_album", "AlubumUI", "btn_close1"),
            ("btn_egg", "EggViewUI", "btn_close"),
            ("btn_shop", "BuygoldUI", "btn_close"),
            ("btn_gold", "BuygoldUI", "btn_close"),
            ("btn_noads", "LuckyPackUI", "btn_close"),
            ("btn_chat", "ChatChooseUI", "btn_close")
        };

        private static void HallButtons()
        {
            using var game = Steps.Enter(new GameServerOptions());
            Assert.Equal("50", game.Find("HallUI/btn_gold/text_gold").text);
            Assert.Equal("Player100001", game.Find("HallUI/text_name").text);
            Assert.NotNull(((GLoader)game.Find("HallUI/btn_head/head/load_avatar")).texture);
            Assert.Equal("Level 1", game.Find("HallUI/btn_play/text_lv").text);
            Assert.Equal(new[] { 1, 2, 2 }, new[] { 1, 2, 10 }.Select(n => Steps.State(game, $"HallUI/btn_play{n}")));
            Assert.True(game.Find("HallUI/btn_sign/red").visible);
            Assert.False(game.Find("HallUI/btn_task/red").visible);
            Assert.False(game.Find("HallUI/btn_pass/red").visible);
            Assert.Equal(new[] { false, false, false, false, false }, new[] { "btn_vip", "btn_restore", "btn_wv", "btn_live", "btn_secret" }.Select(b => game.Find("HallUI/" + b).visible));
            foreach (var (button, window, close) in Screens)
            {
                Assert.Null(game.Click("HallUI/" + button));
                game.Wait(1);
                Assert.Contains(window, Steps.Windows(game));
                Assert.Null(game.Click($"{window}/{close}"));
                game.Wait(1);
                Assert.Equal(new[] { "HallUI" }, Steps.Windows(game));
            }
            Assert.Null(game.Click("HallUI/btn_three_day"));
            game.Wait(1);
            Assert.Equal(new[] { "HallUI" }, Steps.Windows(game));
            Assert.Null(game.Click("HallUI/btn_play"));
            game.Wait(2);
            Assert.Contains("RainPlayUI", Steps.Windows(game));
        }

        private static void Album()
        {
            using var game = Steps.Enter(new GameServerOptions(), () => DataMgr.GameLevel.Value = 4);
            DataMgr.Coin.Value = 150;
            Assert.Null(game.Click("HallUI/btn_album"));
            game.Wait(1);
            var list = (GList)game.Find("AlubumUI/list_albums");
            Assert.Equal(10, list.numItems);
            Assert.Equal(new[] { 1, 1, 1, 0, 0 }, Enumerable.Range(0, 5).Select(i => Steps.State(game, $"AlubumUI/list_albums/{i}", "isUnlock")));
            Assert.Null(game.Click("AlubumUI/list_albums/3"));
            game.Wait(1);
            Assert.DoesNotContain("AlbumDetailUI", Steps.Windows(game));
            Assert.Null(game.Click("AlubumUI/list_albums/2"));
            game.Wait(1);
            Assert.Contains("AlbumDetailUI", Steps.Windows(game));
            Assert.Null(game.Click("AlbumDetailUI/btn_download_coin"));
            game.Wait(1);
            Assert.Equal(50, DataMgr.Coin.Value);
            Assert.Null(game.Click("AlbumDetailUI/btn_download_coin"));
            game.Wait(1);
            Assert.Equal(50, DataMgr.Coin.Value);
            Assert.Contains("BuygoldUI", Steps.Windows(game));
            foreach (var close in new[] { "BuygoldUI/btn_close", "AlbumDetailUI/btn_close", "AlubumUI/btn_close1" })
            {
                Assert.Null(game.Click(close));
                game.Wait(1);
            }
            Assert.Equal(new[] { "HallUI" }, Steps.Windows(game));
        }

        private static void LiveVideo()
        {
            using var game = Steps.Enter(new GameServerOptions(), () => DataMgr.GameLevel.Value = 2);
            DataMgr.Coin.Value = 200;
            Assert.Null(game.Click("HallUI/btn_live"));
            game.Wait(1);
            Assert.Null(game.Click("LiveUI/list_/0"));
            game.Wait(1);
            Assert.DoesNotContain("LiveDetailUI", Steps.Windows(game));
            DataMgr.GameLevel.Value = 4;
            OpenLive(game, 0);
            Assert.Null(game.Click("LiveDetailUI/btn_watchad"));
            game.Wait(1);
            Assert.Equal(33, DataMgr.LiveDataDic.Value[0].progress);
            Assert.Null(game.Click("LiveDetailUI/btn_watchad"));
            game.Wait(1);
            Assert.Equal(33, DataMgr.LiveDataDic.Value[0].progress);
            game.Wait(30);
            Assert.Null(game.Click("LiveDetailUI/btn_watchad"));
            game.Wait(1);
            Assert.Equal(66, DataMgr.LiveDataDic.Value[0].progress);
            Assert.Equal("102", game.Find("LiveDetailUI/btn_pay").text);
            Assert.Null(game.Click("LiveDetailUI/btn_pay"));
            game.Wait(3);
            Assert.Equal(98, DataMgr.Coin.Value);
            Assert.Equal(100, DataMgr.LiveDataDic.Value[0].progress);
            Assert.Equal(1, Steps.State(game, "LiveDetailUI", "state"));
            Assert.False(game.Find("LiveDetailUI/img_cover").visible);
            Assert.Null(game.Click("LiveDetailUI/btn_close"));
            game.Wait(1);
            OpenLive(game, 1);
            Assert.Null(game.Click("LiveDetailUI/btn_vip_unlock"));
            game.Wait(1);
            TCJPLYRM1xJTSDK.TCJPLYRM1xJTSDKManager.PurchasesPaid = true;
            Assert.Null(game.Click("VipClubViewUI/btn_week"));
            game.Wait(1);
            Assert.Null(game.Click("VipClubViewUI/btn_sub"));
            game.Wait(20);
            Assert.Equal(1, DataMgr.VipLevel.Value);
            Assert.Null(game.Click("VipClubViewUI/btn_close"));
            game.Wait(1);
            Assert.Null(game.Click("LiveDetailUI/btn_vip_unlock"));
            game.Wait(3);
            Assert.Equal(100, DataMgr.LiveDataDic.Value[1].progress);
            Assert.Equal(1, Steps.State(game, "LiveDetailUI", "state"));
            Assert.Null(game.Click("LiveDetailUI/btn_close"));
            game.Wait(1);
            // Reopened, the playing video is handed to the popup's loader once, not once a frame.
            Assert.Null(game.Click("LiveUI/list_/0"));
            var shown = Enumerable.Range(0, 6).Select(_ =>
            {
                game.Wait(GameDriver.FrameStep);
                return ((GLoader)game.Find("LiveDetailUI/com_loader/loader")).texture;
            }).Where(texture => texture != null).Distinct().ToList();
            Assert.Single(shown);
        }

        private static void OpenLive(GameDriver game, int index)
        {
            Assert.Null(game.Click($"LiveUI/list_/{index}"));
            game.Wait(1);
            Assert.Contains("LiveDetailUI", Steps.Windows(game));
        }

        private static void SecretUnlock()
        {
            using var game = Steps.Enter(new GameServerOptions(), () => DataMgr.GameLevel.Value = 3);
            Assert.Null(game.Click("HallUI/btn_secret"));
            game.Wait(1);
            Assert.Equal("500", game.Find("SecretUnlockUI/btn_gold").text);
            Assert.Null(game.Click("SecretUnlockUI/btn_gold"));
            game.Wait(1);
            Assert.Equal(new[] { "HallUI", "BuygoldUI" }, Steps.Windows(game));
            Assert.Equal(-1, DataMgr.IsUnlockSecret.Value);
            Assert.Null(game.Click("BuygoldUI/btn_close"));
            game.Wait(1);
            DataMgr.Coin.Value = 600;
            Assert.Null(game.Click("HallUI/btn_secret"));
            game.Wait(1);
            Assert.Null(game.Click("SecretUnlockUI/btn_gold"));
            game.Wait(1);
            Assert.Equal(100, DataMgr.Coin.Value);
            Assert.Equal(1, DataMgr.IsUnlockSecret.Value);
            Assert.Equal(new[] { "HallUI", "UnlockTipsUI" }, Steps.Windows(game));
            Assert.Null(game.Click("UnlockTipsUI/btn_go"));
            game.Wait(1);
            // Unlocked, the button opens the albums, and an album its preview.
            Assert.Null(game.Click("HallUI/btn_secret"));
            game.Wait(1);
            Assert.Equal(4, ((GList)game.Find("SecretAlbumsUI/sc_list")).numItems);
            Assert.Null(game.Click("SecretAlbumsUI/sc_list/0/btn_null"));
            game.Wait(1);
            Assert.Contains("SecretAlbumsNextUI", Steps.Windows(game));
        }

        private static void BattlePass()
        {
            using var game = Steps.Enter(new GameServerOptions { Enwp = 0 }, () => DataMgr.GameExperience.Value = 9);
            Assert.Equal("Lv.1", game.Find("HallUI/btn_pass/number_text").text);
            Assert.True(game.Find("HallUI/btn_pass/red").visible);
            Assert.Null(game.Click("HallUI/btn_pass"));
            game.Wait(1);
            Assert.Null(game.Click("PassViewUI/pass_list/0/free_item/btn_claim"));
            game.Wait(1);
            Assert.Null(game.Click("RewardUI/btn_collect"));
            game.Wait(3);
            Assert.Equal(100, DataMgr.Coin.Value);
            Assert.Equal(new[] { 1 }, SaveData.GetSaveObject().battle_pass_freelist);
            Assert.Null(game.Click("PassViewUI/pass_list/0/pay_item/btn_claim"));
            game.Wait(1);
            Assert.Contains("PassunlockUI", Steps.Windows(game));
            for (var ads = 0; ads < 40 && Steps.State(game, "PassunlockUI/btn_buypass", "buy_state") == 0; ads++)
            {
                game.Click("PassunlockUI/btn_buypass");
                game.Wait(121);
            }
            Assert.Null(game.Click("PassunlockUI/btn_buypass"));
            game.Wait(2);
            Assert.True(SaveData.GetSaveObject().is_get_battlepass);
            Assert.DoesNotContain("PassunlockUI", Steps.Windows(game));
            // The unlock is in the player's saved data (written by the next autosave).
            game.Wait(16);
            Assert.True(ES3.Load<Saveobject>("SaveObject").is_get_battlepass);
            Assert.Null(game.Click("PassViewUI/pass_list/0/pay_item/btn_claim"));
            game.Wait(1);
            Assert.Equal(2, DataMgr.PropRemoveNum.Value);
            Assert.Null(game.Click("PassViewUI/close"));
            game.Wait(1);
            Assert.False(game.Find("HallUI/btn_pass/red").visible);
        }

        private const string DeviceVariable = "HALL_TESTS_DEVICE";

        private static void SignInOnTheFirstDay()
        {
            using var game = OnDay(0);
            Assert.True(game.Find("HallUI/btn_sign/red").visible);
            Assert.Null(game.Click("HallUI/btn_sign"));
            game.Wait(1);
            Assert.Equal(1, Steps.State(game, "SignInViewUI/btn_1"));
            Assert.Null(game.Click("SignInViewUI/btn_collect"));
            game.Wait(3);
            Assert.Equal(60, DataMgr.Coin.Value);
            Assert.Equal(3, Steps.State(game, "SignInViewUI/btn_1"));
            Assert.Null(game.Click("SignInViewUI/close"));
            game.Wait(1);
            Assert.False(game.Find("HallUI/btn_sign/red").visible);
            Assert.Null(game.Click("HallUI/btn_sign"));
            game.Wait(1);
            Assert.Equal(0, Steps.State(game, "SignInViewUI/btn_2"));
            game.Click("SignInViewUI/btn_collect");
            game.Wait(3);
            Assert.Equal(60, DataMgr.Coin.Value);
            Assert.Single(DataMgr.SignState.Value);
            game.Quit();
        }

        private static void SignInOnTheNextDay()
        {
            using var game = OnDay(1);
            Assert.True(game.Find("HallUI/btn_sign/red").visible);
            Assert.Null(game.Click("HallUI/btn_sign"));
            game.Wait(1);
            Assert.Equal(new[] { 3, 1 }, new[] { 1, 2 }.Select(day => Steps.State(game, $"SignInViewUI/btn_{day}")));
            Assert.Null(game.Click("SignInViewUI/btn_collect"));
            game.Wait(3);
            Assert.Equal(75, DataMgr.Coin.Value);
            Assert.Equal(2, DataMgr.SignState.Value.Count);
            game.Quit();
        }

        private static void ComeBackAfterAMissedDay()
        {
            using var game = OnDay(3);
            Assert.Empty(DataMgr.SignState.Value);
            Assert.Null(game.Click("HallUI/btn_sign"));
            game.Wait(1);
            Assert.Equal(new[] { 1, 0 }, new[] { 1, 2 }.Select(day => Steps.State(game, $"SignInViewUI/btn_{day}")));
        }

        private static void Wheel()
        {
            using var game = Steps.Enter(new GameServerOptions());
            Assert.Null(game.Click("HallUI/btn_wheel"));
            game.Wait(1);
            for (var spin = 1; spin <= 5; spin++)
            {
                var coin = DataMgr.Coin.Value;
                Assert.Null(game.Click("WheelViewUI/btn_spin"));
                game.Wait(10);
                Assert.Null(game.Click("RewardUI/btn_collect"));
                game.Wait(2);
                Assert.True(DataMgr.Coin.Value > coin);
                Assert.Equal(spin, DataMgr.ThisDayWatchSlyderVideoNum.Value);
                Assert.NotNull(game.Click("WheelViewUI/btn_spin"));
                game.Wait(60);
            }
            Assert.Equal(2, Steps.State(game, "WheelViewUI/btn_spin", "cont_state"));
            Assert.NotNull(game.Click("WheelViewUI/btn_spin"));
            Assert.Equal(5, DataMgr.VideoWatchCount.Value);
        }

        private static void Tasks()
        {
            using var game = Steps.Enter(new GameServerOptions(), () => DataMgr.GameLevel.Value = 2);
            Assert.True(game.Find("HallUI/btn_task/red").visible);
            Assert.Null(game.Click("HallUI/btn_wheel"));
            game.Wait(1);
            Assert.Null(game.Click("WheelViewUI/btn_spin"));
            game.Wait(10);
            Assert.Null(game.Click("RewardUI/btn_collect"));
            game.Wait(2);
            Assert.Null(game.Click("WheelViewUI/close"));
            game.Wait(1);
            Assert.Null(game.Click("HallUI/btn_task"));
            game.Wait(1);
            Assert.Equal("ad", ((GComponent)game.Find("NewTaskUI/com_tab")).GetController("select").selectedPage);
            ClaimFirstTask(game, "Watch 1 videos");
            Assert.Equal(new[] { 1 }, SaveData.GetSaveObject().ad_task_record);
            Assert.Null(game.Click("NewTaskUI/com_tab/btn_pass"));
            game.Wait(1);
            ClaimFirstTask(game, "Pass 1 levels");
            Assert.Equal(new[] { 1 }, SaveData.GetSaveObject().pass_task_record);
            Assert.Null(game.Click("NewTaskUI/btn_close"));
            game.Wait(1);
            Assert.Null(game.Click("HallUI/btn_play"));
            game.Wait(310);
            Assert.Null(game.Click("RainPlayUI/btn_game_menu"));
            game.Wait(1);
            Assert.Null(game.Click("MenuUI/btn_back_home"));
            game.Wait(3);
            Assert.True(game.Find("HallUI/btn_task/red").visible);
            Assert.Null(game.Click("HallUI/btn_task"));
            game.Wait(1);
            ClaimFirstTask(game, "Play for 5 minutes");
            Assert.Equal(new[] { 1 }, SaveData.GetSaveObject().time_task_record);
            Assert.Null(game.Click("NewTaskUI/btn_close"));
            game.Wait(1);
            Assert.False(game.Find("HallUI/btn_task/red").visible);
        }

        // Claims the first task of the open tab at its plain amount, which the tab then shows as
        // collected at its end.
        private static void ClaimFirstTask(GameDriver game, string task)
        {
            var coin = DataMgr.Coin.Value;
            Assert.Equal(task, game.Find("NewTaskUI/list/0/content_text").text);
            Assert.Null(game.Click("NewTaskUI/list/0/btn_claim"));
            game.Wait(1);
            Assert.Null(game.Click("GetTaskRewardUI/btn_claim"));
            game.Wait(3);
            Assert.Equal(coin + 20, DataMgr.Coin.Value);
            var last = $"NewTaskUI/list/{((GList)game.Find("NewTaskUI/list")).numItems - 1}/btn_claim";
            Assert.Equal("Collected", game.Find(last).text);
            Assert.Null(game.Click(last));
            game.Wait(1);
            Assert.DoesNotContain("GetTaskRewardUI", Steps.Windows(game));
        }

        private static void Egg()
        {
            using var game = Steps.Enter(new GameServerOptions());
            Assert.Null(game.Click("HallUI/btn_egg"));
            game.Wait(1);
            Assert.Null(game.Click("EggViewUI/egg_item2"));
            game.Wait(3);
            Assert.Null(game.Click("EggViewUI/btn_claim"));
            game.Wait(3);
            Assert.InRange(DataMgr.Coin.Value, 50 + 20, 50 + 80);
            Assert.DoesNotContain("EggViewUI", Steps.Windows(game));
            Assert.True(game.Find("HallUI/btn_egg/times").visible);
            Assert.Null(game.Click("HallUI/btn_egg"));
            game.Wait(1);
            Assert.DoesNotContain("EggViewUI", Steps.Windows(game));
            game.Wait(3605);
            Assert.False(game.Find("HallUI/btn_egg/times").visible);
            Assert.Null(game.Click("HallUI/btn_egg"));
            game.Wait(1);
            Assert.Contains("EggViewUI", Steps.Windows(game));
        }

        private static void Settings()
        {
            using var game = Steps.Enter(new GameServerOptions());
            Assert.Null(game.Click("HallUI/btn_setting"));
            game.Wait(1);
            Assert.Null(game.Click("MenuUI/btn_us"));
            game.Wait(0.1f);
            Assert.Contains("Opening your mail app...", game.Show());
            game.Wait(1);
            Assert.Null(game.Click("MenuUI/btn_music"));
            game.Wait(1);
            Assert.Null(game.Click("MenuUI/btn_sound"));
            game.Wait(1);
            Assert.Equal(new[] { 0, 0 }, new[] { "IsOpenBGM", "IsOpenEffect" }.Select(key => PlayerPrefs.GetInt(key, 1)));
            Assert.Equal(0, Steps.State(game, "MenuUI/btn_music", "on_off"));
            Assert.Null(game.Type("MenuUI/edit_name/input", "   "));
            Assert.Null(game.Click("MenuUI/btn_amend"));
            game.Wait(0.1f);
            Assert.Contains("Please enter some text.", game.Show());
            game.Wait(1);
            Assert.Equal("Player100001", DataMgr.PlayerName.Value);
            Assert.Null(game.Type("MenuUI/edit_name/input", "Alice"));
            Assert.Null(game.Click("MenuUI/btn_amend"));
            game.Wait(1);
            Assert.Equal("Alice", game.Find("HallUI/text_name").text);
            Assert.Null(game.Click("MenuUI/btn_restore"));
            game.Wait(1);
            Assert.Null(game.Click("MenuUI/btn_language"));
            game.Wait(1);
            Assert.Null(game.Click("MenuUI/list/1"));
            game.Wait(1);
            Assert.Equal("Niveau 1", game.Find("HallUI/btn_play/text_lv").text);
            Assert.Null(game.Click("MenuUI/btn_close"));
            game.Wait(1);
            Assert.Null(game.Click("MenuUI/btn_head"));
            game.Wait(1);
            Assert.Equal("Alice", ((GTextInput)game.Find("MenuUI/edit_name/input")).text);
            Assert.Null(game.Type("MenuUI/edit_name/input", ""));
            Assert.Null(game.Click("MenuUI/edit_name/btn_amend"));
            game.Wait(0.1f);
            Assert.Contains("Veuillez saisir un texte.", game.Show());
            game.Wait(1);
            Assert.Null(game.Type("MenuUI/edit_name/input", "Bob"));
            Assert.Null(game.Click("MenuUI/edit_name/btn_amend"));
            game.Wait(1);
            Assert.Equal("Bob", game.Find("HallUI/text_name").text);
            Assert.Null(game.Click("MenuUI/list/2"));
            game.Wait(1);
            Assert.Null(game.Click("MenuUI/btn_update"));
            game.Wait(1);
            Assert.Equal(3, DataMgr.PlayerAvatarId.Value);
            Assert.Null(game.Click("MenuUI/btn_back"));
            game.Wait(1);
            Assert.Equal(new[] { "HallUI" }, Steps.Windows(game));
        }

        // The same device on a later day: the persistent folder of the day before, and a server
        // whose clock reads noon of that day (the account is not new to it).
        private static GameDriver OnDay(int day)
        {
            Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", Environment.GetEnvironmentVariable(DeviceVariable));
            return Steps.Enter(new GameServerOptions
            {
                ClockOffsetSeconds = (long)(DateTime.Today.AddDays(day).AddHours(12) - DateTime.Now).TotalSeconds,
                NewPlayer = day == 0 ? NewPlayerMode.Auto : NewPlayerMode.Never
            });
        }
    }
}
