/*
 * Runs the settings popup, the com_setting component from ZM_Setting_07. It fills the popup with
 * coins, player name, avatar, UID, version and audio toggle states, and wires its buttons to
 * dispatcher messages that open other screens or exit the game. OnInit fetches the MenuModel, and
 * OnBind must bind ui before OnOpenBefore calls InitView. InitView runs again whenever the gift
 * switch changes, and the avatar refreshes on the player-avatar preference event; AddListener and
 * RemoveListener register and remove both handlers as a pair.
 */
namespace GartaZa
{
    using FairyGUI;
    using FGUI.ZM_Common_01;
    using FGUI.ZM_Setting_07;
    using UnityEngine;
    using PrivoVel.Common;
    using PrivoVel.Common.Extensions;
    public class MenuUI : BaseUI
    {
        private MenuUICtrl ctrl;
        private MenuModel model;
        private com_setting ui;
        private int total_item;
        /// <summary>
        /// Stays -1 until the popup opens, then holds the player's avatar id read in OnOpenBefore.
        /// </summary>
        private int selectIndex = -1;
        public MenuUI(MenuUICtrl ctrl) : base(ctrl)
        {
            this.uiName = "MenuUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_Setting_07";
            uiInfo.assetName = "com_setting";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            // The built-in open and close animations are off because OnOpen and OnClose run their
            // own 0.3 s fades.
            uiInfo.isNeedUIMask = true;
        }

        protected override void OnInit()
        {
            model = moduleManager.GetModel("MenuModel") as MenuModel;
        }

        protected override void OnClose()
        {
            CommonHelper.FadeOut(ui, 0.3f);
        }

        protected override void OnBind()
        {
            ui = baseUI as com_setting;
        }

        /// <summary>
        /// When args is given it must be a boxed int; it picks the isHall controller page, and any
        /// other type throws on the cast.
        /// </summary>
        protected override void OnOpenBefore(object args)
        {
            if (args != null)
            {
                int selectIndex = (int)args;
                ui.isHall.selectedIndex = selectIndex;
            }
            // Moves the gold panel down by the safe area's y offset so it clears a screen cutout;
            // with a zero offset it stays where it is.
            if(Screen.safeArea.y!=0)
            {
                ui.com_gold.y += Screen.safeArea.y;
            }
            // Page 1 of gift_switch when gifts are switched on, page 0 otherwise.
            ui.gift_switch.selectedIndex = GameHelper.IsGiftSwitch() ? 1 : 0;
            total_item = 8;
            selectIndex = DataMgr.PlayerAvatarId.Value;
            // InitView both fills in data and sets the click handlers, and it is also the
            // gift-switch callback, so it must stay safe to call repeatedly.
            InitView();
        }

        protected override void OnOpen(object args)
        {
            CommonHelper.FadeIn(ui, 0.3f);
        }

        protected override void OnHide() { }

        protected override void OnDisplay(object args) { }

        protected override void AddListener()
        {
            SingletonUnity<HallManager>.Instance.AddChangeGiftSwitch(InitView);
            BaseDispatcher<PreferencesDispatcher<int>, string, ChangeValue<int>>.Instance.AddListener("Preferences_playerAvatarId", UpdataAvatar);
        }

        protected override void RemoveListener()
        {
            SingletonUnity<HallManager>.Instance.RemoveChangeGiftSwitch(InitView);
            BaseDispatcher<PreferencesDispatcher<int>, string, ChangeValue<int>>.Instance.RemoveListener("Preferences_playerAvatarId", UpdataAvatar);
        }

        private void InitView()
        {
            // N0 adds group separators and drops decimals, so 1234567 coins show as 1,234,567
            // under an English culture.
            ui.com_gold.GetChild("text_gold").text = string.Format("{0:N0}", DataMgr.Coin.Value);
            string name = GameHelper.GetUserName();
            ui.edit_name.input.text = name;
            // The typed name is kept only when the amend button is pressed, through SaveName.
            CommonExpand.SetClick(ui.edit_name.btn_amend, SaveName, false, true);

            //设置头像
            int avatarID = DataMgr.PlayerAvatarId.Value;
            // If the head child is not a head, the null-conditional passes null as the loader.
            GameHelper.SetSelfAvatar((ui.btn_head.head as head)?.load_avatar, avatarID);
            CommonExpand.SetClick(ui.btn_head, () =>
            {
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.PersonViewUI_Open, null);
            }, false, true);


