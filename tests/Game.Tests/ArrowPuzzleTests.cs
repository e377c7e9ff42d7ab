using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using FairyGUI;
using FGUI.Arrow_game;
using GameServer;
using GartaZa;
using Newtonsoft.Json.Linq;
using Player;
using Xunit;

namespace Game.Tests
{
    public class ArrowPuzzleTests
    {
        // The order in which the arrows of the first levels of all_levels.json can leave, each
        // tap on an arrow with nothing ahead of its head.
        private static readonly int[][] Solutions =
        {
            new[] { 3, 1, 4, 2 },
            new[] { 2, 3, 4, 1, 5, 6 },
            new[] { 3, 6, 5, 7, 8, 9, 4, 1, 2 },
            new[] { 2, 5, 4, 6, 3, 7, 9, 11, 12, 1, 8, 10 },
        };

        [Fact]
        public void A_level_from_the_start_is_won_by_taps_and_its_reward_claimed_as_cash() => Isolated.Run(LevelIsWonAndClaimed);

        [Fact]
        public void A_lost_level_is_played_again_or_revived_free_once_then_by_an_ad() => Isolated.Run(LostLevelIsPlayedAgainOrRevived);

        [Fact]
        public void Mid_level_rewards_and_the_multiplier_wheel_pay_cash_free_three_times_then_by_an_ad() => Isolated.Run(MidLevelRewardsAndWheel);

        [Fact]
        public void The_hint_and_delete_props_come_through_the_tips_screen_and_its_ad() => Isolated.Run(HintAndDeleteProps);

        [Fact]
        public void Theme_settings_and_zoom_change_the_board() => Isolated.Run(ThemeSettingsAndZoom);

        [Fact]
        public void The_level_start_banner_shows_the_levels_left_to_the_next_cash_out() => Isolated.Run(BannerInGiftMode);

        [Fact]
        public void The_level_start_banner_shows_the_level_when_the_tile_puzzle_starts() => Isolated.Run(BannerWithGiftModeOff);

        private static void LevelIsWonAndClaimed()
        {
            using var game = StartPuzzle(smallRewardRate: 100);
            var level = LevelFile()[0];
            Assert.Equal(1, DataMgr.GameLevel.Value);
            var board = Board(game);
            var origin = game.Find("ArrowGameUI/point");
            var dots = board.GetChildren().OfType<ArrorPoint>().ToList();
            Assert.Equal(16, dots.Count);
            Assert.Equal((origin.x + 3 * 60, origin.y + 2 * 60), (dots[11].x, dots[11].y));
            // Arrow 1 starts at point 5 and goes down, right: its head sits on point 10 pointing
            // right, its body is 2 steps of 6 samples less the one under the head.
            var head = Head(game, 1);
            Assert.Equal((origin.x + 120, origin.y + 120, 90f), (head.x, head.y, head.rotation));
            Assert.Equal(11, board.GetChildren().Count(c => c is LineTile && c.name == "Arrow_1"));
            Assert.Equal(level["arrows"].Count(), Heads(game).Count);

            // Arrow 1 is blocked by arrow 3: it bounces back and costs a heart, once.
            Tap(game, 1);
            Assert.Equal((origin.x + 120, origin.y + 120), (head.x, head.y));
            Assert.Equal(2, Hearts(game));
            Tap(game, 1);
            Assert.Equal(2, Hearts(game));

            // Arrow 3 slides out; each arrow that leaves mid-level pays a small cash reward.
            var ticket = DataMgr.Ticket.Value;
            Tap(game, 3);
            Assert.DoesNotContain(Heads(game), h => h.name == "Arrow_3");
            var small = DataMgr.Ticket.Value - ticket;
            Assert.InRange(small, 0.05m, 0.2m);

            Tap(game, 1, 4);
            ticket = DataMgr.Ticket.Value;
            Tap(game, 2);
            Assert.Empty(Heads(game));
            Assert.Equal(2, DataMgr.GameLevel.Value);
            var result = (FGUI.GameResult_08.com_end)game.Find("ArrowGameResultUI");
            Assert.Equal(1, result.win_lose.selectedIndex);
            // The last arrow pays no small reward; the level's reward is claimed into the cash
            // balance, and the next level's board comes up with full hearts.
            Assert.Equal(ticket, DataMgr.Ticket.Value);
            var award = Cash(result.text_award.text);
            Assert.Null(game.Click("ArrowGameResultUI/btn_claim"));
            UntilClosed(game, "ArrowGameResultUI");
            Assert.Equal(ticket + award, DataMgr.Ticket.Value);
            Assert.Equal("2", HostInput.ShownText((GTextField)game.Find("ArrowGameUI/text_level")));
            Assert.Equal(LevelFile()[1]["arrows"].Count(), Heads(game).Count);
            Assert.Equal(3, Hearts(game));
        }

