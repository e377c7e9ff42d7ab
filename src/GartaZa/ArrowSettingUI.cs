/*
 * Settings popup that shows version, UID, level and an editable player name, and lets the player
 * toggle music and sound and tune arrow speed with a slider. OnOpenBefore turns the speed passed
 * as args into a 0-100 slider position, then InitView fills the labels and binds the buttons;
 * InitView is also registered with HallManager's gift-switch change hook. Moving the slider maps
 * its position back to 1200-1700 and dispatches UpdateSpeed. Closing plays the hide transition,
 * saves the name, then closes. StopArrowTouch is dispatched with false on open and true on close.
 */
using DG.Tweening;
using FGUI.ZM_Setting_07;
using FairyGUI;
using System;
using UnityEngine;

namespace GartaZa
{
    public class ArrowSettingUI : BaseUI
    {
        private ArrowSettingUICtrl ctrl;
        private ArrowSettingModel model;
        private const int TotalItem = 8;

        private com_arrow_setting ui;
        
        private int _selectIndex = -1;
        
        public ArrowSettingUI(ArrowSettingUICtrl ctrl) : base(ctrl)
        {
            uiName = "ArrowSettingUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_Setting_07";
            uiInfo.assetName = "com_arrow_setting";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = true;
        }
        
        protected override void OnInit()
        {
            model = moduleManager.GetModel("ArrowSettingModel") as ArrowSettingModel;
        }

        protected override void OnClose()
        {
            Dispatcher.Dispatch(GameMsg.StopArrowTouch,true);
        }

        protected override void OnBind()
        {
            ui = baseUI as com_arrow_setting;
        }

        protected override void OnOpenBefore(object args)
        {
            Dispatcher.Dispatch(GameMsg.StopArrowTouch,false);
            _selectIndex = DataMgr.PlayerAvatarId.Value;
            
            // args must be a boxed float; a boxed int or null throws on this unboxing cast.
            GetSliderValueByScale((float)args);

            InitView();
        }

        /// <summary>
        /// 小箭头移动速度（拉杆滑动条是按比例，算出当前每秒多少像素）
        /// </summary>
        private void GetSliderValueByScale(float speed)
        {
            // 取值转换比值
            float value = (Mathf.Clamp(speed, 1200, 1700) - 1200) / 500 * 100;
            // Example: speed 1450 gives (1450 - 1200) / 500 * 100 = 50; a speed below 1200 or
            // above 1700 is clamped first, so the slider sits at 0 or 100.
            ui.speed_slide.value = Mathf.Clamp(value, 0, 100);
        }

        protected override void OnOpen(object args)
        {
            ui.show.Play();
        }
        protected override void OnHide()
        {
            
        }

        protected override void OnDisplay(object args)
        {
            
        }
        protected override void AddListener()
        {
            // InitView re-runs on each gift-switch change so btn_us follows the new switch value;
            // RemoveListener detaches the same delegate.
            SingletonUnity<HallManager>.Instance.AddChangeGiftSwitch(InitView);
        }

        protected override void RemoveListener()
        {
            SingletonUnity<HallManager>.Instance.RemoveChangeGiftSwitch(InitView);
        }


