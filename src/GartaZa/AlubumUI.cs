/*
 * Shows every level's album picture in a virtual FairyGUI list and opens AlbumDetailUI for levels
 * the player has passed. RendererList rebinds each cell's number, type and click handler on every
 * call, but loads a texture only when the cell's UpDatatime stamp allows it. Scroll ends go
 * through a SmartInvoker, which runs at most once per 0.2 seconds plus a trailing run, to zero
 * every stamp and refresh the list. An UnlockAlbums message zeroes a single stamp. Loaders that
 * received textures are kept in loader_list so OnClose can dispose those textures before releasing
 * the loader pool, the material pool and unused assets.
 */
using DG.Tweening;
using Newtonsoft.Json;
using PrivoVel.Common;
using PrivoVel.Common.Extensions;
using FairyGUI;
using FGUI.LG_albums;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using FGUI.LG_Common;
using System.Timers;
using System.Threading.Tasks;
using System.Threading;

namespace GartaZa
{
    public class AlubumUI : BaseUI
    {
        AlubumUICtrl ctrl;
        AlubumModel model;

        com_albums ui;

        /// <summary>
        /// Per-index time of the last texture load, taken from GameHelper.GetNowTime; a value of 0
        /// forces a reload on the next render.
        /// </summary>
        long[] UpDatatime;

        List<LevelUnlock> LevelData;

        public SmartInvoker invoker;

        private  readonly List<GLoader> loader_list = new List<GLoader>();

        private const int MaxVisibleCount = 18;
        private readonly Dictionary<int, GLoader> activeLoaders = new Dictionary<int, GLoader>();
        private const int PreloadCount = 3;
        private Throttle _throttle;
        /// <summary>
        /// Per-index name recorded when a texture is set; it is compared with the loaded texture's
        /// name to decide whether to reload.
        /// </summary>
        private string[] ImageName;

        private readonly Dictionary<int, bool> _fileIsExist = new Dictionary<int, bool>();

        public AlubumUI(AlubumUICtrl ctrl) : base(ctrl)
        {
            uiName = "AlubumUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "LG_albums";
            uiInfo.assetName = "com_albums";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = true;
        }

        private void InitView(object a=null)
        {
            // Both arrays are sized from LevelData before numItems is set, because RendererList
            // indexes them by item index.
            UpDatatime = new long[LevelData.Count];
            ImageName = new string[LevelData.Count];
            ui.list_albums.itemRenderer = RendererList;
            ui.list_albums.numItems = LevelData.Count;
            InitScroll();
        }

        private void SetItemData(object obj = null)
        {
            // obj is the album index dispatched with UnlockAlbums; zeroing its stamp lets the
            // refresh reload that cell's picture.
            UpDatatime[(int)obj] = 0;
            ui.list_albums.RefreshVirtualList();
        }

        protected override void OnInit()
        {
            GLoaderPool.Instance.Init(null, 24, 312, 310); // 保存所有希望复用的 GLoader
        }


        protected override void OnClose()
        {
            DontConfuse.WebviewManager.Instance.SetDarkThough(true);
            foreach (var item in loader_list)
            {
                if (item != null && !item.isDisposed && item.texture!=null)
                {
                    item.texture.Dispose();
                    item.texture = null;
                }
            }
            // Drops the loader reference on each child cell after its texture has been disposed
            // above.
            for (int i = 0; i < ui.list_albums.numChildren; i++)
            {
                var item = ui.list_albums.GetChildAt(i) as item_albums;
                if (item != null && item.com_loader.loader != null)
                {
                    item.com_loader.loader = null;
                }
            }
            activeLoaders.Clear();
            _fileIsExist.Clear();
            GLoaderPool.Instance.DisposeAll();
            TextureHelper.ClearMaterialPool();
            // Runs after textures are disposed and references cleared, so Unity can release what
            // is no longer referenced.
            UnityEngine.Resources.UnloadUnusedAssets();
            MemoryManager.CleanMemoryMonitor();
        }


        protected override void OnBind()
        {
            ui = baseUI as com_albums;
        }

        protected override void OnOpenBefore(object args)
        {
            // Paired with the SetDarkThough(true) call in OnClose.
            DontConfuse.WebviewManager.Instance.SetDarkThough(false);
            // Must be created before InitView, because InitView reaches invoker.Invoke through
            // InitScroll and OnScrollEnd. The action zeroes every stamp so each rendered cell
            // reloads its texture.
            invoker = new SmartInvoker(() =>
            {
                for (int i = 0; i < UpDatatime.Length; i++)
                {
                    UpDatatime[i] = 0;
                }
                ui.list_albums.RefreshVirtualList();

            }, TimeSpan.FromSeconds(0.2f));
            LevelData = ConfigSystem.GetLevelUnlockConfig();
            // The list is made virtual before InitView sets numItems, so cells are reused across
            // items and handed to RendererList by index.
            ui.list_albums.SetVirtual();
            ui.btn_close1.SetClick(() =>
            {
                CtrlCloseUI();
            });
            InitView();
        }

