/*
 * A popup for one locked level. OnOpenBefore reads the level number from its open argument and
 * looks up that level's unlock config. It loads the level's album image blurred, then calls
 * InitView, which picks the tab for the level type and wires the buttons. Every successful unlock
 * path adds the level to DataMgr.LevelUnlockList, saves it, dispatches UnlockLevelsuccess and
 * closes the popup. A BuyVip message rebuilds the view after a short delay, and OnClose disposes
 * the textures loaded while the popup was open.
 */
using System.Collections.Generic;
using DG.Tweening;
using FairyGUI;
using FGUI.LG_End;
using FGUI.LG_Common;
using PrivoVel.Common;
using PrivoVel.Common.Extensions;
using UnityEngine;

namespace GartaZa
{
    /// <summary>
    /// 解锁关卡UI
    /// </summary>
    public class UnlockLevelUI : BaseUI
    {
        private UnlockLevelUICtrl ctrl;
        private UnlockLevelModel model;
        private com_unlockLevel ui;
        /// <summary>
        /// Config row for the level being shown. It is set in OnOpenBefore and read later by
        /// InitView and by every button handler.
        /// </summary>
        private LevelUnlock levelUnlock_;
        private int level_;
        /// <summary>
        /// Loaders whose textures OnClose has to dispose. Only the album loader is ever added here.
        /// </summary>
        private List<GLoader> loader_list = new List<GLoader>();
        public UnlockLevelUI(UnlockLevelUICtrl ctrl) : base(ctrl)
        {
            this.uiName = "UnlockLevelUI";
            this.ctrl = ctrl;
        }
        protected override void SetUIInfo(UIInfo uiInfo)
        {
           
            uiInfo.packageName = "LG_End";
            uiInfo.assetName = "com_unlockLevel";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = true;
        }

