/*
 * Drives a popup for one live video entry that the player unlocks by paying coins, by watching
 * rewarded ads with a cooldown, or through a VIP membership, and can then download. OnOpenBefore
 * unpacks an (index, VideoPlayer) pair, loads that entry's config and saved LiveData, binds the
 * buttons, subscribes Updata to the per-second hall tick and then calls InitView. Each unlock path
 * writes progress into DataMgr.LiveDataDic under the same index, saves it, dispatches LiveChange
 * and reruns InitView to redraw. HandlePvPlay hands the passed player to this view once the entry
 * is unlocked, and OnClose gives it back through VideoPlayerHandover.Return.
 */
using System;
using System.Net.Sockets;
using System.IO;
using DG.Tweening;
using FairyGUI;
using PrivoVel.Common.Base;
using PrivoVel.Common.Extensions;
using PrivoVel.NetKit;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Video;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
/// <summary>
/// 直播解锁
/// </summary>
namespace GartaZa
{
    public class LiveDetailUI : BaseUI
    {
        private LiveDetailUICtrl ctrl;
        LiveDetailModel model;
        private FGUI.LG_live.com_liveDetail ui;
        private VideoPlayer video;
        /// <summary>
        /// Position in the live config list and also the key into DataMgr.LiveDataDic. It is set
        /// once per open in OnOpenBefore.
        /// </summary>
        int index;
        /// <summary>
        /// Player passed in by the opener. It is muted on open and handed to VideoPlayerHandover
        /// only when the entry is unlocked.
        /// </summary>
        private VideoPlayer player;
        /// <summary>
        /// Saved unlock state for this entry. progress is read as a percentage where 100 or more
        /// means unlocked, AD_num counts ads watched, and LiveADTime is the time before which
        /// another ad is refused.
        /// </summary>
        LiveData livedata_;
        /// <summary>
        /// Config row for this index: AD is the number of ads that fully unlock the entry, CD is
        /// the cooldown added after each ad, and GoldCoins is the price of a full unlock.
        /// </summary>
        private Live LiveConfig;


        public LiveDetailUI(LiveDetailUICtrl ctrl) : base(ctrl)
        {
            this.uiName = "LiveDetailUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "LG_live";
            uiInfo.assetName = "com_liveDetail";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = true;
        }

        /// <summary>
        /// Runs every second through HallManager.UpdateSecondEvent so the ad button follows the
        /// cooldown. Before LiveADTime it shows state 1 with a countdown, and afterwards state 0
        /// with the percentage the next ad would add.
        /// </summary>
        void Updata()
        {

            // The countdown is LiveADTime minus now in whole seconds, formatted as hours. For
            // example, LiveADTime 1600 and now 1000 show 600 seconds remaining.
            if (GameHelper.GetNowTime() < livedata_.LiveADTime)
            {
                Debug.Log("时间大于当前时间");
                (ui.btn_watchad as FGUI.LG_Common.btn_claim_4).state.selectedIndex = 1;
                (ui.btn_watchad as FGUI.LG_Common.btn_claim_4).text_time.text = CommonHelper.TimeFormat(((int)(livedata_.LiveADTime) - Convert.ToInt32(GameHelper.GetNowTime())), CountDownType.Hour);
            }
            else
            {
                (ui.btn_watchad as FGUI.LG_Common.btn_claim_4).state.selectedIndex = 0;
                // When the next ad is the last one required, the title shows the remaining
                // percentage rather than Singleprogress, because that ad jumps progress straight
                // to 100. For example, AD 3, AD_num 2 and progress 60 give "+40%".
                if (LiveConfig.AD == livedata_.AD_num + 1)
                {
                    ui.btn_watchad.title = "+" + (100 - livedata_.progress).ToString() + "%";
                }
                else
                {
                    ui.btn_watchad.title = "+" + livedata_.Singleprogress.ToString() + "%";
                }
            }
        }

