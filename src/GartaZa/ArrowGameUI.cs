/*
 * Runs one level of an arrow puzzle: arrows sit on a dot grid with a trail of line tiles behind
 * them, and tapping an arrow sends it flying off the board if no occupied cell lies ahead in its
 * exit direction, or bounces it back and costs a heart if one does. On open, the level config is
 * loaded and grid bounds and an occupancy array are built. InitView then draws the dots, fits and
 * centres the container, and for each arrow builds its cell path, samples a 10-unit track with
 * tiles, and marks its cells occupied. Taps go through OnPathClick to the block check, then to one
 * of two coroutines that move tiles and head along the track via GetPositionByDistance. OnUpdate
 * handles pinch zoom and one-finger panning, gated by a disable counter fed by dispatcher
 * messages; clearing every arrow or losing all hearts ends in ShowResult.
 */
using DG.Tweening;
using FairyGUI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;
using RectTransform = UnityEngine.RectTransform;
using Time = UnityEngine.Time;
using Vector2 = UnityEngine.Vector2;
namespace GartaZa
{
    /// <summary>
    /// View for the arrow level that holds all grid, arrow, hint and gesture state for one session;
    /// it is driven by the base UI lifecycle (SetUIInfo, OnBind, OnOpenBefore, OnUpdate, OnClose)
    /// and by the dispatcher messages registered in AddListener.
    /// </summary>
    public class ArrowGameUI : BaseUI
    {
        private ArrowGameUICtrl ctrl;
        private FGUI.Arrow_game.com_arrow_game ui;
        /// <summary>
        /// Panel taken from view_container_parent in OnOpenBefore; every dot, tile, arrow head and
        /// the finger tip is added here, so panning and scaling this one object moves the whole
        /// board, and all grid coordinates in this class are local to it.
        /// </summary>
        private GComponent _viewContainer; // 全局唯一父容器！所有箭头+格子都在这
        private LevelConfig _levelConfig;
        /// <summary>
        /// Midpoint between the first and last dot in container-local coordinates, set by
        /// CalculateGridCenter; it becomes the container pivot and is the point InitView aligns
        /// with the centre of the visible area.
        /// </summary>
        private Vector2 _gridWorldCenter; // 网格中心点

        // 【拖拽区域：窗口边界 + 放大后边缘区域】
        private float gridLeft, gridRight, gridTop, gridBottom;

        // 网格 & 占位
        private int _gridRow, _gridCol;
        private int gridColNum = 10;
        private int gridRowNum = 10;
        private float _cellSize;

        // 格子点间距
        private readonly float pointSpace = 60;
        /// <summary>
        /// Extra distance past the grid edge that a flying arrow must travel before
        /// CheckIsOutOfBounds reports it gone; e.g. with gridRight 640, a right-moving arrow is
        /// removed once the checked x exceeds 840.
        /// </summary>
        private readonly float outOffset = 200f;
        /// <summary>
        /// Occupancy flags indexed [row, col]; true where any arrow's path point lies. Built empty
        /// by InitGridOccupied, filled by MarkArrowOccupiedCells, cleared per arrow by
        /// ReleaseArrowOccupied, and read by IsArrowBlocked and GetDistanceToFirstBlock.
        /// </summary>
        private bool[,] _gridOccupied;

        // 箭头占位单元（仅本地存储，不再推算）
        private Dictionary<ArrowConfig, List<(int row, int col)>> _arrowOccupiedCells = new Dictionary<ArrowConfig, List<(int, int)>>();
        /// <summary>
        /// Lives left; CheckBlockByGrid takes one the first time a given arrow is found blocked,
        /// and the fail result opens when it reaches 0. Reset to 3 on open and on restart.
        /// </summary>
        private int _heartCount = 3; // 生命值数量（固定3颗）
        /// <summary>
        /// Arrows that have already cost a heart; tapping the same blocked arrow again still
        /// bounces it but takes no further heart.
        /// </summary>
        private HashSet<ArrowConfig> _collidedArrows = new HashSet<ArrowConfig>();
        /// <summary>
        /// Set to the arrow count on open and restart, and lowered by one each time an arrow flies
        /// off or is deleted; reaching 0 is the win condition.
        /// </summary>
        private int _remainArrowCount = 0;
        /// <summary>
        /// Handles returned by RunCoroutine, kept so OnClose can stop every movement coroutine
        /// before the objects they move are disposed; finished coroutines remain listed until then.
        /// </summary>
        private List<Coroutine> _activeCoroutines = new List<Coroutine>();
        /// <summary>
        /// Toggled by prop code 1 in SetUserPorp; while true the next tapped arrow is removed
        /// outright without a block check, after which DeleteArrowCompletely sets it back to false.
        /// </summary>
        private bool _isDeleteMode = false; // 是否处于删除模式
        private FGUI.Arrow_game.com_finger _fingerTipObj; // 手指图标组件
        private readonly Vector2 _fingerOffset = new Vector2(-20, -20); // 手指相对于箭头的偏移
        /// <summary>
        /// Arrow the finger is pointing at; when that arrow is tapped or deleted the tip is hidden
        /// and this is cleared.
        /// </summary>
        private ArrowConfig _currentTipArrow = null; // 当前提示的箭头
        private GSlider _zoomSlider; // 拖动缩放
        private List<FGUI.Arrow_game.ArrorPoint> _gridDotList = new List<FGUI.Arrow_game.ArrorPoint>(); // 存储生成的所有格子点
        /// <summary>
        /// Colours for arrow theme 2; GetArrowRuntimeColor picks one at random per arrow and keeps
        /// it in arrow.runtimeColor, so each arrow's head and tiles share one colour until a forced
        /// re-roll.
        /// </summary>
        private readonly Color[] _colorfulPalette = new Color[]
        {
            new Color(1f, 0.3f, 0.3f),//红
            new Color(1f, 0.6f, 0.2f),//橙
            new Color(1f, 0.9f, 0.2f),//黄
            new Color(0.3f, 0.8f, 0.4f),//绿
            new Color(0.2f, 0.8f, 0.9f),//青
            new Color(0.3f, 0.5f, 1f),//蓝
            new Color(0.7f, 0.4f, 1f),//紫
            new Color(1f, 0.5f, 0.8f),//粉
        };
        /// <summary>
        /// Pinch zoom, the slider and CalculateInitialScale all clamp to this range; the slider
        /// maps 0..100 linearly onto it, so slider 50 means scale 1.0.
        /// </summary>
        private readonly float _minScale = 0.5f; // 最小缩放
        private readonly float _maxScale = 1.5f; // 最大缩放
        /// <summary>
        /// Distance in pixels between the two touches on the previous pinch frame; the scale
        /// changes by 0.001 per pixel of change in this distance.
        /// </summary>
        float _lastTwoFingerDistance;
        private bool _isTwoFingerTouch;
        /// <summary>
        /// Used in MoveContainer: because it is negative, subtracting it widens the limits, letting
        /// the board go 300 units past each screen edge; e.g. screen width 1080 and content width
        /// 1000 at scale 1 clamp x to [-1300, 1380].
        /// </summary>
        private readonly float _dragBorder = -300; // 边缘拖拽容错（防止拖太空）
        /// <summary>
        /// FGUI-space position of the dragging finger on the previous frame; each move applies only
        /// the change since then.
        /// </summary>
        Vector2 _lastTouchPos;
        private bool _isDraging;
        /// <summary>
        /// Arrow theme seen by the last SetModel; starting at -1 means the first SetModel with
        /// theme 2 counts as a switch and re-rolls colours.
        /// </summary>
        private int _lastArrowTheme = -1;
        /// <summary>
        /// Number of outstanding disable requests; while above 0 the container is untouchable and
        /// OnUpdate ignores gestures.
        /// </summary>
        private int _inputDisableCount = 0; // 禁用计数器，有多少个UI请求禁用
        /// <summary>
        /// Grid dot colours: UpdateGridDotColor uses DarkColor when ArrowDarkTheme is 0 (day) and
        /// LightColor otherwise.
        /// </summary>
        private string DarkColor = "#d4e3f2";
        private string LightColor = "#2c3a62";
        /// <summary>
        /// False until InitView finishes; OnUpdate ignores touches before then.
        /// </summary>
        private bool _initComplete = false; //初始化完成
        /// <summary>
        /// Speed in units per second of the forward leg of a blocked arrow's bounce; e.g. a
        /// 117-unit run takes about 0.1 s.
        /// </summary>
        private readonly float _bounceSpeed = 1200f;
        /// <summary>
        /// Shared by all instances; filled once by InitAllLevelData and searched by LoadLevelById,
        /// and null until the former runs.
        /// </summary>
        private static AllLevelRoot _allLevelData;

        public ArrowGameUI(ArrowGameUICtrl ctrl) : base(ctrl)
        {
            this.uiName = "ArrowGameUI";
            this.ctrl = ctrl;
        }

        /// <summary>
        /// Places the view on the bottom layer with no open or close animation and no mask, and
        /// asks for tick updates for OnUpdate.
        /// </summary>
        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "Arrow_game";
            uiInfo.assetName = "com_arrow_game";
            uiInfo.layerType = UILayerType.Bottom;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = false;
            uiInfo.isTickUpdate = true;
        }

        protected override void OnInit()
        {

        }

        /// <summary>
        /// Coroutines are stopped first so no movement step runs against objects disposed by
        /// ClearAllDynamicObj; the level, grid and occupancy are then dropped so a reopen starts
        /// from a fresh load.
        /// </summary>
        protected override void OnClose()
        {
            foreach (var cor in _activeCoroutines)
            {
                if (cor != null)
                {
                    CrazyAsyKit.StopCoroutine(cor);
                }
            }
            _activeCoroutines.Clear();
            if (_levelConfig != null)
            {
                foreach (var arrow in _levelConfig.arrows)
                {
                    arrow.isMoving = false;
                }
            }
            ClearAllDynamicObj();
            HideFingerTip();
            _levelConfig = null;
            _gridOccupied = null;
            _arrowOccupiedCells.Clear();
        }

        /// <summary>
        /// Every later method reaches the widgets through ui, which is this cast of the bound
        /// component.
        /// </summary>
        protected override void OnBind()
        {
            ui = this.baseUI as FGUI.Arrow_game.com_arrow_game;
        }

        /// <summary>
        /// 【核心】Unity触摸坐标 → FGUI坐标 完美转换
        /// </summary>
        private Vector2 UnityMouseToFGUIPos(Vector2 unityPos)
        {
            float fx = unityPos.x;
            // Unity screen positions count y up from the bottom while FGUI counts down from the
            // top; e.g. with Screen.height 1920 a touch at y 1900 becomes 20, near the top.
            float fy = Screen.height - unityPos.y; // 核心换算
            return new Vector2(fx, fy);
        }