        private static void LostLevelIsPlayedAgainOrRevived()
        {
            using var game = StartPuzzle();
            for (var i = 0; i < 3; i++)
            {
                Tap(game, Solutions[i]);
                Assert.Null(game.Click("ArrowGameResultUI/btn_claim"));
                UntilClosed(game, "ArrowGameResultUI");
            }
            Assert.Equal(4, DataMgr.GameLevel.Value);

            // Three blocked arrows take the three hearts: the level is lost and stays.
            Tap(game, 1, 3, 4);
            var result = (FGUI.GameResult_08.com_end)game.Find("ArrowGameResultUI");
            Assert.Equal(2, result.win_lose.selectedIndex);
            Assert.Equal(4, DataMgr.GameLevel.Value);
            // The loss page shows and offers no claim.
            Assert.DoesNotContain("btn_claim", game.Show());
            Assert.Equal("ArrowGameResultUI/btn_claim: hidden", game.Click("ArrowGameResultUI/btn_claim"));
            // Play again rebuilds the level.
            Assert.Null(game.Click("ArrowGameResultUI/com_arrow_end/btn_restart"));
            game.Wait(1);
            Assert.Null(game.Click("GameAgainUI/btn_restart"));
            game.Wait(1);
            Assert.Null(game.Find("GameAgainUI"));
            Assert.Equal(12, Heads(game).Count);
            Assert.Equal(3, Hearts(game));

            // Lost again: back, then revive, brings the loss screen whose first revive is free
            // and keeps the board.
            Tap(game, 7, 1, 3, 4);
            Assert.Null(game.Click("ArrowGameResultUI/com_arrow_end/btn_back"));
            game.Wait(1);
            Assert.Null(game.Click("GameAgainUI/btn_revive"));
            game.Wait(1);
            var videos = DataMgr.VideoWatchCount.Value;
            Assert.Equal("Free Revive", game.Find("GameResultUI/com_arrow_end/btn_watchAd").text);
            Assert.Null(game.Click("GameResultUI/com_arrow_end/btn_watchAd"));
            game.Wait(1);
            Assert.Null(game.Find("GameResultUI"));
            Assert.Equal(3, Hearts(game));
            Assert.Equal(11, Heads(game).Count);
            Assert.Equal(videos, DataMgr.VideoWatchCount.Value);

            // The arrows that already cost a heart cost none now; three others lose the level
            // again, and this revive takes an ad.
            Tap(game, 1, 8, 10, 11);
            Assert.Equal("Revive", game.Find("ArrowGameResultUI/com_arrow_end/btn_watchAd").text);
            Assert.Null(game.Click("ArrowGameResultUI/com_arrow_end/btn_watchAd"));
            game.Wait(1);
            Assert.Equal(videos + 1, DataMgr.VideoWatchCount.Value);
            Assert.Null(game.Find("ArrowGameResultUI"));
            Assert.Equal(3, Hearts(game));
            Assert.Equal(4, DataMgr.GameLevel.Value);
        }

