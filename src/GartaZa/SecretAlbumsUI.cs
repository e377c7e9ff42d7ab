/*
 * Shows the secret albums popup, a scrolling list built from the secret albums config. Each row
 * shows an id, a price or unlock state, a people count and a picture. OnOpenBefore loads the
 * config and calls InitView, which renders every row through ItemRender and hooks the scroll
 * events. Pictures are bound through pooled GLoaders only for rows near the view. While scrolling,
 * UpdateVisibleAndPreload loads images already on disk and returns loaders that leave the range;
 * on scroll end, OnScrollEnd batches downloads for rows not known to be on disk. Two dictionaries
 * keyed by row index hold this shared state, and OnClose clears both and disposes the pool.
 */
using FairyGUI;
using FGUI.LG_secretAlbums;
using Spine.Unity;
using System;
using System.Collections.Generic;
using System.IO;
using DG.Tweening;
using UnityEngine;

namespace GartaZa
{
    public class SecretAlbumsUI : BaseUI
    {
        /// <summary>
        /// Number of rows assumed to fit on screen; the visible range is the first row in view plus
        /// 5 more, clamped to the last row.
        /// </summary>
        private const int MaxVisibleCount = 6;
        /// <summary>
        /// Extra rows bound on each side of the visible range. With the first visible row at 10 and
        /// at least 18 rows, rows 8 to 17 get loaders.
        /// </summary>
        private const int PreloadCount = 2;

        private SecretAlbumsUICtrl ctrl;
        private SecretAlbumsModel model;
        private com_scAlbums ui;

        // 改为 Dictionary 方便按索引管理
        private readonly Dictionary<int, bool> _fileIsExist = new Dictionary<int, bool>();
        /// <summary>
        /// The loader currently bound to each row index inside the preload range. An index present
        /// here is skipped when binding, and it is removed once the row leaves the range.
        /// </summary>
        private readonly Dictionary<int, GLoader> activeLoaders = new Dictionary<int, GLoader>();

        /// <summary>
        /// Config entries in display order; list row i renders _secretData[i], and ItemRender, the
        /// loaders and the image file names all index into it.
        /// </summary>
        private List<SecretAlbums> _secretData = new List<SecretAlbums>();


        public SecretAlbumsUI(SecretAlbumsUICtrl ctrl) : base(ctrl)
        {
            uiName = "SecretAlbumsUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "LG_secretAlbums";
            uiInfo.assetName = "com_scAlbums";
            uiInfo.layerType = UILayerType.Popup;

            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;

            uiInfo.isNeedUIMask = true;
        }

        /// <summary>
        /// Reassigning numItems makes the list render every row again through ItemRender, so unlock
        /// states and prices follow DataMgr.SecretUnlockList. The argument is ignored, which lets
        /// this serve both as the first fill and as the UnlockSecretSuccess handler.
        /// </summary>
        private void UnlockSuccess(object str = null)
        {
            ui.sc_list.itemRenderer = ItemRender;
            ui.sc_list.numItems = _secretData.Count;
        }

        #region 
        /// <summary>
        /// 初始化面板
        /// </summary>
        private void InitView()
        {
            // The gold label text comes from GameHelper.Get101Str(-1), the same text that
            // SetTopCurr refreshes on Update101.
            ui.btn_gold.GetChild("text_gold").text = GameHelper.Get101Str(-1);
            ui.btn_close.SetClick(CtrlCloseUI);

            // 刷新解锁状态
            UnlockSuccess(null);
            // Runs after the list is filled, because the scroll handlers read numItems and the
            // rows the fill created.
            InitScroll();
        }

        /// <summary>
        /// 初始化滚动监听
        /// </summary>
        private void InitScroll()
        {
            // onScroll fires repeatedly while dragging and only attaches images already on disk;
            // downloads are started only from onScrollEnd.
            ui.sc_list.scrollPane.onScroll.Add(OnScrollUpdate);
            ui.sc_list.scrollPane.onScrollEnd.Add(OnScrollEnd);

            // 首次进入自动预加载一页
            OnScrollEnd();
        }



        /// <summary>
        /// 滚动中只更新可见项，减少卡顿
        /// </summary>
        private void OnScrollUpdate()
        {
            // Handler for onScroll; it never starts a download.
            UpdateVisibleAndPreload();
        }

