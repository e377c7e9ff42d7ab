using System;
using System.Linq;
using GameServer;
using GartaZa;
using Player;
using TCJPLYRM1xJTSDK;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The scenarios set static flags such as TCJPLYRM1xJTSDKManager.PurchasesPaid and never reset
    /// them, and read balances from static DataMgr fields, so each one goes through Isolated.Run
    /// instead of running inline.
    /// </summary>
    public class ShopTests
    {
        [Fact]
        public void The_free_coin_pack_pays_once_per_cooldown() => Isolated.Run(FreePackPaysOncePerCooldown);

        [Fact]
        public void Watched_ads_buy_a_coin_pack_in_ad_pay_mode() => Isolated.Run(AdCreditsBuyCoinPack);

        [Fact]
        public void A_store_purchase_ends_unpaid_and_paid_delivers_once() => Isolated.Run(StorePurchaseUnpaidThenPaid);

        [Fact]
        public void A_VIP_subscription_ends_unpaid_and_paid_grants_its_privileges() => Isolated.Run(VipSubscriptionUnpaidThenPaid);

        [Fact]
        public void A_web_pay_order_ends_unpaid_and_paid_delivers_once() => Isolated.Run(WebPayUnpaidThenPaid);

        [Fact]
        public void The_lucky_and_remove_ads_packs_are_bought_once_when_paid() => Isolated.Run(LuckyPacksPaid);

        [Fact]
        public void Watched_ads_buy_the_remove_ads_pack_in_ad_pay_mode() => Isolated.Run(RemoveAdsPackForAds);

        [Fact]
        public void A_reward_dialog_pays_its_value_or_a_multiple_from_its_wheel() => Isolated.Run(RewardDialogPaysOrMultiplies);

        [Fact]
        public void The_new_player_bonus_is_paid_once() => Isolated.Run(NewPlayerBonusOnce);

        [Fact]
        public void In_gift_mode_the_new_player_bonus_adds_cash_and_its_award() => Isolated.Run(NewPlayerBonusInGiftMode);

        [Fact]
        public void The_lucky_pack_pops_up_once_a_day_after_some_play() => Isolated.Run(LuckyPackDailyPop);

        [Fact]
        public void Every_third_counted_action_shows_an_interstitial_until_ads_are_removed() => Isolated.Run(InterstitialCadence);

        [Fact]
        public void A_spend_takes_every_currency_asked_or_none() => Isolated.Run(SpendAllOrNothing);

        private static void FreePackPaysOncePerCooldown()
        {
            // Row 0 pays 100 coins per claim (50 → 150 → 250). A 60-second cooldown keeps the wait
            // short.
            var config = Steps.ServedConfig(("Paidcoins", rows => rows[0]["receive_CD"] = 60));
            using var game = Steps.Enter(new GameServerOptions { ConfigRoot = config });
            // 50 coins is the new player bonus every scenario starts with.
            Assert.Equal(50, DataMgr.Coin.Value);
            Assert.Null(game.Click("btn_shop"));
            game.Wait(1);
            Assert.Null(game.Click("BuygoldUI/gold_list/0/btn_buy"));
            game.Wait(3);
            Assert.Equal(150, DataMgr.Coin.Value);
            Assert.Contains("text_gold: 150", game.Show());
            // The landed coins played their effect.
            Assert.Contains("[FXWndUI]", game.Show());
            // During the cooldown the row shows the time left, and a tap gives nothing.
            Assert.Matches(@"^00:00:\d\d$", game.Find("BuygoldUI/gold_list/0/btn_buy/btn_text").text);
            Assert.Null(game.Click("BuygoldUI/gold_list/0/btn_buy"));
            game.Wait(3);
            Assert.Equal(150, DataMgr.Coin.Value);
            // Counted from the claim, 3 + 3 + 60 = 66 seconds have passed, which is past the
            // 60-second cooldown set above.
            game.Wait(60);
            Assert.Equal("Free", game.Find("BuygoldUI/gold_list/0/btn_buy/btn_text").text);
            Assert.Null(game.Click("BuygoldUI/gold_list/0/btn_buy"));
            game.Wait(3);
            Assert.Equal(250, DataMgr.Coin.Value);
        }

        private static void AdCreditsBuyCoinPack()
        {
            using var game = Steps.Enter(new GameServerOptions { Enwp = 0 });
            Assert.Null(game.Click("btn_shop"));
            game.Wait(1);
            // Five watched ads buy row 1 (500 coins); with none, a tap exchanges nothing.
            Assert.Equal("5 ADs", game.Find("BuygoldUI/gold_list/1/btn_buy/btn_text").text);
            Assert.Null(game.Click("BuygoldUI/gold_list/1/btn_buy"));
            game.Wait(1);
            Assert.Equal(50, DataMgr.Coin.Value);
            for (var i = 0; i < 5; i++)
            {
                Assert.Null(game.Click("BuygoldUI/btn_watch"));
                game.Wait(1);
                // AdWatchCount is the spendable ad credit and rises by one per watched ad.
                Assert.Equal(i + 1, DataMgr.AdWatchCount.Value);
                // The ad button waits out Common.exchangeCD (120 s) before the next ad.
                Assert.False(game.Find("BuygoldUI/btn_watch").enabled);
                game.Wait(120);
            }
            // VideoWatchCount is not spent by the exchange; only AdWatchCount drops to 0 below.
            Assert.Equal(5, DataMgr.VideoWatchCount.Value);
            Assert.Contains("text_my_ads: 5", game.Show());
            Assert.Null(game.Click("BuygoldUI/gold_list/1/btn_buy"));
            game.Wait(3);
            // 50 starting coins plus row 1's 500 make 550.
            Assert.Equal(550, DataMgr.Coin.Value);
            Assert.Equal(0, DataMgr.AdWatchCount.Value);
            // Paying with ads never creates a server order.
            Assert.Empty(game.Server.State.Orders());
        }

        private static void StorePurchaseUnpaidThenPaid()
        {
            using var game = Steps.Enter(new GameServerOptions());
            Assert.Null(game.Click("btn_shop"));
            game.Wait(1);
            Assert.Equal("$1.99", game.Find("BuygoldUI/gold_list/1/btn_buy/btn_text").text);
            Assert.Null(game.Click("BuygoldUI/gold_list/1/btn_buy"));
            // The loading overlay is up at once, before any wait.
            Assert.Contains("[PayloadingUI]", game.Show());
            game.Wait(3);
            Assert.DoesNotContain("[PayloadingUI]", game.Show());
            // An unpaid purchase closes the overlay within 3 seconds and delivers nothing.
            Assert.Equal(50, DataMgr.Coin.Value);

            // From here on, store purchases in this scenario succeed.
            TCJPLYRM1xJTSDKManager.PurchasesPaid = true;
            Assert.Null(game.Click("BuygoldUI/gold_list/1/btn_buy"));
            game.Wait(10);
            Assert.DoesNotContain("[PayloadingUI]", game.Show());
            // After 10 seconds the 500 coins have landed once: 50 + 500 = 550.
            Assert.Equal(550, DataMgr.Coin.Value);
            Assert.Contains("text_gold: 550", game.Show());
        }

        private static void VipSubscriptionUnpaidThenPaid()
        {
            using var game = Steps.Enter(new GameServerOptions(), () => DataMgr.GameLevel.Value = 3);
            // The locked secret albums offer the VIP club.
            Assert.Null(game.Click("btn_secret"));
            game.Wait(1);
            Assert.Null(game.Click("SecretUnlockUI/btn_subscribe"));
            game.Wait(1);
            Assert.Contains("[VipClubViewUI]", game.Show());
            Assert.Equal("$99.99", game.Find("VipClubViewUI/btn_year/text_price").text);
            Assert.Null(game.Click("VipClubViewUI/btn_year"));
            game.Wait(1);
            Assert.Null(game.Click("VipClubViewUI/btn_sub"));
            Assert.Contains("[PayloadingUI]", game.Show());
            game.Wait(10);
            Assert.DoesNotContain("[PayloadingUI]", game.Show());
            // -1 is the VipLevel of a player without VIP.
            Assert.Equal(-1, DataMgr.VipLevel.Value);

            TCJPLYRM1xJTSDKManager.PurchasesPaid = true;
            Assert.Null(game.Click("VipClubViewUI/btn_sub"));
            game.Wait(10);
            Assert.DoesNotContain("[PayloadingUI]", game.Show());
            Assert.Equal(3, DataMgr.VipLevel.Value);
            var days = (DataMgr.VipExpirationTime.Value - DateTimeOffset.UtcNow.ToUnixTimeSeconds()) / 86400.0;
            // The 364.9–365 range leaves room for time passing between the grant and this check.
            Assert.InRange(days, 364.9, 365);
            Assert.Contains("vip_lv = 3", game.Show());
            // The year's VIP unlocks the secret albums: the hall's button no longer offers them.
            Assert.Null(game.Click("VipClubViewUI/btn_close"));
            game.Wait(1);
            Assert.Null(game.Click("btn_secret"));
            game.Wait(1);
            Assert.DoesNotContain("[SecretUnlockUI]", game.Show());
        }

        private static void WebPayUnpaidThenPaid()
        {
            // Gift mode with Common.PayRate 0 sends every purchase to web pay.
            var config = Steps.ServedConfig(("Common", common => common["PayRate"] = 0));
            using var game = Steps.Enter(new GameServerOptions { IsMagic = true, ConfigRoot = config });
            // No gift-mode screen leads to a shop: the VIP club opens by the message that the
            // unlock screens send.
            UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.VipClubViewUI_Open, 0);
            game.Wait(1);
            Assert.Null(game.Click("VipClubViewUI/btn_sub"));
            Assert.Contains("[PayloadingUI]", game.Show());
            game.Wait(3);
            // Exactly one order is sent for the tap, and it stays unpaid.
            var order = Assert.Single(game.Server.State.Orders());
            Assert.Equal("shop/paMPayIn", order.Path);
            Assert.Equal(999, order.Amount);
            Assert.DoesNotContain("[PayloadingUI]", game.Show());
            Assert.Equal(-1, DataMgr.VipLevel.Value);

            // The player pays in the browser before coming back to the game.
            Assert.Null(game.Click("VipClubViewUI/btn_sub"));
            // Waiting only one frame step lets the second order exist before it is marked paid, as
            // if paid in the browser while the client still waits.
            game.Wait(GameDriver.FrameStep);
            // The first, unpaid order is still on the server, so the new order is picked by an id
            // different from it.
            order = game.Server.State.Orders().Single(o => o.OrderId != order.OrderId);
            Assert.True(game.Server.State.MarkOrderPaid(order.OrderId));
            game.Wait(20);
            Assert.DoesNotContain("[PayloadingUI]", game.Show());
            // btn_sub without picking the year gives level 1 for 7 days.
            Assert.Equal(1, DataMgr.VipLevel.Value);
            var days = (DataMgr.VipExpirationTime.Value - DateTimeOffset.UtcNow.ToUnixTimeSeconds()) / 86400.0;
            Assert.InRange(days, 6.9, 7);
        }

        private static void LuckyPacksPaid()
        {
            using var game = Steps.Enter(new GameServerOptions());
            Assert.Null(game.Click("btn_noads"));
            game.Wait(1);
            Assert.Equal("$1.99", game.Find("LuckyPackUI/btn_max_pack").text);
            Assert.Null(game.Click("LuckyPackUI/btn_max_pack"));
            game.Wait(3);
            Assert.DoesNotContain("[PayloadingUI]", game.Show());
            Assert.Equal(50, DataMgr.Coin.Value);
            // Unpaid, the pack grants no props and is not marked as bought.
            Assert.Equal(0, DataMgr.PropRemoveNum.Value);
            Assert.False(SaveData.GetSaveObject().is_get_packreward);

            TCJPLYRM1xJTSDKManager.PurchasesPaid = true;
            Assert.Null(game.Click("LuckyPackUI/btn_max_pack"));
            game.Wait(5);
            // Paidgift row 0: 500 coins and three of each prop, once.
            Assert.Equal(550, DataMgr.Coin.Value);
            Assert.Equal(3, DataMgr.PropRemoveNum.Value);
            Assert.Equal(3, DataMgr.PropBackNum.Value);
            Assert.Equal(3, DataMgr.PropRefreshNum.Value);
            Assert.True(SaveData.GetSaveObject().is_get_packreward);
            // A disabled button keeps the pack from being bought twice.
            Assert.False(game.Find("LuckyPackUI/btn_max_pack").enabled);

            // Paidgift row 1: 300 coins and no ads for Common.RemoveADsPackDuration (24) hours.
            Assert.Null(game.Click("LuckyPackUI/btn_max_remove"));
            game.Wait(5);
            // 550 + 300 = 850.
            Assert.Equal(850, DataMgr.Coin.Value);
            Assert.True(SaveData.GetSaveObject().is_get_removead);
            var hours = (SaveData.GetSaveObject().remove_ad_time - GameHelper.GetNowTime()) / 3600.0;
            Assert.InRange(hours, 23.9, 24);
            Assert.False(game.Find("LuckyPackUI/btn_max_remove").enabled);
            // About 5 seconds into the 24 hours, the countdown reads 23:59:ss.
            Assert.Matches(@"^23:59:\d\d$", game.Find("LuckyPackUI/btn_max_remove").text);
        }

        private static void RemoveAdsPackForAds()
        {
            // With exchangeCD 1 instead of 120, each 3-second wait is enough before the next ad.
            var config = Steps.ServedConfig(("Common", common => common["exchangeCD"] = 1));
            using var game = Steps.Enter(new GameServerOptions { Enwp = 0, ConfigRoot = config });
            Assert.Null(game.Click("btn_noads"));
            game.Wait(1);
            // Paidgift row 1 costs 15 watched ads; below that its button shows an ad.
            for (var i = 0; i < 15; i++)
            {
                Assert.Null(game.Click("LuckyPackUI/btn_buyremovead"));
                game.Wait(3);
            }
            Assert.Equal(15, DataMgr.AdWatchCount.Value);
            Assert.False(SaveData.GetSaveObject().is_get_removead);
            Assert.Contains("ads: 15", game.Show());
            // With 15 credits, the sixteenth tap buys the pack instead of showing an ad.
            Assert.Null(game.Click("LuckyPackUI/btn_buyremovead"));
            game.Wait(3);
            Assert.Equal(0, DataMgr.AdWatchCount.Value);
            // 50 + 300 = 350, paid for with the 15 credits.
            Assert.Equal(350, DataMgr.Coin.Value);
            Assert.True(SaveData.GetSaveObject().is_get_removead);
            Assert.InRange((SaveData.GetSaveObject().remove_ad_time - GameHelper.GetNowTime()) / 3600.0, 23.9, 24);
            Assert.Empty(game.Server.State.Orders());
        }

        private static void RewardDialogPaysOrMultiplies()
        {
            // One free multiplier spin; the next one needs a rewarded video.
            var config = Steps.ServedConfig(("Common", common => common["FreeClaims"] = 1));
            using var game = Steps.Enter(new GameServerOptions { ConfigRoot = config });
            Assert.Null(game.Click("btn_wheel"));
            game.Wait(1);
            var coins = DataMgr.Coin.Value;
            var value = SpinTheLuckyWheel(game);
            // Collecting pays the face value without a multiplier.
            Assert.Null(game.Click("RewardUI/btn_collect"));
            game.Wait(0.5f);
            // The coins fly to the counter, which counts up to the new balance.
            Assert.Contains("text_Add: +" + value, game.Show());
            game.Wait(5);
            Assert.DoesNotContain("[RewardUI]", game.Show());
            Assert.Equal(coins + value, DataMgr.Coin.Value);
            Assert.Contains("text_gold: " + (coins + value), game.Show());

            // Pass 0 uses the one free multiplier claim and pass 1 needs a rewarded video, so the
            // loop order matters.
            foreach (var videos in new[] { 0, 1 })
            {
                // The wheel waits out Common.wheelTimes[1] (60 s) between spins.
                game.Wait(60);
                coins = DataMgr.Coin.Value;
                var watched = DataMgr.VideoWatchCount.Value;
                value = SpinTheLuckyWheel(game);
                Assert.Null(game.Click("RewardUI/btn_multi"));
                game.Wait(60);
                Assert.DoesNotContain("[RewardUI]", game.Show());
                // The rate comes from the balance change with integer division, and the next line
                // checks that the change is an exact multiple; a 40-coin reward at rate 3 adds
                // 120.
                var rate = (DataMgr.Coin.Value - coins) / value;
                Assert.Equal(coins + rate * value, DataMgr.Coin.Value);
                Assert.Contains(rate, new[] { 2, 3, 4, 5, 10 });
                // The spin itself counts one video. The second pass counts one more because the
                // single free claim was used on the first pass.
                Assert.Equal(1 + videos, DataMgr.VideoWatchCount.Value - watched);
            }
            // Three rewards were paid, two of them multiplied, and LargeRewardNum ends at 2.
            Assert.Equal(2, SaveData.GetSaveObject().LargeRewardNum);
        }

        /// <summary>
        /// Spins the open lucky wheel (a rewarded video) and returns the coins its reward dialog
        /// offers.
        /// </summary>
        private static int SpinTheLuckyWheel(GameDriver game)
        {
            Assert.Null(game.Click("WheelViewUI/btn_spin"));
            game.Wait(10);
            Assert.Contains("[RewardUI]", game.Show());
            // The dialog's number must parse as an int, and the collect button shows the same
            // figure.
            var value = int.Parse(game.Find("RewardUI/text_num").text);
            Assert.Equal(value.ToString(), game.Find("RewardUI/btn_collect").text);
            return value;
        }

        private static void NewPlayerBonusOnce()
        {
            using var game = Steps.Enter(new GameServerOptions());
            Assert.Equal(50, DataMgr.Coin.Value);
            // Outside gift mode the bonus pays coins only, with no cash.
            Assert.True(DataMgr.GetFirstReaward.Value);
            Assert.Equal(0m, DataMgr.Ticket.Value);
            // The tile puzzle and the hall, entered again, pay no more.
            Assert.Null(game.Click("HallUI/btn_play"));
            game.Wait(3);
            Assert.Null(game.Click("RainPlayUI/btn_game_menu"));
            game.Wait(1);
            Assert.Null(game.Click("MenuUI/btn_back_home"));
            game.Wait(3);
            Assert.Contains("[HallUI]", game.Show());
            Assert.Equal(50, DataMgr.Coin.Value);
        }

        private static void NewPlayerBonusInGiftMode()
        {
            using var game = Steps.Enter(new GameServerOptions { IsMagic = true });
            // 50 coins, and Common.InitialNum (5) times ExchangeRate.Multi (1) in cash.
            Assert.Equal(50, DataMgr.Coin.Value);
            // 5 × 1 = 5 in cash.
            Assert.Equal(5m, DataMgr.Ticket.Value);
            Assert.Contains("[PettyAwardUI]", game.Show());
        }

        private static void LuckyPackDailyPop()
        {
            using var game = Steps.Enter(new GameServerOptions());
            Assert.Null(game.Click("HallUI/btn_play"));
            game.Wait(3);
            Assert.DoesNotContain("[LuckyPackUI]", game.Show());
            // It waits for Common.Activetimes (5) minutes of play.
            game.Wait(300);
            Assert.Contains("[LuckyPackUI]", game.Show());
            Assert.True(SaveData.GetSaveObject().is_autopack_show);
            Assert.Null(game.Click("LuckyPackUI/btn_close"));
            // Once the pack has popped today, another five minutes of play does not bring it back.
            game.Wait(300);
            Assert.DoesNotContain("[LuckyPackUI]", game.Show());
        }

        private static void InterstitialCadence()
        {
            // Common.playtimes (3) counted actions, then an interstitial at interstitialtype
            // percent (here always); egg smashes count and may follow each other at once.
            var config = Steps.ServedConfig(("Common", common =>
            {
                common["interstitialtype"] = 100;
                // Short egg and ad cooldowns let counted actions follow each other within the
                // waits below.
                common["eggCD"] = 1;
                common["exchangeCD"] = 1;
            }));
            using var game = Steps.Enter(new GameServerOptions { Enwp = 0, ConfigRoot = config });
            SmashAnEgg(game);
            SmashAnEgg(game);
            Assert.Equal(0, SaveData.GetSaveObject().InterstitialPLayNum);
            SmashAnEgg(game);
            // The third counted action shows the first interstitial.
            Assert.Equal(1, SaveData.GetSaveObject().InterstitialPLayNum);

            // A rewarded video starts the count again.
            SmashAnEgg(game);
            SmashAnEgg(game);
            Assert.Null(game.Click("HallUI/btn_shop"));
            game.Wait(1);
            Assert.Null(game.Click("BuygoldUI/btn_watch"));
            // This rewarded video resets the count after two smashes: smash six is the first
            // counted action again, and the third one, smash eight, raises the count to 2.
            game.Wait(3);
            Assert.Null(game.Click("BuygoldUI/btn_close"));
            game.Wait(1);
            SmashAnEgg(game);
            Assert.Equal(1, SaveData.GetSaveObject().InterstitialPLayNum);
            SmashAnEgg(game);
            SmashAnEgg(game);
            Assert.Equal(2, SaveData.GetSaveObject().InterstitialPLayNum);

            // The remove-ads pack, for 15 watched ads, stops them.
            Assert.Null(game.Click("HallUI/btn_noads"));
            game.Wait(1);
            // Credits from the shop's watched ad may already count toward the 15, so the loop
            // stops once the pack is bought. The cap of 20 ends the loop if the pack is never
            // granted.
            for (var i = 0; i < 20 && !SaveData.GetSaveObject().is_get_removead; i++)
            {
                Assert.Null(game.Click("LuckyPackUI/btn_buyremovead"));
                game.Wait(3);
            }
            Assert.True(SaveData.GetSaveObject().is_get_removead);
            Assert.Null(game.Click("LuckyPackUI/btn_close"));
            game.Wait(1);
            // Four actions would include a third counted one, yet the count stays at 2 once ads
            // are removed.
            for (var i = 0; i < 4; i++)
            {
                SmashAnEgg(game);
            }
            Assert.Equal(2, SaveData.GetSaveObject().InterstitialPLayNum);
        }

        private static void SmashAnEgg(GameDriver game)
        {
            Assert.Null(game.Click("HallUI/btn_egg"));
            game.Wait(1);
            Assert.Null(game.Click("EggViewUI/egg_item0"));
            game.Wait(5);
            Assert.Null(game.Click("EggViewUI/btn_claim"));
            game.Wait(5);
            Assert.DoesNotContain("[EggViewUI]", game.Show());
        }

        private static void SpendAllOrNothing()
        {
            using var game = Steps.Enter(new GameServerOptions { IsMagic = true });
            Assert.Equal(50, DataMgr.Coin.Value);
            Assert.Equal(5m, DataMgr.Ticket.Value);
            bool? result = null;
            // More cash than there is: neither currency is spent.
            ConsumeSystem.Consume(new[] { 101, 102 }, new[] { 30m, 6m }, ok => result = ok);
            Assert.False(result);
            Assert.Equal(50, DataMgr.Coin.Value);
            Assert.Equal(5m, DataMgr.Ticket.Value);
            // A check spends nothing.
            ConsumeSystem.CheckItem(new[] { 101, 102 }, new[] { 30m, 4.5m }, ok => result = ok);
            Assert.True(result);
            Assert.Equal(50, DataMgr.Coin.Value);
            // 50 − 30 = 20 coins and 5 − 4.5 = 0.5 cash, taken together.
            ConsumeSystem.Consume(new[] { 101, 102 }, new[] { 30m, 4.5m }, ok => result = ok);
            Assert.True(result);
            Assert.Equal(20, DataMgr.Coin.Value);
            Assert.Equal(0.5m, DataMgr.Ticket.Value);
            // An item that is no currency cannot be spent.
            ConsumeSystem.Consume(111, 1, ok => result = ok);
            Assert.False(result);
        }
    }
}
