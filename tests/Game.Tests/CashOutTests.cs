using System;
using System.Linq;
using FairyGUI;
using GameServer;
using GartaZa;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The gift-mode cash screens: cash-out orders, the saving pot, the petty-cash award and its
    /// redeem code, the statement page, and the withdrawal broadcast with its records list.
    /// </summary>
    public class CashOutTests
    {
        [Fact]
        public void A_cash_out_order_goes_from_the_level_gate_through_ads_and_the_queue_to_a_coupon_code() => Isolated.Run(OrderToCouponCode);

        [Fact]
        public void A_cash_out_order_waits_for_its_level_and_its_cash() => Isolated.Run(LevelAndCashGates);

        [Fact]
        public void The_saving_pot_fills_with_ads_and_pays_out_as_coupon_codes() => Isolated.Run(SavingPotToCouponCode);

        [Fact]
        public void A_full_saving_pot_stops_redrawing_once_closed() => Isolated.Run(FullPotStopsAfterClose);

        [Fact]
        public void The_petty_cash_award_sends_the_account_and_shows_the_redeem_code_after_the_processing_days() => Isolated.Run(PettyAwardToRedeemCode);

        [Fact]
        public void The_statement_page_swipes_between_its_two_pages() => Isolated.Run(StatementPages);

        [Fact]
        public void The_broadcast_ticker_fills_the_records_list_with_at_most_nine_entries() => Isolated.Run(BroadcastFillsRecords);

        [Fact]
        public void The_records_list_shows_names_that_hold_a_hyphen() => Isolated.Run(HyphenatedNamesInRecords);

        private static void OrderToCouponCode()
        {
            using var game = Steps.EnterArrowPuzzle();
            // Input of the player's own: five levels won and 60 of cash.
            DataMgr.GameLevel.Value = 6;
            DataMgr.Ticket.Value = 60;
            Assert.Null(game.Click("com_money"));
            game.Wait(1);
            var ui = (FGUI.tixian.com_confirm)game.Find("MakeupConfirmUI");
            // The order's page walks its states in this order: 5 level check, 1 cash, 2 videos, 3
            // queue, 0 account, 6 coupons, 7 code.
            Assert.Equal(5, ui.cont_state.selectedIndex);
            Assert.Null(game.Click("MakeupConfirmUI/btn_check_level"));
            game.Wait(1);
            Assert.Equal(1, ui.cont_state.selectedIndex);
            Assert.Null(game.Click("MakeupConfirmUI/btn_earn"));
            game.Wait(1);
            // Earning takes item_need (50) of the 60: 60 − 50 = 10.
            Assert.Equal(10, DataMgr.Ticket.Value);

            // makeup row 1: five videos, then the queue.
            Assert.Equal(2, ui.cont_state.selectedIndex);
            Assert.Equal("Your request is being processed.", ui.com_task.text_task.text);
            // 121 s pass before each video so that all five count, as the 5/5 below requires.
            for (var i = 0; i < 5; i++)
            {
                game.Wait(121);
                Assert.Null(game.Click("MakeupConfirmUI/btn_task_watch"));
            }
            game.Wait(1);
            Assert.Equal("5/5", ui.com_task.text_ads.text);
            Assert.Null(game.Click("MakeupConfirmUI/btn_chout"));
            game.Wait(3);
            Assert.Equal(3, ui.cont_state.selectedIndex);
            var order = DataMgr.MakeupTaskHistory.Value[0];
            Assert.Equal(MakeupTaskStatus.Inline, order.status);
            // A fresh place in the queue lies between 100 and 300.
            Assert.InRange(order.inlineNum, 100, 300);
            // A queued order takes the next makeup row as the next order.
            Assert.Equal(2, DataMgr.MakeupTaskHistory.Value.Last().tableId);

            // Each speed-up video moves the order AD_Down (50) places up (an interstitial after it
            // as many again), down to place 1.
            var before = order.inlineNum;
            Assert.Null(game.Click("MakeupConfirmUI/btn_watch"));
            game.Wait(1);
            // From place 240, one video lands the order between 140 and 190; near the front it
            // stops at 1.
            Assert.InRange(order.inlineNum, Math.Max(1, before - 100), Math.Max(1, before - 50));
            // With the video above, six videos of at least 50 places each move 300, enough to
            // bring any start up to 300 to place 1.
            for (var i = 0; i < 5; i++)
            {
                game.Wait(61);
                Assert.Null(game.Click("MakeupConfirmUI/btn_watch"));
            }
            game.Wait(1);
            Assert.Equal(1, order.inlineNum);
            Assert.Equal("1", ui.com_newRecord.com_rank.text_ranks.text);
            Assert.Null(game.Click("MakeupConfirmUI/btn_inline_ok"));
            game.Wait(1);

            // The payout account: empty or malformed fields are refused with a tip.
            Assert.Equal(0, ui.cont_state.selectedIndex);
            // Refused: no email, a domain with no dot suffix, a one-letter suffix, a digit in the
            // first name, an empty last name.
            var refused = new[]
            {
                ("", "Ann", "Lee"),
                ("ann.lee@example", "Ann", "Lee"),
                ("ann.lee@example.c", "Ann", "Lee"),
                ("ann.lee@example.com", "Ann2", "Lee"),
                ("ann.lee@example.com", "Ann", ""),
            };
            foreach (var (email, first, last) in refused)
            {
                Assert.Null(game.Type("MakeupConfirmUI/enter_email", email));
                Assert.Null(game.Type("MakeupConfirmUI/enter_fname", first));
                Assert.Null(game.Type("MakeupConfirmUI/enter_lname", last));
                Assert.Null(game.Click("MakeupConfirmUI/btn_tab"));
                // The tip is read at 0.1 s while it is still shown; the second below lets it clear
                // before the next try.
                game.Wait(0.1f);
                // Whichever field is wrong, the tip asks for the email.
                Assert.Contains("text_tips: Please enter your email.", game.Show());
                Assert.Equal(0, ui.cont_state.selectedIndex);
                // A refused try stores no account on the order.
                Assert.Null(order.ExchangeAccount);
                game.Wait(1);
            }
            // Spaces are dropped.
            Assert.Null(game.Type("MakeupConfirmUI/enter_email", " ann.lee@example.com "));
            Assert.Null(game.Type("MakeupConfirmUI/enter_fname", "Ann"));
            Assert.Null(game.Type("MakeupConfirmUI/enter_lname", "Lee"));
            Assert.Null(game.Click("MakeupConfirmUI/btn_tab"));
            game.Wait(1);
            Assert.Equal(6, ui.cont_state.selectedIndex);
            Assert.Equal("ann.lee@example.com", order.ExchangeAccount);
            // 50 in Common.BalanceExchange coupons of 50, 20, 10: one coupon of 50.
            Assert.Equal(1, ui.list_kicket.numChildren);
            Assert.Null(game.Click("MakeupConfirmUI/list_kicket/0/btn_claim"));
            game.Wait(1);
            Assert.Equal(7, ui.cont_state.selectedIndex);
            Assert.Equal("CODE-1050-0001", ui.lab_code.text);
            Assert.Equal(MakeupTaskStatus.code, order.status);
            // The claimed coupon is marked on the order's one reward entry.
            Assert.True(order.rdData.Single().isClaimed);
        }

        private static void LevelAndCashGates()
        {
            using var game = Steps.EnterArrowPuzzle();
            var order = DataMgr.MakeupTaskHistory.Value[0];

            // At levels_need (5) the order waits and its button only closes the page.
            DataMgr.GameLevel.Value = 5;
            Assert.Null(game.Click("com_money"));
            game.Wait(1);
            Assert.Null(game.Click("MakeupConfirmUI/btn_check_level"));
            game.Wait(1);
            // Below the level gate the page closes instead of moving on.
            Assert.Null(game.Find("MakeupConfirmUI"));
            Assert.Equal(MakeupTaskStatus.Level, order.status);

            // With less cash than item_need (50) nothing is taken and the order stays.
            DataMgr.GameLevel.Value = 6;
            Assert.Null(game.Click("com_money"));
            game.Wait(1);
            Assert.Null(game.Click("MakeupConfirmUI/btn_check_level"));
            game.Wait(1);
            var ui = (FGUI.tixian.com_confirm)game.Find("MakeupConfirmUI");
            // cont_confirm 1 marks too little cash; with enough it is 0, as below.
            Assert.Equal(1, ui.cont_state.selectedIndex);
            Assert.Equal(1, ui.cont_confirm.selectedIndex);
            Assert.Null(game.Click("MakeupConfirmUI/btn_earn"));
            game.Wait(1);
            Assert.Null(game.Find("MakeupConfirmUI"));
            Assert.Equal(MakeupTaskStatus.None, order.status);
            // The 5 of cash the puzzle starts with is left whole.
            Assert.Equal(5, DataMgr.Ticket.Value);

            // Exactly item_need is enough.
            DataMgr.Ticket.Value = 50;
            Assert.Null(game.Click("com_money"));
            game.Wait(1);
            ui = (FGUI.tixian.com_confirm)game.Find("MakeupConfirmUI");
            Assert.Equal(0, ui.cont_confirm.selectedIndex);
            Assert.Null(game.Click("MakeupConfirmUI/btn_earn"));
            game.Wait(1);
            // 50 − 50 = 0, and the order moves on to its videos.
            Assert.Equal(0, DataMgr.Ticket.Value);
            Assert.Equal(MakeupTaskStatus.Task, order.status);
            Assert.Equal(2, ui.cont_state.selectedIndex);
        }

        private static void SavingPotToCouponCode()
        {
            using var game = Steps.EnterArrowPuzzle();
            // Input of the player's own: 39 videos already in the pot (makeup_2 row 1: 0.5 each).
            SaveData.GetSaveObject().saveingpot_ch = 19.5f;
            Assert.Null(game.Click("btn_saveingpot"));
            game.Wait(1);
            var ui = (FGUI.tixian.com_saveingpot)game.Find("SaveingPotUI");
            // The pot's page walks type 0 filling, 1 account entry, 2 confirm, 3 account sent, 4
            // videos, 5 queue, 7 coupons, 8 code.
            Assert.Equal(0, ui.type.selectedIndex);
            Assert.Equal("19.50/20.00", ui.text_chprogress.text);
            Assert.Null(game.Click("SaveingPotUI/btn_ch"));
            // One video adds 0.5: 19.5 + 0.5 = 20, the pot's top.
            game.Wait(2);
            Assert.Equal(20f, SaveData.GetSaveObject().saveingpot_ch);
            Assert.Equal("20.00/20.00", ui.text_chprogress.text);
            // A full pot's button leads on to the account page instead of another video.
            Assert.Null(game.Click("SaveingPotUI/btn_ch"));
            game.Wait(1);

            Assert.Equal(1, ui.type.selectedIndex);
            Assert.Null(game.Type("SaveingPotUI/enter_email", "bo@example.com"));
            Assert.Null(game.Type("SaveingPotUI/enter_fname", "Bo"));
            Assert.Null(game.Type("SaveingPotUI/enter_lname", "Ray"));
            Assert.Null(game.Click("SaveingPotUI/btn_confirm"));
            game.Wait(1);
            Assert.Equal(2, ui.type.selectedIndex);
            Assert.Null(game.Click("SaveingPotUI/btn_confirm"));
            game.Wait(1);
            Assert.Contains(game.Server.State.Posts(), p => p.Path == "shop/payOutUserInfo" && p.Body.Contains("bo@example.com"));
            Assert.Equal(3, ui.type.selectedIndex);
            Assert.Equal("bo@example.com", ui.text_account.text);
            Assert.Null(game.Click("SaveingPotUI/btn_confirm"));
            game.Wait(1);

            Assert.Equal(4, ui.type.selectedIndex);
            for (var i = 0; i < 5; i++)
            {
                game.Wait(121);
                Assert.Null(game.Click("SaveingPotUI/btn_task_watch"));
            }
            game.Wait(1);
            Assert.Equal("5/5", ui.com_task.text_ads.text);
            Assert.Null(game.Click("SaveingPotUI/btn_confirm"));
            game.Wait(3);
            var history = SaveData.GetSaveObject().saveingpot_history;
            var pot = history[0];
            Assert.Equal(SaveingPotTaskStatus.Inline, pot.status);
            // The pot pays out its 20 (the five task videos had added 2.5) and the next pot opens.
            Assert.Equal(2.5f, SaveData.GetSaveObject().saveingpot_ch);
            Assert.Equal(2, history.Count);
            // The next pot takes the next row, as a queued order does.
            Assert.Equal(2, history[1].tableId);

            Assert.Equal(5, ui.type.selectedIndex);
            // Six speed-up videos, 61 s apart, bring the pot to place 1 as they do a queued order.
            for (var i = 0; i < 6; i++)
            {
                game.Wait(61);
                Assert.Null(game.Click("SaveingPotUI/btn_watch"));
            }
            game.Wait(1);
            Assert.Equal(1, pot.inlineNum);
            Assert.Null(game.Click("SaveingPotUI/btn_inline_ok"));
            game.Wait(1);
            Assert.Equal(7, ui.type.selectedIndex);
            // 20 in Common.PotExchange coupons of 20, 10, 5: one coupon of 20.
            Assert.Null(game.Click("SaveingPotUI/list_kicket/0/btn_claim"));
            game.Wait(1);
            Assert.Equal(8, ui.type.selectedIndex);
            Assert.Equal("POT-1020-0001", ui.lab_code.text);
            Assert.Equal(SaveingPotTaskStatus.code, pot.status);
        }

        private static void FullPotStopsAfterClose()
        {
            using var game = Steps.EnterArrowPuzzle();
            SaveData.GetSaveObject().saveingpot_ch = 20f;
            Assert.Null(game.Click("btn_saveingpot"));
            game.Wait(1);
            // Opening the screen copies the pot's amount into last_saveingpot_ch.
            Assert.Equal(20f, SaveData.GetSaveObject().last_saveingpot_ch);
            Assert.Null(game.Click("SaveingPotUI/btn_close"));
            game.Wait(1);
            Assert.Null(game.Find("SaveingPotUI"));
            SaveData.GetSaveObject().saveingpot_ch = 25f;
            game.Wait(1);
            // Left at 20: a closed screen no longer follows the pot, which has risen to 25.
            Assert.Equal(20f, SaveData.GetSaveObject().last_saveingpot_ch);
        }

        private static void PettyAwardToRedeemCode()
        {
            using var game = Steps.Enter(new GameServerOptions { IsMagic = true });
            // The new-player bonus opens the award: Common.SmallReward as money.
            var ui = (FGUI.ZM_Petty.com_petty_award)game.Find("PettyAwardUI");
            // State 1 is the award; taking it moves PettyState to 2 and the page to its account
            // form.
            Assert.Equal(1, ui.state.selectedIndex);
            Assert.Equal("$1.00", ui.com_get_panel.text_reward.text);
            Assert.Null(game.Click("PettyAwardUI/btn_get"));
            game.Wait(1);
            Assert.Equal(2, DataMgr.PettyState.Value);

            // The domain has no dot suffix, so the email is refused.
            Assert.Null(game.Type("PettyAwardUI/enter_email", "cy@example"));
            Assert.Null(game.Type("PettyAwardUI/enter_first_name", "Cy"));
            Assert.Null(game.Type("PettyAwardUI/enter_last_name", "Fox"));
            Assert.Null(game.Click("PettyAwardUI/com_account/btn_confirm"));
            game.Wait(0.1f);
            Assert.Contains("text_tips: Please enter your email.", game.Show());
            Assert.Equal(2, ui.state.selectedIndex);
            game.Wait(1);
            // Only the email is typed again; the names typed before are kept.
            Assert.Null(game.Type("PettyAwardUI/enter_email", "cy@example.com"));
            Assert.Null(game.Click("PettyAwardUI/com_account/btn_confirm"));
            game.Wait(1);
            // State 4 asks to confirm the account before it is sent.
            Assert.Equal(4, ui.state.selectedIndex);
            Assert.Equal("cy@example.com", HostInput.ShownText(ui.com_second_confirm.text_account));
            Assert.Null(game.Click("PettyAwardUI/com_second_confirm/btn_confirm"));
            game.Wait(1);
            Assert.Contains(game.Server.State.Posts(), p => p.Path == "shop/payOutUserInfo" && p.Body.Contains("cy@example.com"));

            // The detail: order id, date, amount and the processing days; no redeem yet.
            Assert.Equal(3, ui.state.selectedIndex);
            Assert.Equal(3, DataMgr.PettyState.Value);
            Assert.Matches(@"^\d{12}$", DataMgr.PettyOrderID.Value);
            Assert.Equal(DataMgr.PettyOrderID.Value, HostInput.ShownText(ui.com_detail.text_order));
            Assert.Equal("3", HostInput.ShownText(ui.com_detail.text_limit));
            Assert.False(ui.com_detail.btn_redeem.visible);
            Assert.Null(game.Click("PettyAwardUI/btn_close"));
            game.Wait(1);

            // Three days later the award reopens on its detail with the redeem button.
            DataMgr.PettyDateTime.Value = DateTime.Now.AddDays(-3).ToString("yyyy.MM.dd");
            Assert.Null(game.Click("btn_petty"));
            game.Wait(1);
            Assert.Null(game.Click("PettyAwardUI/btn_redeem"));
            game.Wait(1);
            Assert.Null(game.Find("PettyAwardUI"));
            var redeem = (FGUI.tixian.com_redeem_code)game.Find("RedeemCodeUI");
            Assert.Equal("CODE-0000-0001", redeem.lab_code.text);
            // The redeem page shows the amount with no cents, unlike the award's $1.00.
            Assert.Equal("$1", redeem.lab_ticket.text);
            Assert.Null(game.Click("RedeemCodeUI/btn_copy"));
            Assert.Equal("CODE-0000-0001", UnityEngine.GUIUtility.systemCopyBuffer);
        }

        private static void StatementPages()
        {
            using var game = Steps.Enter(new GameServerOptions { IsMagic = true });
            // Shown once at the start when Common.StatementSwitch is 1, and from its button.
            Assert.Null(game.Click("StatementViewUI/btn_back"));
            game.Wait(1);
            Assert.Null(game.Find("StatementViewUI"));
            Assert.Null(game.Click("btn_statement"));
            game.Wait(1);
            var ui = (FGUI.ZM_Lobby_03.com_statement)game.Find("StatementViewUI");
            // Scrolling one list width shows the second page, which state2 then marks as current.
            ui.list.scrollPane.SetPosX(ui.list.width, true);
            Assert.Equal(0, ui.state1.state.selectedIndex);
            Assert.Equal(1, ui.state2.state.selectedIndex);
            ui.list.scrollPane.SetPosX(0, true);
            Assert.Equal(1, ui.state1.state.selectedIndex);
            Assert.Equal(0, ui.state2.state.selectedIndex);
            Assert.Null(game.Click("StatementViewUI/btn_back"));
            game.Wait(1);
            Assert.Null(game.Find("StatementViewUI"));
        }

        private static void BroadcastFillsRecords()
        {
            using var game = Steps.EnterArrowPuzzle();
            var ticker = (FGUI.ZM_Common_01.com_broadcast1)game.Find("BroadcastUI");
            var names = exBrPoolModel.config_name_list;
            // The first message comes 10 s after the start, then one every 21 s.
            game.Wait(11);
            var first = ticker.broad_cast_text.cast_text.text;
            Assert.Matches(@"^.+ cashed out \$[\d,.]+ at .+$", first);
            // Names over four characters are cut to four plus an ellipsis (Marcus → Marc...);
            // shorter ones show whole.
            Assert.Contains(names, n => first.StartsWith(n.Length > 4 ? n.Substring(0, 4) + "..." : n));
            Assert.Null(game.Click("BroadcastUI/btn_record"));
            game.Wait(1);
            var records = (FGUI.bkg_jilu.com_jilu)game.Find("RecordViewUI");
            var row = (FGUI.bkg_jilu.com_record_item)records.panel.GetChild("item0");
            // The records row holds the name the message begins with.
            Assert.StartsWith(row.name.text, first);
            Assert.Null(game.Click("RecordViewUI/btn_close"));
            game.Wait(1);

            // Messages come at 10 s and every 21 s after: by 223 s that is 11, yet the list keeps
            // only 9.
            game.Wait(21 * 10);
            var model = (RecordViewModel)ModuleManager.Instance.GetModel(nameof(RecordViewModel));
            Assert.Equal(9, model.recordList.Count);
            Assert.Null(game.Click("BroadcastUI/btn_record"));
            game.Wait(1);
            records = (FGUI.bkg_jilu.com_jilu)game.Find("RecordViewUI");
            for (var i = 0; i < 9; i++)
            {
                row = (FGUI.bkg_jilu.com_record_item)records.panel.GetChild("item" + i);
                // The part of each record before its first hyphen is the name the row shows.
                Assert.Equal(model.recordList[i].Split('-')[0], row.name.text);
            }
        }

        private static void HyphenatedNamesInRecords()
        {
            // Row 0 of exBrPool is served with three hyphenated names and whole amounts.
            var config = Steps.ServedConfig(("exBrPool", n => { n[0]["user_name"] = "Al-Amin,Li-Na,Jo-Ann"; n[0]["amount"] = "10,20,50"; }));
            using var game = Steps.EnterArrowPuzzle(config);
            game.Wait(11);
            Assert.Null(game.Click("BroadcastUI/btn_record"));
            game.Wait(1);
            var records = (FGUI.bkg_jilu.com_jilu)game.Find("RecordViewUI");
            var row = (FGUI.bkg_jilu.com_record_item)records.panel.GetChild("item0");
            // A hyphen inside a name stays in the cut name: Al-Amin → Al-A....
            Assert.Contains(row.name.text, new[] { "Al-A...", "Li-N...", "Jo-A..." });
            // Amounts show two decimals: 10 → 10.00.
            Assert.EndsWith(".00", row.num.text);
        }
    }
}
