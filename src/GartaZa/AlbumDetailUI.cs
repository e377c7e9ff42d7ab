/*
 * Shows one album picture in a popup, chosen by the int index passed when it opens, and offers two
 * ways to save it. The download button saves straight away with the FreeDownImage VIP privilege,
 * or otherwise after a successful video ad. The coin button charges ConfigSystem's CoinsDownload.
 * OnOpenBefore reads the level config and calls RendererList, which picks the image name and binds
 * both buttons. A BuyVip message runs RendererList again after half a second so the VIP state on
 * the buttons is refreshed, and OnClose disposes the texture held by the loader field.
 */
using DG.Tweening;
using Newtonsoft.Json;
using PrivoVel.Common;
using PrivoVel.Common.Extensions;
using FairyGUI;
using FGUI.LG_albums;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using FGUI.LG_Common;
using System.Timers;

namespace GartaZa
{
    public class AlbumDetailUI : BaseUI
    {
        AlbumDetailUICtrl ctrl;
        AlbumDetailModel model;

        com_albumsDetail ui;

        /// <summary>
        /// Level unlock config, read in OnOpenBefore; indexed by the album index for pictures that
        /// come straight from the level list.
        /// </summary>
        List<LevelUnlock> LevelData;

        /// <summary>
        /// Album index from the open argument; the click handlers read this field at click time.
        /// </summary>
        int index;

        int new_index = -1;

        GLoader loader = new GLoader();

        public AlbumDetailUI(AlbumDetailUICtrl ctrl) : base(ctrl)
        {
            uiName = "AlbumDetailUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "LG_albums";
            uiInfo.assetName = "com_albumsDetail";
            uiInfo.layerType = UILayerType.Popup;
            //设置打开动画与隐藏动画
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = true;
        }

        protected override void OnInit()
        {
        }

        protected override void OnClose()
        {
            // Releases the texture held by the loader that RendererList assigned, so it does not
            // outlive the popup; the field is then dropped.
            if(loader!=null&&!loader.isDisposed && loader.texture!=null)
            {
                loader.texture.Dispose();
                loader.texture = null;
            }
            loader = null;
            if (new_index != -1)
            {
                BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.UnlockAlbums, index);
            }
        }

        protected override void OnBind()
        {
            ui = baseUI as com_albumsDetail;
        }

