using System;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

namespace GartaZa
{
    /// <summary>
    /// UI管理器
    /// Keeps one full-screen layer (a Window) under GRoot per UILayerType, in the enum's order, and
    /// the windows that are open. A window's package is added when the window is made
    /// (UIPackage.AddPackage("FGUI/" + packageName)) and removed again when the last open window
    /// of that package has closed, unless it is a common package, which stays loaded. Windows
    /// whose UIInfo asks for it get a mask under them, an open and a close animation (scale, as
    /// UIMgrConst sets them) and a per-frame OnUpdate.
    /// </summary>
    public sealed class UIManager : BaseUnityManager<UIManager>
    {
        private const string PackagePathPrefix = "FGUI/";

        private readonly Dictionary<UILayerType, GComponent> layers = new Dictionary<UILayerType, GComponent>();

        private readonly List<BaseUI> openUIs = new List<BaseUI>();

        private readonly HashSet<string> commonPackages = new HashSet<string>();

        private readonly Dictionary<string, int> packageUseCounts = new Dictionary<string, int>();

        private readonly Dictionary<GObject, UIParentInfo> movedObjects = new Dictionary<GObject, UIParentInfo>();

        private readonly HashSet<string> fonts = new HashSet<string>();

        public override void Init()
        {
            base.Init();
            InitLayers();
        }

        #region 层级

        private void InitLayers()
        {
            if (layers.Count > 0)
            {
                return;
            }

            GRoot root = GRoot.inst;
            foreach (UILayerType layerType in Enum.GetValues(typeof(UILayerType)))
            {
                GComponent layer = new Window();
                layer.name = layerType.ToString();
                layer.SetSize(root.width, root.height);
                layer.AddRelation(root, RelationType.Size);
                root.AddChild(layer);
                layers.Add(layerType, layer);
            }
        }

        public GComponent GetLayer(UILayerType layerType)
        {
            InitLayers();
            return layers[layerType];
        }

        /// <summary>
        /// Moves the objects onto a layer, keeping where they show on screen. Their first place
        /// (parent and index) is remembered for ResetGObjectUILayer.
        /// </summary>
        public void SetGObjectUILayer(UILayerType layerType, GObject[] gObjects)
        {
            GComponent layer = GetLayer(layerType);
            foreach (GObject gObject in gObjects)
            {
                if (gObject == null || gObject.parent == layer)
                {
                    continue;
                }

                if (!movedObjects.ContainsKey(gObject) && gObject.parent != null)
                {
                    movedObjects.Add(gObject, new UIParentInfo
                    {
                        parent = gObject.parent,
                        index = gObject.parent.GetChildIndex(gObject),
                    });
                }

                MoveTo(gObject, layer, layer.numChildren);
            }
        }

        /// <summary>
        /// Puts objects moved by SetGObjectUILayer back where they were.
        /// </summary>
        public void ResetGObjectUILayer(GObject[] gObjects)
        {
            foreach (GObject gObject in gObjects)
            {
                UIParentInfo parentInfo;
                if (gObject == null || !movedObjects.TryGetValue(gObject, out parentInfo))
                {
                    continue;
                }

                movedObjects.Remove(gObject);
                if (parentInfo.parent == null || parentInfo.parent.isDisposed)
                {
                    continue;
                }

                MoveTo(gObject, parentInfo.parent, Mathf.Min(parentInfo.index, parentInfo.parent.numChildren));
            }
        }

        private static void MoveTo(GObject gObject, GComponent parent, int index)
        {
            Vector2 globalPos = gObject.parent != null ? gObject.LocalToGlobal(Vector2.zero) : gObject.xy;
            parent.AddChildAt(gObject, index);
            gObject.xy = parent.GlobalToLocal(globalPos);
        }

        #endregion

        #region 包和字体

        /// <summary>
        /// 常驻包: added now and never removed.
        /// </summary>
        public void RegisterCommonPackages(List<string> packages)
        {
            foreach (string packageName in packages)
            {
                if (string.IsNullOrEmpty(packageName))
                {
                    continue;
                }

                commonPackages.Add(packageName);
                UIPackage.AddPackage(PackagePathPrefix + packageName);
            }
        }

        /// <summary>
        /// 默认字体: the font text fields use when they name none.
        /// </summary>
        public void RegisterDefaultFont(string fontName)
        {
            RegisterFont(fontName);
            UIConfig.defaultFont = fontName;
        }

        public void RegisterFont(string fontName)
        {
            if (!string.IsNullOrEmpty(fontName))
            {
                fonts.Add(fontName);
            }
        }

        private bool AddPackage(string packageName)
        {
            if (string.IsNullOrEmpty(packageName))
            {
                return false;
            }

            try
            {
                UIPackage.AddPackage(PackagePathPrefix + packageName);
            }
            catch (Exception e)
            {
                Debug.LogError("UIManager: cannot add package " + packageName + ": " + e.Message);
                return false;
            }

            int count;
            packageUseCounts.TryGetValue(packageName, out count);
            packageUseCounts[packageName] = count + 1;
            return true;
        }