        void InitScroll()
        {
            ui.list_albums.scrollPane.onScrollEnd.Add(OnScrollEndCB);
            // Runs once at open so the first screen of pictures loads without waiting for a
            // scroll.
            OnScrollEnd();
        }

        private void OnScrollEndCB()
        {
            OnScrollEnd();
        }
        private void UpdateVisibleAndPreload()
        {

        }

        private void OnScrollEnd()
        {
            // Goes through the throttle: scroll ends less than 0.2 seconds apart collapse into one
            // trailing refresh.
            invoker.Invoke();
        }


        private void RendererList(int index, GObject obj)
        {
            var renderItem = (item_albums)obj;
            renderItem.text_num.text = (index + 1).ToString();
            // Virtual list cells are reused, so the type and click handler are rebound on every
            // call, before the throttle check below can return.
            if (index < GameHelper.GetCommonModel().MultiModal - 1)
            {
                renderItem.type_.selectedIndex = 0;
                // A level counts as passed when GameHelper.GetLevel() is above its number. At
                // level 5, indices 0 to 3 open the detail popup and index 4 shows the lv_unlock
                // tip.
                if (GameHelper.GetLevel() > (index + 1))
                {
                    renderItem.SetClick(() =>
                    {
                        uiCtrlDispatcher.Dispatch(UICtrlMsg.AlbumDetailUI_Open, index);
                    });
                }
                else
                {
                    renderItem.SetClick(() =>
                    {
                        GameHelper.ShowTips("lv_unlock");
                    });
                }
            }
            else
            {
                // From index MultiModal - 1 onwards, the cell's type page comes from the unlock
                // entry with level_ == index + 1, or is 0 when there is none.
                var specialImg = DataMgr.LevelUnlockListNew.Value.Where(x => x.level_ == (index + 1)).FirstOrDefault();
                if (specialImg != null)
                {
                    renderItem.type_.selectedIndex = specialImg.type;
                }
                else
                {
                    renderItem.type_.selectedIndex = 0;
                }
                if (GameHelper.GetLevel() > (index + 1))
                {
                    renderItem.SetClick(() =>
                    {
                        uiCtrlDispatcher.Dispatch(UICtrlMsg.AlbumDetailUI_Open, index);
                    });
                }
                else
                {
                    renderItem.SetClick(() =>
                    {
                        GameHelper.ShowTips("lv_unlock");
                    });
                }
            }
            // Texture work is skipped until GetNowTime reaches the cell's stamp plus one; a zeroed
            // stamp always passes. With a stamp of 100, a call at 100 returns early and the first
            // call at 101 or later loads.
            if (GameHelper.GetNowTime() < (UpDatatime[index] + 1))
                return;
            UpDatatime[index] = GameHelper.GetNowTime();
            // Each distinct loader is recorded once so OnClose can dispose its texture.
            if (!loader_list.Contains(renderItem.com_loader.GetChild("loader") as GLoader))
            {
                loader_list.Add(renderItem.com_loader.GetChild("loader") as GLoader);
            }
            if (index < GameHelper.GetCommonModel().MultiModal - 1)
            {
                if (GameHelper.GetLevel() > (index + 1))
                {
                    renderItem.isUnlock.selectedIndex = 1;
                    // Loads only when the cell has no texture or shows a different picture, since
                    // a reused cell may still carry another level's image.
                    if (renderItem.com_loader.loader.texture == null || renderItem.com_loader.loader.texture.nativeTexture.name != LevelData[index].Name)
                    {
                        TextureHelper.SetImgLoader(renderItem.com_loader.GetChild("loader") as GLoader, LevelData[index].Name, new System.Action<NTexture>((NTexture a) =>
                        {
                            UnityEngine.Debug.Log(renderItem.com_loader.loader.texture.nativeTexture.name);
                        }), "LevelAlbums/", "LevelAlbums");
                        ImageName[index] = LevelData[index].Name;
                    }
                    renderItem.touchable = true;
                }
                else
                {
                    renderItem.isUnlock.selectedIndex = 0;
                }
            }
            else
            {
                var specialImg = DataMgr.LevelUnlockListNew.Value.Where(x => x.level_ == (index + 1)).FirstOrDefault();
                if (GameHelper.GetLevel() > (index + 1))
                {
                    if (specialImg != null)
                    {
                        renderItem.isUnlock.selectedIndex = 1;
                        if (renderItem.com_loader.loader.texture == null || renderItem.com_loader.loader.texture.nativeTexture.name != ImageName[index])
                        {
                            if (specialImg.type == (int)UnlockLibraryType.Free)
                            {
                                // A config_index past the end is clamped to the last entry and
                                // written back into the unlock entry, for example 7 becomes 4 when
                                // the list has 5 entries.
                                if (specialImg.config_index >= ConfigSystem.GetFreeImageConfig().Count)
                                    specialImg.config_index = ConfigSystem.GetFreeImageConfig().Count - 1;
                                var data = ConfigSystem.GetFreeImageConfig()[specialImg.config_index];

                                TextureHelper.SetImgLoader(renderItem.com_loader.GetChild("loader") as GLoader, data.Name, null, "LevelAlbums/", "LevelAlbums");
                                ImageName[index] = LevelData[index].Name;
                            }
                            else if (specialImg.type == (int)UnlockLibraryType.Advertising)
                            {
                                if (specialImg.config_index >= ConfigSystem.GetADImageConfig().Count)
                                    specialImg.config_index = ConfigSystem.GetADImageConfig().Count - 1;
                                var data = ConfigSystem.GetADImageConfig()[specialImg.config_index];

                                TextureHelper.SetImgLoader(renderItem.com_loader.GetChild("loader") as GLoader, data.Name, null, "LevelAlbums/", "LevelAlbums");
                                ImageName[index] = LevelData[index].Name;
                            }
                            else if (specialImg.type == (int)UnlockLibraryType.Special)
                            {
                                if (specialImg.config_index >= ConfigSystem.GetSpecialImageConfig().Count)
                                    specialImg.config_index = ConfigSystem.GetSpecialImageConfig().Count - 1;
                                var data = ConfigSystem.GetSpecialImageConfig()[specialImg.config_index];

                                TextureHelper.SetImgLoader(renderItem.com_loader.GetChild("loader") as GLoader, data.Name, null, "LevelAlbums/", "LevelAlbums");
                                ImageName[index] = LevelData[index].Name;
                            }
                            else if (specialImg.type == (int)UnlockLibraryType.VIP)
                            {
                                if (specialImg.config_index >= ConfigSystem.GetVIPImageConfig().Count)
                                    specialImg.config_index = ConfigSystem.GetVIPImageConfig().Count - 1;
                                var data = ConfigSystem.GetVIPImageConfig()[specialImg.config_index];

                                TextureHelper.SetImgLoader(renderItem.com_loader.GetChild("loader") as GLoader, data.Name, null, "LevelAlbums/", "LevelAlbums");
                                ImageName[index] = LevelData[index].Name;
                            }
                        }
                    }
                    else
                    {
                        // Without an unlock entry, a passed level shows its level config picture,
                        // as cells below MultiModal - 1 do.
                        renderItem.isUnlock.selectedIndex = 1;
                        if (renderItem.com_loader.loader.texture == null || renderItem.com_loader.loader.texture.nativeTexture.name != LevelData[index].Name)
                        {
                            TextureHelper.SetImgLoader(renderItem.com_loader.GetChild("loader") as GLoader, LevelData[index].Name, null, "LevelAlbums/", "LevelAlbums");
                            ImageName[index] = LevelData[index].Name;
                        }
                    }
                }
                else
                {
                    renderItem.isUnlock.selectedIndex = 0;
                }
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

        protected override void AddListener()
        {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.UnlockAlbums, SetItemData);
        }

        protected override void RemoveListener()
        {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.UnlockAlbums, SetItemData);
        }
    }