        private static void MidLevelRewardsAndWheel()
        {
            using var game = StartPuzzle(rewardRate: 100);
            var videos = DataMgr.VideoWatchCount.Value;
            var solution = Solutions[0];
            for (var i = 0; i < solution.Length; i++)
            {
                Tap(game, solution[i]);
                var result = (FGUI.GameResult_08.com_end)game.Find("ArrowGameResultUI");
                Assert.Equal(1, result.win_lose.selectedIndex);
                var award = Cash(result.text_award.text);
                var ticket = DataMgr.Ticket.Value;
                // The wheel is free for the first Common.FreeClaims spins; then it takes an ad.
                var free = i < 3;
                Assert.Equal(free ? 1 : 0, ((FGUI.ZM_Common_01.btn_claim3)result.btn_mult).state.selectedIndex);
                Assert.Null(game.Click("ArrowGameResultUI/btn_mult"));
                Steps.Until(game, () => DataMgr.Ticket.Value != ticket, 8);
                Assert.Equal(videos + (free ? 0 : 1), DataMgr.VideoWatchCount.Value);
                // It stops on the rate rolled with the reward and pays the reward times it.
                var rate = int.Parse(((FGUI.LG_Common.wheel_)result.wheel.GetChild("wheel_")).item_4.text_rate.text.Substring(1));
                Assert.Equal(ticket + award * rate, DataMgr.Ticket.Value);
                Assert.Equal(i + 1, SaveData.GetSaveObject().LargeRewardNum);
                UntilClosed(game, "ArrowGameResultUI");
                // A mid-level reward leaves the board and the level as they are.
                Assert.Equal(i < solution.Length - 1 ? 1 : 2, DataMgr.GameLevel.Value);
                Assert.Equal(i < solution.Length - 1 ? solution.Length - 1 - i : 6, Heads(game).Count);
            }
        }

        private static void HintAndDeleteProps()
        {
            using var game = StartPuzzle();
            var videos = DataMgr.VideoWatchCount.Value;
            Assert.Null(game.Click("btn_hint"));
            game.Wait(1);
            Assert.Null(game.Click("ArrowTipsUI/btn_watch"));
            game.Wait(1);
            Assert.Equal(videos + 1, DataMgr.VideoWatchCount.Value);
            Assert.Null(game.Find("ArrowTipsUI"));
            // The finger points at one of the two arrows that can leave (3 and 4), never at a
            // blocked one.
            var finger = Board(game).GetChildren().OfType<com_finger>().Single();
            Assert.True(finger.visible);
            var hinted = new[] { 3, 4 }.Select(id => Head(game, id)).Where(h => (h.x - 20, h.y - 20) == (finger.x, finger.y)).ToList();
            Assert.Single(hinted);
            // The hint waits for its cool-down before it can be watched again.
            Assert.Null(game.Click("btn_hint"));
            game.Wait(1);
            var watch = (btn_watch)game.Find("ArrowTipsUI/btn_watch");
            Assert.Equal((false, 1), (watch.enabled, watch.can.selectedIndex));
            Assert.Null(game.Click("ArrowTipsUI/btn_close"));
            game.Wait(1);

            // Delete removes the next arrow tapped, blocked or not, for no heart; once.
            Assert.Null(game.Click("btn_clear"));
            game.Wait(1);
            Assert.Null(game.Click("ArrowTipsUI/btn_watch"));
            game.Wait(1);
            Assert.Equal(videos + 2, DataMgr.VideoWatchCount.Value);
            Assert.Null(game.Click("Arrow_1"));
            Assert.DoesNotContain(Heads(game), h => h.name == "Arrow_1");
            Assert.Equal(3, Hearts(game));
            Tap(game, 2);
            Assert.Equal(3, Heads(game).Count);
            Assert.Equal(2, Hearts(game));
            // Tapping the hinted arrow takes the finger away.
            Assert.Null(game.Click(hinted[0].name));
            Assert.False(finger.visible);
        }