        protected override void OnInit()
        {
       
        }
        /// <summary>
        /// Disposes each tracked texture unless its loader is null, already disposed or empty. The
        /// texture reference is set to null so it is not used again. The list is cleared so the
        /// next opening starts fresh.
        /// </summary>
        protected override void OnClose()
        {
            for (int i=0;i<loader_list.Count;i++)
            {
                if (loader_list[i]!=null&&!loader_list[i].isDisposed&& loader_list[i].texture!=null)
                {
                    loader_list[i].texture.Dispose();
                    loader_list[i].texture = null;
                }
            }
            loader_list.Clear();
        }
        protected override void OnBind()
        {
            // OnOpenBefore and InitView use ui for every control, so this typed view must be bound
            // before either one runs.
            ui = baseUI as com_unlockLevel;
        }
        protected override void OnOpenBefore(object args)
        {
            // The open argument must be a boxed int. A null or non-int argument throws here,
            // before anything else is set up.
            level_ = (int)args;
            Debug.Log(level_);
            // The Contains check stops the same loader from being added a second time when the
            // popup is opened again.
            if (!loader_list.Contains(ui.com_loader.GetChild("loader") as GLoader))
            {
                loader_list.Add(ui.com_loader.GetChild("loader") as GLoader);
            }
            levelUnlock_ = ConfigSystem.GetLevelUnlockConfig()[level_];
            // Loads the image named by the config's Name from LevelAlbums. The blur is applied
            // only inside the callback, once the texture has arrived.
            TextureHelper.SetImgLoader(ui.com_loader.GetChild("loader") as GLoader, levelUnlock_.Name, (tex) =>
            {  
                TextureHelper.SetImageBlur(ui.com_loader.GetChild("loader") as GLoader);
            } , "LevelAlbums/", "LevelAlbums", true, false, false);
            // This must run after levelUnlock_ is assigned, because InitView reads the level type
            // and coin cost from it.
            InitView();
            // Level type 1 is reported as a special level and type 2 as a VIP level. Any other
            // type sends no event.
            if ( levelUnlock_.LeveType==1)
            {
                PrivoVel.NetKit.TrackKit.SendEvent(ADEventTrack.Special, ADEventTrack.Property.speciallevel, 1);
            } 
            else if (levelUnlock_.LeveType==2)
            {
                PrivoVel.NetKit.TrackKit.SendEvent(ADEventTrack.VipLevel, ADEventTrack.Property.viplevel, 1);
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
            GameDispatcher.Instance.AddListener(GameMsg.BuyVip, refrsh);
        }

        protected override void RemoveListener()
        {
            GameDispatcher.Instance.RemoveListener(GameMsg.BuyVip, refrsh);
        }
        /// <summary>
        /// Ignores its argument. It waits 0.5 seconds, then runs InitView again so the button
        /// states match the new subscription.
        /// </summary>
        private void refrsh(object a = null)
        {
            DOVirtual.DelayedCall(0.5f, () =>
            {
                InitView();
            });
        }
        private void InitView()
        {
            // Setting the have_vip controller to index 1 marks the button as covered by a
            // subscription. The controller is never set back to 0 here.
            if (GameHelper.GetVipPrivilege(Subscription.VipLevel.As<int>()))
            {
                (ui.btn_vip as btn_claim_2).have_vip.selectedIndex = 1;
            }
            if (GameHelper.GetVipPrivilege(Subscription.SLVLevel.As<int>()))
            {
                (ui.btn_watch as btn_claim_1).have_vip.selectedIndex = 1;
            }

            // Type 1 shows tab 0. The pay button shows the coin cost, and the watch button unlocks
            // the level through a subscription or a video ad.
            if (levelUnlock_.LeveType == 1)
            {
                ui.type.selectedIndex = 0;
                ui.btn_pay.title = levelUnlock_.GoldCoins.ToString();
                CommonExpand.SetClick(ui.btn_pay, () => {
                  // Example: with 500 coins and a cost of 300, the player keeps 200 and the level
                  // unlocks. With 200 coins, nothing is spent: a tip is shown and the gold shop
                  // opens.
                  if (DataMgr.Coin.Value>=levelUnlock_.GoldCoins)
                    {
                        DataMgr.Coin.Value -= levelUnlock_.GoldCoins;
                        GameDispatcher.Instance.Dispatch(GameMsg.Gold_refresh, null);
                        // The level is added to the list before Save is called, so the saved list
                        // already contains it.
                        DataMgr.LevelUnlockList.Value.Add(level_);
                        GameHelper.ShowTips("unlocked");
                        DataMgr.LevelUnlockList.Save();
                        GameDispatcher.Instance.Dispatch(GameMsg.UnlockLevelsuccess, null);
                        CtrlCloseUI();
                        PrivoVel.NetKit.TrackKit.SendEvent(ADEventTrack.Special, ADEventTrack.Property.speciallevelcoin, 1);
                    }
                  
                  else
                    {   GameHelper.ShowTips("no_enough_gold");
                        UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.BuygoldUI_Open, null);
                    }
                });
                CommonExpand.SetClick(ui.btn_watch, () =>
                {
                    // Holders of the SLV subscription unlock the level right away without watching
                    // an ad.
                    if (GameHelper.GetVipPrivilege(Subscription.SLVLevel.As<int>()))
                    {
                        DataMgr.LevelUnlockList.Value.Add(level_);
                        GameHelper.ShowTips("unlocked");
                        DataMgr.LevelUnlockList.Save();
                        GameDispatcher.Instance.Dispatch(GameMsg.UnlockLevelsuccess, null);
                        CtrlCloseUI();
                    }
                    else
                    {
                        GameHelper.ShowVideoAd("UnlockSpecialLevel", (isSuccess) =>
                        {
                            // If the ad fails, nothing unlocks, but the video tracking event below
                            // is still sent.
                            if (isSuccess)
                            {
                                DataMgr.LevelUnlockList.Value.Add(level_);
                                GameHelper.ShowTips("unlocked");
                                DataMgr.LevelUnlockList.Save();
                                GameDispatcher.Instance.Dispatch(GameMsg.UnlockLevelsuccess, null);
                                CtrlCloseUI();
                            }
                            PrivoVel.NetKit.TrackKit.SendEvent(ADEventTrack.Special, ADEventTrack.Property.speciallevelvideo, 1);
                        });
                    }
                });
            }
            else if (levelUnlock_.LeveType == 2)
            {
                // Type 2 shows tab 1. It offers the coin price or, through btn_vip, an unlock that
                // needs the VipLevel subscription.
                ui.type.selectedIndex = 1;
                ui.btn_pay.title = levelUnlock_.GoldCoins.ToString();
                CommonExpand.SetClick(ui.btn_pay, () => {
                   if (DataMgr.Coin.Value>=levelUnlock_.GoldCoins)
                    {
                        DataMgr.Coin.Value -= levelUnlock_.GoldCoins;
                        GameDispatcher.Instance.Dispatch(GameMsg.Gold_refresh, null);
                        DataMgr.LevelUnlockList.Value.Add(level_);
                        GameHelper.ShowTips("unlocked");
                        DataMgr.LevelUnlockList.Save();
                        GameDispatcher.Instance.Dispatch(GameMsg.UnlockLevelsuccess, null);
                        PrivoVel.NetKit.TrackKit.SendEvent(ADEventTrack.VipLevel, ADEventTrack.Property.viplevelcoin, 1);
                        CtrlCloseUI();
                    }
                   
                    else
                    {
                        GameHelper.ShowTips("no_enough_gold");
                        UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.BuygoldUI_Open, null);
                    } 
                });
                CommonExpand.SetClick(ui.btn_vip, () =>
                {
                    if (GameHelper.GetVipPrivilege(Subscription.VipLevel.As<int>()))
                    {
                        DataMgr.LevelUnlockList.Value.Add(level_);
                        GameHelper.ShowTips("unlocked");
                        DataMgr.LevelUnlockList.Save();
                        GameDispatcher.Instance.Dispatch(GameMsg.UnlockLevelsuccess, null);
                        CtrlCloseUI();
                    }
                    else
                    {
                        // Without VIP, the club screen opens with argument 2 and this popup stays
                        // open. If a BuyVip message arrives later, refrsh rebuilds the buttons.
                        uiCtrlDispatcher.Dispatch(UICtrlMsg.VipClubViewUI_Open, 2);
                        PrivoVel.NetKit.TrackKit.SendEvent(ADEventTrack.VipLevel, ADEventTrack.Property.viplevelsub, 1);
                    }
                   
                });
            }

            // Closing without unlocking still moves the stored level forward by one. It then
            // closes NewEndUI if that screen exists, or opens the game UI if it does not, before
            // closing this popup.
            CommonExpand.SetClick(ui.btn_close, () => {

                GameHelper.SetLevel(GameHelper.GetLevel() + 1);
                if (UIManager.Instance.IsExistUI(nameof(NewEndUI)))
                {
                    UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.NewEndUI_Close, null);
                }
                else
                {
                    UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.OpenGameUI_Open, null);
                }
                CtrlCloseUI();
            });
        }
    }

}