        /// <summary>
        /// 更新可见项和预加载项
        /// </summary>
        private void UpdateVisibleAndPreload()
        {
            // When the config is not loaded or is empty there is nothing to index, so no loaders
            // are touched.
            if (_secretData == null || _secretData.Count == 0) return;

            int firstIndex = ui.sc_list.GetFirstChildInView();
            // The visible count is assumed, not measured. For example, numItems 12 and a first row
            // of 10 give lastIndex min(15, 11) = 11, preloadStart 8 and preloadEnd min(11, 13) =
            // 11.
            int lastIndex = Mathf.Min(firstIndex + MaxVisibleCount - 1, ui.sc_list.numItems - 1);

            // 预加载范围：前2张 ~ 后2张
            int preloadStart = Mathf.Max(0, firstIndex - PreloadCount);
            int preloadEnd = Mathf.Min(ui.sc_list.numItems - 1, lastIndex + PreloadCount);

            // 回收范围外的 loader
            List<int> toRemove = new List<int>();
            // Indices are gathered first and removed after the loop, because removing from a
            // Dictionary while enumerating it throws.
            foreach (var kv in activeLoaders)
            {
                int idx = kv.Key;
                if (idx < preloadStart || idx > preloadEnd)
                {
                    // 回收到池子
                    GLoaderPool.Instance.ReturnLoader(kv.Value);
                    // The row's picture reference is cleared after its loader goes back to the
                    // pool, so the check before binding a new loader does not return it a second
                    // time.
                    var item = ui.sc_list.GetChildAt(idx) as item_scalnums;
                    if (item != null)
                    {
                        item.com_pic.picture = null;
                    }
                    toRemove.Add(idx);
                }
            }
            foreach (int idx in toRemove)
            {
                activeLoaders.Remove(idx);
            }

            // 给预加载范围内的项加载图片
            for (int i = preloadStart; i <= preloadEnd; i++)
            {
                // Rows that already have a loader are left alone, so a row is bound only once
                // while it stays in range.
                if (!activeLoaders.ContainsKey(i))
                {
                    var item = ui.sc_list.GetChildAt(i) as item_scalnums;
                    if (item != null)
                    {
                        // 清理并绑定新 loader
                        if (item.com_pic.picture != null && !item.com_pic.picture.isDisposed)
                        {
                            // A picture still set on the row but not tracked in activeLoaders goes
                            // back to the pool before a new loader replaces it.
                            GLoaderPool.Instance.ReturnLoader(item.com_pic.picture);
                        }

                        // The new loader becomes a child of com_pic and is sized to it, so the
                        // image fills the row's picture area.
                        GLoader loader = GLoaderPool.Instance.GetLoader();
                        item.com_pic.picture = loader;
                        item.com_pic.AddChild(loader);
                        loader.SetSize(item.com_pic.width, item.com_pic.height);

                        // 如果明确知道本地不存在，就跳过文件判断直接走下载流程
                        bool isExist;
                        // TryGetValue leaves isExist false for an index never checked, so rows
                        // with no entry and rows seen as missing both go through the disk check.
                        _fileIsExist.TryGetValue(i, out isExist);
                        if (!isExist)
                        {
                            // The local path is the TextureHelper.getResPath directory plus the
                            // album Name and ".jpg".
                            string fullPath = Path.Combine(TextureHelper.getResPath(), _secretData[i].Name + ".jpg");
                            if (File.Exists(fullPath))
                            {
                                _fileIsExist[i] = true;
                                Debug.Log($"[SetImgLoader] 本地存在，直接加载 {_secretData[i].Name}");
                                // The load runs as a coroutine, so the texture arrives after this
                                // method returns; by then the loader is already recorded in
                                // activeLoaders.
                                CrazyAsyKit.StartCoroutine(TextureHelper.LoadTexture(_secretData[i].Name, loader, null, "SecretAlbums/"));
                            }
                            else
                            {
                                // The row keeps its new, empty loader and stays in activeLoaders,
                                // so later scroll passes skip it until it leaves the range.
                                _fileIsExist[i] = false;
                                // 这里不直接加载，走 OnScrollEnd 的批量下载逻辑
                            }
                        }
                        else
                        {
                            // 本地已确认存在，直接调Native加载
                            CrazyAsyKit.StartCoroutine(TextureHelper.LoadTexture(_secretData[i].Name, loader, null, "SecretAlbums/"));
                        }

                        // Recorded even when no load started, which lets the cleanup above return
                        // the loader once the row scrolls out of range.
                        activeLoaders[i] = loader;
                    }
                }
            }
        }