        private static void ThemeSettingsAndZoom()
        {
            using var game = StartPuzzle();
            var board = Board(game);
            var dot = board.GetChildren().OfType<ArrorPoint>().First();
            var icon = (GImage)Head(game, 1).GetChild("icon");
            Assert.Equal((1, 0), (DataMgr.ArrowDarkTheme.Value, DataMgr.ArrowTheme.Value));
            Assert.Equal(UnityEngine.Color.black, icon.color);

            // Colours paint each arrow from the palette; the switch turns the dark theme off and
            // lightens the dots; the first theme paints the arrows white by day; the worm button picks
            // the second theme.
            Assert.Null(game.Click("btn_skin"));
            game.Wait(1);
            Assert.Null(game.Click("ArrowThemeUI/btn_colours"));
            game.Wait(1);
            Assert.Equal(2, DataMgr.ArrowTheme.Value);
            Assert.NotEqual(UnityEngine.Color.black, icon.color);
            Assert.Equal(icon.color, ((GGraph)board.GetChildren().OfType<LineTile>().First(t => t.name == "Arrow_1").GetChild("line")).color);
            Assert.Null(game.Click("ArrowThemeUI/btn_switch"));
            game.Wait(1);
            Assert.Equal(0, DataMgr.ArrowDarkTheme.Value);
            Assert.Equal(0, ((com_arrow_game)game.Find("ArrowGameUI")).mode.selectedIndex);
            UnityEngine.ColorUtility.TryParseHtmlString("#d4e3f2", out var light);
            Assert.Equal(light, dot.point.color);
            Assert.Null(game.Click("ArrowThemeUI/btn_dark"));
            game.Wait(1);
            Assert.Equal(UnityEngine.Color.white, icon.color);
            Assert.Null(game.Click("ArrowThemeUI/btn_worm"));
            game.Wait(1);
            Assert.Equal(1, DataMgr.ArrowTheme.Value);
            Assert.Null(game.Click("ArrowThemeUI/btn_close"));
            game.Wait(1);

            // The zoom slider scales the board from half to one and a half.
            var zoom = (GSlider)game.Find("ArrowGameUI/com_bottom/zoomSlide");
            Assert.True(HostInput.Slide(zoom, 0));
            Assert.Equal(0.5f, board.scaleX);
            Assert.True(HostInput.Slide(zoom, 50));
            Assert.Equal((1f, 1f), (board.scaleX, board.scaleY));

            // Settings: the speed slider sets the arrows' speed (shown again on the next open),
            // music and sound switch off, the name is saved on close.
            Tap(game, 3);
            Assert.Null(game.Click("btn_setting"));
            game.Wait(1);
            var speed = (GSlider)game.Find("ArrowSettingUI/speed_slide");
            Assert.Equal(60, speed.value, 3);
            Assert.True(HostInput.Slide(speed, 100));
            Assert.Null(game.Click("ArrowSettingUI/btn_music"));
            game.Wait(1);
            Assert.Null(game.Click("ArrowSettingUI/btn_sound"));
            game.Wait(1);
            Assert.Null(game.Type("ArrowSettingUI/edit_name/input", "Arrow Fan"));
            Assert.Null(game.Click("ArrowSettingUI/btn_close"));
            game.Wait(1);
            Assert.Null(game.Find("ArrowSettingUI"));
            Assert.False(SingletonUnity<AudioManager>.Instance.IsOpenBGM);
            Assert.Equal(0f, UnityEngine.PlayerPrefs.GetFloat("soundVolume", 1));
            Assert.Equal("Arrow Fan", DataMgr.PlayerName.Value);
            // Reopened, it shows the new speed; its restart button brings the level back.
            Assert.Null(game.Click("btn_setting"));
            game.Wait(1);
            Assert.Equal(100, ((GSlider)game.Find("ArrowSettingUI/speed_slide")).value, 3);
            Assert.Equal("Arrow Fan", ((GTextInput)game.Find("ArrowSettingUI/edit_name/input")).text);
            Assert.Equal(3, Heads(game).Count);
            Assert.Null(game.Click("ArrowSettingUI/btn_revive"));
            game.Wait(1);
            Assert.Null(game.Find("ArrowSettingUI"));
            Assert.Equal(4, Heads(game).Count);
        }