        private void ReleasePackage(string packageName)
        {
            int count;
            if (!packageUseCounts.TryGetValue(packageName, out count))
            {
                return;
            }

            if (count > 1)
            {
                packageUseCounts[packageName] = count - 1;
                return;
            }

            packageUseCounts.Remove(packageName);
            if (!commonPackages.Contains(packageName) && UIPackage.GetByName(packageName) != null)
            {
                UIPackage.RemovePackage(packageName);
            }
        }

        #endregion

        #region 界面

        public bool IsExistUI(string uiName)
        {
            foreach (BaseUI ui in openUIs)
            {
                if (ui.uiName == uiName)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Makes the window's component from its package and puts it (with its mask) on its
        /// layer. False, with an error in the log, when the package or the item cannot be had.
        /// </summary>
        public bool CreateUI(BaseUI ui)
        {
            UIInfo uiInfo = ui.uiInfo;
            if (!AddPackage(uiInfo.packageName))
            {
                return false;
            }

            GObject gObject = UIPackage.CreateObject(uiInfo.packageName, uiInfo.assetName);
            GComponent component = gObject != null ? gObject.asCom : null;
            if (component == null)
            {
                Debug.LogError("UIManager: cannot create " + uiInfo.packageName + "/" + uiInfo.assetName + " for " + ui.uiName);
                if (gObject != null)
                {
                    gObject.Dispose();
                }

                ReleasePackage(uiInfo.packageName);
                return false;
            }

            GRoot root = GRoot.inst;
            GComponent layer = GetLayer(uiInfo.layerType);
            if (uiInfo.isNeedUIMask)
            {
                GGraph mask = new GGraph();
                mask.name = "uiMask";
                mask.DrawRect(root.width, root.height, 0, Color.clear, uiInfo.uiMaskCustomColor);
                mask.AddRelation(root, RelationType.Size);
                layer.AddChild(mask);
                ui.uiMask = mask;
            }

            component.name = ui.uiName;
            // Windows are found in the scene by this name, e.g. "(ArrowGameUI)com_arrow_game".
            component.displayObject.gameObject.name = "(" + ui.uiName + ")" + uiInfo.assetName;
            component.SetSize(root.width, root.height);
            component.AddRelation(root, RelationType.Size);
            layer.AddChild(component);
            ui.baseUI = component;
            openUIs.Add(ui);
            return true;
        }

        /// <summary>
        /// Scales the window up from UIMgrConst.OpenUIAnimEffectScale when it asks for an open
        /// animation, then calls onComplete (at once when there is no animation).
        /// </summary>
        public void PlayOpenAnim(BaseUI ui, Action onComplete)
        {
            GComponent component = ui.baseUI;
            if (!ui.uiInfo.isNeedOpenAnim || !UIMgrConst.IsEnableOpenUIAnim || UIMgrConst.OpenUIAnimEffectTime <= 0)
            {
                onComplete?.Invoke();
                return;
            }

            Vector2 fromScale = UIMgrConst.OpenUIAnimEffectScale;
            component.SetPivot(0.5f, 0.5f);
            component.SetScale(fromScale.x, fromScale.y);
            component.TweenScale(Vector2.one, UIMgrConst.OpenUIAnimEffectTime)
                .SetEase(EaseType.QuadOut)
                .OnComplete(() => onComplete?.Invoke());
        }

        /// <summary>
        /// Takes a closed window off the open list, plays its close animation when it asks for
        /// one, then disposes its component and mask.
        /// </summary>
        public void CloseUI(BaseUI ui)
        {
            if (!openUIs.Remove(ui))
            {
                return;
            }

            GComponent component = ui.baseUI;
            if (component == null || component.isDisposed)
            {
                DestroyUI(ui);
                return;
            }

            GTween.Kill(component);
            if (!ui.uiInfo.isNeedCloseAnim || !UIMgrConst.IsEnableCloseUIAnim || UIMgrConst.OpenUIAnimEffectTime <= 0)
            {
                DestroyUI(ui);
                return;
            }

            component.touchable = false;
            if (ui.uiMask != null)
            {
                ui.uiMask.touchable = false;
            }

            component.SetPivot(0.5f, 0.5f);
            component.TweenScale(UIMgrConst.OpenUIAnimEffectScale, UIMgrConst.OpenUIAnimEffectTime)
                .SetEase(EaseType.Linear)
                .OnComplete(() => DestroyUI(ui));
        }

        private void DestroyUI(BaseUI ui)
        {
            if (ui.uiMask != null)
            {
                ui.uiMask.Dispose();
            }

            if (ui.baseUI != null)
            {
                ui.baseUI.Dispose();
            }

            ReleasePackage(ui.uiInfo.packageName);
        }

        /// <summary>
        /// 切换语言: sets the language and tells every open window.
        /// </summary>
        public void SetSwitchLanguage(string lang)
        {
            Language.setCurrentLanguage(lang);
            foreach (BaseUI ui in openUIs.ToArray())
            {
                if (!ui.isClose)
                {
                    ui.OnSwitchLanguage();
                }
            }
        }

        private void Update()
        {
            if (openUIs.Count == 0)
            {
                return;
            }

            foreach (BaseUI ui in openUIs.ToArray())
            {
                if (!ui.isClose && ui.uiInfo.isTickUpdate)
                {
                    ui.OnUpdate();
                }
            }
        }

        #endregion
    }
}
