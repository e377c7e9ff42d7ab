/*
 * Runs the lobby (hall) window built from the com_hall FairyGUI component. Its lifecycle hooks are
 * called in order: OnInit fetches the model, OnBind sets the ui view, and OnOpenBefore builds the
 * screen and starts a once-per-second UpBtnCoin refresh that OnClose stops. Most clicks only
 * dispatch UICtrlMsg messages that open other windows. The coin label, red dots, avatar, no-ads
 * button and background are redrawn from DataMgr, SaveData and config tables when dispatcher
 * events arrive. Effect cleanup is collected in closeCallback and loader textures in loader_list,
 * and OnClose releases both.
 */
using DG.Tweening;
using DontConfuse;
using FairyGUI;
using FGUI.LG_Common;
using FGUI.ZM_Common_01;
using FGUI.ZM_Lobby_03;
using Newtonsoft.Json;
using GartaZa;
using PrivoVel.Common;
using PrivoVel.Common.Extensions;
using PrivoVel.Common.Helper;
using PrivoVel.NetKit;
using Spine.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Log = PrivoVel.Common.Helper.Log;
using Object = System.Object;
using Screen = UnityEngine.Screen;

namespace GartaZa
{
    /// <summary>
    /// APP 大厅窗口/UI
    /// </summary>
    public class HallUI : BaseUI
    {
        /// <summary>
        /// Stored by the constructor and also passed to the base class.
        /// </summary>
        private HallUICtrl ctrl;
        /// <summary>
        /// Looked up in OnInit; its showCoin and showDollar are running display totals that
        /// OnUpdate101 and OnUpdate102 add to.
        /// </summary>
        private HallModel model;
        /// <summary>
        /// Set by OnBind from baseUI, so every method that draws needs OnBind to have run first;
        /// the as-cast yields null if baseUI is another type.
        /// </summary>
        public com_hall ui;
        /// <summary>
        /// Static, so it is shared by all instances: OnOpenBefore sets it false and OnClose sets it
        /// true.
        /// </summary>
        public static bool isClosed;
        /// <summary>
        /// Read from the login model in OnOpenBefore and used in the PlayerPrefs key written on
        /// close, so each account keeps its own saved value.
        /// </summary>
        private long userUid;
        /// <summary>
        /// Killed in OnClose when not null.
        /// </summary>
        private Tweener tweener;
        /// <summary>
        /// Written to PlayerPrefs on close under the key active_cd_num_ followed by the user uid.
        /// </summary>
        public int active_cd = 10;
        private SkeletonAnimation anim_ad;
        private SkeletonAnimation anim_banma;
        /// <summary>
        /// Cast from ui.btn_noads in OnOpenBefore before InitView runs; InitView and SetBtnAds both
        /// dereference it.
        /// </summary>
        private btn_noads btn_noads;
        /// <summary>
        /// Loaders whose textures OnClose disposes; Setbg registers bg_loader here once.
        /// </summary>
        private List<GLoader> loader_list = new List<GLoader>();

        /// <summary>
        /// 钻石领取时配置
        /// </summary>
        private List<Paidcoins> Paidcoins_list = ConfigSystem.GetConfig<Paidcoins>();

        private int time_count = 11;

        /// <summary>
        /// Passes the controller to the base and sets the window name.
        /// </summary>
        public HallUI(HallUICtrl ctrl) : base(ctrl)
        {
            uiName = "HallUI";
            this.ctrl = ctrl;
        }

        /// <summary>
        /// Loads asset com_hall from package ZM_Lobby_03 on the Normal layer, with no open or close
        /// animation and no mask.
        /// </summary>
        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_Lobby_03";
            uiInfo.assetName = "com_hall";
            uiInfo.layerType = UILayerType.Normal;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = false;
        }

        /// <summary>
        /// The model is found by its string name; if the lookup is not a HallModel, model is null
        /// and InitData would fail.
        /// </summary>
        protected override void OnInit()
        {
            model = moduleManager.GetModel("HallModel") as HallModel;
            InitData();
        }

        /// <summary>
        /// Teardown order: stop the per-second refresh, flag closed, persist active_cd, fade out,
        /// kill the tween, run the collected effect cleanups, then release loader textures.
        /// </summary>
        protected override void OnClose()
        {
            // Mirrors the += in OnOpenBefore; without it HallManager would keep calling UpBtnCoin
            // on this closed window every second.
            HallManager.Instance.UpdateSecondEvent -= UpBtnCoin;
            isClosed = true;
            PlayerPrefs.SetInt($"active_cd_num_{userUid}", active_cd);
            CommonHelper.FadeOut(ui, 0.3f, 0);
            tweener?.Kill();
            // closeCallback is grown by every FXManager.SetFx call, which takes it by ref, so this
            // one call runs all of the effect cleanups registered while the window was open.
            closeCallback?.Invoke();
            // Disposed loaders are skipped, and each texture is nulled after Dispose so the loader
            // no longer holds a released texture.
            foreach (var item in loader_list)
            {
                if (item != null && !item.isDisposed)
                {
                    if (item.texture != null)
                    {
                        item.texture.Dispose();
                        item.texture = null;
                    }

                }
            }
            // Emptied so the next open starts a fresh list.
            loader_list.Clear();
        }