        /// <summary>
        /// 抬手时加载幕后操作（下载缺失图片）
        /// </summary>
        private void OnScrollEnd()
        {
            // Uses the same empty guard and range arithmetic as UpdateVisibleAndPreload, so both
            // methods work on the same rows.
            if (_secretData == null || _secretData.Count == 0) return;

            int firstIndex = ui.sc_list.GetFirstChildInView();
            int lastIndex = Mathf.Min(firstIndex + MaxVisibleCount - 1, ui.sc_list.numItems - 1);

            int preloadStart = Mathf.Max(0, firstIndex - PreloadCount);
            int preloadEnd = Mathf.Min(ui.sc_list.numItems - 1, lastIndex + PreloadCount);

            // Each entry carries the loader, the file name, a success callback and two path
            // strings, all handed to TextureHelper.SetImgLoaders.
            var needDownload = new List<(GLoader loader, string fileName, Action<NTexture> onSuccess, string path, string gallery)>();
            for (int i = preloadStart; i <= preloadEnd; i++)
            {
                bool isExist;
                _fileIsExist.TryGetValue(i, out isExist);
                // Rows confirmed on disk are skipped; every other row in range gets a fresh
                // loader, including rows UpdateVisibleAndPreload already bound.
                if (isExist) continue;

                var item = ui.sc_list.GetChildAt(i) as item_scalnums;
                if (item != null)
                {
                    if (item.com_pic.picture != null && !item.com_pic.picture.isDisposed)
                    {
                        // Returning the current picture first means a row bound during the scroll
                        // swaps that loader for a new one instead of holding two.
                        GLoaderPool.Instance.ReturnLoader(item.com_pic.picture);
                    }

                    GLoader loader = GLoaderPool.Instance.GetLoader();
                    item.com_pic.picture = loader;
                    item.com_pic.AddChild(loader);
                    loader.SetSize(item.com_pic.width, item.com_pic.height);

                    // 闭包捕获当前索引
                    int idx = i;
                    needDownload.Add((loader, _secretData[i].Name, (NTexture texture) =>
                    {
                        // Only a non-null texture marks the row as present, so a failed download
                        // is queued again on the next scroll end.
                        if (texture != null)
                        {
                            _fileIsExist[idx] = true;
                        }
                    }, "SecretAlbums/", "SecretAlbums"));

                    activeLoaders[i] = loader;
                }
            }

            // One batched call per scroll end, covering all missing rows in the range at once.
            TextureHelper.SetImgLoaders(needDownload);
        }
        #endregion
        #region 列表项更新
        /// <summary>
        /// Called by the list for each row it renders; index is the row position and selects the
        /// config entry.
        /// </summary>
        void ItemRender(int index, GObject obj)
        {
            item_scalnums item = (item_scalnums)obj;
            item.text_id.text = _secretData[index].id.ToString();
            // Unlocked means the row index, not the album id, is in DataMgr.SecretUnlockList.
            bool isUnlocked = DataMgr.SecretUnlockList.Value.Contains(index);

            // The pay type sets the button state and title: 0 shows the formatted DiscountPrice, 1
            // the gold cost, 2 the ad count with an AD suffix. Any other value leaves the title
            // unchanged.
            item.btn_unlock.pay_type.selectedIndex = _secretData[index].PayType;
            if (_secretData[index].PayType == 0)
            {
                item.btn_unlock.title = GameHelper.getPrice((decimal)_secretData[index].DiscountPrice);
            }
            else if (_secretData[index].PayType == 1)
            {
                item.btn_unlock.title = _secretData[index].GoldCoins.ToString();
            }
            else if (_secretData[index].PayType == 2)
            {
                item.btn_unlock.title = _secretData[index].AD.ToString() + "AD";
            }
            // Unlocked rows override the pay state with state 3, or 5 when SubscribeUnlock is 1,
            // and use the localized go title in both cases.
            if (isUnlocked)
            {
                item.btn_unlock.pay_type.selectedIndex = 3; //前往
                if (_secretData[index].SubscribeUnlock == 1)
                {
                    item.vip.selectedIndex = 1;
                    item.btn_unlock.pay_type.selectedIndex = 5; //限时免费 前往
                }
                item.btn_unlock.title = Language.GetContent("go");
            }
            else if (_secretData[index].SubscribeUnlock == 1)
            {
                // Locked subscription rows switch to state 4 but keep the price title set above.
                item.vip.selectedIndex = 1;
                item.btn_unlock.pay_type.selectedIndex = 4;  //限时免费
            }


            #region 跳转预览
            // Tapping the row or the unlock button both open the next albums UI with the same
            // snapshot of the entry. The values are read at tap time from _secretData, not at
            // render time.
            item.btn_null.SetClick(() =>
            {
                AlbumPreviewData albumPreviewData = new AlbumPreviewData()
                {
                    Index = index,
                    State = _secretData[index].State,
                    Price = _secretData[index].Price,
                    PayType = _secretData[index].PayType,
                    SubscribeUnlock = _secretData[index].SubscribeUnlock,
                    DiscountPrice = _secretData[index].DiscountPrice,
                    Name = _secretData[index].Name,
                    Name2 = _secretData[index].Name2,
                    GoldCoins = _secretData[index].GoldCoins,
                    AD = _secretData[index].AD,
                    CD = _secretData[index].CD
                };
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.SecretAlbumsNextUI_Open, albumPreviewData);
            });

