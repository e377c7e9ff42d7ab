/*
 * Drives a payout popup whose steps are states of ui.state: 1 intro with the reward amount, 2
 * account entry, 4 second confirmation, and 3 payout detail. The reached step is kept in
 * DataMgr.PettyState, which the code here sets only to 1, 2 or 3, so reopening resumes at the
 * saved step through InitView and GotoPanel. Entered account and names are stored before
 * confirmation and prefilled later. The detail step fills in and stores amount, date, order id and
 * day limit on its first visit, then reuses them.
 */
using FairyGUI;
using FGUI.ZM_Petty;
using System;
using PrivoVel.NetKit;
using UnityEngine;
using System.Globalization;

namespace GartaZa
{
    public class PettyAwardUI : BaseUI
    {
        private PettyAwardUICtrl ctrl;
        private PettyAwardModel model;
        private com_petty_award ui;

        // 奖励关闭回调
        private Action closeCallback;
        private Action open_sign;

        private bool is_get;

        // 记录上次界面的状态
        private int _mLastState;

        public PettyAwardUI(PettyAwardUICtrl ctrl): base(ctrl)
        {
            uiName = nameof(PettyAwardUI);
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_Petty";
            uiInfo.assetName = "com_petty_award";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = true;
            uiInfo.isNeedCloseAnim = true;
            uiInfo.isNeedUIMask = true;
        }

        protected override void OnInit()
        {
            model = BaseInterfaceManager<ModuleManager>.Instance.GetModel(nameof(PettyAwardModel)) as PettyAwardModel;
        }

        /// <summary>
        /// Re-enables arrow touch, undoing the StopArrowTouch false sent in OnOpenBefore, then runs
        /// the close callback if one is set.
        /// </summary>
        protected override void OnClose()
        {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.StopArrowTouch, true);
            closeCallback?.Invoke();
        }

        protected override void OnBind()
        {
            ui = baseUI as com_petty_award;
        }

        protected override void OnOpenBefore(object args)
        {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.StopArrowTouch, false);

