/*
 * Top-layer broadcast banner driven by a counter on HallManager's second tick. When the counter
 * fires, it picks a random name and amount from the exBrPool lists, formats them with the current
 * time, plays the show and hide transitions and forwards a record string through updateRecordList.
 * Its vertical position is top while RainPlayUI is open and bottom after MainUI opens.
 * hideBroadCast and showBroadCast toggle its visibility, and both the record button and the text
 * open the record view.
 */
using System.Collections.Generic;
using DG.Tweening;
using FGUI.ZM_Common_01;
using FairyGUI;

using System;
using UnityEngine;

namespace GartaZa
{
    public class BroadcastUI : BaseUI
    {
        private BroadcastUICtrl ctrl;
        private BroadcastModel model;

        private com_broadcast1 ui;
        private com_broadcast_text1 text_ui;
        private List<string> config_name_list;
        private List<string> config_money_list;
        private Action closeCallback;
        private int time_count =11;
        private bool main_ui_show = true;

        public BroadcastUI(BroadcastUICtrl ctrl) : base(ctrl)
        {
            uiName = "BroadcastUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_Common_01";
            uiInfo.assetName = "com_broadcast1";
            uiInfo.layerType = UILayerType.Highest;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = false;
        }

        protected override void OnInit()
        {
            
        }

        protected override void OnClose()
        {
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent -= timeEvent;
        }

        protected override void OnBind()
        {
            ui = baseUI as com_broadcast1;
        }

        protected override void OnOpenBefore(object args)
        {
            // Offsets by half the gap between the root width and 1080; for example, a width of
            // 1242 gives x = 81.
            ui.x = (GRoot.inst.width- 1080)/2;
            InitView();
            // Sets the initial placement only; afterwards the MainUI_Open and RainPlayUI_Open
            // listeners move the banner.
            if (SingletonUnity<UIManager>.Instance.IsExistUI("RainPlayUI"))
            {
                Settop();
            }
            else
            {
                Setbuttom();
            }
            text_ui = ui.broad_cast_text;
            ui.btn_record.SetClick(OpenRecord,false);
            ui.broad_cast_text.btn_broad.SetClick(OpenRecord,false);

            // Without the exBrPool config the lists stay null, so timeEvent, already subscribed in
            // InitView, is unsubscribed here rather than left to throw on Count.
            if (ConfigSystem.GetConfig<exBrPool>()==null)
            {
                SingletonUnity<HallManager>.Instance.UpdateSecondEvent -= timeEvent;
                return;
            }
            // The lists are read once per open from exBrPoolModel, and timeEvent indexes them each
            // time it fires.
            config_name_list = exBrPoolModel.config_name_list;
            config_money_list = exBrPoolModel.config_money_list;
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
            Dispatcher.AddListener(GameMsg.hideBroadCast, hideEvent);
            Dispatcher.AddListener(GameMsg.showBroadCast, showEvent);

            BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.AddListener(UICtrlMsg.MainUI_Open,Setbuttom);
            BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.AddListener(UICtrlMsg.RainPlayUI_Open,Settop);
        }

        protected override void RemoveListener()
        {
            Dispatcher.RemoveListener(GameMsg.hideBroadCast, hideEvent);
            Dispatcher.RemoveListener(GameMsg.showBroadCast, showEvent);
            BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.RemoveListener(UICtrlMsg.MainUI_Open,Setbuttom);
            BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.RemoveListener(UICtrlMsg.RainPlayUI_Open,Settop); 
        }

        private void InitView()
        {
            // Subscribed on every open; OnClose unsubscribes.
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent += timeEvent;
            // Attaches the broad effect to bg_panel and loops its animation clip on track 0; the
            // panel is then widened to 1.1 scale.
            SingletonUnity<FXManager>.Instance.SetFx<Spine.Unity.SkeletonAnimation>(ui.broad_cast_text.bg_panel, Fx_Type.fx_broad,ref closeCallback).state.SetAnimation(0, "animation", true);
            ui.broad_cast_text.bg_panel.scaleX = 1.1f;
        }

        private void OpenRecord()
        {
            Dispatcher.Dispatch(UICtrlMsg.RecordViewUI_Open);
        }

        void hideEvent(object sender = null)
        {
            Debug.Log("hide");
            main_ui_show = false;
            ui.visible = false;
        }
        void showEvent(object sender = null)
        {
            Debug.Log("show");
            main_ui_show = true;
            ui.visible = true;
        }
        void Settop(object sender = null)
        {
            ui.group_.y = 350;
            // A nonzero safe-area y adds 68 to either position, so 350 becomes 418 here and 170
            // becomes 238 in Setbuttom.
            if (Screen.safeArea.y != 0)
            {
                ui.group_.y += 68;
            }
        }
        void Setbuttom(object sender = null)
        {
            ui.group_.y = 170;
            if (Screen.safeArea.y != 0)
            {
                ui.group_.y += 68;
            }
        }
        void timeEvent()
        {
            time_count++;
            // time_count starts at 11, so the first line shows after 10 ticks; after that it
            // resets to 0 and a new line shows every 21 ticks. The counter is a field, so opening
            // the banner again does not reset it.
            if (time_count > 20)
            {
                time_count = 0;
                // Random.Range with ints excludes the upper bound, so each index lies within its
                // list.
                var index1 = UnityEngine.Random.Range(0, config_name_list.Count);
                var index2 = UnityEngine.Random.Range(0, config_money_list.Count);
                
                Debug.Log(text_ui.cast_text.text);
                var key1 = config_name_list[index1];
                if (key1.Length > 4)
                {
                    // Names longer than four characters are cut, so abcdefg becomes abcd...; the
                    // record string below uses this shortened name too.
                    key1 = key1.Substring(0, 4) + "...";
                }

                string key2 = GameHelper.Get102Str(decimal.Parse( config_money_list[index2]));
                // The makeup_4 text receives the short name as {0}, the formatted amount as {1}
                // and the current time as {2}.
                var str = string.Format(GameHelper.getDesByKey("makeup_4"), key1,key2,BaseInterfaceManager<DateTimeManager>.Instance.GetCurrDateTime());
                text_ui.cast_text.text = str;
                ui.t0.Play();
                // t0 plays now and t1 plays 3.5 seconds later.
                DOVirtual.DelayedCall(3.5f, () => { ui.t1.Play(); }); 

                // Unlike the banner, the record keeps the raw config amount, joined to the short
                // name and the time with hyphens.
                string add_str = key1 + "-" + config_money_list[index2] + "-" + BaseInterfaceManager<DateTimeManager>.Instance.GetCurrDateTime().ToString();

                Dispatcher.Dispatch(GameMsg.updateRecordList,add_str);
            }
       
            
        }

    }
}