            #endregion
            #region 解锁功能
            // Controller index 1 marks the row as unlocked, 0 as locked.
            item.un_lock.selectedIndex = isUnlocked ? 1 : 0;           

            item.btn_unlock.SetClick(() =>
            {
                AlbumPreviewData albumPreviewData = new AlbumPreviewData()
                {
                    Index = index,
                    State = _secretData[index].State,
                    Price = _secretData[index].Price,
                    PayType = _secretData[index].PayType,
                    SubscribeUnlock = _secretData[index].SubscribeUnlock,
                    DiscountPrice = _secretData[index].DiscountPrice,
                    Name = _secretData[index].Name,
                    Name2 = _secretData[index].Name2,
                    GoldCoins = _secretData[index].GoldCoins,
                    AD = _secretData[index].AD,
                    CD = _secretData[index].CD
                };
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.SecretAlbumsNextUI_Open, albumPreviewData);
            });
            #endregion
            // The people count depends on the time of day, so it changes whenever rows are
            // rendered again.
            item.peple_num.text = GetPepleNum(_secretData[index].Quantity).ToString();
            item.hot.selectedIndex = _secretData[index].HotType;
        }
        /// <summary>
        /// Scales quantity by the minutes since local midnight and rounds down. At 14:30 the factor
        /// is 870, so a quantity of 1.5 gives 1305; just after midnight the result is 0.
        /// </summary>
        private int GetPepleNum(float quantity)
        {
            DateTime now = DateTime.Now;
            int now_transform_time = now.Hour * 60 + now.Minute;

            return Mathf.FloorToInt(quantity * now_transform_time);
        }
        #endregion

        /// <summary>
        /// The pool is set up once when the UI is created, before any scroll handler asks it for a
        /// loader.
        /// </summary>
        protected override void OnInit()
        {
            // 池子大小 = 最大显示数 + 预加载数 + 缓冲数
            GLoaderPool.Instance.Init(null, 10, 464, 642);
        }

        protected override void OnClose()
        {
            // Reverses the SetDarkThough(false) call made in OnOpenBefore.
            DontConfuse.WebviewManager.Instance.SetDarkThough(true);
            // 回收所有 loader
            for (int i = 0; i < ui.sc_list.numChildren; i++)
            {
                // Pictures are only unlinked here; the loaders are left for GLoaderPool.DisposeAll
                // below.
                var item = ui.sc_list.GetChildAt(i) as item_scalnums;
                if (item != null && item.com_pic.picture != null)
                {
                    item.com_pic.picture = null;
                }
            }
            // Clearing both dictionaries means the next open checks every file on disk again and
            // binds every row afresh.
            activeLoaders.Clear();
            _fileIsExist.Clear();

            GLoaderPool.Instance.DisposeAll();
            TextureHelper.ClearMaterialPool();

            // Asks Unity to unload unreferenced assets after the loader pool and the material pool
            // have released theirs.
            Resources.UnloadUnusedAssets();
            MemoryManager.CleanMemoryMonitor();
        }

        protected override void OnBind()
        {
            this.ui = baseUI as com_scAlbums;
        }

        protected override void OnOpenBefore(object args)
        {
            // On devices whose safe area does not start at y 0, the gold and close buttons move
            // down by 58 and the list by 38.
            if (Screen.safeArea.y != 0)
            {
                ui.btn_gold.y += 58;
                ui.btn_close.y += 58;
                ui.sc_list.y += 38;
            }

            DontConfuse.WebviewManager.Instance.SetDarkThough(false);

            // GameHelper.IsAdModelOfPay chooses which event set is used; the shop_show property is
            // sent with the value 1 on each open.
            PrivoVel.NetKit.TrackKit.SendEvent((GameHelper.IsAdModelOfPay() ? ADEventTrack.Event : ADEventTrack.MaxPayEvent), ADEventTrack.Property.shop_show, 1);//商店页面显示, 广告观看页面


            // The config must be loaded before InitView, because its list fill and its first
            // OnScrollEnd index into _secretData.
            _secretData = ConfigSystem.GetSecretAlbumsConfig();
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

        /// <summary>
        /// Handler for Update101; rewrites the same gold label that InitView sets.
        /// </summary>
        public void SetTopCurr(object a = null)
        {
            ui.btn_gold.GetChild("text_gold").text = GameHelper.Get101Str(-1);
        }

        protected override void AddListener()
        {
            // Each AddListener here pairs with a RemoveListener below that uses the same method,
            // so handlers do not pile up across opens.
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.UnlockSecretSuccess, UnlockSuccess);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.Update101, SetTopCurr);

        }

        protected override void RemoveListener()
        {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.UnlockSecretSuccess, UnlockSuccess);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.Update101, SetTopCurr);


        }
    }
}