        /// <summary>
        /// 启用游戏点击+触摸（支持多次调用，自动计数）
        /// </summary>
        private void OpenOrStopGameInput(object obj = null)
        {
            // A null payload or true enables; only an explicit false disables, so one message
            // toggles both ways. The payload must be a boxed bool or the cast throws.
            if (obj != null && !(bool)obj)
            {
                DisableGameInput();
                return;
            }
            EnableGameInput();
        }

        /// <summary>
        /// 禁用游戏输入（多处调用，自动计数）
        /// </summary>
        private void DisableGameInput()
        {
            _inputDisableCount++;
            // Only the first outstanding disable turns touch off and cancels any drag or pinch in
            // progress; nested disables just raise the count.
            if (_inputDisableCount == 1) // 第一次禁用才触发
            {
                if (_viewContainer != null)
                {
                    _viewContainer.touchable = false;
                }
                _isDraging = false;
                _isTwoFingerTouch = false;
                _lastTouchPos = Vector2.zero;
            }
        }

        /// <summary>
        /// 启用游戏输入（只有所有UI都关闭，才真正启用）
        /// </summary>
        private void EnableGameInput(object obj = null)
        {
            // An enable without a matching disable keeps the count at 0 rather than going
            // negative, so the next disable still switches input off.
            _inputDisableCount = Mathf.Max(0, _inputDisableCount - 1);
            if (_inputDisableCount == 0) // 所有禁用都解除才启用
            {
                if (_viewContainer != null)
                {
                    _viewContainer.touchable = true;
                }
            }
        }