    /// <summary>
    /// Runs an action at most once per delay window, with one trailing run for calls that arrive
    /// inside the window. With a 0.2 second delay, a call at 0 runs at once; calls at 0.05 and 0.1
    /// each restart the timer, and the action runs once more at 0.3.
    /// </summary>
    public class SmartInvoker
    {
        private readonly Action _action;
        private readonly TimeSpan _delay;
        private readonly object _lock = new object();

        /// <summary>
        /// Starts at DateTime.MinValue so the first Invoke always runs immediately.
        /// </summary>
        private DateTime _lastImmediateInvoke = DateTime.MinValue;
        private CancellationTokenSource _cts;
        /// <summary>
        /// Set when a trailing run is scheduled and cleared when that run executes.
        /// </summary>
        private bool _hasPending = false;

        public SmartInvoker(Action action, TimeSpan delay)
        {
            _action = action;
            _delay = delay;
        }

        public void Invoke()
        {
            // The lock guards the timestamp, the pending flag and the token source, which the
            // delayed continuation also touches.
            lock (_lock)
            {
                var now = DateTime.UtcNow;

                // 如果距离上次立即执行已经超过延迟时间，则立刻执行
                if (now - _lastImmediateInvoke >= _delay)
                {
                    _lastImmediateInvoke = now;
                    _action();
                    UnityEngine.Debug.Log("diaoyongyiciiiiiiiiiiiiiii");
                    return;
                }

                // 否则，启动延迟执行计时
                _hasPending = true;

                // Cancelling the older delay means only the most recent call's timer can trigger
                // the trailing run.
                _cts?.Cancel(); // 取消之前的延迟任务
                _cts = new CancellationTokenSource();
                var token = _cts.Token;

                // The trailing run goes through the caller's synchronization context, so the
                // action runs on the Unity main thread.
                Task.Delay(_delay, token).ContinueWith(t =>
                {
                    // ContinueWith still runs for a cancelled delay, so this check is what stops
                    // superseded timers from acting.
                    if (!t.IsCanceled)
                    {
                        lock (_lock)
                        {
                            if (_hasPending)
                            {
                                // The trailing run restarts the window, so a call within the delay
                                // after it is deferred again.
                                _lastImmediateInvoke = DateTime.UtcNow;
                                _hasPending = false;
                                _action(); // 执行延迟调用
                                UnityEngine.Debug.Log("diaoyongyiciiiiiiiiiiiiiii");
                            }
                        }
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
        }
    }
}
