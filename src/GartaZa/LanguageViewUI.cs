/*
 * A language picker popup. It fills a list with one row per language from two parallel arrays and
 * marks the row matching the current language. Clicking a row switches the UI language by ISO code
 * and re-renders the list so the mark moves to the new row. The close button closes the window
 * through the controller, and closing fades it out over 0.3 seconds.
 */
using FGUI.ZM_Setting_07;
using DG.Tweening;
using PrivoVel.Common;
using System;
using FairyGUI;
using UnityEngine;

namespace GartaZa
{
    public class LanguageViewUI : BaseUI
    {
        private LanguageViewUICtrl ctrl;

        private LanguageViewModel model;

        private com_language ui;

        /// <summary>
        /// total_item must not exceed the length of languages or language_names. UpdateItem indexes
        /// both arrays with the row index.
        /// </summary>
        private int total_item = 8;

        /// <summary>
        /// Entry i here and entry i in language_names describe the same language. Keep both arrays
        /// in the same order when editing.
        /// </summary>
        private SystemLanguage[] languages = new SystemLanguage[]
        {
            SystemLanguage.English,
            SystemLanguage.French,
            SystemLanguage.German,
            SystemLanguage.Spanish,
            SystemLanguage.Portuguese,
            SystemLanguage.Japanese,
            SystemLanguage.Korean,
            SystemLanguage.Russian,
        };

        private String[] language_names = new String[]
        {
            "English",
            "Français",
            "Deutsch",
            "Español",
            "Português",
            "日本語",
            "한국어",
            "Русский язык",
        };

        public LanguageViewUI(LanguageViewUICtrl ctrl) : base(ctrl)
        {
            uiName = nameof(MenuUI);
            this.ctrl = ctrl;
        }

        #region Protected Methods

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = PackName.ZM_Setting_07;
            uiInfo.assetName = "com_language";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = true;
        }

        protected override void OnInit()
        {
            model = moduleManager.GetModel("LanguageModel") as LanguageViewModel;
        }

        protected override void OnClose()
        {
            CommonHelper.FadeOut(ui, 0.3f);
        }

        protected override void OnBind()
        {
            ui = baseUI as com_language;
        }

        protected override void OnOpenBefore(object args)
        {
            InitView();

            ui.btn_close.SetClick(CtrlCloseUI);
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

        #endregion // Protected Methods

        #region AddListener

        protected override void AddListener()
        {
        }

        protected override void RemoveListener()
        {
        }

        #endregion

        private void InitView()
        {
            ui.list.itemRenderer = UpdateItem;
            // Setting numItems makes the list call UpdateItem for each row. Calling InitView again
            // therefore re-renders every row.
            ui.list.numItems = total_item;
        }

        private void UpdateItem(int index, GObject items)
        {
            btn_language temp = items as btn_language;
            // Rows are reset to unselected first, because list items are reused across renders and
            // would otherwise keep an old highlight.
            temp.select.selectedIndex = 0;
            temp.lab_name.text = language_names[index];

            // The current language is mapped to a SystemLanguage and compared with this row's
            // language. On a match, the row gets the selected state 1.
            if (Language.GetSystemLanguageCode(Language.getCurrentLanguage()) == languages[index])
            {
                temp.select.selectedIndex = 1;
            }
            temp.SetClick(delegate
            {
                // The open windows are told of the new language, and the list is rebuilt so the
                // highlight moves to the new choice.
                UIManager.Instance.SetSwitchLanguage(Language.getISOCode(languages[index]));

                InitView();
            });
        }
    }
}
