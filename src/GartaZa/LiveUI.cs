/*
 * The live list popup. It builds one row per live config entry and shows each row's download
 * progress and lock state. While the list scrolls, OnScrollUpdate keeps pooled cover loaders only
 * on visible rows plus two on each side, and returns the rest to the pool. When scrolling stops,
 * OnScrollEnd fetches any missing covers, releases every video player bound in the previous pass
 * and binds fresh players to the rows now visible. OnClose releases the players, textures and
 * loaders. Clicking a row opens the detail view with the row index and its player, if one is
 * bound.
 */
using DontConfuse;
using FGUI.LG_Common;
using FGUI.LG_live;
using FairyGUI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Video;
using DG.Tweening;
using PrivoVel.Common.Extensions;
using PrivoVel.Common.Base;

namespace GartaZa
{
    public class LiveUI : BaseUI
    {
        /// <summary>
        /// MaxVisibleCount caps both the video player pool and the rows bound per pass.
        /// PreloadCount widens the cover window. Example: with 50 rows and row 10 first in view,
        /// rows 10 to 15 are visible and covers load for rows 8 to 17.
        /// </summary>
        private const int MaxVisibleCount = 6;
        private const int PreloadCount = 2;

        private LiveUICtrl ctrl;
        private List<Live> LiveConfig;
        /// <summary>
        /// Maps each row component to its bound video player. The field is static, so it is shared
        /// by every LiveUI. OnClose empties it.
        /// </summary>
        private static readonly Dictionary<item_live, VideoPlayer> dictionary_ = new Dictionary<item_live, VideoPlayer>();
        private LiveModel model;
        private com_live ui;
        private GameObject videoParent;
        
        public LiveUI(LiveUICtrl ctrl) : base(ctrl)
        {
            uiName = nameof(LiveUI);
            this.ctrl = ctrl;
        }

        #region Protected Methods

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = PackName.LG_live;
            uiInfo.assetName = nameof(com_live);
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = true;
        }

        private void UpdateEvent()
        {
            late_time = 0.1f;
        }