        /// <summary>
        /// 游戏主更新 - 支持缩放 + 单指拖拽画布
        /// </summary>
        public override void OnUpdate()
        {
            // No pan or zoom while any disable is outstanding or before the board is built.
            if (_inputDisableCount > 0) 
                return;
            if (!_initComplete)
                return;

            // Two touches are a pinch and cancel any one-finger drag.
            if (InputHelper.Instance.TouchCount == 2)
            {
                _isDraging = false;
                var t1 = InputHelper.Instance.GetTouch(0);
                var t2 = InputHelper.Instance.GetTouch(1);
                float curDistance = Vector2.Distance(t1.position, t2.position);

                // The first pinch frame only records the baseline distance, so the scale does not
                // jump from a stale value.
                if (!_isTwoFingerTouch)
                {
                    _lastTwoFingerDistance = curDistance;
                    _isTwoFingerTouch = true;
                    return;
                }

                float distanceDelta = curDistance - _lastTwoFingerDistance;
                float newScale = _viewContainer.scaleX;
                // Worked example: fingers moving 100 px further apart raise the scale by 0.1, e.g.
                // 1.0 to 1.1; the result is clamped to 0.5..1.5 and applied to both axes.
                newScale += distanceDelta * 0.001f;
                newScale = Mathf.Clamp(newScale, _minScale, _maxScale);
                _viewContainer.scaleX = newScale;
                _viewContainer.scaleY = newScale;
                // Keeps the slider in step with pinch zoom through the same mapping the slider
                // uses in reverse.
                _zoomSlider.value = GetSliderValueByScale(newScale);
                _lastTwoFingerDistance = curDistance;
                return;
            }

            // 单指拖拽画布
            if (InputHelper.Instance.TouchCount == 1)
            {
                var touch = InputHelper.Instance.GetTouch(0);
                Vector2 unityPos = touch.position;
                // Converted because the drag-area test and the panning offsets work in FGUI
                // coordinates.
                Vector2 fguiGlobalPos = UnityMouseToFGUIPos(unityPos);

                // 按下
                if (touch.phase == TouchPhase.Began)
                {
                    // A drag starts only if the finger goes down inside the board's parent area;
                    // touches that begin elsewhere never pan.
                    if (IsInDragArea(fguiGlobalPos))
                    {
                        _lastTouchPos = fguiGlobalPos;
                        _isDraging = true;
                        _isTwoFingerTouch = false;
                    }
                    return;
                }

                // 拖拽中
                if (touch.phase == TouchPhase.Moved && _isDraging)
                {
                    // Offset since the previous frame, so the container follows the finger
                    // incrementally and MoveContainer clamps each step.
                    Vector2 offset = fguiGlobalPos - _lastTouchPos;
                    MoveContainer(offset);
                    _lastTouchPos = fguiGlobalPos;
                    return;
                }

                // 弹起
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    _isDraging = false;
                    return;
                }
            }
            else
            {
                // Zero or three or more touches end both gestures, so the next single touch must
                // begin again.
                _isTwoFingerTouch = false;
                _isDraging = false;
                return;
            }
        }

        protected override void OnOpenBefore(object args)
        {
            // When Screen.safeArea.y is nonzero, the top widgets are shifted down by it less a
            // fixed per-widget amount.
            if (Screen.safeArea.y != 0)
            {
                ui.panel.y += Screen.safeArea.y - 25;
                ui.com_money.y += Screen.safeArea.y - 15;
                ui.com_gem.y += Screen.safeArea.y - 15;
                ui.btn_signin.y += Screen.safeArea.y - 25;
                ui.com_gift.y += Screen.safeArea.y - 15;
                ui.btn_wv.y += Screen.safeArea.y - 25;
            }
            if (GameHelper.IsGiftSwitch())
                ui.state.selectedIndex = 1; // 显示存钱罐和礼物盒
            else
                ui.state.selectedIndex = 0; // 不显示存钱罐和礼物盒

            // Order matters: the level must load before InitGridBounds and InitGridOccupied, which
            // do nothing without it, and _viewContainer must be set before InitView. If loading
            // fails, _levelConfig keeps its previous value, which after OnClose is null.
            LoadLevelConfig();
            _viewContainer = ui.view_container_parent.panel;
            InitGridBounds(); // 使用原始点坐标初始化边界
            InitGridOccupied();
            _heartCount = 3;
            _collidedArrows.Clear();
            if (_levelConfig != null)
            {
                // Without a level the count is left as it was.
                _remainArrowCount = _levelConfig.arrows.Count;
            }
            InitView();
            ((FGUI.ZM_Common_01.com_money)ui.com_money).btn_ch.title = GameHelper.getDesByKey("ch_out_1");
            // The piggy bank and gift box show only when the gift switch and the PiggyBankSwitch
            // config flag are both on.
            if (GameHelper.IsGiftSwitch() && ConfigSystem.GetCommonConf().PiggyBankSwitch == 1)
            { 
                ui.btn_saveingpot.visible = true;
                ui.com_gift.visible = true;
            }
            GameHelper.IsShowFirstReward(); // 检查是否显示首冲奖励界面

            GameHelper.ShowStatementView(); // 检查显示场次
        }
        //刷新礼物数值
        void RefreshGift(object obj = null)
        {
            // Shows the saved piggy-bank amount formatted by GameHelper.Get102Str.
            ui.com_gift.text_gift.text = GameHelper.Get102Str((decimal)SaveData.GetSaveObject().saveingpot_ch);
        }

        
        // 设置金币数据
        private void Set101(decimal coin = -1)
        {
            // A negative argument, the default, means read the current coin value; any other value
            // is shown as passed.
            if (coin < 0)
            {
                coin = DataMgr.Coin.Value;
            }
            if (ui.com_gem is FGUI.ZM_Common_01.com_gold comGold)
            {
                // N0 formatting: no decimals and the current culture's group separators, e.g.
                // 12345.6 shows as 12,346 under a comma-grouping culture.
                comGold.text_gold.text = string.Format("{0:N0}", coin);
            }
        }

        // 设置话费券数据
        private void Set102()
        {
            decimal curr = DataMgr.Ticket.Value;
            if (ui.com_money is FGUI.ZM_Common_01.com_money comMoney)
            {
                // Always shows two decimal places, e.g. 3.5 as 3.50.
                comMoney.text_gold.text = curr.ToString("0.00");
            }
        }

        /// <summary>
        /// 金币更新通知
        /// </summary>
        public void OnUpdate101(object obj = null)
        {
            Set101();
        }

        /// <summary>
        /// 话费券更新通知
        /// </summary>
        public void OnUpdate102(object obj = null)
        {
            Set102();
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
        /// Each registration here is removed with the same delegate in RemoveListener. Both
        /// currency messages go to SetTopCurr, which refreshes the ticket text and rebinds its
        /// click.
        /// </summary>
        protected override void AddListener()
        {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.reset_game, OnRestartGame);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.Update102, SetTopCurr);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.Update101, SetTopCurr);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.ThemeChange, SetModel);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.UpdateSpeed, SetSpeed);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.UseProps, SetUserPorp);
            // StopArrowTouch carries a bool (or null) that OpenOrStopGameInput turns into a
            // counted disable or enable.
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.StopArrowTouch, OpenOrStopGameInput);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.refreshGift, RefreshGift); 
        }

        protected override void RemoveListener()
        {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.reset_game, OnRestartGame);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.Update102, SetTopCurr);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.Update101, SetTopCurr);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.ThemeChange, SetModel);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.UpdateSpeed, SetSpeed);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.UseProps, SetUserPorp);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.StopArrowTouch, OpenOrStopGameInput);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.refreshGift, RefreshGift);
        }

        /// <summary>
        /// Runs on open and on every full restart: resets gestures, binds buttons, shows hearts,
        /// fits and centres the board, then builds every arrow.
        /// </summary>
        private void InitView()
        {
            _isTwoFingerTouch = false;
            _isDraging = false;
            ui.text_level.SetVar("lv", GameHelper.GetLevel().ToString()).FlushVars();
            // Button binding runs before the openTipsTimes check at the end of this method, so an
            // increment made while binding is already counted there.
            OnBtnClickBindEvent();
            // Shows heart icons xin_3 down to xin_1 for the current count.
            for (int i = _heartCount; i > 0; i--)
            {
                ui.HeartsPanel.GetChild($"xin_{i}").visible = true;
            }

            _currentTipArrow = null;
            _zoomSlider = ui.com_bottom.zoomSlide;
            _zoomSlider.onChanged.Add(OnZoomSliderChange);
            // The pivot is reset to the top-left; DrawGridDots then moves it to the grid centre
            // once the centre is known.
            _viewContainer.pivot = new Vector2(0, 0);

            // With no level loaded, init is marked complete so input still works, but no board is
            // built.
            if (_levelConfig == null)
            {
                _initComplete = true;
                return;
            }

            // Also computes _gridWorldCenter, which the centring below needs.
            DrawGridDots(_levelConfig);

            float defaultScale = CalculateInitialScale();
            _viewContainer.scaleX = defaultScale;
            _viewContainer.scaleY = defaultScale;

            float initSliderValue = GetSliderValueByScale(defaultScale);
            // The slider follows the fitted scale; e.g. a fitted scale of 1.2 sets it to 70.
            _zoomSlider.value = Mathf.Clamp(initSliderValue, 0, 100);
            // 按网格中心点居中
            float viewCenterX = ui.view_container_parent.width * 0.5f;
            float viewCenterY = ui.view_container_parent.height * 0.5f;
            // Because the pivot is the grid centre, scaling leaves that point at container
            // position plus centre, so this offset puts the grid centre on the centre of the
            // parent; e.g. parent width 1080 and centre x 370 give x 170.
            float targetX = viewCenterX - _gridWorldCenter.x;
            float targetY = viewCenterY - _gridWorldCenter.y;
            // 直接设置位置，无任何异步操作
            _viewContainer.SetPosition(targetX, targetY, 0);
            // Per arrow the order is required: BuildArrowPath fills pathPointList, which both
            // CreateArrowAndLines and MarkArrowOccupiedCells read.
            foreach (var arrow in _levelConfig.arrows)
            {
                BuildArrowPath(arrow, _levelConfig);
                CreateArrowAndLines(arrow, _levelConfig);
                MarkArrowOccupiedCells(arrow, _levelConfig);
            }
            _initComplete = true;
            // Colours are applied after all tiles and heads exist so they all pick up the current
            // theme.
            SetModel(); // 刷新主题
            SetTopCurr();
            Set101(-1);
            RefreshGift();
            // A finger tip is created on each InitView and parented to the container, so it pans
            // and zooms with the arrow it points at; the high sorting order draws it above the
            // board.
            _fingerTipObj = FGUI.Arrow_game.com_finger.CreateInstance();
            // 挂到容器里 随容器移动
            _viewContainer.AddChild(_fingerTipObj);
            _fingerTipObj.visible = false;
            _fingerTipObj.touchable = false;
            _fingerTipObj.sortingOrder = 9999;
            // The open-game UI is dispatched only when GameHelper allows it and openTipsTimes is
            // at least 1.
            if (GameHelper.IsShowOpenGameUI() && SingletonUnity<HallManager>.Instance.openTipsTimes >= 1)
            {
                uiCtrlDispatcher.Dispatch(UICtrlMsg.OpenGameUI_Open);
            }
        }

        // 计算初始适配缩放比（避免超出拖拽范围）
        private float CalculateInitialScale()
        {
            // 计算网格地图总尺寸
            if (_levelConfig == null) return 0.8f;
            // Fits the dot span, not the cell count: the distance from first to last dot is (n -
            // 1) * spacing.
            int colCount = _levelConfig.gridCols;
            int rowCount = _levelConfig.gridRows;
            float cellSpacing = _levelConfig.pointSpacing;
            // Worked example: 10 columns at spacing 60 give 540; a 1080-wide parent less 80 on
            // each side gives 920, so scaleX is about 1.70. If the height allows more, the smaller
            // wins, and 1.70 is then clamped to 1.5.
            float spacingW = (colCount - 1) * cellSpacing;
            float spacingH = (rowCount - 1) * cellSpacing;
            float unScaleBorder = 80f;
            float targetWidth = ui.view_container_parent.width - unScaleBorder * 2;
            float targetHeight = ui.view_container_parent.height - unScaleBorder * 2;
            // A single row or column has zero span; forcing 1 avoids dividing by zero, and the
            // huge quotient is then clamped to the maximum scale.
            if (spacingW <= 0) spacingW = 1;
            if (spacingH <= 0) spacingH = 1;
            float scaleX = targetWidth / spacingW;
            float scaleY = targetHeight / spacingH;
            // The smaller axis ratio is used so the whole grid fits both ways, then it is limited
            // to the zoom range.
            return Mathf.Clamp(Mathf.Min(scaleX, scaleY), _minScale, _maxScale);
        }

        /// <summary>
        /// 刷新顶部货币数值显示
        /// </summary>
        /// <param name="a">事件参数</param>
        private void SetTopCurr(object a = null)
        {
            // Only acts when com_money has the expected concrete type; the click is rebound on
            // each refresh.
            if (ui.com_money is FGUI.ZM_Common_01.com_money comMoney)
            {
                Set102();
                CommonExpand.SetClick(comMoney, PopMakeup);
            }
        }

        /// <summary>
        /// 弹出资产补偿界面UI
        /// </summary>
        private void PopMakeup()
        {
            // An empty history has no entry to show, so nothing is opened.
            if (DataMgr.MakeupTaskHistory.Value.Count == 0)
            {
                return;
            }
            // Only the most recent entry in the makeup history is shown.
            MakeupTaskData makeupTaskData = DataMgr.MakeupTaskHistory.Value.Last();
            Debug.Log($"makeupTaskData============{DataMgr.MakeupTaskHistory.Value.Count} {makeupTaskData.tableId}");
            // An entry without a positive tableId is given the history count instead, e.g. 3
            // entries give id 3; this writes into the stored entry itself.
            if (DataMgr.MakeupTaskHistory.Value.Count > 0 && makeupTaskData.tableId <= 0)
            {
                makeupTaskData.tableId = DataMgr.MakeupTaskHistory.Value.Count;
            }
            // If no makeup data exists for that id, an error is logged and nothing opens.
            if (MakeupModel.GetData(makeupTaskData.tableId) == null)
            {
                Debug.LogError("MakeupTaskData 为空");
                return;
            }
            // Set before the confirm UI opens, so the game UI flag is already off when it reads
            // it.
            GameHelper.showGameUI = false; // 设置不显示游戏UI
            uiCtrlDispatcher.Dispatch(UICtrlMsg.MakeupConfirmUI_Open, makeupTaskData);
        }

        /// <summary>
        /// 按钮点击事件统一绑定
        /// </summary>
        private void OnBtnClickBindEvent()
        {
            // Binds every widget click of this view, including buttons on com_bottom.
            CommonExpand.SetClick(ui.btn_close, CtrlCloseUI);
            CommonExpand.SetClick(ui.com_bottom.btn_clear, OnClickDeleteItem);
            CommonExpand.SetClick(ui.com_bottom.btn_hint, OnClickHint);
            CommonExpand.SetClick(ui.com_bottom.btn_setting, () =>
            {
                // Passes the current fly-out speed to the settings UI; a new value reaches this
                // view through the UpdateSpeed message, handled by SetSpeed.
                uiCtrlDispatcher.Dispatch(UICtrlMsg.ArrowSettingUI_Open, _moveSpeed);
            });
            // The wv button is hidden only when the gift switch is off and WVswitch is 0.
            if (!GameHelper.IsGiftSwitch() && ConfigSystem.GetCommonConf().WVswitch == 0)
            {
                ui.btn_wv.visible = false;
            }
            CommonExpand.SetClick(ui.btn_wv, () =>
            {
                SDKOpenConfig openConfig = new SDKOpenConfig
                {
                    normal= true,
                    url = "",
                };
                BaseDispatcher<CtrlDispatcher, uint, object>.Instance.Dispatch(CtrlMsg.open_wb, openConfig);
            });
            CommonExpand.SetClick(ui.com_bottom.btn_skin, () =>
            {
                uiCtrlDispatcher.Dispatch(UICtrlMsg.ArrowThemeUI_Open, null);
            });
            CommonExpand.SetClick(ui.btn_petty, () =>
            {
                uiCtrlDispatcher.Dispatch(UICtrlMsg.PettyAwardUI_Open, null);
            });
            CommonExpand.SetClick(ui.btn_signin, () =>
            {
                uiCtrlDispatcher.Dispatch(UICtrlMsg.SignInUI_Open, null);
            });
            // With the statement switch off, the button is hidden and HallManager.openTipsTimes is
            // increased, the counter InitView checks before dispatching OpenGameUI_Open.
            if (ConfigSystem.GetCommonConf().StatementSwitch == 1)
            {
                CommonExpand.SetClick(ui.btn_statement, () =>
                {
                    uiCtrlDispatcher.Dispatch(UICtrlMsg.StatementViewUI_Open, null);
                });
            }
            else
            {
                SingletonUnity<HallManager>.Instance.openTipsTimes++;
                ui.btn_statement.visible = false; // 隐藏流水榜按钮
            }
            // 点击存钱罐
            CommonExpand.SetClick(ui.btn_saveingpot, () =>
            {
                uiCtrlDispatcher.Dispatch(UICtrlMsg.SaveingPotUI_Open, null);
            });
            // 点击礼物盒
            CommonExpand.SetClick(ui.com_gift, () =>
            {
                uiCtrlDispatcher.Dispatch(UICtrlMsg.SaveingPotUI_Open, null);
            });
        }

        /// <summary>
        /// 刷新主题
        /// </summary>
        /// <param name="a"></param>
        private void SetModel(object a = null)
        {
            // ArrowDarkTheme is used directly as the mode controller index, so 0 selects page 0
            // (day) and 1 the dark page.
            int isDarkTheme = DataMgr.ArrowDarkTheme.Value;
            int currentArrowTheme = DataMgr.ArrowTheme.Value;
            ui.mode.selectedIndex = isDarkTheme;
            bool isDayMode = (isDarkTheme == 0);
            Debug.Log($"ArrowDarkTheme==={isDarkTheme}");
            UpdateGridDotColor(isDayMode);

            //【核心判断】仅当 主题从非缤纷切到缤纷 时，才强制随机
            bool needForceRandom = (currentArrowTheme == 2) && (_lastArrowTheme != currentArrowTheme);
            // Worked cases: switching theme 1 to 2 re-rolls every arrow's colour; staying on theme
            // 2 (e.g. a day/night toggle) keeps the colours; the first SetModel on theme 2 also
            // re-rolls because _lastArrowTheme starts at -1.
            UpdateAllArrowsColor(needForceRandom);

            // 保存本次主题，下次判断
            _lastArrowTheme = currentArrowTheme;
            Debug.Log($"主题刷新完成：昼夜={isDarkTheme}，箭头主题={currentArrowTheme}");
        }

        /// <summary>
        /// 更新网格点颜色
        /// </summary>
        /// <param name="isDay">true=白天，false=夜晚</param>
        private void UpdateGridDotColor(bool isDay)
        {
            // 空值保护
            if (_gridDotList == null || _gridDotList.Count == 0)
            {
                // Nothing to recolour before the dots are drawn.
                return;
            }
            Debug.Log($"isDay=========={isDay}");
            Color targetColor;
            // Day mode uses DarkColor and night mode LightColor, parsed from the hex strings.
            ColorUtility.TryParseHtmlString(isDay ? DarkColor : LightColor, out targetColor);
            // 遍历所有点
            foreach (var dotObj in _gridDotList)
            {
                if (dotObj != null)
                {
                    dotObj.point.color = targetColor;
                }
            }
        }

        /// <summary>
        /// 获取箭头实时颜色
        /// </summary>
        /// <param name="arrow"></param>
        /// <param name="isRandomNew"></param>
        /// <returns></returns>
        private Color GetArrowRuntimeColor(ArrowConfig arrow, bool isRandomNew = false)
        {
            // Theme 0 gives white in day mode and black otherwise, theme 2 gives the arrow's
            // cached palette colour, and any other theme gives black.
            int arrowTheme = DataMgr.ArrowTheme.Value;
            if (arrowTheme == 0)
            {
                int dayMode = DataMgr.ArrowDarkTheme.Value;
                return (dayMode == 0) ? Color.white : Color.black;
            }
            if (arrowTheme == 2)
            {
                // default(Color) is (0,0,0,0) and marks a colour not yet picked; every palette
                // entry has alpha 1, so a picked colour is never taken for unpicked.
                if (isRandomNew || arrow.runtimeColor == default(Color))
                {
                    int randomIdx = Random.Range(0, _colorfulPalette.Length);
                    arrow.runtimeColor = _colorfulPalette[randomIdx];
                }
                return arrow.runtimeColor;
            }
            return Color.black;
        }

        /// <summary>
        /// 更新所有箭头和线条的颜色 新增第二个参数：是否强制重新随机（true=强制随机）
        /// </summary>
        /// <param name="forceRandomColorful"></param>
        private void UpdateAllArrowsColor(bool forceRandomColorful = false)
        {
            if (_levelConfig == null || _levelConfig.arrows == null)
                return;

            // Re-rolling happens only in theme 2 with the force flag; otherwise each arrow keeps
            // or derives its colour in GetArrowRuntimeColor.
            int arrowTheme = DataMgr.ArrowTheme.Value;
            bool isColorfulMode = (arrowTheme == 2);


            foreach (var arrow in _levelConfig.arrows)
            {
                // 只有【缤纷模式 + 强制重置】才会随机新颜色
                bool isNeedRandom = isColorfulMode && forceRandomColorful;
                // One colour per arrow, applied to both its tiles and its head so the trail and
                // head always match.
                Color targetColor = GetArrowRuntimeColor(arrow, isNeedRandom);

                // 更新线条颜色
                if (arrow.lineUnits != null)
                {
                    foreach (GComponent lineComp in arrow.lineUnits)
                    {
                        if (lineComp != null)
                        {
                            // Each tile is tinted through its child named "line".
                            lineComp.GetChild("line").asGraph.color = targetColor;
                        }
                    }
                }

                // 更新箭头图片颜色
                if (arrow.arrowObj != null)
                {
                    GImage arrowIcon = arrow.arrowObj.GetChild("icon").asImage;
                    if (arrowIcon != null)
                    {
                        arrowIcon.color = targetColor;
                    }
                }
            }
        }

        /// <summary>
        /// 震动反馈
        /// </summary>
        /// <param name="isStrong"></param>
        private void TriggerVibration(bool isStrong = false)
        {
            Debug.Log($"震动反馈：{isStrong}");
            // Only Android vibrates, by calling the current activity's vibrator service through
            // JNI for 100 ms (strong) or 50 ms (light); other platforms only log.
            if (Application.platform == RuntimePlatform.Android)
            {
                long vibrateTime = isStrong ? 100 : 50;
                AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaObject vibrator = activity.Call<AndroidJavaObject>("getSystemService", "vibrator");
                vibrator.Call("vibrate", vibrateTime);
            }
        }

        /// <summary>
        /// 箭头卡住闪一下
        /// </summary>
        private void TriggerBlockFlash()
        {
            // 闪烁动画
            ui.t1.Play();
            // The flicker overlay is shown for its t0 animation and hidden again in the completion
            // callback.
            ui.com_ficker.visible = true;
            ui.com_ficker.t0.Play(() =>
            {
                ui.com_ficker.visible = false;
            });
        }

        /// <summary>
        /// 初始化网格边界（使用原始点坐标）
        /// </summary>
        private void InitGridBounds()
        {
            if (_levelConfig == null) return;
            // Bounds are the first and last dot positions in container coordinates; e.g. point
            // (100,200), 10 columns and spacing 60 give left 100 and right 640. IsInGridArea and
            // CheckIsOutOfBounds read them.
            gridLeft = ui.point.x;
            gridTop = ui.point.y;
            gridRight = ui.point.x + (_levelConfig.gridCols - 1) * _levelConfig.pointSpacing;
            gridBottom = ui.point.y + (_levelConfig.gridRows - 1) * _levelConfig.pointSpacing;
        }

        /// <summary>
        /// 初始化网格占位二维数组
        /// </summary>
        private void InitGridOccupied()
        {
            if (_levelConfig == null) return;
            int row = _levelConfig.gridRows;
            int col = _levelConfig.gridCols;
            // A new array is already all false; the loops state it explicitly. The per-arrow cell
            // lists are dropped with it so both stay in step.
            _gridOccupied = new bool[row, col];
            for (int i = 0; i < row; i++)
            {
                for (int j = 0; j < col; j++)
                {
                    _gridOccupied[i, j] = false;
                }
            }
            _arrowOccupiedCells.Clear();
        }
        /// <summary>
        /// 标记箭头占据的网格
        /// </summary>
        /// <param name="arrow"></param>
        /// <param name="cfg"></param>
        private void MarkArrowOccupiedCells(ArrowConfig arrow, LevelConfig cfg)
        {
            List<(int row, int col)> coords = new List<(int, int)>();
            int totalCol = cfg.gridCols;
            // 完全基于 pathPointList 处理（箭头头部 + 所有路径点）
            // path[0] = 第一格的方向（不是箭头方向）
            // pathPointList 结构：[头部位置, 第一格, 第二格, ... 最后一格]
            // 路径点已经是在 default 方向下的坐标，无需再根据 arrowHead 旋转（防止重复旋转）
            foreach (Vector2 pos in arrow.pathPointList)
            {
                // Each path point is snapped back to a dot id and then to row and column; points
                // off the grid are skipped.
                int pointId = GetPointIdByPos(pos, cfg);
                PointIdToRowCol(pointId, totalCol, out int row, out int col);
                if (row >= 0 && row < cfg.gridRows && col >= 0 && col < cfg.gridCols)
                {
                    _gridOccupied[row, col] = true;
                    coords.Add((row, col));
                }
            }
            // The exact cells are stored so ReleaseArrowOccupied frees the same cells without
            // recomputing; e.g. a path of three moves stores four cells.
            _arrowOccupiedCells[arrow] = coords;
        }
        /// <summary>
        /// 释放箭头占据的网格
        /// </summary>
        /// <param name="arrow"></param>
        private void ReleaseArrowOccupied(ArrowConfig arrow)
        {
            // An arrow with no stored cells, or one already released, is ignored.
            if (!_arrowOccupiedCells.TryGetValue(arrow, out var coords))
                return;
            foreach (var c in coords)
            {
                int r = c.row;
                int k = c.col;
                // Only in-range cells are cleared, matching the bounds check used when marking.
                if (r >= 0 && r < _levelConfig.gridRows && k >= 0 && k < _levelConfig.gridCols)
                {
                    _gridOccupied[r, k] = false;
                }
            }
            _arrowOccupiedCells.Remove(arrow);
        }
        /// <summary>
        /// 加载指定关卡
        /// </summary>
        private void LoadLevelConfig()
        {
            int targetLevel = GameHelper.GetLevel();
            // On failure _levelConfig is left unchanged and callers see whatever it held before.
            bool LoadLevelSuccess = LevelManager.Instance.LoadLevel(targetLevel);
            if (!LoadLevelSuccess) return;
            _levelConfig = LevelManager.Instance.CurrentLevel;          
        }

        public static void InitAllLevelData()
        {
            // Reads all_levels.json from StreamingAssets synchronously and parses it with
            // JsonUtility into the shared static root.
            string path = Path.Combine(Application.streamingAssetsPath, "all_levels.json");
            string json = File.ReadAllText(path);
            _allLevelData = JsonUtility.FromJson<AllLevelRoot>(json);
        }

        public static LevelConfig LoadLevelById(int targetLevelId)
        {
            // Returns null until InitAllLevelData has run; otherwise the first level with a
            // matching id, or null with a warning.
            if (_allLevelData == null || _allLevelData.levels == null)
                return null;
            foreach (var cfg in _allLevelData.levels)
            {
                if (cfg.levelId == targetLevelId)
                {
                    return cfg;
                }
            }
            Debug.LogWarning($"未找到关卡ID: {targetLevelId}");
            return null;
        }
       
        /// <summary>
        /// 二元坐标 ID → 行列
        /// </summary>
        private void PointIdToRowCol(int pointId, int totalCol, out int row, out int col)
        {
            // Ids are row-major: with 10 columns, id 23 is row 2, column 3. C# division truncates
            // toward zero, so id -1 gives row 0, column -1, which callers' bounds checks reject.
            row = pointId / totalCol;
            col = pointId % totalCol;
        }
        /// <summary>
        /// 行列 → Unity坐标
        /// </summary>
        private Vector2 RowColToPos(int row, int col)
        {
            // Worked example: point (100,200) and spacing 60 put row 2, column 3 at (280,320).
            float startX = ui.point.x;   // 使用包含偏移的原始X坐标
            float startY = ui.point.y;   // 使用包含偏移的原始Y坐标
            // 计算实际坐标位置（原始坐标值）
            float x = startX + col * _levelConfig.pointSpacing;
            float y = startY + row * _levelConfig.pointSpacing;
            return new Vector2(x, y);
        }
        /// <summary>
        /// ID → Unity坐标
        /// </summary>
        private Vector2 PointIdToPos(int pointId, int totalCol)
        {
            PointIdToRowCol(pointId, totalCol, out int r, out int c);
            return RowColToPos(r, c);
        }
        // 坐标转 ID
        private int GetPointIdByPos(Vector2 pos, LevelConfig cfg)
        {
            float startX = ui.point.x;   // 使用包含偏移的原始X坐标
            float startY = ui.point.y;   // 使用包含偏移的原始Y坐标
            // Rounds to the nearest dot, so anything within half a spacing snaps to it; e.g.
            // (290,330) gives column 3, row 2, id 23 with 10 columns.
            int col = Mathf.RoundToInt((pos.x - startX) / cfg.pointSpacing);
            int row = Mathf.RoundToInt((pos.y - startY) / cfg.pointSpacing);
            return row * cfg.gridCols + col;
        }
        // 四方向 ↔ 角度
        private string GetDirByRotation(float rot)
        {
            // Rounded first so small float error still matches; any angle other than 0, 90, 180 or
            // 270 falls back to "right".
            rot = Mathf.Round(rot);
            if (rot == 0) return "right";
            if (rot == 90) return "down";
            if (rot == 180) return "left";
            if (rot == 270) return "up";
            return "right";
        }

        private float DirToRotation(string dir)
        {
            // Maps up/right/down/left to 0/90/180/270 degrees; an unknown direction gives 0.
            switch (dir)
            {
                case "up": return 0;
                case "right": return 90;
                case "down": return 180;
                case "left": return 270;
                default: return 0;
            }
        }
        /// <summary>
        /// 绘制网格点阵 + 计算中心并设置pivot
        /// </summary>
        private void DrawGridDots(LevelConfig cfg)
        {
            int row = cfg.gridRows;
            int col = cfg.gridCols;
            for (int r = 0; r < row; r++)
            {
                for (int c = 0; c < col; c++)
                {
                    // One dot per row and column, kept in _gridDotList for recolouring and
                    // disposal.
                    var dot = FGUI.Arrow_game.ArrorPoint.CreateInstance();
                    Vector2 pos = RowColToPos(r, c);
                    dot.SetPosition(pos.x, pos.y, 0);
                    _viewContainer.AddChild(dot);
                    _gridDotList.Add(dot);
                }
            }
            // 计算网格中心点
            CalculateGridCenter(cfg);
            // 设置容器pivot到网格中心
            SetViewPivotToGridCenter();
        }
        /// <summary>
        /// 计算网格中心点（原始坐标）
        /// </summary>
        private void CalculateGridCenter(LevelConfig cfg)
        {
            int row = cfg.gridRows;
            int col = cfg.gridCols;
            // 获取第一个点和最后一个点位置
            Vector2 firstPos = RowColToPos(0, 0);
            Vector2 lastPos = RowColToPos(row - 1, col - 1);
            // 原始坐标直接计算中心
            _gridWorldCenter.x = (firstPos.x + lastPos.x) * 0.5f;
            _gridWorldCenter.y = (firstPos.y + lastPos.y) * 0.5f;
        }
        /// <summary>
        /// 设置容器pivot为网格中心，实现中心缩放
        /// </summary>
        private void SetViewPivotToGridCenter()
        {
            if (_viewContainer == null) return;
            // Pivot is a fraction of container size; e.g. centre (370,470) in a 1000x1000
            // container gives (0.37,0.47). It is clamped to 0..1 if the centre falls outside the
            // container.
            float pivotX = _gridWorldCenter.x / _viewContainer.width;
            float pivotY = _gridWorldCenter.y / _viewContainer.height;
            pivotX = Mathf.Clamp01(pivotX);
            pivotY = Mathf.Clamp01(pivotY);
            _viewContainer.pivot = new Vector2(pivotX, pivotY);

        }
        /// <summary>
        /// 构建轨道路径
        /// </summary>
        private void BuildArrowPath(ArrowConfig arrow, LevelConfig cfg)
        {
            arrow.pathPointList = new List<Vector2>();
            int totalCol = cfg.gridCols;
            // Starts at the start point and moves one cell per direction entry, so the list has
            // path.Count + 1 points; e.g. start 23 with ["right","down"] on 10 columns visits 23,
            // 24, 34.
            int currId = arrow.startPoint;
            Vector2 headPos = PointIdToPos(currId, totalCol);
            arrow.pathPointList.Add(headPos);
            foreach (string dir in arrow.path)
            {
                PointIdToRowCol(currId, totalCol, out int row, out int col);
                switch (dir)
                {
                    case "up": row--; break;
                    case "down": row++; break;
                    case "left": col--; break;
                    case "right": col++; break;
                }
                // Moves are not checked against grid edges here; MarkArrowOccupiedCells skips
                // off-grid points later.
                currId = row * totalCol + col;
                Vector2 pos = PointIdToPos(currId, totalCol);
                arrow.pathPointList.Add(pos);
            }
        }
        /// <summary>
        /// 创建箭头 + 轨道线（统一坐标+统一追踪索引）
        /// </summary>
        private void CreateArrowAndLines(ArrowConfig arrow, LevelConfig cfg)
        {
            // All track and tile lists are rebuilt from scratch on each call.
            arrow.lineUnits = new List<GComponent>();
            arrow.originalLinePos = new List<Vector2>();
            arrow.lineTrackIndex = new List<int>();
            arrow.totalTrack = new List<Vector2>();
            List<Vector2> path = arrow.pathPointList;

            // ==============================
            // 1. 正常多格路径
            // ==============================
            if (path.Count >= 2)
            {
                // totalTrack samples each segment six times, 10 units apart, from the segment
                // start; with spacing 60 the samples stay evenly 10 apart across joints, e.g.
                // 280..330 then 340.
                for (int i = 0; i < path.Count - 1; i++)
                {
                    Vector2 start = path[i];
                    string dir = arrow.path[i];
                    float stepX = 0, stepY = 0;
                    switch (dir)
                    {
                        case "right": stepX = 10; break;
                        case "left": stepX = -10; break;
                        case "down": stepY = 10; break;
                        case "up": stepY = -10; break;
                    }
                    Vector2 curPos = start;
                    for (int k = 0; k < 6; k++)
                    {
                        arrow.totalTrack.Add(curPos);
                        curPos.x += stepX;
                        curPos.y += stepY;
                    }
                }
                if (arrow.path.Count > 0)
                {
                    // The exit direction is the last move, which the fly-out continues in a
                    // straight line.
                    arrow.finalMoveDir = arrow.path[arrow.path.Count - 1];
                }
            }

            // ==============================
            // 2. 单格箭头
            // ==============================
            if (path.Count < 2)
            {
                // 关键：强制创建箭头
                CreateArrowOnly(arrow, path[0]);

                // 初始化数据（一定要在创建之后）
                arrow.arrowTrackIndex = 0;
                arrow.finalMoveDir = GetDirByRotation(arrow.arrowObj.rotation);
                arrow.originalArrowPos = new Vector2(arrow.arrowObj.x, arrow.arrowObj.y);
                arrow.totalTrack.Add(path[0]);
                return;
            }
            // Built the same way as totalTrack, then the last sample is dropped, so there is one
            // tile fewer than track samples; e.g. two segments give 12 samples and 11 tiles.
            List<Vector2> lineTrack = new List<Vector2>();
            for (int i = 0; i < path.Count - 1; i++)
            {
                Vector2 start = path[i];
                string dir = arrow.path[i];
                float stepX = 0, stepY = 0;
                switch (dir)
                {
                    case "right": stepX = 10; break;
                    case "left": stepX = -10; break;
                    case "down": stepY = 10; break;
                    case "up": stepY = -10; break;
                }
                Vector2 curPos = start;
                for (int k = 0; k < 6; k++)
                {
                    lineTrack.Add(curPos);
                    curPos.x += stepX;
                    curPos.y += stepY;
                }
            }
            if (lineTrack.Count > 0)
                lineTrack.RemoveAt(lineTrack.Count - 1);

            // 生成轨道线
            for (int i = 0; i < lineTrack.Count; i++)
            {
                Vector2 pos = lineTrack[i];
                FGUI.Arrow_game.LineTile lineTile = FGUI.Arrow_game.LineTile.CreateInstance();
                lineTile.SetPosition(pos.x, pos.y, 0);
                // In theme 2 the first lookup caches the random colour, so every tile of the arrow
                // gets the same one.
                var currColor = GetArrowRuntimeColor(arrow);
                lineTile.GetChild("line").asGraph.color = currColor;
                lineTile.visible = true;
                lineTile.touchable = true;
                lineTile.name = "Arrow_" + arrow.id;
                // Tapping any tile acts the same as tapping the head.
                lineTile.onClick.Add(() => OnPathClick(arrow));
                _viewContainer.AddChild(lineTile);
                arrow.lineUnits.Add(lineTile);
                arrow.originalLinePos.Add(pos);
                arrow.lineTrackIndex.Add(i);
            }

            // 创建正常箭头
            CreateArrowOnly(arrow, path[path.Count - 1]);
            arrow.originalArrowPos = new Vector2(arrow.arrowObj.x, arrow.arrowObj.y);
            arrow.arrowTrackIndex = arrow.totalTrack.Count - 1;
            arrow.movedDistance = 0f;
            // Track length spans the samples; e.g. 12 samples give 110 units.
            arrow.trackTotalLength = (arrow.totalTrack.Count - 1) * 10f;
            // The head starts at the track's end and tile i at i * 10 along it, so adding one
            // movedDistance to every offset moves the whole trail along its bent path while
            // keeping spacing.
            arrow.arrowInitOffset = arrow.trackTotalLength;
            arrow.lineInitOffsets = new List<float>();
            for (int i = 0; i < arrow.lineUnits.Count; i++)
            {
                arrow.lineInitOffsets.Add(i * 10f);
            }
        }

        /// <summary>
        /// 设置玩家道具（外部调用）
        /// </summary>
        private void SetUserPorp(object a)
        {
            if (a != null)
            {
                // The payload must be a boxed int or the unboxing throws. Code 0 shows a hint and
                // code 1 toggles delete mode, the same codes OnClickDeleteItem and OnClickHint
                // send to the tips UI.
                int porpNum = (int)a;
                Debug.Log($"Set User Prop: {porpNum}");
                if (porpNum == 0)
                {
                    ShowRandomArrowTip();
                }
                else if (porpNum == 1)
                {
                    _isDeleteMode = !_isDeleteMode;
                    GameHelper.ShowTips("delete_arrow", true);
                }
            }
        }

        /// <summary>
        /// 点击消除箭头
        /// </summary>
        private void OnClickDeleteItem()
        {
            // Opens the tips UI with code 1, the value SetUserPorp treats as delete mode.
            uiCtrlDispatcher.Dispatch(UICtrlMsg.ArrowTipsUI_Open, 1);
        }

        /// <summary>
        /// 点击提示
        /// </summary>
        private void OnClickHint()
        {
            // Opens the tips UI with code 0, the value SetUserPorp treats as a hint.
            uiCtrlDispatcher.Dispatch(UICtrlMsg.ArrowTipsUI_Open, 0);
        }

        /// <summary>
        /// 随机显示提示箭头（FGUI版本）
        /// </summary>
        private void ShowRandomArrowTip()
        {
            // Any previous tip is hidden first, so at most one finger shows.
            HideFingerTip();
            // 获取未消除且未移动的箭头
            if (_levelConfig == null || _levelConfig.arrows == null || _levelConfig.arrows.Count == 0)
            {
                Debug.Log("暂无可提示的箭头");
                return;
            }
            // Candidates have a live head, are not moving and are not blocked; IsArrowBlocked has
            // no side effects, so hinting never costs a heart.
            List<ArrowConfig> arrowsToTip = _levelConfig.arrows
            .Where(arrow =>
                arrow != null &&                // 箭头不空
                arrow.arrowObj != null &&       // 实体对象不空
                !arrow.isMoving &&              // 未移动
                !IsArrowBlocked(arrow)          // 核心：没被阻挡，能直接消除
            )
            .ToList();
            if (arrowsToTip.Count == 0)
            {
                Debug.Log("当前没有可直接消除的箭头，无法提示");
                return;
            }
            int randomIndex = Random.Range(0, arrowsToTip.Count);
            _currentTipArrow = arrowsToTip[randomIndex];
            // 设置手指位置
            float fingerX = _currentTipArrow.arrowObj.x + _fingerOffset.x;
            float fingerY = _currentTipArrow.arrowObj.y + _fingerOffset.y;
            _fingerTipObj.SetPosition(fingerX, fingerY, 0);
            // 显示手指提示
            _fingerTipObj.visible = true;
        }

        /// <summary>
        /// 隐藏手指提示
        /// </summary>
        private void HideFingerTip()
        {
            if (_fingerTipObj != null)
                _fingerTipObj.visible = false;
            _currentTipArrow = null;
        }

        /// <summary>
        /// 判断是否在拖拽区域内（FGUI坐标系）
        /// </summary>
        private bool IsInDragArea(Vector2 fguiGlobalPos)
        {
            if (ui.view_container_parent == null) return false;
            // Converts into the parent's local space and accepts points inside its rectangle,
            // edges included.
            Vector2 localPos = ui.view_container_parent.GlobalToLocal(fguiGlobalPos);
            return localPos.x >= 0 && localPos.x <= ui.view_container_parent.width
                && localPos.y >= 0 && localPos.y <= ui.view_container_parent.height;
        }

        /// <summary>
        /// 判断是否在网格区域内（FGUI坐标系）
        /// </summary>
        private bool IsInGridArea(Vector2 fguiGlobalPos)
        {
            if (_viewContainer == null || _levelConfig == null) 
                return false;

            // 转换为容器局部坐标 使用原始坐标范围检查
            Vector2 gridPos = _viewContainer.GlobalToLocal(fguiGlobalPos);
            // Compares container-local coordinates with the grid bounds, so the current pan and
            // zoom are accounted for.
            return gridPos.x >= gridLeft &&
                   gridPos.x <= gridRight &&
                   gridPos.y >= gridTop &&
                   gridPos.y <= gridBottom;
        }

        /// <summary>
        /// 真实缩放值 → 滑条数值0~100
        /// </summary>
        private float GetSliderValueByScale(float scale)
        {
            float clampScale = Mathf.Clamp(scale, _minScale, _maxScale);
            // Worked example: scale 1.2 gives (1.2 - 0.5) / 1.0 = 0.7, slider 70; out-of-range
            // scales are clamped first.
            float ratio = (clampScale - _minScale) / (_maxScale - _minScale);
            return Mathf.Clamp(ratio * 100f, 0, 100);
        }

        /// <summary>
        /// 滑条数值0~100 → 真实缩放值
        /// </summary>
        private float GetScaleBySliderValue(float sliderValue)
        {
            // Worked example: slider 25 gives 0.5 + 0.25 * 1.0 = 0.75.
            float ratio = Mathf.Clamp(sliderValue, 0, 100) / 100f;
            float targetScale = _minScale + ratio * (_maxScale - _minScale);
            return Mathf.Clamp(targetScale, _minScale, _maxScale);
        }

        /// <summary>
        /// 滑块改变回调
        /// </summary>
        private void OnZoomSliderChange()
        {
            // The container scales around its pivot, which InitView set to the grid centre.
            float currentScale = GetScaleBySliderValue((float)_zoomSlider.value);
            _viewContainer.scaleX = currentScale;
            _viewContainer.scaleY = currentScale;
        }

        /// <summary>
        /// 移动容器（拖拽的核心）
        /// </summary>
        private void MoveContainer(Vector2 offset)
        {
            Debug.Log($"[arrow] 移动容器：{offset}");
            float targetX = _viewContainer.x + offset.x;
            float targetY = _viewContainer.y + offset.y;
            float viewScaleX = _viewContainer.scaleX;
            float viewScaleY = _viewContainer.scaleY;
            // The visible size after scaling sets how far the board may be pushed off the left or
            // top.
            float contentRealW = _viewContainer.width * viewScaleX;
            float contentRealH = _viewContainer.height * viewScaleY;
            // 左右限制
            float minClampX = -contentRealW + _dragBorder;
            float maxClampX = Screen.width - _dragBorder;
            // The clamp lets the board go off-screen by its own scaled size plus 300 on one side
            // and 300 past the screen edge on the other; it never blocks a drag entirely.
            targetX = Mathf.Clamp(targetX, minClampX, maxClampX);
            // 上下限制
            float minClampY = -contentRealH + _dragBorder;
            float maxClampY = Screen.height - _dragBorder;
            targetY = Mathf.Clamp(targetY, minClampY, maxClampY);
            _viewContainer.SetPosition(targetX, targetY, 0);
        }

        private void OnPathClick(ArrowConfig clickArrow)
        {
            // Taps on an arrow already in motion are ignored, so a second tap cannot start a
            // second coroutine on the same arrow.
            if (clickArrow.isMoving)
            {
                Debug.Log($"[arrow] {clickArrow.id}正在移动，请勿点击其他箭头");
                return;
            }
            SingletonUnity<AudioManager>.Instance.PlayDynamicEffect("ui_ButtonDefault");
            TriggerVibration(true);
            // Tapping the hinted arrow consumes the hint.
            if (_currentTipArrow == clickArrow)
            {
                HideFingerTip();
            }
            // 删除模式分支
            if (_isDeleteMode)
            {
                // Delete mode skips the block check and heart loss entirely.
                DeleteArrowCompletely(clickArrow);
                return;
            }

            // Set before the block check and cleared when either coroutine ends, so further taps
            // wait for the animation.
            clickArrow.isMoving = true;

            // 阻挡判断
            bool hasBlock = CheckBlockByGrid(clickArrow);
            Debug.Log($"[arrow] 点击箭头 id：{clickArrow.id} hasBlock=阻挡=={hasBlock}");
            // ==========================
            // 有阻挡 → 箭头过去再回来 + 轨道不动
            // ==========================
            if (hasBlock)
            {
                // Blocked arrows keep their cells occupied, since they return to their place.
                MoveThenReset(clickArrow);
                return;
            }
            // ==========================
            // 无阻挡 → 正常飞走消失
            // ==========================
            ReleaseArrowOccupied(clickArrow);
            // Cells are freed before the flight starts, so arrows held back by this one become
            // tappable right away.
            MoveToDisappear(clickArrow);
        }
        /// <summary>
        /// 纯净阻挡检测：不做任何扣血/碰撞记录
        /// </summary>
        private bool IsArrowBlocked(ArrowConfig curArrow)
        {
            if (_gridOccupied == null || _levelConfig == null) return false;
            // Uses the head's current position snapped to the nearest dot; a head off the grid
            // counts as not blocked.
            Vector2 currPos = new Vector2(curArrow.arrowObj.x, curArrow.arrowObj.y);
            int pointId = GetPointIdByPos(currPos, _levelConfig);
            PointIdToRowCol(pointId, _levelConfig.gridCols, out int curRow, out int curCol);
            if (curRow < 0 || curRow >= _levelConfig.gridRows ||
                curCol < 0 || curCol >= _levelConfig.gridCols)
            {
                return false;
            }

            // Same fallback as GetFinalMoveDir: last move, else defaultDir, else "up".
            string moveDir;
            if (curArrow.path != null && curArrow.path.Count > 0)
            {
                moveDir = curArrow.path[curArrow.path.Count - 1];
            }
            else if (!string.IsNullOrEmpty(curArrow.defaultDir))
            {
                moveDir = curArrow.defaultDir;
            }
            else
            {
                moveDir = "up";
            }

            // 纯阻挡检测：只要网格有占位 = 被堵 = 不能消除
            switch (moveDir)
            {
                case "up":
                    // Scans every cell from the head's neighbour to the grid edge; any occupied
                    // cell blocks. E.g. a head at (4,2) moving up checks (3,2), (2,2), (1,2),
                    // (0,2).
                    for (int r = curRow - 1; r >= 0; r--) if (_gridOccupied[r, curCol]) return true;
                    break;
                case "down":
                    for (int r = curRow + 1; r < _levelConfig.gridRows; r++) if (_gridOccupied[r, curCol]) return true;
                    break;
                case "left":
                    for (int c = curCol - 1; c >= 0; c--) if (_gridOccupied[curRow, c]) return true;
                    break;
                case "right":
                    for (int c = curCol + 1; c < _levelConfig.gridCols; c++) if (_gridOccupied[curRow, c]) return true;
                    break;
            }
            return false;
        }
        /// <summary>
        /// 射线阻挡判断：代理调用纯净版，保留原有扣血碰撞逻辑
        /// </summary>
        private bool CheckBlockByGrid(ArrowConfig curArrow)
        {
            // Adds heart loss on top of the block test; the hint path calls IsArrowBlocked
            // directly to avoid it.
            bool hasBlock = IsArrowBlocked(curArrow);
            // 独有的扣血逻辑
            if (hasBlock && !_collidedArrows.Contains(curArrow))
            {
                _collidedArrows.Add(curArrow);
                _heartCount--;

                if (_heartCount > 0)
                {
                    // Hearts are numbered 1..3, so dropping from 3 to 2 hides xin_3. On reaching 0
                    // no icon is hidden here; the fail result opens instead.
                    int idx = _heartCount + 1;
                    ui.HeartsPanel.GetChild($"xin_{idx}").visible = false;
                }
                if (_heartCount <= 0)
                {
                    ShowResult(false);
                }
            }
            return hasBlock;
        }

        private float GetDistanceToFirstBlock(ArrowConfig arrow, float hitMargin = 20f)
        {
            // Without a grid the bounce runs a fixed 20 units.
            if (_gridOccupied == null || _levelConfig == null)
                return 20f;

            // 当前格子索引（和IsArrowBlocked逻辑完全一致）
            int row = arrow.startPoint / _levelConfig.gridCols;
            int col = arrow.startPoint % _levelConfig.gridCols;
            foreach (var dir in arrow.path)
            {
                switch (dir)
                {
                    case "up": row--; break;
                    case "down": row++; break;
                    case "left": col--; break;
                    case "right": col++; break;
                }
            }
            // 获取移动方向
            string moveDir = GetFinalMoveDir(arrow);
            // 从当前格子向前探测，算出格子距离
            int distCount = 0;
            // Walks one cell at a time in the exit direction: leaving the grid returns a fixed 20,
            // and the first occupied cell ends the walk.
            while (true)
            {
                switch (moveDir)
                {
                    case "up": row--; break;
                    case "down": row++; break;
                    case "left": col--; break;
                    case "right": col++; break;
                }
                // 超出网格直接返回
                if (row < 0 || row >= _levelConfig.gridRows || col < 0 || col >= _levelConfig.gridCols)
                    return 20f;

                // 遇到阻挡
                if (_gridOccupied[row, col])
                {
                    // Worked example with spacing 60 and margin 3: a block two cells ahead
                    // (distCount 1) gives 117, an adjacent block gives 57; the result is never
                    // below 6.
                    return Mathf.Max((distCount + 1) * _levelConfig.pointSpacing - hitMargin, 6f);
                }
                distCount++;
            }
        }

        private void DeleteArrowCompletely(ArrowConfig arrow)
        {
            if (arrow == null) return;
            if (_currentTipArrow == arrow)
                HideFingerTip();

            // Cleared first so a running coroutine sees no moving flag while the head is disposed.
            arrow.isMoving = false;
            //  删除轨道线 + 销毁GameObject
            if (arrow.lineUnits != null)
            {
                // Each tile is removed from the container and then disposed.
                foreach (var lineObj in arrow.lineUnits)
                {
                    if (lineObj != null)
                    {
                        // 先从容器移除
                        _viewContainer.RemoveChild(lineObj);
                        // 再正确销毁 FGUI 组件（不残留）
                        lineObj.Dispose();
                    }
                }
                arrow.lineUnits.Clear();
            }
            // 删除箭头主体
            if (arrow.arrowObj != null)
            {
                // Setting arrowObj to null makes any coroutine still driving this arrow stop on
                // its next frame.
                _viewContainer.RemoveChild(arrow.arrowObj);
                arrow.arrowObj.Dispose();
                arrow.arrowObj = null;
            }
            // 释放占位
            ReleaseArrowOccupied(arrow);
            // 总箭头数量减少
            _remainArrowCount--;
            // Deleted arrows also leave the arrow list, unlike arrows that fly away, so later
            // loops over the list skip them.
            if (_levelConfig != null && _levelConfig.arrows != null)
            {
                _levelConfig.arrows.Remove(arrow);
            }

            // 胜利判定
            if (_remainArrowCount <= 0)
            {
                // Clearing the last arrow by deletion wins the level; otherwise a reward roll runs
                // as for a normal clear.
                ShowResult(true);
            }
            else
            {
                DisappearLineGetReward();
            }
            // Delete mode lasts for one arrow.
            _isDeleteMode = false;
            Debug.Log("[arrow] 箭头已彻底删除");
        }

        /// <summary>
        /// 创建箭头
        /// </summary>
        private void CreateArrowOnly(ArrowConfig arrow, Vector2 arrowPos)
        {
            FGUI.Arrow_game.ArrowEnd obj = FGUI.Arrow_game.ArrowEnd.CreateInstance();
            obj.SetPosition(arrowPos.x, arrowPos.y, 0);
            obj.touchable = true;
            // 设置朝向
            if (arrow.path != null && arrow.path.Count > 0)
            {
                // Facing comes from the last move, else from defaultDir; with neither, rotation
                // stays 0.
                string moveDir = arrow.path[arrow.path.Count - 1];
                obj.rotation = DirToRotation(moveDir);
            }
            else if (!string.IsNullOrEmpty(arrow.defaultDir))
            {
                obj.rotation = DirToRotation(arrow.defaultDir);
            }
            // 刷新箭头颜色
            Color currColor = GetArrowRuntimeColor(arrow);
            GImage arrowIconImg = obj.GetChild("icon").asImage;
            if (arrowIconImg != null)
            {
                arrowIconImg.color = currColor;
            }

            obj.visible = true;
            obj.name = "Arrow_" + arrow.id;
            // The head's click goes to the same handler as its tiles.
            obj.onClick.Add(() => OnPathClick(arrow));
            _viewContainer.AddChild(obj);
            arrow.arrowObj = obj;
            // A freshly built head is never moving.
            arrow.isMoving = false;
        }

        /// <summary>
        /// 有阻挡：箭头 + 轨道线 一起移动
        /// </summary>
        private void MoveThenReset(ArrowConfig arrow)
        {
            // Started through RunCoroutine so OnClose can stop it.
            RunCoroutine(MoveAndResetCoroutine(arrow));
        }

        private IEnumerator MoveAndResetCoroutine(ArrowConfig arrow)
        {
            arrow.movedDistance = 0f;
            arrow.finalMoveDir = GetFinalMoveDir(arrow);
            // 每次动态算最新卡墙距离
            float forwardTotal = GetDistanceToFirstBlock(arrow, 3f);
            // Worked example: 117 units at 1200 per second last about 0.1 s.
            float duration = forwardTotal / _bounceSpeed;
            float timer = 0f;

            // 阶段1：前进
            while (timer < duration)
            {
                // Stops if the head was disposed mid-run, e.g. by delete or a restart.
                if (arrow == null || arrow.arrowObj == null)
                    yield break;

                timer += Time.deltaTime;
                // Capped so the last frame never overshoots the blocking cell.
                arrow.movedDistance = Mathf.Min(_bounceSpeed * timer, forwardTotal);
                UpdateAllElementsPosition(arrow);
                yield return null;
            }
            // The flash plays when the forward run ends, and the arrow is put exactly at the
            // furthest point.
            TriggerBlockFlash();
            // 卡住闪动
            arrow.movedDistance = forwardTotal;
            UpdateAllElementsPosition(arrow);

            // 阶段2：返回
            arrow.movedDistance = 0f;
            // The return happens in the same frame: distance goes back to 0 and saved positions
            // are restored, so the arrow snaps back rather than sliding.
            UpdateAllElementsPosition(arrow);

            // 精准复位
            if (arrow.arrowObj != null)
            {
                arrow.arrowObj.SetPosition(arrow.originalArrowPos.x, arrow.originalArrowPos.y, 0);
            }
            // Tiles are restored from originalLinePos; a tile without a saved position is left
            // where it is.
            for (int i = 0; i < arrow.lineUnits.Count; i++)
            {
                if (arrow.lineUnits[i] != null && i < arrow.originalLinePos.Count)
                {
                    arrow.lineUnits[i].SetPosition(arrow.originalLinePos[i].x, arrow.originalLinePos[i].y, 0);
                }
            }
            // Only now can this arrow be tapped again.
            arrow.isMoving = false;
        }

        /// <summary>
        /// 更新箭头+所有轨道线的位置（完全复用原有计算）
        /// </summary>
        /// <param name="arrow">要运动的箭头</param>
        private void UpdateAllElementsPosition(ArrowConfig arrow)
        {
            // 轨道线位置
            for (int idx = 0; idx < arrow.lineUnits.Count; idx++)
            {
                // Every tile moves by the same distance from its own offset, so the trail follows
                // the head around corners.
                float lineDist = arrow.lineInitOffsets[idx] + arrow.movedDistance;
                Vector2 pos = GetPositionByDistance(arrow, lineDist);
                arrow.lineUnits[idx].SetPosition(pos.x, pos.y, 0);
            }
            // 箭头主体位置
            float arrowDist = arrow.arrowInitOffset + arrow.movedDistance;
            Vector2 arrowPos = GetPositionByDistance(arrow, arrowDist);
            arrow.arrowObj.SetPosition(arrowPos.x, arrowPos.y, 0);
        }

        /// <summary>
        /// 无阻挡：箭头走完 + Lerp拐弯 + 轨道线跟着动 + 出屏彻底销毁
        /// 1. 方向动态刷新（防止卡住时方向被修改）
        /// 2. 每次循环实时获取最新方向，确保起飞方向一致
        /// </summary>
        /// <param name="arrow">要销毁的箭头</param>
        private void MoveToDisappear(ArrowConfig arrow)
        {
            // Started through RunCoroutine so OnClose can stop it.
            RunCoroutine(MoveAndDisappearCoroutine(arrow));
        }

        /// <summary>
        /// 设置箭头飞出速度
        /// </summary>
        [SerializeField]
        private float _moveSpeed = 1500f;
        /// <summary>
        /// Payload must be a boxed float; null keeps the current speed. Units per second for the
        /// fly-out, default 1500.
        /// </summary>
        private void SetSpeed(object a = null)
        {
            if (a != null)
            {
                _moveSpeed = (float)a;
            }
        }

        private IEnumerator MoveAndDisappearCoroutine(ArrowConfig arrow)
        {
            // The exit direction is refreshed at launch from the path or defaultDir.
            arrow.movedDistance = 0f;
            arrow.finalMoveDir = GetFinalMoveDir(arrow);

            while (true)
            {
                if (arrow == null || arrow.arrowObj == null)
                    yield break;

                // Frame-rate independent step; e.g. 1500 units per second at 60 fps moves 25 units
                // a frame.
                float delta = _moveSpeed * Time.deltaTime;
                arrow.movedDistance += delta;

                // 轨道线同步移动
                for (int i = 0; i < arrow.lineUnits.Count; i++)
                {
                    float lineDist = arrow.lineInitOffsets[i] + arrow.movedDistance;
                    Vector2 pos = GetPositionByDistance(arrow, lineDist);
                    arrow.lineUnits[i].SetPosition(pos.x, pos.y, 0);
                }

                // 箭头主体移动
                float arrowDist = arrow.arrowInitOffset + arrow.movedDistance;
                Vector2 p = GetPositionByDistance(arrow, arrowDist);
                arrow.arrowObj.SetPosition(p.x, p.y, 0);

                // 出屏判定销毁
                Vector2 headPos = GetPositionByDistance(arrow, arrow.movedDistance);
                // The test point is at movedDistance, the trail's rear element (offset 0), so the
                // arrow is removed only once its whole trail is outOffset past the grid edge in
                // the travel direction.
                if (CheckIsOutOfBounds(headPos, arrow.finalMoveDir))
                {
                    // Tiles and head are removed and disposed; the arrow stays in the level's list
                    // with a null head, which ShowRandomArrowTip filters out.
                    foreach (var lineObj in arrow.lineUnits)
                    {
                        if (lineObj != null)
                        {
                            _viewContainer.RemoveChild(lineObj);
                            lineObj.Dispose();
                        }
                    }
                    arrow.lineUnits.Clear();
                    if (arrow.arrowObj != null)
                    {
                        _viewContainer.RemoveChild(arrow.arrowObj);
                        arrow.arrowObj.Dispose();
                        arrow.arrowObj = null;
                    }

                    arrow.isMoving = false;
                    // A flown arrow counts as cleared; the last one wins the level and any other
                    // rolls for a reward.
                    _remainArrowCount--;
                    if (_remainArrowCount <= 0)
                    {
                        ShowResult(true);
                    }
                    else
                    {
                        DisappearLineGetReward();
                    }
                    yield break;
                }
                yield return null;
            }
        }

        /// <summary>
        /// 根据移动距离 + 拐角插值，获取精确位置（Lerp平滑无生硬）
        /// </summary>
        /// <param name="arrow">目标箭头</param>
        /// <param name="distance">已移动距离</param>
        /// <returns>最终坐标</returns>
        private Vector2 GetPositionByDistance(ArrowConfig arrow, float distance)
        {
            // Below the track length the position is interpolated between 10-unit samples; past it
            // the arrow goes straight along finalMoveDir from the last sample.
            int trackCount = arrow.totalTrack.Count;
            // 情况1：未到最后一格 - 录制轨继续Lerp插值
            if (distance <= arrow.trackTotalLength)
            {
                float ratio = distance / 10f;// 每格10px
                // Worked example: distance 35 gives sample 3 and t 0.5, halfway between samples 3
                // and 4. At exactly the track length both indices are the last sample.
                int segIndex = Mathf.FloorToInt(ratio);
                int nextIndex = Mathf.Min(segIndex + 1, trackCount - 1);
                float lerpT = ratio - segIndex;
                Vector2 segStart = arrow.totalTrack[segIndex];
                Vector2 segEnd = arrow.totalTrack[nextIndex];
                // 拐角会通过录制点自动Lerp平滑
                return Vector2.Lerp(segStart, segEnd, lerpT);
            }
            // 情况2：最后一格结束 → 纯直线飞出（拐角已经结束，不拐）
            // 剩余距离
            float finalDist = distance - arrow.trackTotalLength;
            // Worked example: track length 110 and distance 150 give a point 40 units past the
            // last sample.
            Vector2 lastPos = arrow.totalTrack[trackCount - 1];
            Vector2 exitVec = DirToVector2(arrow.finalMoveDir);
            return lastPos + exitVec * finalDist;
        }

        /// <summary>
        /// 方向转向量（辅助方法）
        /// </summary>
        /// <param name="dir">方向</param>
        /// <returns>对应向量</returns>
        private Vector2 DirToVector2(string dir)
        {
            switch (dir)
            {
                // FGUI's y axis points down, so up is negative y; unknown directions count as up.
                case "up": return new Vector2(0, -1);
                case "down": return new Vector2(0, 1);
                case "left": return new Vector2(-1, 0);
                case "right": return new Vector2(1, 0);
                default: return new Vector2(0, -1);
            }
        }

        /// <summary>
        /// 获取最终移动方向
        /// </summary>
        /// <param name="arrow">箭头</param>
        /// <returns>方向字符串</returns>
        private string GetFinalMoveDir(ArrowConfig arrow)
        {
            // Last move first, then defaultDir, then "up"; IsArrowBlocked and CreateArrowOnly use
            // the same order.
            if (arrow.path != null && arrow.path.Count > 0)
            {
                return arrow.path[arrow.path.Count - 1];
            }
            if (!string.IsNullOrEmpty(arrow.defaultDir))
            {
                return arrow.defaultDir;
            }
            return "up";
        }

        /// <summary>
        /// 边界判断（网格边界外加 outOffset 偏移量）
        /// </summary>
        /// <param name="pos">当前位置</param>
        /// <param name="dir">移动方向</param>
        /// <returns>是否越界</returns>
        private bool CheckIsOutOfBounds(Vector2 pos, string dir)
        {
            // Only the axis of travel is tested; an unknown direction never counts as out.
            switch (dir)
            {
                case "right": return pos.x > gridRight + outOffset;
                case "left": return pos.x < gridLeft - outOffset;
                case "down": return pos.y > gridBottom + outOffset;
                case "up": return pos.y < gridTop - outOffset;
                default: return false;
            }
        }

        /// <summary>
        /// 小额打赏
        /// </summary>
        void DisappearLineGetReward()
        {
            // No rewards at all unless the gift switch is on.
            if (!GameHelper.IsGiftSwitch())
                return;
            // 稀有奖励与普通缤纷奖励只会命中一种
            bool showAnyReward = false; // 标记：是否有任意一种奖励命中
            //稀有奖
            int diceNum = ConfigSystem.GetCommonConf().rewardrate;
            // Random.Range with ints returns 0..99, so rewardrate acts as a percentage: 30 gives a
            // 30% chance, 0 never, 100 or more always.
            if (Random.Range(0, 100) < diceNum) // 稀有奖概率
            {
                showAnyReward = true; // 标记：稀有奖命中
                // value[0] is passed as ch_number and value[1] as the rate.
                float[] value = GameHelper.GetRewardValue(1);
                SuccessData temp = new SuccessData();
                temp.IsWin = true;
                temp.ch_number = value[0];
                temp.rate = (int)value[1];
                temp.IsLevelSuccess = false;
                temp.IsH5Reward = false;
                temp.boost_array = GameHelper.GetRewardBoost(1); // 获取奖励加成列表
                // The result UI opens after a 0.25 s delay.
                DOVirtual.DelayedCall(0.25f, () =>
                {
                    BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.ArrowGameResultUI_Open, temp);
                });

            }
            //普通缤纷奖
            if (!showAnyReward && Random.Range(0, 100) < ConfigSystem.GetCommonConf().Smallrewardsrate)
            {
                // The small reward is rolled only if the rare one missed; e.g. rewardrate 10 and
                // Smallrewardsrate 50 give 0.9 * 0.5 = 45% overall.
                RewardData rewardData = new RewardData();
                Vector2 samllPoint = new Vector2(ui.samll_point.x, ui.samll_point.y);
                Vector2 targetPoint = GameHelper.GetUICenterPosition(ui.com_money.GetChild("text_gold"));
                float[] value = GameHelper.GetRewardValue(0);
                // The base value is multiplied by the exchange rate and rounded to two decimals
                // before becoming the reward amount.
                double currencyR = Math.Round(GameHelper.GetExchangeRateVo().Multi * value[0], 2);
                Debug.Log($"小额奖励：{value[0]} {currencyR}");
                // The reward flies from samll_point to a point offset from the centre of the
                // ticket text.
                RewardSingleData rewardSingleData = new(RewardType.PrimaryCoupon, (decimal)currencyR, RewardOrigin.AdTask)
                {
                    startPosition = samllPoint,
                    endPosition = new Vector2(targetPoint.x - 135, targetPoint.y - 135)
                };
                rewardData.AddReward(rewardSingleData);
                // Both flags are set, so the reward is shown as a value change and as a flying
                // icon.
                rewardData.displayType = RewardDisplayType.ValueChange | RewardDisplayType.RewardFly;
                BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.GetReward, rewardData);
            }
        }

        /// <summary>
        /// 运行协程并记入管理列表
        /// </summary>
        private Coroutine RunCoroutine(IEnumerator cor)
        {
            // Only non-null handles are recorded; finished ones stay listed until OnClose stops
            // and clears them.
            if (cor == null) return null;
            Coroutine c = CrazyAsyKit.StartCoroutine(cor);
            if (c != null) _activeCoroutines.Add(c);
            return c;
        }

        /// <summary>
        /// 清理所有动态对象
        /// </summary>
        private void ClearAllDynamicObj()
        {
            // Nothing is removed without a level or container.
            if (_levelConfig == null || _viewContainer == null)
                return;
            foreach (var dot in _gridDotList)
            {
                if (dot != null)
                {
                    _viewContainer.RemoveChild(dot);
                    dot.Dispose();
                }
            }
            _gridDotList.Clear();
            // Only arrows still in the level's list are cleared; deleted arrows were already
            // disposed and removed.
            foreach (var arrow in _levelConfig.arrows)
            {
                if (arrow.arrowObj != null)
                {
                    _viewContainer.RemoveChild(arrow.arrowObj);
                    arrow.arrowObj.Dispose();
                    arrow.arrowObj = null;
                }
                foreach (var line in arrow.lineUnits)
                {
                    _viewContainer.RemoveChild(line);
                    line.Dispose();
                }
                arrow.lineUnits.Clear();
            }
        }

        /// <summary>
        /// 通关 / 失败结算
        /// </summary>
        /// <param name="isSuccess">是否成功</param>
        private void ShowResult(bool isSuccess)
        {
            // Moving flags are cleared on every arrow in the list; the coroutines themselves keep
            // running.
            foreach (var arrow in _levelConfig.arrows)
            {
                arrow.isMoving = false;
            }
            if (isSuccess)
            {
                // The level number advances before the result UI opens, so a following restart
                // loads the next level.
                GameHelper.SetLevel(GameHelper.GetLevel() + 1);
                float[] value = GameHelper.GetRewardValue(2);
                SuccessData temp = new SuccessData();
                temp.IsWin = true;
                temp.ch_number = value[0];
                temp.rate = (int)value[1];
                temp.IsLevelSuccess = true;
                temp.IsH5Reward = false;
                temp.boost_array = GameHelper.GetRewardBoost(2); // 获取奖励加成列表
                // The result UI opens after 0.2 s.
                DOVirtual.DelayedCall(0.2f, () =>
                {
                    BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.ArrowGameResultUI_Open, temp);
                });
            }
            else
            {
                // Failure builds the same payload from reward type 2 with IsWin false and no rate
                // set.
                float[] value = GameHelper.GetRewardValue(2);               
                SuccessData temp = new SuccessData();
                temp.IsWin = false;
                temp.ch_number = value[0];
                temp.IsLevelSuccess = true;
                temp.IsH5Reward = false;
                temp.boost_array = GameHelper.GetRewardBoost(2); // 获取奖励加成列表
                DOVirtual.DelayedCall(0.2f, () =>
                {
                    BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.ArrowGameResultUI_Open, temp);
                });
            }
        }

        /// <summary>
        /// 重新开始本局
        /// </summary>
        private void OnRestartGame(object a = null)
        {
            Debug.Log($"[ArrowGameUI] 重新开始本局  a:{(a != null && (bool)a)}");
            // A true payload only refills the hearts and keeps the board and the record of arrows
            // that already cost a heart; any other payload rebuilds the level.
            if (a!=null && (bool)a)
            {
                _heartCount = 3;
                for (int i = _heartCount; i > 0; i--)
                {
                    ui.HeartsPanel.GetChild($"xin_{i}").visible = true;
                }
                return;
            }
            // Old objects are cleared while the old config still lists them, before
            // LoadLevelConfig replaces it.
            ClearAllDynamicObj();
            LoadLevelConfig();
            InitGridBounds();
            InitGridOccupied();
            _heartCount = 3;
            _collidedArrows.Clear();
            // Reads the arrow count straight from the loaded config.
            _remainArrowCount = _levelConfig.arrows.Count;
            DataMgr.ArrowResultLevel.Value = 1;
            // InitView rebuilds dots, arrows, tiles and occupancy for the freshly loaded level.
            InitView();
        }
    }
}