            CommonExpand.SetClick(ui.btn_back, OnCloseView, false, true);
            CommonExpand.SetClick(ui.btn_music, OnClickSetMusic, false, true);
            CommonExpand.SetClick(ui.btn_sound, OnClickSoundBtn, false, true);
            ui.btn_privacy.menus.selectedIndex = 0;
            ui.btn_terms.menus.selectedIndex = 1;
            ui.btn_official.menus.selectedIndex = 3;
            // Privacy and terms open the same PrivacyUI, told apart by the argument 0 or 1.
            CommonExpand.SetClick(ui.btn_privacy, () =>
            {
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.PrivacyUI_Open, 0);
            }, false, true);
            CommonExpand.SetClick(ui.btn_terms, () =>
            {
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.PrivacyUI_Open, 1);
            }, false, true);
            CommonExpand.SetClick(ui.btn_official, () =>
            {
                OpenBrowser.OpenURL("https://official-site.example/");
            }, false, true);
            CommonExpand.SetClick(ui.btn_us, () =>
            {
                GameHelper.OpenEmail();
            }, false, true);
            CommonExpand.SetClick(ui.btn_restore, () =>
            {
                IAPPayManager.Instance.OnRestoreButtonClicked();
            }, false, true);
            CommonExpand.SetClick(ui.btn_language, () =>
            {
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.LanguageViewUI_Open, null);
            }, false, true);

            SetUID();
            SetVersion();
            RefreshMusicUI();

            // ExitGame is dispatched before the popup closes. The inner branch runs only for
            // players without the remove-interstitial privilege, while the gift switch is on.
            CommonExpand.SetClick(ui.btn_back_home, () =>
            {
                BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.ExitGame, null);
                if (!GameHelper.GetVipPrivilege(Subscription.RemoveInterstitialAd.As<int>(0)) && GameHelper.IsGiftSwitch())
                {
                    // The int overload of Random.Range excludes its upper bound, so random falls
                    // between 1 and 99.
                    int random = Random.Range(1, 100);
                    Debug.Log($"[back hall] SaveData.GetSaveObject().is_get_removead=========={SaveData.GetSaveObject().is_get_removead} ");
                    if (!SaveData.GetSaveObject().is_get_removead)
                    {
                        var addChance = random + GameHelper.GetCommonModel().HomeInterstitialAd;
                    }
                }

                CtrlCloseUI();
            }, false, true);
        }
        //开关音乐
        private void OnClickSetMusic()
        {
            // Flips the flag through the model, which writes it to AudioManager, then repaints
            // both toggles.
            model.IsOpenMusic = !model.IsOpenMusic;
            RefreshMusicUI();
        }

        private void OnClickSoundBtn()
        {
            model.IsOpenEffect = !model.IsOpenEffect;
            RefreshMusicUI();
        }

        private void RefreshMusicUI()
        {
            // Page 1 shows a toggle as on and page 0 as off, following the model's current flags.
            ui.btn_music.on_off.selectedIndex = model.IsOpenMusic ? 1 : 0;
            ui.btn_sound.on_off.selectedIndex = model.IsOpenEffect ? 1 : 0;
        }
        //设置头像
        void UpdataAvatar(object obj = null)
        {
            int avatarID = DataMgr.PlayerAvatarId.Value;
            if (obj != null) avatarID = obj.As<ChangeValue<int>>().newValue;

            var avatarHead = ui.btn_head.head as head;
            if (avatarHead != null)
            {
                GameHelper.SetSelfAvatar(avatarHead.load_avatar, avatarID);
            }
        }
        /// <summary>
        /// Empty or whitespace-only input gets an empty_input tip and is not saved. A name equal to
        /// the stored one returns silently, with no tip and no write.
        /// </summary>
        private void SaveName()
        {
            var newName = ui.edit_name.input.text;
            if (string.IsNullOrEmpty(newName) || newName.IsNullOrWhiteSpace())
            {
                GameHelper.ShowTips("empty_input");
                return;
            }
            if (newName.Equals( DataMgr.PlayerName.Value))
            {
                return;
            }
            GameHelper.ShowTips("save_name");
            DataMgr.PlayerName.Value = newName;
        }
        private void SetVersion()
        {
            // Fills the {count} variable of the version text with Application.version.
            ui.text_version.SetVar("count", Application.version.ToString()).FlushVars();
        }
        private void SetUID()
        {
            ui.text_uid.SetVar("UID", GameHelper.GetLoginModel().Uid.ToString()).FlushVars();
        }
        public override void OnSwitchLanguage()
        {
            // The version and UID texts are filled again after the base language switch so that
            // they still show their values.
            base.OnSwitchLanguage();
            SetVersion();
            SetUID();
        }
        /// <summary>
        /// Dispatches MenuUI_Close with true, then closes this popup through a 0.5 s timer rather
        /// than at once.
        /// </summary>
        private void OnCloseView()
        {
            BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.MenuUI_Close, true);
            TimerHelper.mEasy.AddTimer(0.5f, () =>
            {
                CtrlCloseUI();
            });
        }
    }
}
