using System;
using System.Linq;
using GameServer;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The web views: the hidden full-screen web view set up at a gift-mode start, the SDK web view
    /// of the arrow puzzle's button and the free web view of the "contact us" buttons. Outside the
    /// device they only log what they would show.
    /// </summary>
    public class WebViewTests
    {
        [Fact]
        public void The_gift_mode_start_sets_up_the_hidden_full_screen_web_view() => Isolated.Run(StartSetsUpHiddenWebView);

        [Fact]
        public void The_web_view_button_and_the_contact_link_open_the_web_view_screen() => Isolated.Run(ButtonsOpenWebViewScreen);

        private static void StartSetsUpHiddenWebView()
        {
            // Common.WVChance 100: the roll always picks the hidden web view over the SDK's.
            var log = Steps.Log();
            using var game = Steps.EnterArrowPuzzle(Steps.ServedConfig(("Common", common => common["WVChance"] = 100)));
            var setUp = log.Where(line => line.StartsWith("[WebviewManager]") || line.StartsWith("[LhorionSdk]")).ToList();
            Assert.DoesNotContain("[LhorionSdk] Init", setUp);
            Assert.Equal("[WebviewManager] SetFullScreen", setUp[0]);
            Assert.Equal("[WebviewManager] SetOffset 0 0", setUp[1]);
            Assert.StartsWith("[WebviewManager] SetPadding 0 0 0 ", setUp[2]);
            // RefreshUrl: one dark and one light link (the gift-mode one) of GameUrls, each counted
            // once today and reported as an impression.
            Assert.Equal("[WebviewManager] upDataH5times https://web.example/page 1 True", setUp[3]);
            Assert.Equal("[WebviewManager] upDataH5times https://web.example/light-gift 1 False", setUp[4]);
            Assert.Contains("dark=https://web.example/page light=https://web.example/light-gift gift=True", setUp[5]);
            Assert.Equal(new[]
            {
                "[WebviewManager] setFlyBtnTag True",
                "[WebviewManager] setRewardBtnTag True",
                "[WebviewManager] SetDarkThough True",
                "[WebviewManager] ShowH5View False",
                "[WebviewManager] SetBtn 100 200 60 60"
            }, setUp.Skip(6).Take(5));
            var impressions = game.Server.State.Posts().Where(p => p.Path == "event/h5Impressions").Select(p => JObject.Parse(p.Body)).ToList();
            Assert.Contains(impressions, body => body.ToString().Contains("https://web.example/page"));
            Assert.Contains(impressions, body => body.ToString().Contains("https://web.example/light-gift"));
        }

        private static void ButtonsOpenWebViewScreen()
        {
            // Common.WVChance -1: the roll always picks the SDK web view.
            var log = Steps.Log();
            using var game = Steps.EnterArrowPuzzle(Steps.ServedConfig(("Common", common => common["WVChance"] = -1)));
            Assert.Contains("[LhorionSdk] Init", log);
            Assert.DoesNotContain("[WebviewManager] SetFullScreen", log);

            // The arrow puzzle's web view button: the SDK web view over the game, with the game
            // camera off and the broadcast hidden until it closes.
            Assert.Null(game.Click("ArrowGameUI/btn_wv"));
            game.Wait(1);
            Assert.Contains("[H5UI]", game.Show());
            Assert.Contains(log, line => line.StartsWith("[LhorionSdk] Show web view"));
            Assert.DoesNotContain("[BroadcastUI]", game.Show());
            Assert.False(UnityEngine.GameObject.Find("GameCamera").GetComponent<UnityEngine.Camera>().enabled);
            Assert.Null(game.Click("H5UI/btn_close"));
            game.Wait(1);
            Assert.DoesNotContain("[H5UI]", game.Show());
            Assert.Contains("[LhorionSdk] Close web view", log);
            Assert.Contains("[BroadcastUI]", game.Show());
            Assert.True(UnityEngine.GameObject.Find("GameCamera").GetComponent<UnityEngine.Camera>().enabled);

            // The redeem code's "contact us" opens Common.X_ShopURL in the free web view.
            DataMgr.PettyState.Value = 3;
            DataMgr.PettyDateTime.Value = DateTime.Now.AddDays(-3).ToString("yyyy.MM.dd");
            Assert.Null(game.Click("btn_petty"));
            game.Wait(1);
            Assert.Null(game.Click("PettyAwardUI/btn_redeem"));
            game.Wait(1);
            Assert.Null(game.Click("RedeemCodeUI/btn_contact_us"));
            game.Wait(1);
            Assert.Null(game.Find("RedeemCodeUI"));
            Assert.Contains("[H5UI]", game.Show());
            Assert.Contains("[FreeWebView] Open https://shop.example/redeem", log);
            Assert.Null(game.Click("H5UI/btn_close"));
            game.Wait(1);
            Assert.Contains("[FreeWebView] Close https://shop.example/redeem", log);
        }
    }
}
