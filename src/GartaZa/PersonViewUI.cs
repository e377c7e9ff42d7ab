/*
 * Popup where the player picks one of twelve avatars and edits the name. OnOpenBefore copies the
 * stored avatar id into selectIndex as a draft and builds the view. List clicks change only the
 * draft, and the update button commits it to DataMgr.PlayerAvatarId before closing. The name is
 * saved separately through its own amend button. InitView is also registered with HallManager's
 * gift switch event, so it runs again while the popup is listening.
 */
using FairyGUI;
using System;
using FGUI.ZM_Setting_07;
using DG.Tweening;
using UnityEngine;

namespace GartaZa
{
    public class PersonViewUI : BaseUI
    {
        private PersonViewUICtrl ctrl;
        private PersonViewModel model;
        private com_person ui;

        /// <summary>
        /// Selected avatar id, 1-based like the ids passed to TextureHelper; -1 means nothing
        /// chosen, which UpdateUserInfo treats as no change.
        /// </summary>
        private int selectIndex = -1;

        private int total_item = 12;

        public PersonViewUI(PersonViewUICtrl ctrl) : base(ctrl)
        {
            uiName = nameof(MenuUI);
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_Setting_07";
            uiInfo.assetName = "com_person";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = true;
        }

        protected override void OnInit()
        {
            model = moduleManager.GetModel(nameof(PersonViewModel)) as PersonViewModel;
        }

        protected override void OnClose() {
            CommonHelper.FadeOut(ui, 0.3f);
        }

        protected override void OnBind()
        {
            ui = baseUI as com_person;
        }

        protected override void OnOpenBefore(object args)
        {
            selectIndex = DataMgr.PlayerAvatarId.Value;
            InitView();
        }

        protected override void OnOpen(object args) {}
        protected override void OnHide() {}
        protected override void OnDisplay(object args) {}

        protected override void AddListener()
        {
            SingletonUnity<HallManager>.Instance.AddChangeGiftSwitch(InitView);
        }

        protected override void RemoveListener()
        {
            SingletonUnity<HallManager>.Instance.RemoveChangeGiftSwitch(InitView);
        }

        /// <summary>
        /// Resets the name field from GameHelper.GetUserName, so a rerun from the gift switch event
        /// drops any unsaved typing.
        /// </summary>
        private void InitView()
        {
            ui.btn_update.SetClick(UpdateUserInfo);
            ui.btn_close.SetClick(CtrlCloseUI);
            ui.edit_name.input.text = GameHelper.GetUserName();
            ui.edit_name.btn_amend.SetClick(SaveName);
            ui.list.itemRenderer = UpdateItem;
            ui.list.numItems = total_item;
        }

        /// <summary>
        /// List index 0..11 maps to avatar id 1..12, so index 0 shows avatar 1 and is highlighted
        /// when selectIndex is 1.
        /// </summary>
        private void UpdateItem(int index, GObject items)
        {
            int currentIndex = index+1;
            btn_item_head btn = items as btn_item_head;
            FGUI.ZM_Common_01.head head = btn.head as FGUI.ZM_Common_01.head;
            TextureHelper.SetAvatarToLoader(currentIndex, head.load_avatar);
            btn.head_select.selectedIndex = selectIndex == currentIndex ? 1 : 0;
            btn.SetClick(() =>
            {
                selectIndex = currentIndex;
                // Reassigning numItems makes the list render its items again, so the highlight
                // moves to the new choice.
                ui.list.numItems = total_item;
            });
        }

        private void UpdateUserInfo()
        {
            if (selectIndex != -1)
            {
                DataMgr.PlayerAvatarId.Value = selectIndex;
            }
            CtrlCloseUI();
        }

        void SaveName()
        {
            var inputName = ui.edit_name.input.text;
            if (string.IsNullOrEmpty(inputName) || inputName.IsNullOrWhiteSpace())
            {
                GameHelper.ShowTips("empty_input", true);
                return;
            }
            
            // An unchanged name is skipped silently, without the tip.
            if (inputName.Equals(DataMgr.PlayerName.Value))
            {
                return;
            }
            
            GameHelper.ShowTips("save_name", true);
            DataMgr.PlayerName.Value = inputName;
        }
    }
}