        private void InitView()
        {
            SetVersion();
            SetUID();
            var name = GameHelper.GetUserName();
            ui.edit_name.input.text = name;
            // 隐私政策
            ui.btn_privacy.SetClick(delegate
            {
                Dispatcher.Dispatch(UICtrlMsg.PrivacyUI_Open, 0);
            },false);
            // 服务条款
            ui.btn_terms.SetClick(delegate
            {
                Dispatcher.Dispatch(UICtrlMsg.PrivacyUI_Open, 1);
            },false);
            // 官网
            ui.btn_official.SetClick(delegate
            {
                OpenBrowser.OpenURL("http://www.game-home.example/");
            },false);
            // 联系我们
            ui.btn_us.SetClick(delegate
            {
                GameHelper.OpenEmail();
            },false);
            // 恢复订阅
            ui.btn_revive.SetClick(delegate { 
                // Dispatches reset_game with false and closes the panel without saving the edited
                // name.
                Dispatcher.Dispatch(GameMsg.reset_game,false);
                CtrlCloseUI();
            },false);
            // 等级
            ui.level_text.SetVar("lv", GameHelper.GetLevel().ToString()).FlushVars();
            // 设置滑动条的值改变
            ui.speed_slide.onChanged.Add(SetSlideValue);
            // 音乐
            ui.btn_music.on_off.selectedIndex = model!.IsOpenMusic ? 0 : 1;
            // 音效
            ui.btn_sound.on_off.selectedIndex = GRoot.inst.soundVolume > 0 ? 0 : 1;
            
            // On on_off, index 0 means on and 1 means off for both the music and sound buttons.
            ui.btn_music.SetClick(SetMusic,false);
            ui.btn_sound.SetClick(SetSound,false);
            ui.btn_close.SetClick(delegate
            {
                // UpdateUserInfo runs only when the hide transition finishes, so the name is saved
                // and the panel closed after the animation.
                ui.hide.Play(UpdateUserInfo);
            },false); 
            //礼包开关
            if (!GameHelper.IsGiftSwitch()) {
                // btn_us is only forced visible when the gift switch is off; otherwise its
                // existing visibility is left as it is.
                ui.btn_us.visible = true;
            }
            // 恢复订阅 储钱罐
            ui.btn_restore.SetClick(delegate {
            },false);
        }

        /// <summary>
        /// 设置滑动条变化
        /// </summary>
        private void SetSlideValue()
        {
            // 将当前可拖动区域的数值映射到0-1的区间内
            float value = Mathf.Clamp((float)ui.speed_slide.value, 0f, 100f) / 100;
            // 然后再用 1200-1700 直接映射
            float scale = 1200 + value * 500;
            // Example: slider 50 gives 0.5, then 1200 + 0.5 * 500 = 1450, the inverse of
            // GetSliderValueByScale; the clamp keeps the result within 1200-1700.
            scale = Mathf.Clamp(scale, 1200, 1700);
            Dispatcher.Dispatch(GameMsg.UpdateSpeed, scale);
        }

        private void SetMusic()
        {
            // The property goes straight to AudioManager, so the button state below is read back
            // from it after toggling.
            model.IsOpenMusic = !model.IsOpenMusic;
            ui.btn_music.on_off.selectedIndex = model!.IsOpenMusic ? 0 : 1;
        }

        private void SetSound()
        {
            var volume = GRoot.inst.soundVolume;
            // Any positive volume counts as on, so 0.4 becomes 0 and 0 becomes 1.
            volume = volume > 0 ? 0 : 1;
            GRoot.inst.soundVolume = volume;
            // Stored under soundVolume in PlayerPrefs so the choice persists.
            PlayerPrefs.SetFloat("soundVolume",volume);
            ui.btn_sound.on_off.selectedIndex = volume > 0 ? 0 : 1;
        }

        private void SetVersion()
        {
            ui.text_version.SetVar("count", Application.version).FlushVars();
        }
        private void SetUID()
        {
            ui.text_uid.SetVar("UID", GameHelper.GetLoginModel().Uid.ToString()).FlushVars();
        }
        
        private void SetAvatar()
        {
            if (_selectIndex!=-1 && _selectIndex!=DataMgr.PlayerAvatarId.Value)
            {
                DataMgr.PlayerAvatarId.Value = _selectIndex;
            }
        }

        private void UpdateUserInfo()
        {
            // SaveName may reject the name, but the panel still closes either way.
            SaveName();
            CtrlCloseUI();
        }
        
        /// <summary>
        /// 保存名字
        /// </summary>
        private void SaveName()
        {
            var newName = ui.edit_name.input.text;
            // An empty or whitespace-only name shows a tip and keeps the stored name; an unchanged
            // name is skipped, so PlayerName is written only on a real change.
            if (string.IsNullOrEmpty(newName) || newName.IsNullOrWhiteSpace())
            {
                GameHelper.ShowTips("The input cannot be null", true);
                return;
            }
            if (newName.Equals(DataMgr.PlayerName.Value)) return;
            DataMgr.PlayerName.Value = newName;
        }
    }
}