        private void Refresh(object param = null)
        {
            // The payload is a row index. The row's state is re-applied after a LiveChange
            // message. Example: progress 40 gives state 1 and a mask fill of 0.6, while progress
            // 100 gives state 0 and an empty mask.
            int index = param.As<int>();
            item_live item = ui.list_.GetChildAt(index) as item_live;
            // If the child at that index is not an item_live, nothing changes.
            if (item != null)
            {
                var liveData = PreDownloadManager.GetLiveDataByIndex(LiveConfig[index], index);
                item.state.selectedIndex = liveData.progress >= 100 ? 0 : 1;
                item.img_mask.fillAmount = (100 - liveData.progress) / 100f;
                // Binding succeeds only once progress reaches 100 and the row already holds a
                // player from OnScrollEnd. In any other case it returns without effect.
                this.BindPlayerToItem(item, index);
                // vip is 0 for rows that are not subscription-locked. For locked rows it is 1
                // while downloading and 2 once the download is complete.
                if (LiveConfig[index].SubscribeUnlock == 1)
                {
                    if(liveData.progress < 100)
                        item.vip.selectedIndex = 1;
                    else
                        item.vip.selectedIndex = 2;
                }
                else
                {
                    item.vip.selectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// activeLoaders maps a row index to the pooled cover loader assigned to it. _fileIsExist
        /// records whether that row's cover has been found or fetched. A missing key reads as
        /// false.
        /// </summary>
        private readonly Dictionary<int, GLoader> activeLoaders = new Dictionary<int, GLoader>();
        private readonly Dictionary<int, bool> _fileIsExist = new Dictionary<int, bool>();
        private float late_time = 0.1f;
        
        private void InitView()
        {
        }

        private void OnScrollUpdate()
        {
            if (LiveConfig == null || LiveConfig.Count == 0)
                return;

            int firstVisible = ui.list_.GetFirstChildInView();
            // The last visible row is clamped so the window never runs past the end of a short
            // list.
            int lastVisible = Mathf.Min(firstVisible + MaxVisibleCount - 1, ui.list_.numItems - 1);

            int loadStart = Mathf.Max(0, firstVisible - PreloadCount);
            int loadEnd = Mathf.Min(ui.list_.numItems - 1, lastVisible + PreloadCount);

            List<int> toRemove = new List<int>();

            // Indices are collected first and removed after the loop, because removing from a
            // dictionary while enumerating it throws.
            foreach (var kv in activeLoaders)
            {
                int idx = kv.Key;
                if (idx < loadStart || idx > loadEnd)
                {
                    GLoaderPool.Instance.ReturnLoader(kv.Value);
                    item_live item = ui.list_.GetChildAt(idx) as item_live;
                    // Detaching the loader from the cover stops the row from reusing a loader that
                    // is back in the pool.
                    if (item != null) (item.img_cover as com_loaderMask_circlle).loader = null;
                    toRemove.Add(idx);
                }
            }

            foreach (var idx in toRemove)
                activeLoaders.Remove(idx);

            for (int i = loadStart; i <= loadEnd; i++)
            {
                if (!activeLoaders.ContainsKey(i))
                {
                    item_live itemObj = ui.list_.GetChildAt(i) as item_live;
                    if (itemObj == null)
                        continue;

                    var cover = itemObj.img_cover as com_loaderMask_circlle;
                    // Any loader still attached to the cover, for example one set by OnScrollEnd,
                    // goes back to the pool first. This way each cover holds a single pooled
                    // loader.
                    if (cover.loader != null && !cover.loader.isDisposed)
                        GLoaderPool.Instance.ReturnLoader(cover.loader);

                    var loader = GLoaderPool.Instance.GetLoader();
                    cover.loader = loader;
                    itemObj.img_cover.AddChild(loader);
                    loader.SetSize(itemObj.img_cover.width, itemObj.img_cover.height);
                        
                    itemObj.img_cover.visible = true;
                    bool exist;
                    // Rows not yet seen leave exist false, so their first visit checks the disk.
                    _fileIsExist.TryGetValue(i, out exist);
                    if (!exist)
                    {
                        // The cover is looked for at <res path>/LiveVideoCovers/<Name>_cover.jpg.
                        // If the file is there, it loads from disk; otherwise it is fetched
                        // through LiveVideoManager.
                        string examplePath = Path.Combine(TextureHelper.getResPath(), "LiveVideoCovers"  
                            ,  LiveConfig[i].Name + "_cover.jpg" );
                        if (File.Exists(examplePath))
                        {
                            _fileIsExist[i] = true;
                            Debug.Log($"[SetImgLoader] 本地存在，直接加载 {LiveConfig[i].Name}_cover");
                            CrazyAsyKit.StartCoroutine(TextureHelper.LoadTexture( LiveConfig[i].Name + "_cover", loader,null, "LiveVideoCovers/"));
                        }
                        else
                        {
                            // The row is marked false, so later passes check the disk again. Only
                            // OnScrollEnd's callback sets the flag to true after a fetch.
                            _fileIsExist[i] = false;
                            CrazyAsyKit.StartCoroutine(
                                LiveVideoManager.Instance.LoadCover( LiveConfig[i].Name + "_cover",
                                    (tex) =>
                                    {
                                        // A null texture only logs a warning, and the loader keeps
                                        // whatever it showed before.
                                        if (tex != null)
                                        {
                                            
                                            if (loader != null)
                                            {
                                                loader.texture = new NTexture(tex);
                                                loader.visible = true;
                                            }
                                        }
                                        else
                                        {
                                            Debug.LogWarning("封面获取失败");
                                        }
                                    }));
                        }
                    }
                    else
                    {
                        CrazyAsyKit.StartCoroutine(TextureHelper.LoadTexture( LiveConfig[i].Name + "_cover", loader,null, "LiveVideoCovers/"));
                    }
                    // The loader is recorded at once, even while its texture is still loading, so
                    // later scroll events skip this row.
                    activeLoaders[i] = loader;
                }
            }
        }

        private void OnScrollEnd()
        {
            // Cover requests are batched and handed to TextureHelper.SetImgLoaders in one call.
            // Each callback marks its row as present once a texture arrives.
            List<(GLoader, string, Action<NTexture>, string, string)> texLoaderList = new List<(GLoader, string, Action<NTexture>, string, string)>();
            var firstVisible = ui.list_.GetFirstChildInView();
            var lastVisible = Mathf.Min(firstVisible + MaxVisibleCount - 1, ui.list_.numItems - 1);

            int loadStart = Mathf.Max(0, firstVisible - PreloadCount);
            int loadEnd = Mathf.Min(ui.list_.numItems - 1, lastVisible + PreloadCount);
            for (int i = loadStart; i <= loadEnd; i++)
            {
                bool exists;
                _fileIsExist.TryGetValue(i, out exists);
                // Only rows whose cover has not been found get a fresh loader here. Rows already
                // marked present keep the loader they have.
                if (!exists)
                {
                    item_live itemObj = ui.list_.GetChildAt(i) as item_live;
                    if (itemObj != null)
                    {
                        var cover = itemObj.img_cover as com_loaderMask_circlle;
                        if (cover.loader != null && !cover.loader.isDisposed)
                            GLoaderPool.Instance.ReturnLoader(cover.loader);

                        var loader = GLoaderPool.Instance.GetLoader();
                        cover.loader = loader;
                        itemObj.img_cover.AddChild(loader);
                        loader.SetSize(itemObj.img_cover.width, itemObj.img_cover.height);
                        // Each lambda captures its own copy of the index. Capturing i directly
                        // would see the value i has after the loop ends.
                        int idx = i;
                        texLoaderList.Add((loader,  LiveConfig[i].Name + "_cover",
                            (texture) =>
                            {
                                if (texture != null)
                                {
                                    _fileIsExist[idx] = true;
                                }
                            }, "LiveAlbums/", "LiveVideoCovers"));
                        
                        activeLoaders[i] = loader;
                    }
                }

            }

            TextureHelper.SetImgLoaders(texLoaderList);
            Debug.Log($"[OnScrollEnd]==lastVisibleItems=== {lastVisibleItems.Count}");
            //  停止所有当前可见的视频
            VideoLoadScheduler.ClearAll();

            // Every player from the previous pass is paused, its render texture released and the
            // player returned to the pool, and its row falls back to the cover. Rows that are
            // still visible are unbound here and bound again below.
            foreach (var item in lastVisibleItems)
            {
                if (dictionary_.TryGetValue(item, out var player))
                {
                    player.Pause();
                    player.targetTexture?.Release();
                    VideoPlayerPool.Instance.ReturnPlayer(player);
                    dictionary_.Remove(item);

                    item.com_loader.visible = false;
                    item.img_cover.visible = true;
                }
            }

            lastVisibleItems.Clear();

            int first = ui.list_.GetFirstChildInView();
            // This range uses an exclusive end. With row 10 first, it covers rows 10 to 15, the
            // same six rows as the inclusive window above.
            int last = Mathf.Min(first + MaxVisibleCount, ui.list_.numItems);

            HashSet<item_live> currentVisibleItems = new HashSet<item_live>();

            for (int i = first; i < last; i++)
            {
                if (ui.list_.GetChildAt(i) is item_live item)
                {
                    currentVisibleItems.Add(item);

                    if (!dictionary_.ContainsKey(item))
                    {
                        var player = VideoPlayerPool.Instance.GetPlayer();
                        // The pool may have no player to give. The row then keeps showing its
                        // cover.
                        if (player != null)
                        {
                            dictionary_[item] = player;

                            BindPlayerToItem(item, i);
                        }
                    }
                }
            }

            // These rows are kept so the next OnScrollEnd knows which players to release.
            lastVisibleItems = currentVisibleItems;
        }

        HashSet<item_live> lastVisibleItems = new HashSet<item_live>();

        private void BindPlayerToItem(item_live item, int index)
        {
            var liveData = PreDownloadManager.GetLiveDataByIndex(LiveConfig[index], index);
            
            Debug.Log($"[绑定播放器 进度] progress==1=== {liveData.progress}");
            // Only fully downloaded rows play video, and only when the row already holds a player
            // in dictionary_.
            if (liveData.progress < 100)
            {
                return;
            }

            if (!dictionary_.TryGetValue(item, out var player))
            {
                return;
            }
            var loader = item.com_loader.GetChild("loader") as GLoader;
            item.com_loader.visible = true;
            // Each video loader is recorded once, so OnClose can dispose its texture.
            if (!loader_list.Contains(loader))
            {
                loader_list.Add(loader);
            }

            TextureHelper.SetVideoLoader(player, loader, LiveConfig[index].Name,
                (vp) =>
                {
                    // The cover is hidden only if a player came back and the row component still
                    // exists. The liveVideoLoaded message is then dispatched.
                    if (vp != null && !item.isDisposed && liveData.progress >= 100)
                    {
                        item.img_cover.visible = false;
                        BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.liveVideoLoaded);
                    }
                }, true);
        }

        private void RendererList(int index, GObject obj)
        {
            var liveData = PreDownloadManager.GetLiveDataByIndex(LiveConfig[index], index);
            item_live item = (item_live)obj;
            // The renderer sets only state, lock badge and mask. Covers and video come from the
            // scroll handlers.
            item.state.selectedIndex = liveData.progress < 100 ? 1 : 0;
            if (LiveConfig[index].SubscribeUnlock == 1)
            {
                if(liveData.progress < 100)
                    item.vip.selectedIndex = 1;
                else
                    item.vip.selectedIndex = 2;
            }
            else
            {
                item.vip.selectedIndex = 0;
            }
            item.img_mask.fillAmount = (100 - liveData.progress) / 100f;
            item.SetClick(() =>
            {
                // A click opens the detail view only when the player's level is at least
                // UnlockLive[1]; otherwise it does nothing.
                if (GameHelper.GetLevel()>= GameHelper.GetCommonModel().UnlockLive[1])
                {
                    HandleDetailOpen(item, index);
                }
                
            });
        }

        //播放详情视频
        private void HandleDetailOpen(item_live item,int index)
        {
            VideoPlayer videoPlayer = null;
            // The player stays null when the row has none bound. The detail view gets the tuple
            // (index, player) in both cases.
            dictionary_.TryGetValue(item, out videoPlayer);
            
            uiCtrlDispatcher.Dispatch(UICtrlMsg.LiveDetailUI_Open,(index,videoPlayer));
        }

        protected override void OnInit()
        {
            // The host object and the player pool sized to MaxVisibleCount are made here. OnClose
            // destroys them, so each window open gets its own.
            videoParent = new GameObject("VideoPlayerParent");
            VideoPlayerPool.Instance.Init(videoParent, MaxVisibleCount);
        }

        private List<GLoader> loader_list = new List<GLoader>();
        
        protected override void OnClose()
        {
            // Players are returned before the pool is disposed. Video textures are freed, and the
            // index caches and loader pool are cleared so a reopened window starts fresh.
            WebviewManager.Instance.SetDarkThough(true);
            foreach (var kv in dictionary_)
            {
                VideoPlayerPool.Instance.ReturnPlayer(kv.Value);
            }
            dictionary_.Clear();
            VideoPlayerPool.Instance.DisposeAll();
            GameObject.Destroy(videoParent);
            foreach (var loader in loader_list)
            {
                if (loader != null && !loader.isDisposed && loader.texture != null)
                {
                    loader.texture.Dispose();
                    loader.texture = null;
                }
            }
            MemoryManager.CleanMemoryMonitor();
            activeLoaders.Clear();
            _fileIsExist.Clear();
            GLoaderPool.Instance.DisposeAll();
        }

        protected override void OnBind()
        {
            ui = baseUI as com_live;
        }

        protected override void OnOpenBefore(object args)
        {
            // This is set to false on open, and OnClose sets it back to true.
            WebviewManager.Instance.SetDarkThough(false);
            LiveConfig = ConfigSystem.GetLiveConfig();
            ui.list_.itemRenderer = RendererList;
            Debug.Log($"LiveConfig.Count==1=== {LiveConfig.Count}");
            // numItems is set after itemRenderer, so RendererList draws every row.
            ui.list_.numItems = LiveConfig.Count;

            ui.btn_close.SetClick(() =>
            {
                CtrlCloseUI();
            });
            InitView();
            ui.list_.scrollPane.onScroll.Add(OnScrollUpdate);
            ui.list_.scrollPane.onScrollEnd.Add(OnScrollEnd);
            // One direct call loads covers and binds players for the first screen without any
            // scrolling. On a fresh open _fileIsExist is empty, so every row in the window gets a
            // loader.
            OnScrollEnd();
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
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.LiveChange, Refresh);
            SingletonUnity<HallManager>.Instance.UpdateEvent += UpdateEvent;
        }

        protected override void RemoveListener()
        {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.LiveChange, Refresh);
            SingletonUnity<HallManager>.Instance.UpdateEvent -= UpdateEvent;
        }

        #endregion
    }
}
