/*
 * Popup that sells one prop for gold. The open argument is an item index that picks the prop page
 * and decides which stored item count a purchase raises. The buy button shows the Purchaseprops
 * price from common config, and buyItem checks and charges that same price. A purchase adds one
 * item, dispatches item and gold refresh events and closes the popup. On close the shared
 * GameHelper.showGameUI flag is set true.
 */
using DG.Tweening;
using FGUI.ZM_Prop_09;
using UnityEngine;


namespace GartaZa
{
    public class BuyPropUI : BaseUI
    {
        private BuyPropUICtrl ctrl;
        private BuyPropModel model;
        private com_prop ui;
        /// <summary>
        /// Item index from the open argument, used both as the prop controller page and as the item
        /// key for GameHelper counts.
        /// </summary>
        private int state_ = 0;
        public BuyPropUI(BuyPropUICtrl ctrl) : base(ctrl)
        {
            uiName = "BuyPropUI";
            this.ctrl = ctrl;
        }
       
        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_Prop_09";
            uiInfo.assetName = "com_prop";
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
            GameHelper.showGameUI = true;
        }
        protected override void OnBind()
        {
            ui = baseUI as com_prop;
 
        }
        protected override void OnOpenBefore(object args)
        {         
            // args must be a boxed int; null or another type throws at this unboxing cast.
            state_ = (int)args;
            ui.prop.selectedIndex = state_;
            ui.btn_buy.GetChild("text_gold").text = GameHelper.Get101Str(ConfigSystem.GetCommonConf().Purchaseprops);
            CommonExpand.SetClick(ui.btn_buy,()=> { buyItem(); });
            setBtnState(state_);
            InitView();
        }

        void buyItem()
        {
            // Example: price 100 and 250 gold leave 150 gold, and an item count of 2 becomes 3.
            // With too little gold nothing changes and only a tip shows.
            if (GameHelper.CheckGoldNumber(ConfigSystem.GetCommonConf().Purchaseprops))
            {

                GameHelper.AddGoldNumber(-ConfigSystem.GetCommonConf().Purchaseprops);

                int l = GameHelper.GetItemNumber(state_);
                l++;
                GameHelper.SetItemNumber(state_, l);
                BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch((uint)GameMsg.Sheep_item_refresh);
                BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch((uint)GameMsg.Gold_refresh);
                GameHelper.ShowTips("purchase_succ");
                CtrlCloseUI();
            }
            else
            {
                GameHelper.ShowTips("no_enough_gold");
            }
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
            CommonExpand.SetClick(ui.btn_back, () =>
            {BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch((uint)UICtrlMsg.SheepwindowUI_Close);}, false);
           
        }
      
        void setBtnState(int index)
        {
            
        }
    }
}
