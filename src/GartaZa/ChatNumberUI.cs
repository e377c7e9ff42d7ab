/*
 * Popup that sells extra chat messages, either for coins or for a rewarded video. The common
 * model's CoinsAccess gives the coin price at index 0 and the messages granted at index 1, and
 * AdAccess gives the messages per watched ad. A successful purchase raises DataMgr.ChatNumber and
 * dispatches AddChatNum so ChatUI can redraw its send button. It then closes the popup and shows a
 * tip.
 */
using FGUI.LG_AIchat;

namespace GartaZa
{
    public class ChatNumberUI : BaseUI
    {
        private ChatNumberUICtrl ctrl;
        private ChatNumberModel model;
        private com_ChatNumber ui;
     
        public ChatNumberUI(ChatNumberUICtrl ctrl) : base(ctrl)
        {
            uiName = "ChatNumberUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "LG_AIchat";
            uiInfo.assetName = "com_ChatNumber";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = true;
        }
        protected override void OnInit()
        {

        }
        protected override void OnClose()
        {

        }
        protected override void OnBind()
        {
            ui = baseUI as com_ChatNumber;
        }
        protected override void OnOpenBefore(object args)
        {
         
            InitView();
        }
        protected override void OnOpen(object args)
        {

        }


        protected override void OnHide()
        {

        }

        protected override void OnDisplay(object args)
        {

        }

        protected override void AddListener()
        {

        }

        protected override void RemoveListener()
        {

        }
        private void InitView()
        {
            CommonExpand.SetClick(ui.btn_close, () => { CtrlCloseUI(); });
            // CoinsAccess needs at least two entries; with {50, 5} the text reads 50 coins for 5
            // messages and the buy button title is 50.
            var chatNums = GameHelper.GetCommonModel().CoinsAccess;
            ui.text_coins.SetVar("coin", chatNums[0].ToString()).FlushVars();
            ui.text_coins.SetVar("num", chatNums[1].ToString()).FlushVars();
            ui.text_ads
                .SetVar("num", GameHelper.GetCommonModel().AdAccess.ToString())
                .FlushVars();
            ui.btn_coins.title = chatNums[0].ToString();
            CommonExpand.SetClick(ui.btn_coins, () => {
                // The check uses >=, so an exact balance buys: 50 coins at price 50 leave 0 coins
                // and add 5 messages, and Gold_refresh updates coin labels.
                if (DataMgr.Coin.Value >= chatNums[0])
                {
                    DataMgr.Coin.Value-= chatNums[0];
                    DataMgr.ChatNumber.Value += chatNums[1];
                    BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch((uint)GameMsg.AddChatNum);
                    BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch((uint)GameMsg.Gold_refresh);
                    CtrlCloseUI();
                    GameHelper.ShowTips("more_message");
                }
                else
                {
                    GameHelper.ShowTips("no_enough_gold");
                }
            });
            CommonExpand.SetClick(ui.btn_watch, () => {
                GameHelper.ShowVideoAd("TaskReward", (bool issuccess) =>
                {
                    // A failed or skipped video grants nothing and keeps the popup open; coins are
                    // untouched, so no Gold_refresh is sent.
                    if (issuccess)
                    {
                        DataMgr.ChatNumber.Value += GameHelper.GetCommonModel().AdAccess;
                        BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch((uint)GameMsg.AddChatNum);
                        CtrlCloseUI();
                        GameHelper.ShowTips("more_message");
                    }
                });
            });
        }
    }
}