        private static void BannerInGiftMode()
        {
            // It opens when the statement shown on entry closes, with the first cash-out
            // (makeup 1) at level 5, and closes by itself.
            using var game = StartPuzzle();
            Assert.Equal("4", Banner(game));
            game.Wait(1);
            Assert.Null(game.Find("OpenGameUI"));
            // Each new level starts with it.
            Tap(game, Solutions[0]);
            Assert.Null(game.Click("ArrowGameResultUI/btn_claim"));
            Steps.Until(game, () => game.Find("OpenGameUI") != null, 3);
            Assert.Equal("3", Banner(game));
            game.Wait(1);
            Assert.Null(game.Find("OpenGameUI"));
        }

        private static void BannerWithGiftModeOff()
        {
            using var game = Steps.Enter(new GameServerOptions());
            Assert.Null(game.Click("HallUI/btn_play"));
            game.Wait(0.5f);
            Assert.NotNull(game.Find("RainPlayUI"));
            Assert.Equal("Level 1", game.Find("OpenGameUI/text_level").text);
            game.Wait(1.5f);
            Assert.Null(game.Find("OpenGameUI"));
        }

        // Starts the program with gift mode on, the remote config giving the chances (percent)
        // of a large and a small reward after each arrow that leaves mid-level, and enters the
        // arrow puzzle from the entry page.
        private static GameDriver StartPuzzle(int rewardRate = 0, int smallRewardRate = 0)
        {
            return Steps.EnterArrowPuzzle(Steps.ServedConfig(("Common", common =>
            {
                common["rewardrate"] = rewardRate;
                common["Smallrewardsrate"] = smallRewardRate;
            })));
        }

        private static string Banner(GameDriver game)
        {
            return HostInput.ShownText(((FGUI.ZM_Common_01.com_open_tips)game.Find("OpenGameUI/com_tips")).text_level_limit);
        }

        private static JArray LevelFile()
        {
            return (JArray)JObject.Parse(File.ReadAllText(Path.Combine(UnityEngine.Application.streamingAssetsPath, "all_levels.json")))["levels"];
        }

        // Taps the arrows in turn, each once the one before has left or bounced back.
        private static void Tap(GameDriver game, params int[] ids)
        {
            foreach (var id in ids)
            {
                Assert.Null(game.Click("Arrow_" + id));
                game.Wait(1);
            }
        }

        // Runs the game until the window has closed (at most 5 s).
        private static void UntilClosed(GameDriver game, string window)
        {
            Steps.Until(game, () => game.Find(window) == null, 5);
            Assert.Null(game.Find(window));
        }

        private static GComponent Board(GameDriver game)
        {
            return (GComponent)game.Find("ArrowGameUI/view_container_parent/panel");
        }

        private static List<ArrowEnd> Heads(GameDriver game)
        {
            return Board(game).GetChildren().OfType<ArrowEnd>().ToList();
        }

        private static ArrowEnd Head(GameDriver game, int id)
        {
            return Heads(game).Single(h => h.name == "Arrow_" + id);
        }

        private static int Hearts(GameDriver game)
        {
            var panel = (GComponent)game.Find("ArrowGameUI/HeartsPanel");
            return Enumerable.Range(1, 3).Count(i => panel.GetChild("xin_" + i).visible);
        }

        // An amount as the game shows cash, e.g. "$1.98".
        private static decimal Cash(string text)
        {
            return decimal.Parse(text.Substring(text.IndexOf('$') + 1), NumberStyles.Number, CultureInfo.CurrentCulture);
        }
    }
}