        /// <summary>
        /// Redraws every widget from livedata_ and LiveConfig and rebinds the pay, ad and VIP
        /// buttons. It runs on open, after each unlock and after a VIP purchase, so each rebinding
        /// captures the current price and progress.
        /// </summary>
        void InitView()
        {
            // Updata is called first so the ad button is correct immediately instead of waiting
            // for the next tick.
            Updata();
            var btnUnlock = ui.btn_download_coin;
            // With the free-download privilege both VIP controllers switch to page 1. Otherwise
            // the coin download button shows its paid page.
            if (GameHelper.GetVipPrivilege(Subscription.FreeDownImage.As<int>(0)))
            {
                ui.btn_download.have_vip.selectedIndex = 1;
                ui.is_vip.selectedIndex = 1;
            }
            else
            {
                ui.is_vip.selectedIndex = 0;
                btnUnlock.down_load.selectedIndex = 1;
            }

            // Below 100 the entry is still locked and shows the unlock options; at 100 or more it
            // switches to the unlocked state and starts any local player.
            if (livedata_.progress < 100)
            {
                ui.state.selectedIndex = 0;

                // An AD value of 0 means the entry has no ad route configured, so the can_speed
                // controller switches to page 1.
                if (LiveConfig.AD == 0)
                {
                    ui.can_speed.selectedIndex = 1;
                }
                if (LiveConfig.SubscribeUnlock == 1)
                {
                    ui.SubscribeUnlock.selectedIndex = 1;
                    // A subscriber of any VIP level gets the VIP unlock button, so the pay and ad
                    // buttons are hidden.
                    if (GameHelper.GetVipLevel() > 0)
                    {
                        ui.btn_pay.visible = false;
                        ui.btn_watchad.visible = false;
                    }
                }
                else
                {
                    ui.SubscribeUnlock.selectedIndex = 0;
                }
            }
            else
            {
                ui.state.selectedIndex = 1;
                ui.SubscribeUnlock.selectedIndex = 0;
                if (video != null)
                {
                    video.Play();
                }
            }
            // The mask covers the locked share of the image. For example, progress 40 gives a
            // fillAmount of 0.6.
            ui.img_mask.fillAmount = (100 - livedata_.progress) / 100f;
            ui.progress_live.value = livedata_.progress;
            Debug.Log(LiveConfig.GoldCoins);
            // The price is the locked share of GoldCoins, rounded up. For example, progress 40
            // with GoldCoins 50 gives 30, and progress 33 gives 33.5, which rounds up to 34.
            int need_gold = (int)System.MathF.Ceiling((100f - livedata_.progress) * LiveConfig.GoldCoins / 100f);
            ui.btn_pay.title = need_gold.ToString();
            if (LiveConfig.AD == (livedata_.AD_num + 1))
            {
                ui.btn_watchad.title = "+" + (100 - livedata_.progress).ToString() + "%";
            }
            else
            {
                ui.btn_watchad.title = "+" + livedata_.Singleprogress.ToString() + "%";
            }
            // need_gold is captured when InitView runs. Because every unlock reruns InitView, the
            // handler always charges the price for the progress currently shown.
            ui.btn_pay.SetClick(() =>
            {
                // The balance is checked before deducting, so a tap with too few coins never
                // drives Coin below zero.
                if (DataMgr.Coin.Value >= need_gold) // 白色金币足够
                {
                    DataMgr.Coin.Value -= need_gold; // 先扣白色金币
                    // The full-price purchase unlocks at once regardless of progress. The record
                    // is written back and saved before the messages go out, so listeners read the
                    // saved state.
                    livedata_.progress = 100;
                    DataMgr.LiveDataDic.Value[index] = livedata_;
                    Debug.Log($"[解锁成功 0]  LiveData总数为：  {DataMgr.LiveDataDic.Value.Count}");
                    DataMgr.LiveDataDic.Save();
                    //刷新小红心的进度
                    BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.Gold_refresh);
                    //主界面一楼的进度
                    BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.Update101);
                    //主界面的进度
                    BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(
                        GameMsg.LiveChange, index);
                    //刷新子界面
                    InitView();
                    //解锁成功
                    GameHelper.ShowTips("unlock_success");
                }

                else
                {
                    //金币不足
                    GameHelper.ShowTips("no_enough_gold");
                    // Short of coins, the coin purchase window opens.
                    BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.BuygoldUI_Open);
                }
            });
            //广告点击事件
            ui.btn_watchad.SetClick(() =>
            {
                // Ads are offered only after the cooldown has passed; until then the tap does
                // nothing.
                if (livedata_.LiveADTime < GameHelper.GetNowTime())
                {
                    GameHelper.ShowVideoAd("UnlockLive", (isSuccess) =>
                    {
                        if (isSuccess)
                        {
                            // AD_num is raised first and then compared with AD, so the last
                            // required ad sets progress to exactly 100 instead of adding a share.
                            // For example, with AD 3 and Singleprogress 30, progress goes 30, then
                            // 60, then 100.
                            livedata_.AD_num = livedata_.AD_num + 1;
                            if (LiveConfig.AD == (livedata_.AD_num))
                            {
                                livedata_.progress = 100;
                                GameHelper.ShowTips("unlock_success");
                            }
                            else
                            {
                                livedata_.progress = livedata_.progress + livedata_.Singleprogress;
                            }
                            DataMgr.LiveDataDic.Value[index] = livedata_;
                            Debug.Log($"[解锁成功 1]  LiveData总数为：  {DataMgr.LiveDataDic.Value.Count}");
                            DataMgr.LiveDataDic.Save();
                            // The next ad becomes available CD seconds from now. For example, now
                            // 1000 with CD 600 gives 1600, which Updata then counts down.
                            livedata_.LiveADTime = GameHelper.GetNowTime() + LiveConfig.CD;
                            // SaveData.SaveDataFunc runs after the cooldown is set, and InitView
                            // then redraws with the new progress and cooldown.
                            SaveData.SaveDataFunc();//保存数据
                            InitView();
                            //主界面的进度
                            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(
                                    GameMsg.LiveChange, index);
                        }
                    });

                }
            });
            ui.btn_vip_unlock.SetClick(() =>
            {
                //会员免费解锁
                if (GameHelper.GetVipLevel() > 0)
                {
                    // VIP unlock follows the same save-then-dispatch order as the coin path. It
                    // also takes over the player right away so the unlocked video can show.
                    livedata_.progress = 100;
                    DataMgr.LiveDataDic.Value[index] = livedata_;
                    Debug.Log($"[解锁成功 0]  LiveData总数为：  {DataMgr.LiveDataDic.Value.Count}");
                    DataMgr.LiveDataDic.Save();
                    BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.LiveChange, index);
                    HandlePvPlay();
                    InitView();
                    GameHelper.ShowTips("unlock_success");
                    // The tracking event name carries a one-based entry number. For example, index
                    // 0 yields the vip_live_unclock_ prefix followed by "1".
                    string eventName = ADEventTrack.Property.vip_live_unclock_ + (index + 1).ToString();
                    TrackKit.SendEvent(ADEventTrack.VipLive, eventName);
                }
                else//不是会员跳转到购买界面
                {
                    // A non-member is sent to the VIP club window with argument 2, and the entry
                    // stays locked.
                    uiCtrlDispatcher.Dispatch(UICtrlMsg.VipClubViewUI_Open, 2);
                    TrackKit.SendEvent(ADEventTrack.VipLive, ADEventTrack.Property.vip_live_unclock);
                }
            });
        }


        protected override void OnInit()
        {
        }

        /// <summary>
        /// Tears down what the open set up. The per-second tick must be removed so Updata never
        /// runs against a closed view.
        /// </summary>
        protected override void OnClose()
        {
            //清理数据
            if (video != null)
            {
                Object.Destroy(video.gameObject);
            }
            HallManager.Instance.UpdateSecondEvent -= Updata;
            // Return is paired with the VideoPlayerHandover.TakeOver call in HandlePvPlay.
            VideoPlayerHandover.Return();
        }

        protected override void OnBind()
        {
            // All other methods read widgets through ui, so this cast must have run before
            // OnOpenBefore.
            ui = baseUI as FGUI.LG_live.com_liveDetail;
        }
        /// <summary>
        /// Gives the passed player to this view's display object and its com_loader "loader" child
        /// through VideoPlayerHandover, then decides whether the cover image is needed.
        /// </summary>
        void HandlePvPlay()
        {
            Debug.Log("HandlePvPlay: " + index.ToString());
            Transform displayTransform = ui.displayObject.gameObject.transform;
            FairyGUI.GLoader videoHolderLoader = ui.com_loader.GetChild("loader") as FairyGUI.GLoader;
            VideoPlayerHandover.TakeOver(player, displayTransform, videoHolderLoader, () =>
            {
            });
            // The local video path is built from the config name. For example, Name "abc" gives
            // resPath/LiveVideos/abc.mp4.
            string path = Path.Combine(TextureHelper.getResPath(), "LiveVideos", LiveConfig.Name + ".mp4");
            bool isExist = File.Exists(path);
            //播放视频
            if (!isExist)
            {
                // If no local file exists, the cover stays visible and is reloaded so something is
                // shown in place of the video.
                ui.img_cover.visible = true;
                setCover();
            }
            else
            {
                ui.img_cover.visible = false;
            }
        }
        /// <summary>
        /// Sets up the whole view for one entry. The index must be in range for
        /// ConfigSystem.GetLiveConfig, since it selects both the config row and the saved record.
        /// </summary>
        protected override void OnOpenBefore(object args)
        {
            // args must be a boxed (int, VideoPlayer) tuple. Any other value fails at this
            // unboxing cast before anything is set up.
            var av = (ValueTuple<int, VideoPlayer>)args;
            index = av.Item1;
            player = av.Item2;
            if (player != null)
            {
                // Audio is switched off because only the picture is shown in this popup.
                player.audioOutputMode = VideoAudioOutputMode.None;
            }
            LiveConfig = ConfigSystem.GetLiveConfig()[index];
            livedata_ = PreDownloadManager.GetLiveDataByIndex(LiveConfig, index);
            ui.btn_close.SetClick(() =>
            {
                CtrlCloseUI();
            });
            // An already unlocked entry plays at once, while a locked one shows its cover.
            if (livedata_.progress >= 100)
            {
                HandlePvPlay();
            }
            else
            {
                setCover();
            }
            var btnUnlock = ui.btn_download_coin;
            var downloadCoinNum = ConfigSystem.GetCommonConf().CoinsDownload;
            btnUnlock.title = downloadCoinNum.ToString();
            // Paired with the removals in OnClose and RemoveListener.
            HallManager.Instance.UpdateSecondEvent += Updata;
            //视频下载
            btnUnlock.SetClick(() =>
            {
                // The balance check uses GameHelper.Get101, but the deduction is taken from
                // DataMgr.Coin. Update101 is then dispatched so other views refresh their counts.
                if (GameHelper.Get101() >= downloadCoinNum)
                {
                    DataMgr.Coin.Value -= downloadCoinNum;
                    BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.Update101);
                    TextureHelper.SaveVideoToAlbum(LiveConfig.Name);
                }
                else
                {
                    GameHelper.ShowTips("no_enough_gold");
                    BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.BuygoldUI_Open);
                }
            });
            ui.btn_download.SetClick(() =>
            {
                // Holders of the free-download privilege save directly. Everyone else must first
                // finish a rewarded ad, and a failed or skipped ad saves nothing.
                if (GameHelper.GetVipPrivilege(Subscription.FreeDownImage.As<int>(0)))
                {
                    TextureHelper.SaveVideoToAlbum(LiveConfig.Name);
                }
                else
                {
                    GameHelper.ShowVideoAd("DownloadLive", (isSuccess) =>
                    {
                        if (isSuccess)
                        {
                            TextureHelper.SaveVideoToAlbum(LiveConfig.Name);
                        }
                    });
                }
            });
            // InitView runs last so that index, LiveConfig and livedata_ are already filled in
            // when it reads them.
            InitView();
        }
        /// <summary>
        /// Loads the "&lt;Name&gt;_cover" image into the cover's loader, releasing any texture it
        /// already held so repeated calls do not stack textures.
        /// </summary>
        void setCover()
        {
            FairyGUI.GLoader coverLoader = ui.img_cover.GetChild("loader") as FairyGUI.GLoader;
            if (coverLoader?.texture != null)
            {
                coverLoader.texture.Dispose();
                coverLoader.texture = null;
            }
            LiveVideoManager.Instance.GetVideoCover(coverLoader, LiveConfig.Name + "_cover",
                tex =>
                {
                    // 图片加载成功，设置图标并显示
                    if (tex != null && coverLoader != null && !coverLoader.isDisposed)
                    {
                        // DestroyMethod.Destroy makes disposing this NTexture destroy the texture
                        // as well, which is what the Dispose call at the top of setCover relies
                        // on.
                        coverLoader.texture = new NTexture(tex) { destroyMethod = DestroyMethod.Destroy };
                        coverLoader.visible = true;
                    }
                    else
                    {
                        Debug.LogError("封面获取失败");
                    }
                });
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

        /// <summary>
        /// Called on a BuyVip message so the VIP-dependent widgets and buttons redraw.
        /// </summary>
        void vipLevelChange(object o)
        {
            InitView();
        }

        /// <summary>
        /// Once a video finishes loading, an unlocked video's player is taken over again so playback
        /// can start.
        /// </summary>
        void liveVideoLoaded(object o)
        {
            // A locked entry keeps showing its cover even after the video arrives.
            if (livedata_.progress < 100)
            {
                return;
            }
            HandlePvPlay();
        }

        protected override void AddListener()
        {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.BuyVip, vipLevelChange);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.liveVideoLoaded, liveVideoLoaded);
        }

        protected override void RemoveListener()
        {
            // Removing the tick here as well means it is dropped even if this runs without
            // OnClose.
            HallManager.Instance.UpdateSecondEvent -= Updata;
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.BuyVip, vipLevelChange);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.liveVideoLoaded, liveVideoLoaded);
        }
    }

}