        protected override void OnOpenBefore(object args)
        {
            // The argument must be a boxed int or the cast throws.
            index = (int)args;
            UnityEngine.Debug.Log(index);
            ui.btn_close.SetClick(() =>
            {
                CtrlCloseUI();
            });
            // LevelData must be loaded before RendererList, which indexes into it.
            LevelData = ConfigSystem.GetLevelUnlockConfig();
            RendererList();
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
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.BuyVip, refrsh);
        }

        protected override void RemoveListener()
        {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.BuyVip, refrsh);
        }

        void refrsh(object a=null)
        {
            // DOVirtual.DelayedCall runs the re-render once, 0.5 seconds after the message.
            DOVirtual.DelayedCall(0.5f, () =>
            {
                RendererList();
            });
        }

        void RendererList()
        {
            var renderItem = ui.com_item;
            // Replaces the GLoader created in the field initializer with the one on screen, so
            // OnClose disposes the texture actually shown.
            loader = renderItem.com_loader.GetChild("loader") as GLoader;
            int downloadCoinNum = ConfigSystem.GetCommonConf().CoinsDownload;
            var cButton = (btn_unlock_1)renderItem.btn_download_coin;
            cButton.title = downloadCoinNum.As<string>();
            // Page 0 when the player has the FreeDownImage privilege and page 1 otherwise; is_vip
            // below uses the opposite numbering for the same test.
            cButton.down_load.selectedIndex = (GameHelper.GetVipPrivilege(Subscription.FreeDownImage.As<int>())) ? 0 : 1;
            if (GameHelper.GetVipPrivilege(Subscription.FreeDownImage.As<int>()))
            {
                (renderItem.btn_download as btn_claim).have_vip.selectedIndex = 1;
                renderItem.is_vip.selectedIndex = 1;
            }
            else
            {
                renderItem.is_vip.selectedIndex = 0;
            }
            // Indices below MultiModal - 1 always use LevelData; from there on the picture comes
            // from the per-level unlock list. With MultiModal 10, indices 0 to 8 take this branch,
            // and index 9 (level 10) is looked up.
            if (index < GameHelper.GetCommonModel().MultiModal - 1)
            {
                TextureHelper.SetImgLoader(renderItem.com_loader.GetChild("loader") as GLoader, LevelData[index].Name, null, "LevelAlbums/", "LevelAlbums");
                renderItem.btn_download.SetClick(() =>
                {
                    if (GameHelper.GetVipPrivilege(Subscription.FreeDownImage.As<int>()))
                    {
                        TextureHelper.SaveImageToAlbum(LevelData[index].Name, "LevelAlbums");
                    }
                    else
                    {
                        // Without the privilege the picture is saved only when the ad callback
                        // reports true; a false result saves nothing.
                        GameHelper.ShowVideoAd("DownloadImage", (bool isSuccess) =>
                        {
                            if (isSuccess)
                            {
                                TextureHelper.SaveImageToAlbum(LevelData[index].Name, "LevelAlbums");
                            }
                        });
                    }
                });
                cButton.SetClick(() =>
                {
                    // Compares the value from Get101 with the coin cost, inclusive. With a cost of
                    // 50, a value of 50 is enough, while 49 shows the no_enough_gold tip and sends
                    // BuygoldUI_Open.
                    if (GameHelper.Get101() >= downloadCoinNum)
                    {
                        // Charged by passing the negative cost to AddGold before the image is
                        // saved and the event is tracked.
                        GameHelper.AddGold(-downloadCoinNum);
                        TextureHelper.SaveImageToAlbum(LevelData[index].Name, "LevelAlbums");
                        PrivoVel.NetKit.TrackKit.SendEvent(ADEventTrack.Coinsbuy,ADEventTrack.Property.download);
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
                // Level numbers are one-based, so album index i matches the entry with level_ == i
                // + 1; when there is no entry, the code falls back to LevelData below.
                Levelunlock Relevel = DataMgr.LevelUnlockListNew.Value.Where(x => x.level_ == (index + 1)).FirstOrDefault();
                string file_name = "";
                if (Relevel != null) {
                    // type values 0 to 3 select GetFreeImageConfig, GetADImageConfig,
                    // GetSpecialImageConfig and GetVIPImageConfig in turn.
                    if (Relevel.type == 0)
                    {
                        // An out-of-range config_index is clamped to the last entry and written
                        // back into the entry from DataMgr.LevelUnlockListNew: with 5 entries, 7
                        // becomes 4.
                        if (Relevel.config_index >= ConfigSystem.GetFreeImageConfig().Count)
                            Relevel.config_index = ConfigSystem.GetFreeImageConfig().Count - 1;
                        var data = ConfigSystem.GetFreeImageConfig()[Relevel.config_index];
                        TextureHelper.SetImgLoader(renderItem.com_loader.GetChild("loader") as GLoader, data.Name, null, "LevelAlbums/", "LevelAlbums");
                        // file_name is captured by the click handlers below, so saving uses the
                        // same picture that was loaded.
                        file_name = data.Name;
                    }
                    else if (Relevel.type == 1)
                    {
                        if (Relevel.config_index >= ConfigSystem.GetADImageConfig().Count)
                            Relevel.config_index = ConfigSystem.GetADImageConfig().Count - 1;
                        var data = ConfigSystem.GetADImageConfig()[Relevel.config_index];
                        TextureHelper.SetImgLoader(renderItem.com_loader.GetChild("loader") as GLoader, data.Name, null, "LevelAlbums/", "LevelAlbums");
                        file_name = data.Name;
                    }
                    else if (Relevel.type == 2)
                    {
                        if (Relevel.config_index >= ConfigSystem.GetSpecialImageConfig().Count)
                            Relevel.config_index = ConfigSystem.GetSpecialImageConfig().Count - 1;
                        var data = ConfigSystem.GetSpecialImageConfig()[Relevel.config_index];
                        TextureHelper.SetImgLoader(renderItem.com_loader.GetChild("loader") as GLoader, data.Name, null, "LevelAlbums/", "LevelAlbums");
                        file_name = data.Name;
                    }
                    else if (Relevel.type == 3)
                    {
                        if (Relevel.config_index >= ConfigSystem.GetVIPImageConfig().Count)
                            Relevel.config_index = ConfigSystem.GetVIPImageConfig().Count - 1;
                        var data = ConfigSystem.GetVIPImageConfig()[Relevel.config_index];
                        TextureHelper.SetImgLoader(renderItem.com_loader.GetChild("loader") as GLoader, data.Name, null, "LevelAlbums/", "LevelAlbums");
                        file_name = data.Name;
                    }
                    renderItem.btn_download.SetClick(() =>
                    {
                        if (GameHelper.GetVipPrivilege(Subscription.FreeDownImage.As<int>()))
                        {
                            TextureHelper.SaveImageToAlbum(file_name, "LevelAlbums");
                        }
                        else
                        {
                            GameHelper.ShowVideoAd("DownloadImage", (bool isSuccess) =>
                            {
                                if (isSuccess)
                                {
                                    TextureHelper.SaveImageToAlbum(file_name, "LevelAlbums");
                                }
                            });
                        }
                    });
                    cButton.SetClick(() =>
                    {
                        if (GameHelper.Get101() >= downloadCoinNum)
                        {
                            GameHelper.AddGold(-downloadCoinNum);
                            TextureHelper.SaveImageToAlbum(file_name, "LevelAlbums");
                            PrivoVel.NetKit.TrackKit.SendEvent(ADEventTrack.Coinsbuy, ADEventTrack.Property.download);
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
                    // With no unlock entry for this level, the picture falls back to the level
                    // config, as in the first branch.
                    TextureHelper.SetImgLoader(renderItem.com_loader.GetChild("loader") as GLoader, LevelData[index].Name, null, "LevelAlbums/", "LevelAlbums");
                    renderItem.btn_download.SetClick(() =>
                    {
                        if (GameHelper.GetVipPrivilege(Subscription.FreeDownImage.As<int>()))
                        {
                            TextureHelper.SaveImageToAlbum(LevelData[index].Name, "LevelAlbums");
                        }
                        else
                        {
                            GameHelper.ShowVideoAd("DownloadImage", (bool isSuccess) =>
                            {
                                if (isSuccess)
                                {
                                    TextureHelper.SaveImageToAlbum(LevelData[index].Name, "LevelAlbums");
                                }
                            });
                        }
                    });
                    cButton.SetClick(() =>
                    {
                        if (GameHelper.Get101() >= downloadCoinNum)
                        {
                            GameHelper.AddGold(-downloadCoinNum);
                            TextureHelper.SaveImageToAlbum(LevelData[index].Name, "LevelAlbums");
                            PrivoVel.NetKit.TrackKit.SendEvent(ADEventTrack.Coinsbuy, ADEventTrack.Property.download);
                        }
                        else
                        {
                            GameHelper.ShowTips("no_enough_gold");
                            uiCtrlDispatcher.Dispatch(UICtrlMsg.BuygoldUI_Open);
                        }
                    });
                }
            }
        }
    }
}
