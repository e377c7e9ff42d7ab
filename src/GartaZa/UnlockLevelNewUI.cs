/*
 * Builds a popup offering four ways to choose the album picture for the next level: a free slot
 * with a one-time alternative, a slot unlocked by watching an ad, a slot unlocked by the SLV tier
 * or gold, and a slot unlocked by the VIP tier or gold. InitView takes each slot's pending index
 * from DataMgr, filling negative ones from PlayerPrefs picks. It then clamps the index into that
 * slot's config list, loads the picture and blurs it when the entry's State is 1 and the player
 * lacks access. Every accepted choice goes through SelectLevel, which records a Levelunlock entry,
 * resets all pending picks to -1 and starts the game. While listening, RefreshVip redoes the slot
 * 2 and 3 setup on a BuyVip message. OnClose strips blur and textures from the loaders that
 * InitView collected.
 */
using FairyGUI;
using FGUI.LG_End;
using PrivoVel.Common;
using PrivoVel.Common.Extensions;
using PrivoVel.NetKit;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GartaZa
{
    public class UnlockLevelNewUI : BaseUI
    {
        private UnlockLevelNewUICtrl ctrl;
        private UnlockLevelNewModel model;
        private FGUI.LG_End.com_unlockLevelNew ui;
        /// <summary>
        /// Picture loaders of item_0 to item_3, appended by InitView on each open and emptied in
        /// OnClose once their blur and textures are released; item_0_re's loader is not in this
        /// list.
        /// </summary>
        private List<GLoader> loader_list=new List<GLoader>();

        /// <summary>
        /// Taken from the open argument; SelectLevel uses it to choose between dispatching
        /// GameMsg.OpenGame and opening the OpenGameUI popup. With null args it keeps the value
        /// from the previous opening.
        /// </summary>
        private bool isHallEnter;

        public UnlockLevelNewUI(UnlockLevelNewUICtrl ctrl) : base(ctrl)
        {
            this.uiName = "UnlockLevelNewUI";
            this.ctrl = ctrl;
        }
        /// <summary>
        /// Loads com_unlockLevelNew from the LG_End package onto the popup layer, behind a mask and
        /// without open or close animations.
        /// </summary>
        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "LG_End";
            uiInfo.assetName = "com_unlockLevelNew";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = true;
        }

        protected override void OnInit() { }
        /// <summary>
        /// Loaders already disposed or null are skipped; for the rest, blur is cancelled through
        /// the helper before the material reference is dropped, and the texture is disposed and
        /// cleared.
        /// </summary>
        protected override void OnClose()
        {
            foreach (var item in loader_list)
            {
                if (item!=null&&!item.isDisposed)
                {
                    if (item.material!=null)
                    {
                        TextureHelper.CancelImageBlur(item);
                        item.material = null;
                    }                   
                    if (item.texture != null) 
                    {
                        item.texture.Dispose();
                        item.texture = null;
                    }                                       
                }                              
            }
            // Clearing is needed because InitView appends four loaders on every open; without it
            // the list would grow with each opening.
            loader_list.Clear();

        }

        protected override void OnBind()
        {
            // Every ui access below depends on this cast; with the "as" operator, a base object of
            // another type leaves ui null.
            this.ui = this.baseUI as FGUI.LG_End.com_unlockLevelNew;
        }

        /// <summary>
        /// When args is given it must be a boxed bool, or the cast throws. InitView runs before the
        /// close button is wired.
        /// </summary>
        protected override void OnOpenBefore(object args)
        {
            if (args != null)
            {
                isHallEnter = (bool)args;
            }
            InitView();
            // Closing exits the game, closes the NewEndUI and then this popup, without recording
            // any level choice.
            this.ui.btn_close.SetClick(() => {
                Dispatcher.Dispatch(GameMsg.ExitGame);
                uiCtrlDispatcher.Dispatch(UICtrlMsg.NewEndUI_Close);
                this.CtrlCloseUI();
            });
        }

        protected override void OnOpen(object args) { }
        protected override void OnHide() { }
        protected override void OnDisplay(object args) { }

        protected override void AddListener()
        {
            // Paired with RemoveListener, so RefreshVip only reacts to BuyVip while the view is
            // listening.
            Dispatcher.AddListener(GameMsg.BuyVip, RefreshVip);
          
        }

        protected override void RemoveListener()
        {
            Dispatcher.RemoveListener(GameMsg.BuyVip, RefreshVip);
        }

        /// <summary>
        /// Re-applies the slot 2 and slot 3 states after a purchase, repeating InitView's logic for
        /// those slots. The pictures are not reloaded; only blur, buttons and controllers change.
        /// The optional parameter lets the method be registered as a dispatcher listener.
        /// </summary>
        void RefreshVip(object a=null)
        {
            // Access to slot 2 comes from the SLV tier, read through Subscription.SLVLevel.
            bool isvip = GameHelper.GetVipPrivilege(Subscription.SLVLevel.As<int>());
            //SlLevel===金币解锁
            List<SpecialImageLibrary> specialImageLibraries = ConfigSystem.GetSpecialImageConfig();
            SpecialImageLibrary special_ImageLibrary = specialImageLibraries[DataMgr.LevelUnlockSpecial.Value];


            // Blur stays only while the entry has State 1 and access is missing; otherwise it is
            // cancelled, so a new purchase unblurs the picture.
            if (special_ImageLibrary.State==1&&!isvip)
            {
                TextureHelper.SetImageBlur(ui.item_2.com_pic.picture);
            }
            else
            {              
                TextureHelper.CancelImageBlur(ui.item_2.com_pic.picture);
            }
            // With access, the unlock button is hidden, the type controller shows state 0, and
            // skip records the choice directly as type 2.
            if (isvip)
            {
                ui.item_2.btn_unlock.visible = false;
                ui.item_2.type.selectedIndex = 0;
                ui.item_2.btn_skip.SetClick(() =>
                {
                    SelectLevel(2, DataMgr.LevelUnlockSpecial.Value);
                });
            }
            else
            {              
                // Without access, the type controller shows state 2 and the skip button leads to
                // the VIP club instead of selecting.
                ui.item_2.type.selectedIndex = 2;
                ui.item_2.btn_unlock.visible = true;
                ui.item_2.btn_skip.SetClick(() =>
                {
                    uiCtrlDispatcher.Dispatch(UICtrlMsg.VipClubViewUI_Open);
                });

                // A price above 0 shows the gold button with pay_type 1. A price of 0 or less
                // hides it, leaving the VIP club as the only route.
                if (special_ImageLibrary.GoldCoins > 0)
                {
                    ui.item_2.btn_unlock.pay_type.selectedIndex = 1;                 
                    ui.item_2.btn_unlock.title = special_ImageLibrary.GoldCoins.ToString();
                    ui.item_2.btn_unlock.SetClick(() =>
                    {
                        // Example: price 50 with 80 coins spends 50 and selects slot 2; with 30
                        // coins nothing is spent, a tip shows and the gold shop opens.
                        if (DataMgr.Coin.Value >= special_ImageLibrary.GoldCoins)
                        {
                            GameHelper.AddGold(-special_ImageLibrary.GoldCoins);
                            SelectLevel(2, DataMgr.LevelUnlockSpecial.Value);                         
                            Debug.Log("///////金币解锁");
                        }
                        else
                        {
                            GameHelper.ShowTips("no_enough_gold");
                            uiCtrlDispatcher.Dispatch(UICtrlMsg.BuygoldUI_Open);
                        }
                    });
                }
                else
                {
                    ui.item_2.btn_unlock.visible = false;
                }
             
            }



            //isVip===vip解锁
            bool isVip = GameHelper.GetVipPrivilege(Subscription.VipLevel.As<int>());
            // Slot 3 follows the same rules with the VIP tier and the VIP config list; its locked
            // type state is 3 rather than 2.
            List<VIPImageLibrary> vIPImageLibraries = ConfigSystem.GetVIPImageConfig();
            VIPImageLibrary vip_ImageLibrary = vIPImageLibraries[DataMgr.LevelUnlockVIP.Value];


            if (vip_ImageLibrary.State==1&&!isVip)
            {
                TextureHelper.SetImageBlur(ui.item_3.com_pic.picture);
            }
            else
            {
                TextureHelper.CancelImageBlur(ui.item_3.com_pic.picture);
            }
            if (isVip)
            {
                ui.item_3.btn_unlock.visible = false;
                ui.item_3.type.selectedIndex = 0;
                ui.item_3.btn_skip.SetClick(() =>
                {
                    SelectLevel(3, DataMgr.LevelUnlockVIP.Value);
                });
            }
            else
            {
                ui.item_3.type.selectedIndex = 3;
                ui.item_3.btn_unlock.visible = true;
                ui.item_3.btn_skip.SetClick(() =>
                {
                    uiCtrlDispatcher.Dispatch(UICtrlMsg.VipClubViewUI_Open);
                });
                if (vip_ImageLibrary.GoldCoins > 0)
                {
                    ui.item_3.btn_unlock.pay_type.selectedIndex = 1;              
                    ui.item_3.btn_unlock.title = vip_ImageLibrary.GoldCoins.ToString();
                    ui.item_3.btn_unlock.SetClick(() =>
                    {
                        if (DataMgr.Coin.Value >= vip_ImageLibrary.GoldCoins)
                        {
                            GameHelper.AddGold(-vip_ImageLibrary.GoldCoins);
                            SelectLevel(3, DataMgr.LevelUnlockVIP.Value);   
                            Debug.Log("///////金币解锁");
                        }
                        else
                        {
                            GameHelper.ShowTips("no_enough_gold");
                            uiCtrlDispatcher.Dispatch(UICtrlMsg.BuygoldUI_Open);
                        }
                    });
                }
                else
                {
                    ui.item_3.btn_unlock.visible = false;
                }



            }

        }

        /// <summary>
        /// Order matters. The loaders are registered first, the pre-download is started, and the
        /// saved picks are read. Negative pending indices are filled from those picks, and only
        /// then are slots 0 to 3 configured from the resulting values.
        /// </summary>
        private void InitView()
        {
            Debug.Log(JsonConvert.SerializeObject(ConfigSystem.GetConfig<FreeImageLibrary>()) + "..................");
            Debug.Log(JsonConvert.SerializeObject(ConfigSystem.GetConfig<ADImageLibrary>()) + "..................");
            Debug.Log(JsonConvert.SerializeObject(ConfigSystem.GetConfig<SpecialImageLibrary>()) + "..................");
            Debug.Log(JsonConvert.SerializeObject(ConfigSystem.GetConfig<VIPImageLibrary>()) + "..................");
            int a = ConfigSystem.GetVIPImageConfig().Count;

            loader_list.Add(ui.item_0.com_pic.picture);
            loader_list.Add(ui.item_1.com_pic.picture);
            loader_list.Add(ui.item_2.com_pic.picture);
            loader_list.Add(ui.item_3.com_pic.picture);

            // Makes the pending picks below if none are saved yet (e.g. the first choice).
            PreDownloadManager.StartDownloadAlbumsPicture();

            // A missing PlayerPrefs key reads as -1, the same "no pick" value SelectLevel writes.
            int p1 =PlayerPrefs.GetInt("Free_Alubum_0",-1);
            int p2 = PlayerPrefs.GetInt("AD_Alubum", -1);
            int p3 = PlayerPrefs.GetInt("Spec_Alubum", -1);
            int p4 = PlayerPrefs.GetInt("Vip_Alubum", -1);

            // Only negative pending values are replaced, so a pick already held in DataMgr
            // survives reopening the popup. If the saved pick is also -1, the value stays -1 and
            // the clamp below maps it to 0.
            if (DataMgr.LevelUnlockFree.Value<0)
            {                
                DataMgr.LevelUnlockFree.Value = p1;             
            }

            if (DataMgr.LevelUnlockAD.Value < 0)
            {                
                DataMgr.LevelUnlockAD.Value = p2;               
            }
            if (DataMgr.LevelUnlockSpecial.Value < 0)
            {              
                DataMgr.LevelUnlockSpecial.Value = p3;           
            }
            if (DataMgr.LevelUnlockVIP.Value < 0)
            {               
                DataMgr.LevelUnlockVIP.Value = p4;        
            }


            //免费
            UnityEngine.Debug.Log($"DataMgr.LevelUnlockFree.Value----------------{DataMgr.LevelUnlockFree.Value}");
            List<FreeImageLibrary> freeImageLibraries = ConfigSystem.GetFreeImageConfig();
            int freenum = DataMgr.LevelUnlockFree.Value;
            // Example with 5 entries: -1 becomes 0, 7 becomes 4, and 3 stays 3. With an empty
            // list, index 0 is still out of range and the lookup throws.
            if (freenum < 0 || freenum >= freeImageLibraries.Count)
            {
                freenum = freenum < 0 ? 0 : freeImageLibraries.Count - 1;//freenum不大于长度
            }
            FreeImageLibrary free_ImageLibrary = freeImageLibraries[freenum];

            // item_0_re's unlock button is hidden, so the free slot can switch to its alternative
            // only once until SelectLevel sets unlock_refresh back to 1.
            ui.item_0.btn_unlock.pay_type.selectedIndex = 2;
            ui.item_0_re.btn_unlock.visible = false;
            TextureHelper.SetImgLoader(ui.item_0.com_pic.picture, free_ImageLibrary.Name,
                (NTexture s) =>
                {
                    // The free slot has no access check, so an entry with State 1 is blurred
                    // whenever its texture arrives.
                    if (free_ImageLibrary.State==1)
                    {
                        TextureHelper.SetImageBlur(ui.item_0.com_pic.picture);
                    }
                }, "LevelAlbums/", "LevelAlbums", true);


            // The alternative free pick shown on item_0_re is read from its own key and clamped
            // the same way as freenum.
            int Free_Alubum_1 = PlayerPrefs.GetInt("Free_Alubum_1",-1);
            List<FreeImageLibrary> freeImageLibraries2 = ConfigSystem.GetFreeImageConfig();
            if (Free_Alubum_1< 0) 
            {
                Free_Alubum_1 = 0;
            }
            else if (Free_Alubum_1 >=freeImageLibraries2.Count) 
            {
                Free_Alubum_1 = freeImageLibraries2.Count - 1;
            }
            FreeImageLibrary free_ImageLibrary_re = freeImageLibraries2[Free_Alubum_1];
            TextureHelper.SetImgLoader(ui.item_0_re.com_pic.picture, free_ImageLibrary_re.Name,
                (NTexture s) =>
                {
                    if (free_ImageLibrary_re.State == 1)
                    {
                        TextureHelper.SetImageBlur(ui.item_0_re.com_pic.picture);
                    }
                }, "LevelAlbums/", "LevelAlbums", true);

            // Unlock on item_0 swaps to the alternative. It saves unlock_refresh as 0 so later
            // openings show item_0_re, and it makes the clamped alternative index the pending free
            // pick.
            ui.item_0.btn_unlock.SetClick(() =>
            {
                PlayerPrefs.SetInt("unlock_refresh", 0);
                DataMgr.LevelUnlockFree.Value = Free_Alubum_1;
                ui.item_0.visible = false;
                ui.item_0_re.visible = true;                
            });

            // A missing key defaults to 1, which shows item_0; only the swap above writes 0.
            if (PlayerPrefs.GetInt("unlock_refresh", 1) == 1)
            {
                ui.item_0.visible = true;
                ui.item_0_re.visible = false;
            }
            else
            {
                ui.item_0.visible = false;
                ui.item_0_re.visible = true;
            }

            // Both skip buttons read DataMgr when clicked, so after the swap they record the
            // alternative index as type 1's sibling type 0.
            ui.item_0.btn_skip.SetClick(() =>
            {
                SelectLevel(0, DataMgr.LevelUnlockFree.Value);
            });

            ui.item_0_re.btn_skip.SetClick(() =>
            {
                SelectLevel(0, DataMgr.LevelUnlockFree.Value);
            });




            //广告
            List<ADImageLibrary> adlist = ConfigSystem.GetADImageConfig();
            // The ad slot's index is clamped the same way as the free slot's.
            int adnum = DataMgr.LevelUnlockAD.Value;
            if (adnum < 0 || adnum >= adlist.Count)
            {
                adnum = adnum < 0 ? 0 : adlist.Count - 1;//adnum不大于长度
            }

            ADImageLibrary ad_ImageLibrary = adlist[adnum];

            TextureHelper.SetImgLoader(ui.item_1.com_pic.picture, ad_ImageLibrary.Name,
               (NTexture s) =>
               {
                   if (ad_ImageLibrary.State==1)
                   {
                       TextureHelper.SetImageBlur(ui.item_1.com_pic.picture);
                   }
               }, "LevelAlbums/", "LevelAlbums", true);
           
            // The ad slot has no gold path. Skip plays a video ad and records type 1 only if the
            // callback reports success; otherwise the popup stays open and nothing is saved.
            ui.item_1.btn_unlock.pay_type.selectedIndex = 3;
            ui.item_1.btn_skip.SetClick(() =>
            {
                Debug.Log("///////播放广告解锁");
                GameHelper.ShowVideoAd("UnlockLevel", isSuccess =>
                {
                    if (isSuccess)
                    {
                        SelectLevel(1, DataMgr.LevelUnlockAD.Value);
                    }
                });
            });



            //sl===金币解锁
            bool have_special = GameHelper.GetVipPrivilege(Subscription.SLVLevel.As<int>());
            // Slot 2 matches RefreshVip, plus a tracking event on gold purchase. have_special is
            // captured when the popup opens, so later purchases reach this slot only through
            // RefreshVip.
            List<SpecialImageLibrary> specialImageLibraries = ConfigSystem.GetSpecialImageConfig();
            int specialnum = DataMgr.LevelUnlockSpecial.Value;
            if (specialnum < 0 || specialnum >= specialImageLibraries.Count)
            {
                specialnum = specialnum < 0 ? 0 : specialImageLibraries.Count - 1;//specialnum不大于长度
            }

            SpecialImageLibrary special_ImageLibrary = specialImageLibraries[specialnum];

            TextureHelper.SetImgLoader(ui.item_2.com_pic.picture, special_ImageLibrary.Name,
              (NTexture s) =>
              {
                  if (special_ImageLibrary.State==1&&!have_special)
                  {
                      TextureHelper.SetImageBlur(ui.item_2.com_pic.picture);
                  }
              }, "LevelAlbums/", "LevelAlbums", true);
            UnityEngine.Debug.Log($"DataMgr.LevelUnlockSpecial.Value======{DataMgr.LevelUnlockSpecial.Value} {have_special}");

            if (have_special)
            {                
                ui.item_2.btn_unlock.visible = false;
                ui.item_2.type.selectedIndex = 0;
                ui.item_2.btn_skip.SetClick(() =>
                {
                    SelectLevel(2, DataMgr.LevelUnlockSpecial.Value);
                   
                });
            }
            else
            {
                ui.item_2.type.selectedIndex = 2;
                ui.item_2.btn_unlock.visible = true;
                ui.item_2.btn_skip.SetClick(() =>
                {
                    uiCtrlDispatcher.Dispatch(UICtrlMsg.VipClubViewUI_Open);
                });


                if (special_ImageLibrary.GoldCoins > 0)
                {
                    ui.item_2.btn_unlock.pay_type.selectedIndex = 1;
                    ui.item_2.btn_unlock.title = special_ImageLibrary.GoldCoins.ToString();
                    ui.item_2.btn_unlock.SetClick(() =>
                    {
                        if (DataMgr.Coin.Value >= special_ImageLibrary.GoldCoins)
                        {
                            GameHelper.AddGold(-special_ImageLibrary.GoldCoins);
                            SelectLevel(2, DataMgr.LevelUnlockSpecial.Value);
                            // The event is sent after SelectLevel has already closed the popup and
                            // started the game.
                            TrackKit.SendEvent(ADEventTrack.Coinsbuy,ADEventTrack.Property.unlock_svip, 1);
                            Debug.Log("///////金币解锁");
                        }
                        else
                        {
                            GameHelper.ShowTips("no_enough_gold");
                            uiCtrlDispatcher.Dispatch(UICtrlMsg.BuygoldUI_Open);
                        }
                    });
                }
                else
                {
                    ui.item_2.btn_unlock.visible = false;
                }


            }




            //vip===vip解锁
            bool have_vip = GameHelper.GetVipPrivilege(Subscription.VipLevel.As<int>());
            // Slot 3 repeats the slot 2 setup with the VIP tier, the VIP config list, type state 3
            // and its own tracking property.
            List<VIPImageLibrary> vIPImageLibraries = ConfigSystem.GetVIPImageConfig();
            int vipnum = DataMgr.LevelUnlockVIP.Value;
            if (vipnum < 0 || vipnum >= vIPImageLibraries.Count)
            {
                vipnum = vipnum < 0 ? 0 : vIPImageLibraries.Count - 1;//vipnum不大于长度
            }

            VIPImageLibrary vip_ImageLibrary = vIPImageLibraries[vipnum];

            TextureHelper.SetImgLoader(ui.item_3.com_pic.picture, vip_ImageLibrary.Name,
              (NTexture s) =>
              {
                  if (vip_ImageLibrary.State==1&&!have_vip)
                  {
                      TextureHelper.SetImageBlur(ui.item_3.com_pic.picture);
                  }
              }, "LevelAlbums/", "LevelAlbums", true);

            if (have_vip)
            {
                ui.item_3.btn_unlock.visible = false;
                ui.item_3.type.selectedIndex = 0;
                ui.item_3.btn_skip.SetClick(() =>
                {
                    SelectLevel(3, DataMgr.LevelUnlockVIP.Value);                 
                });
            }
            else
            {
                ui.item_3.type.selectedIndex = 3;
                ui.item_3.btn_unlock.visible = true;
                ui.item_3.btn_skip.SetClick(() =>
                {
                    uiCtrlDispatcher.Dispatch(UICtrlMsg.VipClubViewUI_Open);
                });
                if (vip_ImageLibrary.GoldCoins > 0)
                {
                    ui.item_3.btn_unlock.pay_type.selectedIndex = 1;
                    ui.item_3.btn_unlock.title = vip_ImageLibrary.GoldCoins.ToString();
                    ui.item_3.btn_unlock.SetClick(() =>
                    {
                        if (DataMgr.Coin.Value >= vip_ImageLibrary.GoldCoins)
                        {
                            GameHelper.AddGold(-vip_ImageLibrary.GoldCoins);
                            SelectLevel(3, DataMgr.LevelUnlockVIP.Value);                          
                            Debug.Log("///////金币解锁");
                            TrackKit.SendEvent(ADEventTrack.Coinsbuy, ADEventTrack.Property.unlock_vip, 1);
                        }
                        else
                        {
                            GameHelper.ShowTips("no_enough_gold");
                            uiCtrlDispatcher.Dispatch(UICtrlMsg.BuygoldUI_Open);
                        }
                    });
                }
                else
                {
                    ui.item_3.btn_unlock.visible = false;
                }
            }
        }    
       /// <summary>
       /// type_ is the slot the choice came from (0 free, 1 ad, 2 special, 3 VIP) and id is the
       /// index into that slot's config list. The entry stores the current level, and the list is
       /// saved right after the append.
       /// </summary>
       public void SelectLevel(int type_,int id)
        {
            DataMgr.LevelUnlockListNew.Value.Add(new Levelunlock() { level_ = GameHelper.GetLevel(), type = type_,config_index=id });
            DataMgr.LevelUnlockListNew.Save();

            // Pending indices and saved picks are all reset to -1, and unlock_refresh to 1, so the
            // next opening starts with the original free slot and no held picks.
            DataMgr.LevelUnlockFree.Value = -1;
            DataMgr.LevelUnlockAD.Value = -1;
            DataMgr.LevelUnlockSpecial.Value = -1;
            DataMgr.LevelUnlockVIP.Value = -1;

            PlayerPrefs.SetInt("Free_Alubum_0",-1);
            PlayerPrefs.SetInt("Free_Alubum_1", -1);
            PlayerPrefs.SetInt("AD_Alubum", -1);
            PlayerPrefs.SetInt("Spec_Alubum", -1);
            PlayerPrefs.SetInt("Vip_Alubum", -1);
            PlayerPrefs.SetInt("unlock_refresh",1);

            Dispatcher.Dispatch(GameMsg.UnlockLevelsuccess);
            this.CtrlCloseUI();
            // The pre-download starts only after the PlayerPrefs reset, so it sees the cleared
            // picks.
            PreDownloadManager.StartDownloadAlbumsPicture();

            // From the hall, the game type is set to 0 and OpenGame is dispatched with false;
            // otherwise the OpenGameUI popup opens with true.
            if (isHallEnter)
            {
                GameHelper.gameType = 0;
                Dispatcher.Dispatch(GameMsg.OpenGame, false);
            }
            else 
            {
                uiCtrlDispatcher.Dispatch(UICtrlMsg.OpenGameUI_Open, true);
            }
        
        }
    }
    /// <summary>
    /// Serializable record of one choice: the level it was made at, the slot type 0 to 3, and the
    /// config index within that slot's list.
    /// </summary>
    [Serializable]
    public class Levelunlock
    {
        public int level_ = 0;
        public int type = 0;
        public int config_index = 0;
    }
}
