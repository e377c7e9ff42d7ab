/*
 * Shows a preview popup for one secret album and offers four ways to unlock it: a store purchase,
 * gold coins, a quota of rewarded video ads, or a VIP subscription. OnOpenBefore stores the
 * AlbumPreviewData passed in and calls InitView. InitView rebuilds the page, binds the buttons and
 * re-renders the picture list, and ItemRender queues one image load per picture, starting them as
 * a batch after the last item. The gold, ad and VIP paths end by dispatching IAP_PAY_SUCCESS with
 * the album's sku, so pay_success is where the unlock is recorded, saved and the view refreshed. A
 * once-per-second hall tick keeps the ad button's cooldown and count current until OnClose unhooks
 * it and releases the loaders' textures.
 */
using FGUI.LG_secretAlbums;
using FGUI.LG_Common;
using System;
using DontConfuse;
using FairyGUI;
using PrivoVel;
using PrivoVel.Common;
using PrivoVel.Common.Helper;
using DG.Tweening;
using Newtonsoft.Json;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine;
using NetKit = PrivoVel.NetKit;
namespace GartaZa
{
    public class SecretAlbumsNextUI : BaseUI
    {
        private SecretAlbumsNextUICtrl ctrl;
        private SecretAlbumsNextModel model;

        private com_scAlbumPreview ui;

        /// <summary>
        /// Album shown by this popup, set in OnOpenBefore and read by every handler, so InitView
        /// must not run before it is set.
        /// </summary>
        private AlbumPreviewData _albumPreviewData;
        /// <summary>
        /// Picture names split from the album's Name2, one list item each; ItemRender indexes into
        /// it with the list index.
        /// </summary>
        private List<string> _secretData;

        /// <summary>
        /// Whether this album's index is in the saved unlock list; recomputed on each InitView and
        /// read by item renders, blur callbacks and detail clicks.
        /// </summary>
        private bool is_unlock;
        /// <summary>
        /// Picture loaders registered by ItemRender, kept so their textures and blur can be
        /// released on refresh and on close.
        /// </summary>
        List<GLoader> loader_list = new List<GLoader>();
        /// <summary>
        /// Image loads collected during one list render and handed to TextureHelper.SetImgLoaders
        /// as a batch; each entry holds the loader, picture name, a callback run with the loaded
        /// texture, the album folder path and the root folder.
        /// </summary>
        List<(GLoader loader, string name, Action<NTexture> cb,string name1,string name2)> _tasks = new List<(GLoader, string, Action<NTexture>, string, string)>();
        public SecretAlbumsNextUI(SecretAlbumsNextUICtrl ctrl) : base(ctrl)
        {
            this.uiName = "SecretAlbumsNextUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "LG_secretAlbums";
            uiInfo.assetName = "com_scAlbumPreview";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = true;
        }

        protected override void OnInit()
        {

        }

        /// <summary>
        /// Undoes what opening did: restores the webview setting switched off in OnOpenBefore and
        /// drops the per-second tick so UpWatchAdsBtn stops touching this UI. It then removes blur,
        /// disposes only textures whose destroy method is Destroy, clears the loader list and asks
        /// Unity to unload unused assets.
        /// </summary>
        protected override void OnClose()
        {
            WebviewManager.Instance.SetDarkThough(true);
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent -= UpWatchAdsBtn;
            foreach (var loader in  loader_list)
            {
                if(loader != null && !loader.isDisposed)
                {
                    if(loader.material != null)
                    {
                        TextureHelper.CancelImageBlur(loader);
                        loader.material = null;
                    }
                    if (loader.texture != null)
                    {
                        if (loader.texture.destroyMethod == DestroyMethod.Destroy)
                        {
                            loader.texture.Dispose();
                        }
                        loader.texture = null;
                    }
                }
            }
            loader_list.Clear();
            Resources.UnloadUnusedAssets();
        }

        protected override void OnBind()
        {
            this.ui = this.baseUI as com_scAlbumPreview;
        }

        /// <summary>
        /// With null args the view is left uninitialized. The tracked event name uses a 1-based
        /// album number, so Index 0 is sent with suffix 1; PayType 2 selects ADEventTrack.Event and
        /// any other value selects MaxPayEvent.
        /// </summary>
        protected override void OnOpenBefore(object args)
        {
            if (args == null)
            {
                return;
            }
            WebviewManager.Instance.SetDarkThough(false);
            _albumPreviewData = (AlbumPreviewData)args;
            InitView();
            string show = ADEventTrack.Property.secret_albums_show + (_albumPreviewData.Index + 1).ToString();

            NetKit.TrackKit.SendEvent(_albumPreviewData.PayType == 2 ? ADEventTrack.Event : ADEventTrack.MaxPayEvent, show, 1);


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
        /// BuyVip is routed straight to InitView, so a new subscription re-evaluates the VIP
        /// buttons while the popup is open; the message payload fills InitView's optional
        /// parameter.
        /// </summary>
        protected override void AddListener()
        {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.IAP_PAY_SUCCESS, pay_success);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.BuyVip, InitView);
        }



