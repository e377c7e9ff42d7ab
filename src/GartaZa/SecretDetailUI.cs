/*
 * Shows one picture of an unlocked secret album at full size and lets the player save it to the
 * device album. OnOpenBefore takes a DetailData with the picture name and its folder path.
 * InitView loads the picture and binds the close and two download buttons. One deducts the
 * configured coin amount before saving; the other saves for free with the VIP download privilege,
 * or otherwise after a successful rewarded video ad. SecretDetailModel holds no state.
 */
using FairyGUI;
using System;
using FGUI.LG_secretAlbums;
using PrivoVel;
using FGUI.LG_Common;
using PrivoVel.Common.Extensions;

namespace GartaZa
{
    /// <summary>
    /// Payload for opening the detail view: Name is the picture's name and Name1 the folder path it
    /// is loaded from.
    /// </summary>
    public class DetailData
    {
        public string Name;
        public string Name1;
    }
    public class SecretDetailModel : BaseModel
    {

        protected override void OnInit()
        {


        }
        protected override void OnDispose()
        {

        }

        protected override void AddListener()
        {


        }

        protected override void RemoveListener()
        {

        }
    }
    public class SecretDetailUI : BaseUI
    {
        private SecretDetailUICtrl ctrl;
        private SecretDetailModel model;

        private com_secretDetail ui;

        private DetailData _pictureName;

        private GLoader _loader = new GLoader();
        public SecretDetailUI(SecretDetailUICtrl ctrl) : base(ctrl)
        {
            this.uiName = "SecretDetailUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "LG_secretAlbums";
            uiInfo.assetName = "com_secretDetail";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = true;
        }

        protected override void OnInit()
        {

        }

        /// <summary>
        /// Drops the texture reference and the loader without disposing the texture.
        /// </summary>
        protected override void OnClose()
        {
            if (_loader != null && !_loader.isDisposed)
            {
                if (_loader.texture != null)
                {
                    _loader.texture = null;
                }
            }
            _loader = null;
        }

        protected override void OnBind()
        {
            this.ui = this.baseUI as com_secretDetail;
        }

        /// <summary>
        /// Null args leave the view unbound.
        /// </summary>
        protected override void OnOpenBefore(object args)
        {
            if (args == null)
            {
                return;
            }
            _pictureName = (DetailData)args;
            InitView();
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

        }

        protected override void RemoveListener()
        {

        }

        private void InitView()
        {
            ui.btn_close.SetClick(() => CtrlCloseUI());

            // The field is replaced by the loader inside com_loader so OnClose releases the
            // displayed picture.
            _loader = ui.com_loader.GetChild("loader") as GLoader;
            TextureHelper.SetImgLoader(ui.com_loader.GetChild("loader") as GLoader, _pictureName.Name, null, _pictureName.Name1, "SecretAlbums");
            var btn_download_coin = (btn_unlock_1)ui.btn_download_coin;

            var btn_download_coin_num = ConfigSystem.GetCommonConf().CoinsDownload;
            btn_download_coin.title = btn_download_coin_num.ToString();
            // With the free-download privilege, the download button and the page both show their
            // VIP state; without it, the coin button's download page is shown.
            if (GameHelper.GetVipPrivilege(Subscription.FreeDownImage.As<int>(0)))
            {
                var btn_download = (btn_claim)ui.btn_download;
                btn_download.have_vip.selectedIndex = 1;
                ui.is_vip.selectedIndex = 1;
            }
            else
            {
                ui.is_vip.selectedIndex = 0;
                btn_download_coin.down_load.selectedIndex = 1;
            }

            // Coin download: the configured CoinsDownload amount is taken from the balance before
            // saving; a short balance shows a tip and opens the buy-gold UI instead.
            btn_download_coin.SetClick(() =>
            {
                if (GameHelper.Get101() >= btn_download_coin_num)
                {
                    GameHelper.AddGold(-btn_download_coin_num);
                    BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.Update101, null);
                    TextureHelper.SaveImageToAlbum(_pictureName.Name, "SecretAlbums");
                }
                else
                {
                    GameHelper.ShowTips("no_enough_gold");
                    BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.BuygoldUI_Open);
                }
            });
            // VIP holders save directly; others must finish a rewarded video first, and an
            // unsuccessful ad saves nothing.
            ui.btn_download.SetClick(() =>
            {
                if (GameHelper.GetVipPrivilege(Subscription.FreeDownImage.As<int>(0)))
                {
                    TextureHelper.SaveImageToAlbum(_pictureName.Name, "SecretAlbums");
                    return;
                }
                GameHelper.ShowVideoAd("secret_albnums", isSuccess =>
                {
                    if (isSuccess)
                    {
                        TextureHelper.SaveImageToAlbum(_pictureName.Name, "SecretAlbums");
                    }
                });
            });
        }

        private void ItemRender(int index, GObject obj)
        {
        }
        #region  顶部信息数据

        /// <summary>
        /// Scales the minutes elapsed since local midnight by quantity and rounds down, e.g. at
        /// 14:30 with quantity 0.5 it gives 870 × 0.5 = 435.
        /// </summary>
        private int GetPepleNum(float quantity)
        {
            var now = DateTime.Now;
            var second = now.Hour * 60 + now.Minute;
            return UnityEngine.Mathf.FloorToInt(quantity * second);
        }
        #endregion 顶部信息数据
    }
}
