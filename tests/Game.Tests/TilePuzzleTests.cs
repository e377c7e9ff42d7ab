using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using GameServer;
using GartaZa;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The tile puzzle (gift mode off): the board, the bar, the props, revive, the level picture
    /// choice, the level end, the extra bar slot and the reward box, played by taps on the cards
    /// and buttons as a player makes them.
    /// </summary>
    public class TilePuzzleTests
    {
        [Fact]
        public void A_level_is_won_and_a_later_one_lost_by_taps() => Isolated.Run(WinThenLose);

        [Fact]
        public void Remove_undo_and_shuffle_spend_their_counts_and_an_empty_prop_is_bought_with_coins() => Isolated.Run(Props);

        [Fact]
        public void A_full_bar_is_revived_by_an_ad_then_by_coins_and_then_lost() => Isolated.Run(Revive);

        [Fact]
        public void The_board_is_saved_on_focus_loss_and_restored_when_the_game_is_opened_again() => Isolated.Run(SaveAndRestore);

        [Fact]
        public void The_next_level_picture_is_chosen_free_by_ad_special_or_vip() => Isolated.Run(PictureChoice);

        [Fact]
        public void The_level_end_multiplies_the_reward_and_saves_the_picture_for_coins() => Isolated.Run(LevelEnd);

        [Fact]
        public void The_extra_slot_bought_with_ad_credits_makes_the_bar_hold_eight() => Isolated.Run(ExtraSlot);

        [Fact]
        public void The_reward_box_pays_coins_free_then_after_an_ad_and_hides_its_button() => Isolated.Run(RewardBox);

        private static void WinThenLose()
        {
            using var game = Enter(new GameServerOptions());
            var coins = DataMgr.Coin.Value;
            // Level 1 deals 9 cards, level 2 18 and level 3 36.
            Assert.Equal(9, Cards(game).Count);

            // Level 1: three of a kind clear, an empty board wins and is reported to the server.
            Play(game, true);
            Assert.Empty(Cards(game));
            Assert.Equal(1, Steps.State(game, "NewEndUI", "win_lose"));
            var settled = Settlements(game);
            // Level 1, passed, 9 cards.
            Assert.Equal((1, true, 9), settled.Last());
            // The award is read before the claim, which adds exactly this many coins.
            var award = int.Parse(game.Find("NewEndUI/text_award").text, CultureInfo.InvariantCulture);
            Assert.Null(game.Click("btn_claim"));
            game.Wait(4);
            Assert.Equal(2, DataMgr.GameLevel.Value);
            Assert.Equal(coins + award, DataMgr.Coin.Value);
            Assert.False(Shows(game, "NewEndUI"));
            Assert.Equal(18, Cards(game).Count);

            Play(game, true);
            Assert.Null(game.Click("btn_claim"));
            game.Wait(4);
            Assert.Equal(3, DataMgr.GameLevel.Value);

            // Level 3 (four kinds): a full bar of seven loses; "no thanks" ends the level lost.
            Assert.Equal(36, Cards(game).Count);
            Play(game, false);
            // The seventh card fills the bar without a match, which opens the revive screen.
            Assert.Equal(7, Cards(game).Count(InBar));
            // State 0 offers both the ad and the coins.
            Assert.Equal(0, Steps.State(game, "ChoosePropUI", "state"));
            Assert.Null(game.Click("btn_thanks"));
            game.Wait(2);
            Assert.Equal(0, Steps.State(game, "NewEndUI", "win_lose"));
            Assert.Null(game.Click("btn_restart"));
            game.Wait(3);
            // Restarting keeps level 3 and deals a fresh board of 36 with an empty bar.
            Assert.Equal(3, DataMgr.GameLevel.Value);
            Assert.Equal((3, false, 36), Settlements(game).Last());
            Assert.Equal(36, Cards(game).Count);
            Assert.DoesNotContain(Cards(game), InBar);
        }

        private static void Props()
        {
            using var game = Enter(new GameServerOptions(), () =>
            {
                // Exactly one remove, one shuffle, and coins for one prop; set after login, before
                // the puzzle opens.
                DataMgr.PropRemoveNum.Value = 1;
                DataMgr.PropRefreshNum.Value = 1;
                DataMgr.Coin.Value = ConfigSystem.GetCommonConf().Purchaseprops;
            });
            var coins = DataMgr.Coin.Value;
            var first = Free(game)[0];
            // One card goes to the bar first so the remove has something to lift.
            Tap(game, first);

            // Shuffle: the cards left on the board trade places.
            var before = Cards(game).Where(c => !InBar(c)).ToList();
            Assert.Null(game.Click("btn_refresh"));
            game.Wait(1);
            var after = Cards(game).Where(c => !InBar(c)).ToList();
            // The shuffle keeps the set of places, but at least one card ends up at another place.
            Assert.Equal(Places(before), Places(after));
            Assert.NotEqual(before.Select(c => (c.Name, c.X, c.Y)).OrderBy(p => p), after.Select(c => (c.Name, c.X, c.Y)).OrderBy(p => p));
            Assert.Equal(0, DataMgr.PropRefreshNum.Value);

            // Remove: the bar's cards go up to a row above it, where they can be tapped again.
            Assert.Null(game.Click("btn_remove"));
            game.Wait(1);
            Assert.DoesNotContain(Cards(game), InBar);
            var removed = Cards(game).Single(c => c.Name == first.Name);
            // -22.5 is the row above the bar, which starts below -26.
            Assert.Equal(-22.5f, removed.Y, 1);
            Assert.Equal(0, DataMgr.PropRemoveNum.Value);
            Tap(game, removed);
            Assert.True(InBar(Cards(game).Single(c => c.Name == first.Name)));

            // Undo with none left opens the shop for one prop, bought with coins.
            Assert.Null(game.Click("btn_back"));
            game.Wait(1);
            // Prop 1 is the undo.
            Assert.Equal(1, Steps.State(game, "BuyPropUI", "prop"));
            Assert.Null(game.Click("BuyPropUI/btn_buy"));
            game.Wait(1);
            Assert.False(Shows(game, "BuyPropUI"));
            Assert.Equal(coins - ConfigSystem.GetCommonConf().Purchaseprops, DataMgr.Coin.Value);
            Assert.Equal(1, DataMgr.PropBackNum.Value);
            Assert.Null(game.Click("btn_back"));
            game.Wait(1);
            Assert.Equal(0, DataMgr.PropBackNum.Value);
            // The undo puts the card back where it was tapped from.
            Assert.Equal((removed.X, removed.Y), Cards(game).Where(c => c.Name == first.Name).Select(c => (c.X, c.Y)).Single());

            // Without enough coins the purchase gives nothing.
            DataMgr.Coin.Value = ConfigSystem.GetCommonConf().Purchaseprops - 1;
            Assert.Null(game.Click("btn_back"));
            game.Wait(1);
            Assert.Null(game.Click("BuyPropUI/btn_buy"));
            game.Wait(1);
            // The shop stays open and neither count changes.
            Assert.True(Shows(game, "BuyPropUI"));
            Assert.Equal(0, DataMgr.PropBackNum.Value);
            Assert.Equal(ConfigSystem.GetCommonConf().Purchaseprops - 1, DataMgr.Coin.Value);
            // Shuffle, remove and undo each counted once; the failed purchase adds no use.
            Assert.Equal(new[] { 1, 1, 1 }, SaveData.GetSaveObject().usePropsNum);
        }

        private static void Revive()
        {
            var price = 0;
            using var game = Enter(new GameServerOptions(), () =>
            {
                DataMgr.GameLevel.Value = 3;
                // Read inside arrange, after the login, and used for both the coin balance and the
                // price check.
                price = ConfigSystem.GetCommonConf().RevivalCoins;
                // Ten coins over the price, so one coin revive can be paid.
                DataMgr.Coin.Value = price + 10;
            });
            var coins = DataMgr.Coin.Value;

            // Both ways offered: the ad revives with a free remove of three bar cards.
            Play(game, false);
            Assert.Equal(0, Steps.State(game, "ChoosePropUI", "state"));
            Assert.Null(game.Click("btn_ad"));
            game.Wait(1);
            Assert.False(Shows(game, "ChoosePropUI"));
            // Seven bar cards less the three lifted: 4 remain.
            Assert.Equal(4, Cards(game).Count(InBar));
            Assert.Equal(1, DataMgr.ResurrectionState.Value);
            // The remove given by the ad does not touch the player's own count.
            Assert.Equal(0, DataMgr.PropRemoveNum.Value);

            // Then only coins are offered.
            Play(game, false);
            Assert.Equal(1, Steps.State(game, "ChoosePropUI", "state"));
            Assert.Null(game.Click("btn_gold_buy"));
            game.Wait(1);
            Assert.Equal(coins - price, DataMgr.Coin.Value);
            Assert.Equal(0, DataMgr.ResurrectionState.Value);

            // With no revive left a full bar ends the level lost.
            Play(game, false);
            Assert.False(Shows(game, "ChoosePropUI"));
            Assert.Equal(0, Steps.State(game, "NewEndUI", "win_lose"));
            Assert.Equal(3, DataMgr.GameLevel.Value);
        }

        private static void SaveAndRestore()
        {
            using var game = Enter(new GameServerOptions());
            var free = Free(game);
            Tap(game, free[0]);
            // A different kind, so no three match and both cards stay in the bar.
            Tap(game, free.First(c => c.Type != free[0].Type));
            var board = Faces(Cards(game));

            // Losing focus writes the board to LevelData: a list of layers of cards.
            EngineHost.SetFocus(false);
            var saved = JsonSerializer.Deserialize<List<List<JsonElement>>>(DataMgr.LevelData.Value);
            // All 9 cards are saved, bar cards included, with in_slot marking the two in the bar.
            Assert.Equal(9, saved.Sum(layer => layer.Count));
            Assert.Equal(2, saved.Sum(layer => layer.Count(c => c.GetProperty("in_slot").GetBoolean())));
            EngineHost.SetFocus(true);

            Assert.Null(game.Click("btn_game_menu"));
            game.Wait(1);
            Assert.Null(game.Click("MenuUI/btn_back_home"));
            game.Wait(2);
            // Going home clears the board; reopening must restore it from the save.
            Assert.Empty(Cards(game));
            Assert.Null(game.Click("btn_play"));
            game.Wait(3);
            Assert.Equal(board, Faces(Cards(game)));

            // Quitting saves it too.
            Tap(game, Free(game)[0]);
            game.Quit();
            saved = JsonSerializer.Deserialize<List<List<JsonElement>>>(DataMgr.LevelData.Value);
            // With at most two of a kind in the bar nothing clears, so three cards stay in it.
            Assert.Equal(3, saved.Sum(layer => layer.Count(c => c.GetProperty("in_slot").GetBoolean())));
        }

        private static void PictureChoice()
        {
            using var game = Enter(new GameServerOptions(), () =>
            {
                DataMgr.GameLevel.Value = 3;
                // Enough coins for the special and the VIP picture.
                DataMgr.Coin.Value = 5000;
            });
            var coins = DataMgr.Coin.Value;

            // Free, after one re-roll: the second free picture.
            OpenPictureChoice(game);
            // The picture a re-roll gives is already stored when the choice opens.
            var reroll = PlayerPrefs.GetInt("Free_Alubum_1", -1);
            Assert.Null(game.Click("item_0/btn_unlock"));
            game.Wait(1);
            Assert.Null(game.Click("item_0_re/btn_skip"));
            game.Wait(3);
            Assert.False(Shows(game, "UnlockLevelNewUI"));
            Assert.Equal(36, Cards(game).Count);

            // By ad, then special and VIP for the coins their buttons show.
            OpenPictureChoice(game);
            var ad = PlayerPrefs.GetInt("AD_Alubum", -1);
            Assert.Null(game.Click("item_1/btn_skip"));
            game.Wait(3);
            OpenPictureChoice(game);
            var special = PlayerPrefs.GetInt("Spec_Alubum", -1);
            var specialPrice = int.Parse(game.Find("item_2/btn_unlock").text, CultureInfo.InvariantCulture);
            Assert.Null(game.Click("item_2/btn_unlock"));
            game.Wait(3);
            OpenPictureChoice(game);
            var vip = PlayerPrefs.GetInt("Vip_Alubum", -1);
            var vipPrice = int.Parse(game.Find("item_3/btn_unlock").text, CultureInfo.InvariantCulture);
            Assert.Null(game.Click("item_3/btn_unlock"));
            game.Wait(3);

            var chosen = DataMgr.LevelUnlockListNew.Value.Select(x => (x.level_, x.type, x.config_index));
            // Each choice is stored for level 3, which a lost level never leaves, with its type
            // 0–3: free, ad, special, VIP.
            Assert.Equal(new[] { (3, 0, reroll), (3, 1, ad), (3, 2, special), (3, 3, vip) }, chosen);
            Assert.All(new[] { reroll, ad, special, vip }, pick => Assert.InRange(pick, 0, ConfigSystem.GetFreeImageConfig().Count - 1));
            Assert.Equal(ConfigSystem.GetSpecialImageConfig()[special].GoldCoins, specialPrice);
            // The free and the ad pictures cost nothing.
            Assert.Equal(coins - specialPrice - vipPrice, DataMgr.Coin.Value);
            Assert.Equal(36, Cards(game).Count);
        }

        // A lost level 3 ends on the level end screen, whose "continue" offers the next picture.
        private static void OpenPictureChoice(GameDriver game)
        {
            Play(game, false);
            Assert.Null(game.Click("btn_thanks"));
            game.Wait(2);
            Assert.Null(game.Click("btn_continue"));
            game.Wait(1);
            Assert.True(Shows(game, "UnlockLevelNewUI"));
        }

        private static void LevelEnd()
        {
            var log = Steps.Log();
            // Exactly the download price, so the save to the album is affordable only thanks to
            // the level's pay.
            using var game = Enter(new GameServerOptions(), () => DataMgr.Coin.Value = ConfigSystem.GetCommonConf().CoinsDownload);
            var coins = DataMgr.Coin.Value;
            Play(game, true);
            var award = int.Parse(game.Find("NewEndUI/text_award").text, CultureInfo.InvariantCulture);

            // The first multiplications are free: the wheel stops on a boost and pays award * boost.
            Assert.Equal(1, Steps.State(game, "btn_mult", "state"));
            Assert.Null(game.Click("btn_mult"));
            // Waits up to 60 s for the wheel to stop and the level to advance.
            Steps.Until(game, () => DataMgr.GameLevel.Value != 1, 60);
            Assert.Equal(2, DataMgr.GameLevel.Value);
            Assert.Equal(1, SaveData.GetSaveObject().LargeRewardNum);
            var paid = DataMgr.Coin.Value - coins;
            // For an award of 20 the pay is one of 40, 60, 80, 100 or 200.
            Assert.Contains(paid, new[] { 2, 3, 4, 5, 10 }.Select(boost => award * boost));

            // The picture is saved to the album for coins; in the editor that only logs.
            Assert.Null(game.Click("btn_download_coin"));
            game.Wait(2);
            // The download price is taken from the coins the wheel paid.
            Assert.Equal(coins + paid - ConfigSystem.GetCommonConf().CoinsDownload, DataMgr.Coin.Value);
            Assert.Contains(log, line => line.Contains("保存图片到系统相册"));
            Assert.False(Shows(game, "NewEndUI"));
            Assert.Equal(18, Cards(game).Count);
        }

        private static void ExtraSlot()
        {
            // The ad-credit way to pay (enwp 0); the last credit comes from an ad watched here.
            using var game = Enter(new GameServerOptions { Enwp = 0 }, () =>
            {
                DataMgr.GameLevel.Value = 3;
                // One credit short of the price rounded up: an addspace of 2.5 needs 3, so the
                // test starts at 2.
                DataMgr.AdWatchCount.Value = (int)Math.Ceiling(ConfigSystem.GetCommonConf().addspace) - 1;
            });
            Assert.Null(game.Click("btn_add"));
            game.Wait(1);
            Assert.Equal(0, Steps.State(game, "AddViewUI", "pay_type"));
            Assert.Null(game.Click("AddViewUI/btn_watch"));
            game.Wait(2);
            Assert.Equal((int)Math.Ceiling(ConfigSystem.GetCommonConf().addspace), DataMgr.AdWatchCount.Value);
            Assert.Null(game.Click("AddViewUI/btn_watch"));
            game.Wait(1);
            Assert.False(Shows(game, "AddViewUI"));
            Assert.True(SaveData.GetSaveObject().have_slot);
            // Buying the slot spends every credit.
            Assert.Equal(0, DataMgr.AdWatchCount.Value);
            // The button hides once the slot is bought.
            Assert.False(game.Find("RainPlayUI/btn_add").visible);

            // Seven cards no longer lose; the eighth does.
            Play(game, false);
            // The eighth card fills the bar, and only then does the revive screen open.
            Assert.Equal(8, Cards(game).Count(InBar));
            Assert.True(Shows(game, "ChoosePropUI"));
        }

        private static void RewardBox()
        {
            var log = Steps.Log();
            using var game = Enter(new GameServerOptions());
            var coins = DataMgr.Coin.Value;

            // Free while the free claims last: the wheel stops on a boost of the box's coins.
            Assert.Null(game.Click("btn_look_ad"));
            game.Wait(1);
            Assert.False(game.Find("RainPlayUI/btn_look_ad").visible);
            var box = int.Parse(game.Find("RewardboxUI/gold_text").text, CultureInfo.InvariantCulture);
            Assert.Equal(1, Steps.State(game, "btn_lookad", "state"));
            Assert.Null(game.Click("btn_lookad"));
            Steps.Until(game, () => !Shows(game, "RewardboxUI"), 60);
            game.Wait(2);
            Assert.Equal(1, SaveData.GetSaveObject().LargeRewardNum);
            Assert.Contains(DataMgr.Coin.Value - coins, new[] { 2, 3, 4, 5, 10 }.Select(boost => box * boost));
            // Only the ad path writes a RewardBox log line, so a free claim writes none.
            Assert.DoesNotContain(log, line => line.Contains("RewardBox"));

            // Opened again later with the free claims used up: an ad first; the button goes
            // after fifteen seconds.
            SaveData.GetSaveObject().LargeRewardNum = ConfigSystem.GetCommonConf().FreeClaims;
            Assert.Null(game.Click("btn_game_menu"));
            game.Wait(1);
            Assert.Null(game.Click("MenuUI/btn_back_home"));
            game.Wait(2);
            Assert.Null(game.Click("btn_play"));
            game.Wait(3);
            coins = DataMgr.Coin.Value;
            Assert.Null(game.Click("btn_look_ad"));
            game.Wait(1);
            box = int.Parse(game.Find("RewardboxUI/gold_text").text, CultureInfo.InvariantCulture);
            Assert.Equal(0, Steps.State(game, "btn_lookad", "state"));
            Assert.Null(game.Click("btn_lookad"));
            Steps.Until(game, () => !Shows(game, "RewardboxUI"), 60);
            game.Wait(2);
            Assert.Contains(log, line => line.Contains("RewardBox"));
            Assert.Contains(DataMgr.Coin.Value - coins, new[] { 2, 3, 4, 5, 10 }.Select(boost => box * boost));

            Assert.Null(game.Click("btn_game_menu"));
            game.Wait(1);
            Assert.Null(game.Click("MenuUI/btn_back_home"));
            game.Wait(2);
            Assert.Null(game.Click("btn_play"));
            // A second past the 15 s after which the button goes.
            game.Wait(16);
            Assert.False(game.Find("RainPlayUI/btn_look_ad").visible);
        }

        // ---- shared steps ----

        private sealed record Card(string Name, int Type, float X, float Y, float Z, bool Dark);

        /// <summary>
        /// One card per line, as "  card_N: kind at (x, y, z)", with " dark" when covered.
        /// </summary>
        private static readonly Regex CardLine = new Regex(@"^  (card_\d+): (\d+) at \(([-\d.]+), ([-\d.]+), ([-\d.]+)\)( dark)?$", RegexOptions.Multiline);

        /// <summary>Logs in, lets the test set the player's saved data, then opens the tile puzzle.</summary>
        private static GameDriver Enter(GameServerOptions options, Action arrange = null)
        {
            var game = Steps.Enter(options);
            arrange?.Invoke();
            Assert.Null(game.Click("btn_play"));
            game.Wait(3);
            Assert.True(Shows(game, "RainPlayUI"));
            return game;
        }

        /// <summary>The cards on screen as `show` lists them: face, place, and dark when covered.</summary>
        private static List<Card> Cards(GameDriver game)
        {
            // Parsed with the invariant culture, since the coordinates are written with a dot.
            return CardLine.Matches(game.Show()).Select(m => new Card(m.Groups[1].Value,
                int.Parse(m.Groups[2].Value),
                float.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture),
                float.Parse(m.Groups[4].Value, CultureInfo.InvariantCulture),
                float.Parse(m.Groups[5].Value, CultureInfo.InvariantCulture),
                m.Groups[6].Success)).ToList();
        }

        // The bar lies along the bottom, under the row of removed cards.
        private static bool InBar(Card card) => card.Y < -26f;

        /// <summary>
        /// A card can be tapped only when uncovered and not in the bar.
        /// </summary>
        private static List<Card> Free(GameDriver game) => Cards(game).Where(c => !c.Dark && !InBar(c)).ToList();

        private static List<(float, float)> Places(IEnumerable<Card> cards) => cards.Select(c => (c.X, c.Y)).OrderBy(p => p).ToList();

        /// <summary>
        /// Bar cards are compared by kind alone; board cards by kind and place.
        /// </summary>
        private static List<string> Faces(IEnumerable<Card> cards) =>
            cards.Select(c => InBar(c) ? $"bar {c.Type}" : $"{c.Type} {c.X} {c.Y}").OrderBy(f => f).ToList();

        private static void Tap(GameDriver game, Card card)
        {
            Assert.Null(game.Click(card.Name));
            game.Wait(1);
        }

        /// <summary>
        /// Taps free cards until the level end or the revive screen opens: to win, the kinds
        /// already in the bar first; to lose, never a third of a kind while another card can be
        /// taken.
        /// </summary>
        private static void Play(GameDriver game, bool win)
        {
            // At most 200 taps, so a board that never ends fails the test instead of looping.
            for (var i = 0; i < 200 && !Shows(game, "NewEndUI") && !Shows(game, "ChoosePropUI"); i++)
            {
                var cards = Cards(game);
                var inBar = cards.Where(InBar).GroupBy(c => c.Type).ToDictionary(g => g.Key, g => g.Count());
                var free = cards.Where(c => !c.Dark && !InBar(c)).ToList();
                Assert.NotEmpty(free);
                var count = (Func<Card, int>)(c => inBar.TryGetValue(c.Type, out var n) ? n : 0);
                var pick = win
                    ? free.OrderByDescending(count).ThenByDescending(c => free.Count(f => f.Type == c.Type)).First()
                    : free.OrderBy(c => count(c) >= 2 ? 1 : 0).ThenByDescending(count).First();
                Tap(game, pick);
            }
            // Gives the end or revive window time to settle.
            game.Wait(2);
        }

        private static bool Shows(GameDriver game, string window) => Steps.Windows(game).Contains(window);

        /// <summary>The game/settleUp reports the server received: level, passed, cards.</summary>
        private static List<(int, bool, int)> Settlements(GameDriver game)
        {
            return game.Server.State.Posts().Where(p => p.Path == "game/settleUp").Select(p =>
            {
                using var body = JsonDocument.Parse(p.Body);
                // The result is a JSON string inside the body, so it is parsed a second time.
                using var result = JsonDocument.Parse(body.RootElement.GetProperty("result").GetString());
                var r = result.RootElement;
                return (r.GetProperty("level").GetInt32(), r.GetProperty("pass").GetBoolean(), r.GetProperty("total_item").GetInt32());
            }).ToList();
        }
    }
}