        protected override void RemoveListener()
        {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.IAP_PAY_SUCCESS, pay_success);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.BuyVip, InitView);
        }

        /// <summary>
        /// Runs for every IAP_PAY_SUCCESS, including those raised by this view's gold, ad and VIP
        /// buttons. Only skus with the secret_albnums prefix are handled, and the rest of the sku
        /// is parsed as the album index, e.g. secret_albnums3 gives 3. The index is added, saved
        /// and UnlockSecretSuccess dispatched only when it is not already listed; the tip and
        /// refresh run on every matching sku.
        /// </summary>
        private void pay_success(object str)
        {
            string sku = (string)str;
            if (sku.StartsWith("secret_albnums"))
            {
                int length = "secret_albnums".Length;
                int index;
                string idStr = sku;
                int startIndex = length;
                index = int.Parse(idStr.Substring(startIndex, idStr.Length - startIndex));
                Log.Info("Secret_pay_success", $"index================:{index}",true);
                
  
                if (!DataMgr.SecretUnlockList.Value.Contains(index))
                {
                    DataMgr.SecretUnlockList.Value.Add(index);
                    DataMgr.SecretUnlockList.Save();
                    BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.UnlockSecretSuccess, null);

                }
                GameHelper.ShowTips("purchase_succ");

                InitView();
            }
        }
        /// <summary>
        /// Rebuilds the whole view and is called repeatedly: on open, on BuyVip, after a purchase
        /// and after a watched ad. Old textures and blur are released and the loader and task lists
        /// emptied first, because re-rendering the list fills them again.
        /// </summary>
        private void InitView(object a = null)
        {
            foreach (var loader in loader_list)
            {
                if (loader != null && !loader.isDisposed)
                {
                    TextureHelper.CancelImageBlur(loader);
                    if (loader.texture != null)
                    {
                        loader.texture.Dispose();
                        loader.texture = null;
                    }
                    if (loader.material != null)
                    {
                        loader.material = null;
                    }
                }

            }
            loader_list.Clear();
            _tasks.Clear();
            // Must be computed before the list renders, since ItemRender and the blur callbacks
            // read it.
            is_unlock = DataMgr.SecretUnlockList.Value.Contains(_albumPreviewData.Index);
            UpWatchAdsBtn();
            // Removing before adding leaves exactly one subscription however many times InitView
            // runs.
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent -= UpWatchAdsBtn;
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent += UpWatchAdsBtn;
            ui.btn_close.SetClick(() => CtrlCloseUI());
            ui.old_price.text = GameHelper.getPrice((decimal)_albumPreviewData.Price);
            ui.btn_pay.title  = GameHelper.getPrice((decimal)_albumPreviewData.DiscountPrice);
            _secretData = SplitStringToList(_albumPreviewData.Name2);

            // Setting numItems below triggers ItemRender, and its last index starts the batched
            // image load.
            ui.list.itemRenderer = ItemRender;
            ui.list.numItems = _secretData.Count;
            // An unlocked album shows pay_type page 3; otherwise the page is the album's PayType,
            // set again in the branches below.
            ui.pay_type.selectedIndex = is_unlock ? 3 : _albumPreviewData.PayType;

            if (is_unlock)
            {
                ui.pay_type.selectedIndex = 3;
            }
            else
            {
                // SubscribeUnlock 1 shows the VIP option, and its has_vip page depends on whether
                // the player already has a VIP level above 0.
                if (_albumPreviewData.SubscribeUnlock == 1)
                {
                    ui.vip.selectedIndex = 1;
                    if (GameHelper.GetVipLevel() > 0)
                    {
                        ui.has_vip.selectedIndex = 1;
                        ui.btn_vip.x = 540;
                    }
                    else
                    {
                        ui.has_vip.selectedIndex = 0;
                    }
                }
                else
                {
                    ui.vip.selectedIndex = 0;

                }
                ui.pay_type.selectedIndex = _albumPreviewData.PayType;
            }
            // Sku for this album, e.g. Index 3 gives secret_albnums3; pay_success parses the same
            // prefix back into the index.
            var _type = "secret_albnums" + _albumPreviewData.Index;

            // Store purchase: the discounted price is sent in cents, e.g. 4.99 becomes 499. The
            // unlock itself is recorded only when IAP_PAY_SUCCESS arrives with this sku.
            ui.btn_pay.SetClick(()=>
            {
                var data = new ApplePayClass
                {
                    amount = (int)Math.Round(_albumPreviewData.DiscountPrice * 100),
                    sku = _type,
                    currency = "USD",
                };
                MaxPayManager.Instance.Buy(data);
            });
            ui.btn_gold.title = _albumPreviewData.GoldCoins.ToString();
            // Gold path: with enough coins the price is deducted and the same success message a
            // purchase would send is dispatched, so pay_success does the unlocking; otherwise a
            // tip is shown and the buy-gold UI opened.
            ui.btn_gold.SetClick(()=>
            {
                if (GameHelper.Get101() >= _albumPreviewData.GoldCoins)
                {
                    GameHelper.AddGold(-_albumPreviewData.GoldCoins);
                    BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.IAP_PAY_SUCCESS, _type);
                    var track = ADEventTrack.Property.secret_albums_success_ + (_albumPreviewData.Index + 1).ToString();
                    NetKit.TrackKit.SendEvent(ADEventTrack.SecretAlbums, track, 1);
                    BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.Update101, null);
                    NetKit.TrackKit.SendEvent(ADEventTrack.Coinsbuy, ADEventTrack.Property.unlock_secretAlbums_resources, 1);
                }
                else
                {
                    GameHelper.ShowTips("no_enough_gold");
                    uiCtrlDispatcher.Dispatch(UICtrlMsg.BuygoldUI_Open);
                }
            });

            // AdCount is read once here and captured by the click handler; InitView reruns after
            // each watched ad so the handler sees the new count. E.g. 2 watched with AD 3 shows
            // 2/3.
            int AdCount = DataMgr.SecretUnlockADs.Value.GetValueOrDefault(_albumPreviewData.Index, 0);
            ui.btn_watch.ads.SetVar("ads", AdCount.ToString() + "/" + _albumPreviewData.AD.ToString()).FlushVars();
            ui.btn_watch.SetClick(()=>
            {
                // Once the required number of ads has been watched, the button unlocks directly
                // instead of showing another ad.
                if (AdCount >= _albumPreviewData.AD)
                {
                    BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.IAP_PAY_SUCCESS, _type);
                    return;
                }
                GameHelper.ShowVideoAd("UnlockSecretAlbums", (bool isSuccess) =>
                {
                    if (isSuccess)
                    {
                        // After a successful ad, the cooldown end is set to now plus the album's
                        // CD and the ad count rises by one, both saved per album index before the
                        // view is rebuilt.
                        var now_time = Convert.ToInt32(GameHelper.GetNowTime());
                        DataMgr.SecretUnlockCd.Value[_albumPreviewData.Index] = now_time + _albumPreviewData.CD;
                        DataMgr.SecretUnlockCd.Save();
                        int ads = DataMgr.SecretUnlockADs.Value.GetValueOrDefault(_albumPreviewData.Index, 0);
                        DataMgr.SecretUnlockADs.Value[_albumPreviewData.Index] = ads + 1;
                        DataMgr.SecretUnlockADs.Save();
                        var track = ADEventTrack.Property.secret_albums_success_ + (_albumPreviewData.Index + 1).ToString();
                        NetKit.TrackKit.SendEvent(ADEventTrack.Event, track, 1);

                        InitView();
                    }
                });
            });

            // VIP holders unlock through the shared success message, with isVipUnlock set first;
            // others are sent to the VIP club UI with argument 2.
            ui.btn_vip.SetClick(() =>
            {
                NetKit.TrackKit.SendEvent(ADEventTrack.SecretAlbums, ADEventTrack.Property.secret_albums_click_ + (_albumPreviewData.Index + 1).ToString(), 1);
                if (GameHelper.GetVipLevel() > 0)
                {
                    GameHelper.isVipUnlock = true;
                    BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.IAP_PAY_SUCCESS, _type);
                    var track = ADEventTrack.Property.vip_secret_albums_unclock_ + (_albumPreviewData.Index + 1).ToString();
                    NetKit.TrackKit.SendEvent(ADEventTrack.VipSecretAlbums, track, 1);
                }
                else
                {
                    uiCtrlDispatcher.Dispatch(UICtrlMsg.VipClubViewUI_Open, 2);
                    NetKit.TrackKit.SendEvent(ADEventTrack.VipSecretAlbums, ADEventTrack.Property.vip_secret_albums_unclock, 1);
                }

            });


        }

        /// <summary>
        /// Called per list item. Registers the item's picture loader once and picks the item's lock
        /// state from the album's State list, clamped by GetSafe and 0 when missing. It then queues
        /// the image load with a callback that blurs the picture only while the album is locked and
        /// the state is 1.
        /// </summary>
        private void ItemRender(int index, GObject obj)
        {
            var item = obj as item_scAlbumPreview;
            var picture = item.com_pic_in.GetChild("picture") as GLoader;
            if (!loader_list.Contains(picture))
            {
                loader_list.Add(picture);
            }
            var state = GetSafe(_albumPreviewData.State, index,0);
            item.state.selectedIndex = is_unlock ? 0 : state;

            // The callback rechecks the loader because the image can arrive after the view was
            // closed or rebuilt and the loader disposed.
            var tuple = (picture, _secretData[index], new Action<NTexture>(s =>
            {
                if (picture != null && !picture.isDisposed)
                {
                    if (!is_unlock && state == 1)
                    {
                        TextureHelper.SetImageBlur(picture);
                    }
                    else
                    {
                        TextureHelper.CancelImageBlur(picture);
                    }
                }
            }),"SecretAlbums/" + _albumPreviewData.Name + "/","SecretAlbums");
            _tasks.Add(tuple);

            // The detail view gets the picture name and the album folder path; a locked album only
            // shows a tip.
            item.btn_detail.SetClick(() =>
            {
                if (is_unlock)
                {
                    var data = new DetailData
                    {
                        Name = _secretData[index],
                        Name1 = "SecretAlbums/" + _albumPreviewData.Name + "/",
                    };
                    BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.SecretDetailUI_Open, data);
                }
                else
                {
                    GameHelper.ShowTips("not_unlocked");
                }


            });
            // The batch starts once the last index is rendered, so with no pictures nothing is
            // loaded.
            if(index == _secretData.Count - 1)
            {
                TextureHelper.SetImgLoaders(_tasks);
            }
        }


        /// <summary>
        /// Runs on each hall tick and from InitView. A missing cooldown reads as 0, so the button
        /// is enabled. When the saved ad count reaches the album's AD, can_buy page 1 is shown and
        /// the cooldown is ignored. Otherwise, before the cooldown end the button is disabled with
        /// the remaining seconds; e.g. an end of 5000 at time 3200 shows 1800 seconds formatted as
        /// hours.
        /// </summary>
        private void UpWatchAdsBtn()
        {
            DataMgr.SecretUnlockCd.Value.TryGetValue(_albumPreviewData.Index, out int cd);
            bool unclock = DataMgr.SecretUnlockADs.Value.TryGetValue(_albumPreviewData.Index, out int ads);

            if (unclock && ads >= _albumPreviewData.AD)
            {
                ui.btn_watch.can_buy.selectedIndex = 1;
                return;
            }
            ui.btn_watch.can_buy.selectedIndex = 0;
            if (GameHelper.GetNowTime() < cd)
            {
                ui.btn_watch.enabled = false;
                ui.btn_watch.CD.selectedIndex = 1;
                ui.btn_watch.watch_cd.text = CommonHelper.TimeFormat(cd - Convert.ToInt32(GameHelper.GetNowTime()), CountDownType.Hour, "");
            }
            else
            {
                ui.btn_watch.enabled = true;
                ui.btn_watch.CD.selectedIndex = 0;
            }
        }
        /// <summary>
        /// Splits on ASCII commas, full-width commas and spaces, dropping empty pieces; e.g.
        /// "a.png, b.png，c.png" gives three names.
        /// </summary>
        public static List<string> SplitStringToList(string input)
        {
            // 如果输入为空或仅包含空白字符，返回一个空列表
            if (string.IsNullOrWhiteSpace(input))
            {
                return new List<string>();
            }

            // 使用逗号和空格作为分隔符进行拆分
            var separators = new char[] { ',', '，', ' ' };
            var result = input.Split(separators, StringSplitOptions.RemoveEmptyEntries)
                              .Select(s => s.Trim())
                              .ToList();  // 转换为 List<string>

            return result;
        }
        /// <summary>
        /// Clamps instead of throwing: null or empty returns defaultValue, a negative index the
        /// first element and an index past the end the last; e.g. a two-item list at index 5
        /// returns the item at index 1.
        /// </summary>
        public static T GetSafe<T>(IList<T> list, int index, T defaultValue = default)
        {
            if (list == null || list.Count == 0)
                return defaultValue;

            if (index < 0)
                return list[0];

            if (index >= list.Count)
                return list[list.Count - 1];

            return list[index];
        }

    }


}