            InitView();
        }

        protected override void OnOpen(object args) { }

        protected override void OnHide() { }

        protected override void OnDisplay(object args) { }

        protected override void AddListener() { }
        
        protected override void RemoveListener() { }

        private void InitView()
        {
            // Captured before any step change, since the state-0 branch below overwrites
            // PettyState.
            _mLastState = DataMgr.PettyState.Value;
            
            var num = GameHelper.GetCommonModel().SmallReward;
            ui.com_get_panel.text_reward.text = GameHelper.Get102Str(num) ?? "";
            
            ui.com_get_panel.btn_get.SetClick(GotoEnterAccount);
            // On the second confirmation (state 4) the close button steps back to account entry
            // instead of closing; step 4 is never stored, so it cannot be resumed.
            ui.btn_close.SetClick(() =>
            {
                if (ui.state.selectedIndex == 4)
                {
                    GotoEnterAccount();
                    return;
                }
                CtrlCloseUI();
            });

            // First open: show the intro and record 1, so the next open goes through GotoPanel.
            if (_mLastState == 0)
            {
                ui.state.selectedIndex = 1;
                DataMgr.PettyState.Value = 1;
            }
            else
            {
                GotoPanel(_mLastState);
            }
        }

        /// <summary>
        /// Values other than 1, 2 or 3 match no case and leave ui.state as it is.
        /// </summary>
        private void GotoPanel(int index)
        {
            switch (index)
            {
                case 1:
                    ui.state.selectedIndex = 1;
                    break;
                case 2:
                    ui.state.selectedIndex = 2;
                    GotoEnterAccount();
                    break;
                case 3:
                    ui.state.selectedIndex = 3;
                    GotoDetail();
                    break;
            }
        }

        /// <summary>
        /// Always sets and records step 2, so it serves both as a resume target and as the intro's
        /// get handler. Saved fields overwrite the inputs only when non-blank.
        /// </summary>
        private void GotoEnterAccount()
        {
            ui.state.selectedIndex = 2;
            DataMgr.PettyState.Value = 2;
            
            if (!StringExtend.IsNullOrWhiteSpace(DataMgr.PettyAccount.Value))
            {
                ui.com_account.com_email.enter_email.text = DataMgr.PettyAccount.Value;
            }
            
            if (!StringExtend.IsNullOrWhiteSpace(DataMgr.PettyFirstName.Value))
            {
                ui.com_account.com_first_name.enter_first_name.text = DataMgr.PettyFirstName.Value;
            }
            
            if (!StringExtend.IsNullOrWhiteSpace(DataMgr.PettyLastName.Value))
            {
                ui.com_account.com_last_name.enter_last_name.text = DataMgr.PettyLastName.Value;
            }

            ui.com_account.btn_confirm.SetClick(ConfirmClick);
        }

        /// <summary>
        /// Only space characters are removed before checking, and each failed check shows the same
        /// empty_account tip and stops. The last name check is skipped when AppConst.isPt() is
        /// true, so an invalid last name passes there.
        /// </summary>
        private void ConfirmClick()
        {
            var inputAccount = ui.com_account.com_email.enter_email.text.Replace(" ", "");
            if (inputAccount == "")
            {
                GameHelper.ShowTips("empty_account", true);
                return;
            }

            if (!GameHelper.CheckAccountValidly(inputAccount))
            {
                GameHelper.ShowTips("empty_account", true);
                return;
            }

            var firstInputName = ui.com_account.com_first_name.enter_first_name.text.Replace(" ", "");
            if (!GameHelper.CheckNameValidly(firstInputName))
            {
                GameHelper.ShowTips("empty_account", true);
                return;
            }

            var lastInputName = ui.com_account.com_last_name.enter_last_name.text.Replace(" ", "");
            if (!GameHelper.CheckNameValidly(lastInputName) && !AppConst.isPt())
            {
                GameHelper.ShowTips("empty_account", true);
                return;
            }

            // Stored before the confirmation step, so going back or reopening prefills the inputs
            // even if no request is sent.
            DataMgr.PettyAccount.Value = inputAccount;
            DataMgr.PettyFirstName.Value = firstInputName;
            DataMgr.PettyLastName.Value = lastInputName;

            GotoSecondConfirm(inputAccount, firstInputName, lastInputName);
        }

        /// <summary>
        /// Shows step 4 with the values filled into the text templates. The confirm button is
        /// disabled while NetApi.PayOutUserInfo runs, so repeated taps send one request. On success
        /// it moves to the detail step; on failure it shows a tip and enables the button again for
        /// a retry.
        /// </summary>
        private void GotoSecondConfirm(string account, string fname, string lname)
        {
            ui.state.selectedIndex = 4;
            IgnoreOPS.PaymentMsg msg = new IgnoreOPS.PaymentMsg();
            msg.email = account;
            msg.first_name = fname;
            msg.last_name = lname;

            ui.com_second_confirm.text_account.SetVar("account", account).FlushVars();
            ui.com_second_confirm.text_first_name.SetVar("name", fname).FlushVars();
            ui.com_second_confirm.text_last_name.SetVar("name", lname).FlushVars();

            ui.com_second_confirm.btn_confirm.SetClick(() =>
            {
                ui.com_second_confirm.btn_confirm.enabled = false;
                NetApi.PayOutUserInfo<OrderState>(account, fname, lname, (isSuccess, obj) =>
                {
                    if (isSuccess)
                    {
                        GotoDetail();
                    }
                    else
                    {
                        GameHelper.ShowTips("failed_save", true);
                        ui.com_second_confirm.btn_confirm.enabled = true;
                    }
                });
            });
        }

        /// <summary>
        /// Records step 3 and fills each detail text from DataMgr, generating and storing a value
        /// when none is saved so later opens show the same data.
        /// </summary>
        private void GotoDetail()
        {
            ui.state.selectedIndex = 3;
            DataMgr.PettyState.Value = 3;
            
            var data = DataMgr.PettyAmount.Value;
            // Zero counts as unsaved, so the amount falls back to SmallReward and is stored.
            if (data != 0)
            {
                ui.com_detail.text_amount.SetVar("num", " " + GameHelper.Get102Str(data)).FlushVars();
            }
            else
            {
               var num = GameHelper.GetCommonModel().SmallReward;
               ui.com_detail.text_amount.SetVar("num", " " + GameHelper.Get102Str(num)).FlushVars(); 
               DataMgr.PettyAmount.Value = num;
            }
            
            var storedDate = DataMgr.PettyDateTime.Value;
            if (!StringExtend.IsNullOrWhiteSpace(storedDate))
            {
                ui.com_detail.text_data.SetVar("data", storedDate).FlushVars();
            }
            else
            {
                // This yyyy.MM.dd format must match the pattern IsPettyDataExpired parses.
                var date = System.DateTime.Now.ToString("yyyy.MM.dd");
                ui.com_detail.text_data.SetVar("data", date).FlushVars();
                DataMgr.PettyDateTime.Value = date;
            }
            
            var orderId = DataMgr.PettyOrderID.Value;
            if (!StringExtend.IsNullOrWhiteSpace(orderId))
            {
                ui.com_detail.text_order.SetVar("order", orderId).FlushVars();
            }
            else
            {
                // The order id is the eight-digit yyyyMMdd date followed by Random.Next(1000,
                // 9999), a number from 1000 to 9998, so twelve digits in all.
                var date = System.DateTime.Now.ToString("yyyyMMdd");
                var getRdm = new System.Random();
                var rdm = getRdm.Next(1000, 9999).ToString();
                ui.com_detail.text_order.SetVar("order", date + rdm).FlushVars();
                DataMgr.PettyOrderID.Value = date + rdm;
            }

            ui.com_detail.text_email.SetVar("email", DataMgr.PettyAccount.Value).FlushVars();

            // Zero counts as unsaved, and the limit then comes from the common model's
            // ProcessingTime.
            var day = DataMgr.PettyDataLimit.Value;
            if (day != 0)
            {
                ui.com_detail.text_limit.SetVar("day", day.ToString()).FlushVars();
            }
            else
            {
                var initDay = GameHelper.GetCommonModel().ProcessingTime;
                ui.com_detail.text_limit.SetVar("day", initDay.ToString()).FlushVars();
                DataMgr.PettyDataLimit.Value = initDay;
            }
            
            // The redeem button is shown only once the day limit has passed; otherwise the method
            // returns and leaves it as it was.
            if (!IsPettyDataExpired()) return;
            ui.com_detail.btn_redeem.visible = true;

            ui.com_detail.btn_redeem.SetClick(() =>
            {

                Debug.Log("click redeem code view----------------------");
                
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.RedeemCodeUI_Open, null);
                CtrlCloseUI();
            });
        }
        /// <summary>
        /// Counts days from the stored date to today, both at midnight, and compares them with
        /// PettyDataLimit. A date five days back gives 5 &lt; 7, false, with limit 7, and 5 &gt;=
        /// 5, true, with limit 5. GotoDetail stores both values before calling it, so the parsed
        /// string is present there.
        /// </summary>
        public bool IsPettyDataExpired()
        {
            int dataLimit = DataMgr.PettyDataLimit.Value;
 
            DateTime currentDate = System.DateTime.Now.Date;
            DateTime storedDate = DateTime.ParseExact(DataMgr.PettyDateTime.Value, "yyyy.MM.dd", CultureInfo.InvariantCulture);
            
            TimeSpan dateDifference = currentDate - storedDate;

            if (dateDifference.TotalDays >= dataLimit)
            {
                return true;
            }
            else
            {
               
                return false;
            }
        }
    }
}
