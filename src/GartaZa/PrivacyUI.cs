/*
 * Shows a popup with the terms of service, the privacy text or a credits title, picked by an int
 * passed to Open. OnOpenBefore stores that int, turns the webview dark setting off, builds the
 * view and picks the page of the show controller. OnClose fades the popup out and turns the dark
 * setting back on. InitView loads a text asset asynchronously, cuts it into pieces of at most
 * 16327 characters with getstr, and adds one rich text field per piece to the list.
 */
using System;
using FairyGUI;
using UnityEngine;
using FGUI.ZM_Privacy_24;

namespace GartaZa
{
    public class PrivacyUI : BaseUI
    {
        private PrivacyUICtrl ctrl;
        private PrivacyModel model;
        private com_privacy ui;
        private string content;
        /// <summary>
        /// Page selector: 1 picks the terms of service, 2 picks the credits title and page 1 of the
        /// show controller, and any other value picks privacy. The controller builds a new
        /// PrivacyUI for each open, so a null argument leaves this at 0.
        /// </summary>
        private int isTerm;
        public PrivacyUI(PrivacyUICtrl ctrl) : base(ctrl)
        {
            this.uiName = nameof(PrivacyUI);
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName ="ZM_Privacy_24";
            uiInfo.assetName = "com_privacy";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = true;
            uiInfo.isNeedCloseAnim = true;
            uiInfo.isNeedUIMask = true;
        }

        protected override void OnInit()
        {
        }

        protected override void OnClose()
        {
            ui?.FadeOut(0.3f, 0);
            DontConfuse.WebviewManager.Instance.SetDarkThough(true);
        }

        protected override void OnBind()
        {
            ui = baseUI as com_privacy;
        }

        protected override void OnOpenBefore(object args)
        {
            if (args != null)
            {
                // Throws InvalidCastException unless args is a boxed int.
                isTerm = (int)args;
            }
            DontConfuse.WebviewManager.Instance.SetDarkThough(false);
            InitView();
            // Only isTerm 2 uses page 1; every other value uses page 0.
            ui.show.selectedIndex = isTerm == 2 ? 1 : 0;
        }

        protected override void OnOpen(object args)
        {
            ui?.FadeIn(0.3f, 0);
        }

        void InitView()
        {
            // True only for isTerm 1. For example, isTerm 2 gives false, so the credits view loads
            // the Privacy asset under its own title.
            bool isTransmit = isTerm < 2 ? (isTerm == 1 ? true : false) : false;
            string title = isTransmit ? Language.GetContent("terms_service") : Language.GetContent("privacy");
            ui.title.text = isTerm == 2 ? "View Credits" : title;
            // Converting to Color32 scales each channel by 255, giving 172, 131, 113, 255.
            Color32 color = new Color(172.0f / 255, 131.0f / 255, 113.0f / 255, 255.0f / 255);
            Singleton<LoadKit>.Instance.LoadAsset<TextAsset>("TextAsset", isTransmit ? "Term" : "Privacy", (TextAsset txt) => {
                content = txt.text;
                // A 40000-character text gives three fields of 16327, 16327 and 7346 characters.
                // An empty text gives no fields.
                var _strList = getstr(content, 16327);
                foreach (var item in _strList)
                {
                    GRichTextField _rt = new GRichTextField();
                    _rt.SetSize(GRoot.inst.width, 100);
                    _rt.color = color;
                    _rt.textFormat.size = 42;
                    _rt.autoSize = AutoSizeType.Height;
                    // Height auto-sizes to the text, and the width relation keeps each field as
                    // wide as the root when the root resizes.
                    _rt.AddRelation(GRoot.inst, RelationType.Width);
                    _rt.text = item;
                    ui.text_list.AddChild(_rt);
                }
                // Recomputes the list bounds after the fields are added, so scrolling covers the
                // new content.
                ui.text_list.EnsureBoundsCorrect();
            });

            ui.btn_close.SetClick(CtrlCloseUI);
        }
        /// <summary>
        /// Cuts strs into consecutive pieces of len characters, and the last piece holds the
        /// remainder. For example, length 10 with len 4 gives an array of ceil(2.5) = 3 holding 4,
        /// 4 and 2 characters. An empty string gives an empty array, and a null string throws.
        /// </summary>
        public string[] getstr(string strs,int len)
        {
            // Math.Ceiling returns a double. It is turned into a string in invariant culture and
            // parsed back to int for the array size.
            string[] _list = new string[(int.Parse(Math.Ceiling(strs.Length * 1.0 / len).ToString(System.Globalization.CultureInfo.InvariantCulture)))];
            for (int i = 0; i < _list.Length; i++)
            {
                // Shrinks len only on the last pass, when fewer than len characters remain, so
                // Substring stays in range.
                len = len<= strs.Length? len:strs.Length;
                _list[i] = strs.Substring(0, len);
                strs = strs.Substring(len, strs.Length - len);
            }
            return _list;
        }
    }
}