        protected override void OnBind()
        {
            ui = baseUI as com_hall;
        }

        /// <summary>
        /// args is an optional bool; true marks a first entry and suppresses the random
        /// unlock-guide popup below, and a non-null value of another type throws on the cast.
        /// </summary>
        protected override void OnOpenBefore(Object args)
        {
            var isfirst = false;
            if (args != null)
                isfirst = (bool)args;
            // On devices with a top safe-area inset, the gold button moves down by the inset minus
            // 15; e.g. an inset of 44 moves it by 29. This is added on every open.
            if (Screen.safeArea.y != 0)
            {
                ui.btn_gold.y += Screen.safeArea.y - 15;
            }
            // Must run before UpBtnCoin, which indexes _goldtime with the same indices as
            // Paidcoins_list.
            CreateGoldtimeList();
            GameHelper.IsShowFirstReward();
            isClosed = false;
            // Resolved before InitView, whose no-ads click handler and SetBtnAds use it.
            btn_noads = ui.btn_noads as btn_noads;
            LoginModel datamodel = GameHelper.GetLoginModel();
            userUid = datamodel.Uid;
            InitView();
            UpBtnCoin();
            setBtntask();
            // Subscribed after the direct UpBtnCoin call, so the button is correct at once and is
            // then refreshed each second.
            HallManager.Instance.UpdateSecondEvent += UpBtnCoin;
            CommonExpand.SetClick(ui.btn_album, () =>
            {
                UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.AlubumUI_Open, null);
            });
            // The live and secret buttons are only shown here and never hidden; each needs its
            // feature flag equal to 1 and a level at or above its preview level.
            if (GameHelper.GetCommonModel().Live == 1 && GameHelper.GetLevel() >= GameHelper.GetCommonModel().LivePreview)
            {
                ui.btn_live.visible = true;
            }
            if (GameHelper.GetCommonModel().Secret == 1 && GameHelper.GetLevel() >= GameHelper.GetCommonModel().SecretPreview)
            {
                ui.btn_secret.visible = true;
            }
            // rate is 0 to 99 and the guide shows when rate < HomeGuideRate, so a HomeGuideRate of
            // 30 gives about a 30% chance; 0 never shows it and 100 or more always does.
            int rate = UnityEngine.Random.Range(0, 100);
            if (!isfirst && GameHelper.IsGiftSwitch() && rate < GameHelper.GetCommonModel().HomeGuideRate)
            {
                // Candidate codes: 0 live, 1 secret, 2 assistant. Each is added only when its
                // feature is on, its preview level is reached, it is still locked (value below 0)
                // and no VIP privilege covers it; live and secret also require the level to be
                // below their unlock level at index 1.
                List<int> optional = new List<int>();
                if (GameHelper.GetCommonModel().Live == 1 && GameHelper.GetLevel() >= GameHelper.GetCommonModel().LivePreview && GameHelper.GetLevel() < GameHelper.GetCommonModel().UnlockLive[1] && DataMgr.IsUnlockLive.Value < 0 && !GameHelper.GetVipPrivilege(Subscription.UnlockLive.As<int>()))
                {
                    optional.Add(0);
                }
                if (GameHelper.GetCommonModel().Secret == 1 && GameHelper.GetLevel() >= GameHelper.GetCommonModel().SecretPreview && GameHelper.GetLevel() < GameHelper.GetCommonModel().UnlockSecret[1] && DataMgr.IsUnlockSecret.Value < 0 && !GameHelper.GetVipPrivilege(Subscription.UnlockSecret.As<int>()))
                {
                    optional.Add(1);
                }
                if (GameHelper.GetCommonModel().Assitant == 1 && GameHelper.GetLevel() >= GameHelper.GetCommonModel().AssitantPreview && DataMgr.IsUnlockChat.Value < 0 && !GameHelper.GetVipPrivilege(Subscription.UnlockAssitant.As<int>()))
                {
                    optional.Add(2);
                }
                // One candidate is picked uniformly. Code 0 opens the live unlock window, code 1
                // the secret album lock window, and code 2 dispatches nothing; e.g. with
                // candidates {0, 2} there is a half chance of the live window and a half chance of
                // no popup.
                if (optional.Count > 0 && GameHelper.IsGiftSwitch())
                {
                    int rand = UnityEngine.Random.Range(0, optional.Count);
                    if (optional[rand] == 0)
                    {
                        uiCtrlDispatcher.Dispatch(UICtrlMsg.LiveUnlockUI_Open, null);
                    }
                    else if (optional[rand] == 1)
                    {
                        uiCtrlDispatcher.Dispatch(UICtrlMsg.ScAlbumLockUI_Open, null);
                    }
                }
            }
            Setbg();
            // The chat button's looping effect is attached only when the gift switch and the
            // assistant feature are on and the preview level is reached.
            if (GameHelper.IsGiftSwitch() && GameHelper.GetCommonModel().Assitant == 1 && GameHelper.GetLevel() >= GameHelper.GetCommonModel().AssitantPreview)
            {
                var sp = ui.btn_chat.GetChild("ani_parent") as GGraph;
                SingletonUnity<FXManager>.Instance.SetFx<SkeletonAnimation>(sp, Fx_Type.fx_btnchat, ref closeCallback).state.SetAnimation(0, "animation", true);
            }
        }
        /// <summary>
        /// Also registered for AlubumUI_Close, whose argument is ignored. With the gift switch off
        /// the background stays as it is. Below MultiModal it shows the LevelUnlockConfig entry at
        /// level-2; e.g. level 5 with MultiModal 10 gives 4 &lt; 10 and index 3. Otherwise it uses
        /// the unlock entry saved for the previous level.
        /// </summary>
        private void Setbg(object a = null)
        {
            if (!GameHelper.IsGiftSwitch())
                return;
            if (GameHelper.GetLevel() - 1 < GameHelper.GetCommonModel().MultiModal)
            {
                var level = GameHelper.GetLevel() - 2;
                // Index is clamped at both ends; level 1 gives -1, which becomes 0, and a level
                // past the table uses the last row.
                if (level <= 0) level = 0;
                if (level >= ConfigSystem.GetLevelUnlockConfig().Count) level = ConfigSystem.GetLevelUnlockConfig().Count - 1;
                TextureHelper.SetImgLoader(ui.bg_loader, ConfigSystem.GetLevelUnlockConfig()[level].Name);
            }
            else
            {
                // The lookup is for level-1, the level just finished, whose chosen image is shown
                // behind the hall.
                var levelunlock = DataMgr.LevelUnlockListNew.Value.FirstOrDefault(x => x.level_ == GameHelper.GetLevel() - 1);
                if (levelunlock != null)
                {
                    // type chooses the image library: 0 free, 1 ad, 2 special, 3 VIP. Any other
                    // type leaves the background unchanged.
                    if (levelunlock.type == 0)
                    {
                        // An index past the end of the library is clamped to its last entry and
                        // written back into the saved entry, so a shrunken config permanently
                        // remaps it.
                        if (levelunlock.config_index >= ConfigSystem.GetFreeImageConfig().Count)
                            levelunlock.config_index = ConfigSystem.GetFreeImageConfig().Count - 1;
                        FreeImageLibrary freeImageLibrary = ConfigSystem.GetFreeImageConfig()[levelunlock.config_index];
                        TextureHelper.SetImgLoader(ui.bg_loader, freeImageLibrary.Name);
                    }
                    else if (levelunlock.type == 1)
                    {
                        if (levelunlock.config_index >= ConfigSystem.GetADImageConfig().Count)
                            levelunlock.config_index = ConfigSystem.GetADImageConfig().Count - 1;
                        ADImageLibrary aDImageLibrary = ConfigSystem.GetADImageConfig()[levelunlock.config_index];
                        TextureHelper.SetImgLoader(ui.bg_loader, aDImageLibrary.Name);
                    }
                    else if (levelunlock.type == 2)
                    {
                        if (levelunlock.config_index >= ConfigSystem.GetSpecialImageConfig().Count)
                            levelunlock.config_index = ConfigSystem.GetSpecialImageConfig().Count - 1;
                        SpecialImageLibrary specialImageLibrary = ConfigSystem.GetSpecialImageConfig()[levelunlock.config_index];
                        TextureHelper.SetImgLoader(ui.bg_loader, specialImageLibrary.Name);
                    }
                    else if (levelunlock.type == 3)
                    {
                        if (levelunlock.config_index >= ConfigSystem.GetVIPImageConfig().Count)
                            levelunlock.config_index = ConfigSystem.GetVIPImageConfig().Count - 1;
                        VIPImageLibrary vIPImageLibrary = ConfigSystem.GetVIPImageConfig()[levelunlock.config_index];
                        TextureHelper.SetImgLoader(ui.bg_loader, vIPImageLibrary.Name);
                    }
                }
                else
                {
                    // Without a saved unlock entry, it falls back to LevelUnlockConfig at level-1,
                    // clamped the same way.
                    var level = GameHelper.GetLevel() - 1;
                    if (level < 0) level = 0;
                    if (level >= ConfigSystem.GetLevelUnlockConfig().Count) level = ConfigSystem.GetLevelUnlockConfig().Count - 1;
                    TextureHelper.SetImgLoader(ui.bg_loader, ConfigSystem.GetLevelUnlockConfig()[level].Name);
                }
            }
            // The Contains check keeps the list free of duplicates, because Setbg runs on every
            // open and every album close.
            if (!loader_list.Contains(ui.bg_loader))
            {
                loader_list.Add(ui.bg_loader);
            }
        }

        /// <summary>
        /// Counts every Card_item across the nested lists parsed from jsonstr and returns 1 - count
        /// / (all_card_numbers * 3); e.g. 30 items with 20 cards gives 1 - 30/60 = 0.5.
        /// </summary>
        private float showResurgence()
        {
            List<List<Card_item>> fromCardsformJson = JsonConvert.DeserializeObject<List<List<Card_item>>>(jsonstr);
            int resurgence = 0;
            for (int i = 0; i < fromCardsformJson.Count; i++)
            {
                for (int j = 0; j < fromCardsformJson[i].Count; j++)
                {
                    resurgence += 1;
                }
            }

            return 1 - (float)resurgence / (float)(SaveData.GetSaveObject().all_card_numbers * 3);
        }
        string jsonstr;
        /// <summary>
        /// Copies the saved level data only when it is non-empty, so an empty value leaves the
        /// earlier jsonstr in place.
        /// </summary>
        private void getJsonData()
        {
            string json = DataMgr.LevelData.Value;
            if (!String.IsNullOrEmpty(json))
            {
                jsonstr = json;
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

        /// <summary>
        /// Re-applies localized text after a language switch: the secret-unlock level title, both
        /// play-button level labels from the "level" template, and the player name.
        /// </summary>
        public override void OnSwitchLanguage()
        {
            base.OnSwitchLanguage();
            ui.btn_secret.title = "LV." + GameHelper.GetCommonModel().UnlockSecret[1].ToString();
            ui.btn_play.text_lv.text = Language.GetContentParams("level", GameHelper.GetLevel());
            ui.btn_play_1.text_lv.text = Language.GetContentParams("level", GameHelper.GetLevel());
            SetName(ui.text_name);
        }

        /// <summary>
        /// 添加事件监听
        /// </summary>
        protected override void AddListener()
        {
            // A gift-switch change re-runs InitView in full. Gold_refresh and Update101 both go to
            // Chang101.
            HallManager.Instance.AddChangeGiftSwitch(InitView);

            PreferencesDispatcher<int>.Instance.AddListener("Preferences_playerAvatarId", UpdataAvatar);
            PreferencesDispatcher<string>.Instance.AddListener("Preferences_playerName", OnChangeName);
            GameDispatcher.Instance.AddListener(GameMsg.RefreshRedDot, RefreshRed);
            GameDispatcher.Instance.AddListener(GameMsg.Gold_refresh, Chang101);
            GameDispatcher.Instance.AddListener(GameMsg.UpdateNoads, SetBtnAds);
            UICtrlDispatcher.Instance.AddListener(UICtrlMsg.AlubumUI_Close, Setbg);
            GameDispatcher.Instance.AddListener(GameMsg.Update101, Chang101);
        }

        /// <summary>
        /// 移除事件监听
        /// </summary>
        protected override void RemoveListener()
        {
            // Each registration in AddListener is removed here with the same handler, so the
            // dispatchers hold no reference after removal.
            HallManager.Instance.RemoveChangeGiftSwitch(InitView);
            PreferencesDispatcher<int>.Instance.RemoveListener("Preferences_playerAvatarId", UpdataAvatar);
            PreferencesDispatcher<string>.Instance.RemoveListener("Preferences_playerName", OnChangeName);
            GameDispatcher.Instance.RemoveListener(GameMsg.RefreshRedDot, RefreshRed);
            GameDispatcher.Instance.RemoveListener(GameMsg.Gold_refresh, Chang101);
            GameDispatcher.Instance.RemoveListener(GameMsg.UpdateNoads, SetBtnAds);
            UICtrlDispatcher.Instance.RemoveListener(UICtrlMsg.AlubumUI_Close, Setbg);
            GameDispatcher.Instance.RemoveListener(GameMsg.Update101, Chang101);
        }
       
        /// <summary>
        /// Replaces the claim-time array whenever its length differs from the Paidcoins config
        /// count; the new array is all zeros, so every stored time is lost. For example, a config
        /// that grows from 3 to 4 rows yields four zeros.
        /// </summary>
        private void CreateGoldtimeList()
        {
            var saveObject = SaveData.GetSaveObject();
            if (saveObject._goldtime == null || saveObject._goldtime.Length != Paidcoins_list.Count)
            {
                saveObject._goldtime = new int[Paidcoins_list.Count];
            }
        }
        private Action closeCallback;

        /// <summary>
        /// Pass progress is a percent. At or past the last Passportrewards row the bar is full at
        /// 100; otherwise it is exp / Eliminating_quantity of the row at the current battle level,
        /// e.g. 30 exp against 120 gives 25.
        /// </summary>
        private void setBtntask()
        {
            ui.btn_pass.number_text.text = "Lv." + GameHelper.GetBattleLv().ToString();
            if (GameHelper.GetBattleLv() >= ConfigSystem.GetConfig<Passportrewards>().Count)
            {
                ui.btn_pass.pass_pro.value = 100;
            }
            else
                ui.btn_pass.pass_pro.value = (float)GameHelper.GetGameExp() / (float)ConfigSystem.GetConfig<Passportrewards>()[GameHelper.GetBattleLv()].Eliminating_quantity * 100f;


        }
        /// <summary>
        /// Called each second. The gold button uses state 1 unless some unpaid Paidcoins row's
        /// cooldown has passed (stored time + receive_CD &lt; now), which selects state 2; e.g.
        /// stored 1000 with CD 600 at now 1700 gives 1600 &lt; 1700, so state 2. It also refreshes
        /// the VIP badge and the egg countdown.
        /// </summary>
        private void UpBtnCoin()
        {
            com_gold btn = ui.btn_gold as com_gold;
            btn.state.selectedIndex = 1;
            //检查是否可领取钻石
            for (int i = 0; i < Paidcoins_list.Count; i++)
            {
                if (!Paidcoins_list[i].is_paid && SaveData.GetSaveObject()._goldtime[i] + Paidcoins_list[i].receive_CD < GameHelper.GetNowTime())
                {
                    btn.state.selectedIndex = 2;
                }
            }

            btn_head btn_head = ui.btn_head as btn_head;
            if (btn_head != null)
            {
                int vip_level = GameHelper.GetVipLevel();
                if (vip_level > 0)
                {
                    btn_head.vip_loader.visible = true;
                    // Builds a FairyGUI package URL; e.g. VIP level 3 points at vip_3 in package
                    // LG_Common.
                    btn_head.vip_loader.url = UIPackage.URL_PREFIX + "LG_Common" + '/' + "vip_" + vip_level;
                }
                else
                {
                    btn_head.vip_loader.visible = false;
                }
            }
            // crush_egg_time is the moment the egg cooldown ends; while it is in the future, the
            // remaining seconds are shown in minute format. OnClickEgg reads the visibility of
            // this label.
            int crush_egg_time = SaveData.GetSaveObject().crush_egg_time;
            if (crush_egg_time > GameHelper.GetNowTime())
            {
                ui.btn_egg.GetChild("times").visible = true;
                ui.btn_egg.GetChild("times").text = CommonHelper.TimeFormat(crush_egg_time - Convert.ToInt32(GameHelper.GetNowTime()), CountDownType.Minute);
            }
            else
            {
                ui.btn_egg.GetChild("times").visible = false;
            }
        }
        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {
            // Seeds the display totals from the current coin and ticket values.
            model.showCoin = DataMgr.Coin.Value;
            model.showDollar = DataMgr.Ticket.Value;
        }
        /// <summary>
        /// Runs on open and again on each gift-switch change, so click handlers are set again and
        /// each SetFx call adds another cleanup to closeCallback.
        /// </summary>
        private void InitView()
        {
            Set101();
            SetName(ui.text_name);
            RefreshRed();
            SetBtnAds();
            var btn_secret = ui.btn_secret as btn_secret;
            SingletonUnity<FXManager>.Instance.SetFx<SkeletonAnimation>(btn_secret.anim, Fx_Type.fx_btn_secret, ref closeCallback).state.SetAnimation(0, "animation", true);
            var btn_vip = ui.btn_vip as btn_vip;
            SingletonUnity<FXManager>.Instance.SetFx<SkeletonAnimation>(btn_vip.anim, Fx_Type.fx_btn_vip, ref closeCallback).state.SetAnimation(0, "animation", true);
            var btn_album = ui.btn_album as btn_albums;
            SingletonUnity<FXManager>.Instance.SetFx<SkeletonAnimation>(btn_album.anim, Fx_Type.fx_btn_album, ref closeCallback).state.SetAnimation(0, "animation", true);
            var btn_live = ui.btn_live as btn_live;
            SingletonUnity<FXManager>.Instance.SetFx<SkeletonAnimation>(btn_live.anim, Fx_Type.fx_btn_live, ref closeCallback).state.SetAnimation(0, "animation", true);
            ui.btn_play.text_lv.text = Language.GetContentParams("level", GameHelper.GetLevel());
            CommonExpand.SetClick(ui.btn_play, OnClickPlay);
            ui.btn_play_1.text_lv.text = Language.GetContentParams("level", GameHelper.GetLevel());
            CommonExpand.SetClick(ui.btn_play_1, OnClickPlay);
            CommonExpand.SetClick(ui.btn_wheel, OnClickLuckySpin);
            CommonExpand.SetClick(ui.btn_sign, OnClickSign);
            CommonExpand.SetClick(ui.btn_setting, OnClickSetting);
            CommonExpand.SetClick(ui.btn_shop, OnClickShop);
            CommonExpand.SetClick(ui.btn_vip, onClickVip);
            ui.btn_vip.visible = false;
            // Dark-though is turned on here and turned off again further down when the gift switch
            // is off.
            WebviewManager.Instance.SetDarkThough(true);
            ui.btn_wv.visible = GameHelper.IsGiftSwitch();
            CommonExpand.SetClick(ui.btn_wv, () =>
            {
            });
            CommonExpand.SetClick(ui.btn_egg, OnClickEgg);
            // Opens the lucky pack with argument true when the pack reward was taken, or, before
            // either purchase, when the ad image is showing; otherwise it passes null.
            CommonExpand.SetClick(btn_noads, () =>
            {
                if (!SaveData.GetSaveObject().is_get_packreward && !SaveData.GetSaveObject().is_get_removead)
                {
                    if (btn_noads.img_ad.visible)
                        UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.LuckyPackUI_Open, true);
                    else
                        UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.LuckyPackUI_Open, null);
                }
                else
                {
                    if (SaveData.GetSaveObject().is_get_packreward)
                    {
                        UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.LuckyPackUI_Open, true);
                    }
                    else
                    {
                        UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.LuckyPackUI_Open, null);
                    }

                }

            });
            CommonExpand.SetClick(btn_live, () =>
            {//直播
                UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.LiveUI_Open, null);
            });
            ui.btn_secret.title = "LV." + GameHelper.GetCommonModel().UnlockSecret[1].ToString();
            // Below the secret unlock level, with the feature still locked and no VIP privilege,
            // the unlock window opens instead; every other case goes straight to the secret
            // albums.
            CommonExpand.SetClick(ui.btn_secret, () =>
            {
                if (GameHelper.GetLevel() < GameHelper.GetCommonModel().UnlockSecret[1])
                {
                    Log.Info("Hall", $"{GameHelper.GetLevel()}/{GameHelper.GetCommonModel().UnlockSecret[1]}/{DataMgr.IsUnlockSecret.Value}", true);
                    if (DataMgr.IsUnlockSecret.Value < 0 && !GameHelper.GetVipPrivilege(Subscription.UnlockSecret.As<int>()))
                    {//解锁
                        UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.SecretUnlockUI_Open, null);
                        return;
                    }
                }
                UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.SecretAlbumsUI_Open, null);
            });
            if (!GameHelper.IsGiftSwitch())
            {
                WebviewManager.Instance.SetDarkThough(false);
            }

            CommonExpand.SetClick(ui.btn_task, () =>
            {
                OnClickTask(false);
            });
            CommonExpand.SetClick(ui.btn_record, OpenRecord);
            CommonExpand.SetClick(ui.btn_chat, () => { UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.ChatChooseUI_Open, null); });
            CommonExpand.SetClick(ui.btn_pass, OnClickPass);
            com_gold btn_coin = ui.btn_gold as com_gold;
            btn_coin.text_gold.text = string.Format("{0:N0}", DataMgr.Coin.Value);
            CommonExpand.SetClick(btn_coin, OnClickShop);
            CommonExpand.SetClick(ui.btn_head, () =>
            {
                UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.PersonViewUI_Open, null);
            });
            GameHelper.IsGiftSwitch();
            // Controller page 1 is used when the gift switch is on and page 0 when it is off.
            ui.state.selectedIndex = GameHelper.IsGiftSwitch() ? 1 : 0;
            CommonExpand.SetClick(ui.btn_three_day, () => { });
            // Children named btn_play1 to btn_playN are collected in order, so list_play[i]
            // matches the (i+1)th button that InitBtn fills.
            for (int i = 0; i < BtnNum; i++)
            {
                var btn = ui.GetChild($"btn_play{i + 1}") as btn_item_play;
                list_play.Add(btn);
            }
            UpdataAvatar();
            InitBtn();
            CommonExpand.SetClick(ui.btn_task, () =>
            {
                OnClickTask(false);
            });
            ui.btn_restore.visible = false;
            CommonExpand.SetClick(ui.btn_restore, () =>
            {
                IAPPayManager.Instance.OnRestoreButtonClicked();
            });
            Debug.Log(JsonConvert.SerializeObject(ConfigSystem.GetConfig<ApplePay>()));
        }

        /// <summary>
        /// Past claim index 3 the three-day button is hidden. Otherwise its red dot shows unless
        /// the last claim was today.
        /// </summary>
        private void checkThreeGift(object obj = null)
        {
            bool today = GameHelper.InToday(SaveData.GetSaveObject().last_got_three_gift_time);
            if (SaveData.GetSaveObject().three_gift_got_index > 3)
            {
                ui.btn_three_day.visible = false;
                return;
            }
            if (!today)
                ui.btn_three_day.GetChild("red").visible = true;
            else
                ui.btn_three_day.GetChild("red").visible = false;

        }
        private void reCreatPur(object a = null)
        {

        }

        /// <summary>
        /// Four cases of the two purchase flags. With neither, t0 loops without end (Play(-1)).
        /// With both, the ad image shows. With only the pack reward, t1 plays and the ad image
        /// shows. With only remove-ads, t1 plays and the pack image shows.
        /// </summary>
        private void SetBtnAds(object a = null)
        {
            if (!SaveData.GetSaveObject().is_get_removead && !SaveData.GetSaveObject().is_get_packreward)
            {
                btn_noads.t0.Play(-1);
            }
            else if (SaveData.GetSaveObject().is_get_removead && SaveData.GetSaveObject().is_get_packreward)
            {
                btn_noads.t0.Stop();
                btn_noads.img_pack.visible = false;
                btn_noads.img_ad.visible = true;
            }
            else if (SaveData.GetSaveObject().is_get_packreward)
            {
                btn_noads.t0.Stop();
                btn_noads.t1.Play();
                btn_noads.img_pack.visible = false;
                btn_noads.img_ad.visible = true;
            }
            else if (SaveData.GetSaveObject().is_get_removead)
            {
                btn_noads.t0.Stop();
                btn_noads.t1.Play();
                btn_noads.img_pack.visible = true;
                btn_noads.img_ad.visible = false;
            }
        }

        /// <summary>
        /// 小红点
        /// </summary>
        private void RefreshRed(object isShow = null)
        {
            // Each red dot is recomputed from saved progress; the task dot shows if any of the
            // timed, pass or ad tasks has something to claim.
            ui.btn_pass.red.visible = SaveData.battlepassred();
            ui.btn_task.GetChild("red").visible = SaveData.timetaskred() || SaveData.passtaskred()||SaveData.AdTaskred();
            ui.btn_sign.red.visible = SignRed();
            ui.btn_chat.GetChild("red").visible = ChatHelper.GetChatRed();
        }
        /// <summary>
        /// Only the iteration where i equals the sign count matters, so it returns true when fewer
        /// than 7 days are signed and the last sign is not today; e.g. 3 signs with the last
        /// yesterday gives true, and 7 signs gives false.
        /// </summary>
        private bool SignRed()
        {
            for (int i = 0; i < 7; i++)
            {
                int num = DataMgr.SignState.Value.Count;
                var today = false;
                if (num > 0)
                {
                    today = GameHelper.InToday(DataMgr.SignState.Value[num - 1], 0, true);
                }
                if (i == num && !(num > 0 && today))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 幸运转盘按钮监听
        /// </summary>
        private void OnClickLuckySpin()
        {
            UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.WheelUI_Open, null);
        }

        /// <summary>
        /// 任务按钮监听
        /// </summary>
        private void OnClickTask(bool isLevel)
        {
            UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.NewTaskUI_Open, isLevel);
        }

        /// <summary>
        /// 战绩界面按钮监听
        /// </summary>
        private void OpenRecord()
        {
            UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.RecordViewUI_Open, null);
        }

        /// <summary>
        /// 签到按钮监听
        /// </summary>
        private void OnClickSign()
        {
            UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.SignInUI_Open, null);
        }

        /// <summary>
        /// 商店按钮监听
        /// </summary>
        private void OnClickShop()
        {
            // The gold shop opens with argument true; both the shop and gold buttons use this.
            UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.BuygoldUI_Open, true);
        }

        /// <summary>
        /// 设置按钮监听
        /// </summary>
        private void OnClickSetting()
        {
            UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.MenuUI_Open, 0);
        }

        /// <summary>
        /// Pass按钮监听
        /// </summary>
        private void OnClickPass()
        {
            UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.PassViewUI_Open, null);
        }

        /// <summary>
        /// 初始化按钮状态
        /// </summary>
        private void InitBtn(int avaterid = -1)
        {
            Debug.Log("看看长度kkkkkkkkk");
            Debug.Log(DataMgr.PlayerAvatarId.Value);
            // Levels are shown in pages of BtnNum. For level 23 with BtnNum 10, group is 2 and the
            // buttons read 21 to 30: 21 and 22 are done (state 0), 23 is current (state 1), and 24
            // to 30 are locked (state 2).
            int level = GameHelper.GetLevel();
            int group = (level - 1) / BtnNum;
            for (int i = 0; i < BtnNum; i++)
            {
                int lev = group * BtnNum + 1 + i;
                list_play[i].level.text = lev.ToString();
                list_play[i].level1.text = lev.ToString();
                list_play[i].title = lev.ToString();
                if (lev < level)
                {
                    //完成的关卡
                    list_play[i].state.selectedIndex = 0;
                }
                else if (group * BtnNum + 1 + i == level)
                {
                    //当前关卡
                    list_play[i].state.selectedIndex = 1;
                    // Only the current-level button gets a play click and the looping play effect.
                    CommonExpand.SetClick(list_play[i], () =>
                    {
                        OnClickPlay();
                    });
                    SingletonUnity<FXManager>.Instance.SetFx<SkeletonAnimation>(list_play[i].anim, Fx_Type.fx_play_button, ref closeCallback).state.SetAnimation(0, "animation", true);

                }
                else
                {
                    list_play[i].state.selectedIndex = 2;
                }
            }
        }
        /// <summary>
        /// Both the page size for level numbering and the count of btn_play children read from
        /// com_hall, so it must not exceed that count.
        /// </summary>
        public int BtnNum = 10;
        private List<btn_item_play> list_play = new List<btn_item_play>();

        /// <summary>
        /// 点击蛋
        /// </summary>
        private void OnClickEgg()
        {
            // The countdown label's visibility, set by UpBtnCoin, stands in for the cooldown test.
            if (ui.btn_egg.GetChild("times").visible)
            {
                GameHelper.ShowTips("Waiting_cd");
            }
            else
            {
                UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.EggUI_Open, null);
            }
        }
        /// <summary>
        /// 会员按钮
        /// </summary>
        private void onClickVip()
        {
            UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.VipClubViewUI_Open, null);
        }

        /// <summary>
        /// 开始游戏按钮监听
        /// </summary>
        private void OnClickPlay()
        {
            // Below MultiModal, or with the gift switch off, the game starts with type 0.
            // Otherwise it starts only if an unlock entry exists for the current level; without
            // one, the level unlock window opens.
            if (GameHelper.GetLevel() < GameHelper.GetCommonModel().MultiModal || !GameHelper.IsGiftSwitch())
            {
                GameHelper.gameType = 0;
                GameDispatcher.Instance.Dispatch(GameMsg.OpenGame, null);
            }
            else
            {
                if (DataMgr.LevelUnlockListNew.Value.Any(x => x.level_ == GameHelper.GetLevel()))
                {
                    GameHelper.gameType = 0;
                    GameDispatcher.Instance.Dispatch(GameMsg.OpenGame, null);
                }
                else
                {
                    uiCtrlDispatcher.Dispatch(UICtrlMsg.UnlockLevelNewUI_Open, true);
                }
            }
        }

        #region update update
        /// <summary>
        /// obj must be a boxed decimal; the amount is added to the display total and the label is
        /// redrawn. A null obj changes nothing.
        /// </summary>
        public void OnUpdate101(object obj = null)
        {
            if (obj != null)
            {
                var num = (decimal)obj;
                model.showCoin += num;
                Set101(model.showCoin);
            }
        }

        /// <summary>
        /// Adds to the ticket display total without redrawing anything.
        /// </summary>
        public void OnUpdate102(object obj = null)
        {
            if (obj != null)
            {
                var num = (decimal)obj;
                model.showDollar += num;
            }
        }

        /// <summary>
        /// Listener for avatar changes: a given obj is a ChangeValue&lt;int&gt; whose newValue
        /// takes priority over the stored id. It then refreshes the VIP badge and avatar and
        /// rebuilds the level buttons.
        /// </summary>
        private void UpdataAvatar(object obj = null)
        {
            int head_id = DataMgr.PlayerAvatarId.Value;
            if (obj != null)
            {
                ChangeValue<int> change = obj.As<ChangeValue<int>>();
                head_id = change.newValue;
            }
            var btn_head = ui.btn_head as btn_head;
            if (btn_head != null)
            {
                int vip_level = GameHelper.GetVipLevel();
                if (vip_level > 0)
                {
                    btn_head.vip_loader.visible = true;
                    btn_head.vip_loader.url = UIPackage.URL_PREFIX + "LG_Common" + '/' + "vip_" + vip_level;
                }
                else
                {
                    btn_head.vip_loader.visible = false;
                }
                GameHelper.SetSelfAvatar(btn_head.head.load_avatar, head_id);
            }
            InitBtn(head_id);
        }

        /// <summary>
        /// A negative coin means "use the current balance". N0 adds group separators and no
        /// decimals, e.g. 1234567 shows as 1,234,567 in an English culture.
        /// </summary>
        public void Set101(decimal coin = -1)
        {
            if (coin < 0)
                coin = DataMgr.Coin.Value;

            (ui.btn_gold as com_gold).text_gold.text = string.Format("{0:N0}", coin);
        }
        /// <summary>
        /// The balance is cast to int, which drops any fraction before formatting.
        /// </summary>
        public void Chang101(object a = null)
        {
            int coins = (int)DataMgr.Coin.Value;
            (ui.btn_gold as com_gold).text_gold.text = string.Format("{0:N0}", coins);
        }
        /// <summary>
        /// Takes the new name from the change event, not from storage.
        /// </summary>
        private void OnChangeName(ChangeValue<string> obj)
        {
            string name = obj.newValue;
            GameHelper.SetName(ui.text_name, name);
        }
        /// <summary>
        /// Reads the stored player name; this is used on open and after a language switch.
        /// </summary>
        private void SetName(GTextField gTextField)
        {
            string name = DataMgr.PlayerName.Value;
            GameHelper.SetName(gTextField, name);
        }

        #endregion
    }
}
