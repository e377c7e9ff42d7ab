/*
 * Plays a coin-fly animation for one reward display. It builds a fresh com_coinFly under the bound
 * view; each visible coin pops out from the centre, then flies to the end position while fading,
 * and each landing triggers a UI effect. The first landing sets isUpdate, and from then on the
 * per-frame OnUpdate drives data.Update. Every tween it starts goes into tweenList, so OnClose can
 * kill the ones still running before it fires the data's end and close events. The view closes 2
 * seconds after the landing that schedules the close.
 */
using DG.Tweening;
using FairyGUI;
using FairyGUI.Utils;
using FGUI.ZM_Coins_101;
using UnityEngine;
using UnityEngine.Events;

namespace GartaZa
{
    public class RewardAniUI : BaseUI
    {
        private RewardAniUICtrl ctrl;
        private RewardAniModel model;

        private com_coinFly ui;

        /// <summary>
        /// Public, and replaced only when the open argument is a RewardDisplayData, so a value
        /// assigned beforehand survives an open with any other argument.
        /// </summary>
        public RewardDisplayData data;

        /// <summary>
        /// 是否需要更新
        /// </summary>
        private bool isUpdate;

        /// <summary>
        /// 已经完成的实例数量
        /// </summary>
        private int completeSum;

        /// <summary>
        /// 飘字和动画时间
        /// </summary>
        private float toSizeAniTime = 0.4f;

        
        /// <summary>
        /// 飞行的时间
        /// </summary>
        private float moveAniTime = 0.5f;

        /// <summary>
        /// 创建后等待显示的时间
        /// </summary>
        private float showAniTime = 0.1f;

        /// <summary>
        /// 巨款UI是否已经顶起
        /// </summary>
        private bool isRiseUI;

        /// <summary>
        /// 结束的回调
        /// </summary>
        private System.Action CloseCb;

        /// <summary>
        /// The pending 2-second close timer. Each qualifying landing kills it and starts a new one,
        /// so only the latest timer closes the view.
        /// </summary>
        private Tween closeTween;

        /// <summary>
        /// Holds every tween and delayed call that InitView starts, so OnClose can kill the ones
        /// still active. Finished entries are not removed.
        /// </summary>
        private System.Collections.Generic.List<Tween> tweenList = new System.Collections.Generic.List<Tween>();

        public RewardAniUI(RewardAniUICtrl ctrl) : base(ctrl)
        {
            uiName = "RewardAniUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_Coins_101";
            uiInfo.assetName = "com_coinFly";
            uiInfo.layerType = UILayerType.Animation;
            // Tick updates make OnUpdate run every frame, which is what pumps data.Update.
            uiInfo.isTickUpdate = true;
        }

        public override void OnUpdate()
        {
            if (isUpdate)
            {
                // Runs once per frame from the first coin landing until the view closes.
                data?.Update();
            }
            else
            {
                if (isRiseUI)
                {
                    // The recover call is limited to reward ids 101 and 102 and runs at most once,
                    // because the flag is cleared right after it.
                    if (data.rewardSingleData.id == 101 || data.rewardSingleData.id == 102)
                    {
                        GameHelper.OnRiseUIRecover(data.rewardSingleData.id, UILayerType.Normal);
                        isRiseUI = false;
                    }
                }
            }
        }

        protected override void OnInit()
        {
            model = moduleManager.GetModel(nameof(RewardAniModel)) as RewardAniModel;
        }

        protected override void OnClose()
        {
            foreach (var tween in tweenList)
            {
                if (tween!=null && tween.active)
                {
                    tween.Kill();
                }
            }
            tweenList.Clear();
            
            // The end event fires at once. UICloseEvent and Dispose wait a delay of one frame's
            // length, so they run after this close has returned.
            data?.EndEvent();
            DOVirtual.DelayedCall(Time.deltaTime, () =>
            {
                data?.UICloseEvent();
                data?.Dispose();
            });

            CloseCb?.Invoke();
        }

        protected override void OnBind()
        {
            ui = baseUI as com_coinFly;
        }

        protected override void OnOpenBefore(object args)
        {
            RewardDisplayData _data = args as RewardDisplayData;
            if (_data != null)
            {
                data = _data;
            }

            // The bound view's own coins and text stay hidden. InitView shows a separate
            // com_coinFly instance, created as its child, instead.
            ui.com_coins.visible = false;
            ui.text_Add.visible = false;
            InitView(data);
        }
        
        private void InitView(RewardDisplayData data)
        {
            if (data.isPlayAudio)
            {
                SingletonUnity<AudioManager>.Instance.PlayDynamicEffect(data.audioName);
            }

            if (data.isNeedFly)
            {
                com_coinFly comFly = UIPackage.CreateObject("ZM_Coins_101", "com_coinFly").asCom as com_coinFly;
                com_coins com_Coins = comFly.com_coins;
                com_Coins.visible = true;
                if (!data.isSingle)
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    sb.Append("+");
                    // Example: a value of 50 at rate 2 shows "+100".
                    sb.Append(data.rewardSingleData.value * data.rewardSingleData.rate);
                    comFly.text_Add.SetText(sb.ToString());
                    comFly.text_Add.position=data.rewardSingleData.startPosition;
                    
                }
                // Single rewards select controller page 1 and all others page 0.
                com_Coins.cont_coin.selectedIndex = data.isSingle ? 1 : 0;
                
                com_Coins.position = data.rewardSingleData.startPosition;
                // The start and end points are shifted by (-150, -136) on the shared data object
                // after the coins are placed, so here the shift only changes the flight target.
                // Opening again with the same data shifts them again. Example: an end of (500,
                // 300) becomes (350, 164).
                data.rewardSingleData.startPosition.x -= 150;
                data.rewardSingleData.startPosition.y -= 136;
                data.rewardSingleData.endPosition.x -= 150;
                data.rewardSingleData.endPosition.y -= 136;
                float tweenDelay = 0;
                
                comFly.fx_enter.position = com_Coins.position;
                foreach (var child in com_Coins.GetChildren())
                {
                    // The cast assumes that every child of com_coins is a com_coin.
                    com_coin item = (com_coin)child;
                    // Only coins that are already visible are animated. Each one is hidden until
                    // its 0.05 s delay fires.
                    if (item.visible)
                    {
                        item.visible = false;
                        TextureHelper.GetItemIcon(data.rewardSingleData.id, spr => { item.icon.texture = spr; });
                        // The copy gives each closure its own stagger; capturing tweenDelay itself
                        // would give every coin the final value of the loop.
                        float _tweenDelay = tweenDelay;
                        Tween tween = DOVirtual.DelayedCall(0.05f, () =>
                        {
                            item.visible = true;
                            //buff的坐标，单位在中间
                            Vector2 pos = new Vector2(Random.Range(0, item.parent.size.x / (data.isSingle ? 2 : 1)),
                                Random.Range(0f, item.parent.size.y / (data.isSingle ? 2 : 1)));
                            // Each coin starts at its parent's centre with zero size. It then
                            // moves to a random point in the parent while growing to size one; for
                            // single rewards that point is limited to the first half of each axis.
                            item.size = new Vector2();
                            item.position = new Vector2(item.parent.width / 2, item.parent.height / 2);
                            if (data.isSingle)
                            {
                                // This writes the shared field, so the 0.2 s also applies to every
                                // later coin and stays for the rest of the view's life.
                                toSizeAniTime = 0.2f;
                            }

                            // Example: the third visible coin has a stagger of 0.04, so with 0.4 s
                            // it spreads and grows over 0.44 s.
                            item.TweenMove(pos, toSizeAniTime + _tweenDelay);
                            var t1 = DOTween.To(
                                () => { return item.size; },
                                (val) => { item.size = val; },
                                Vector2.one, toSizeAniTime + _tweenDelay);
                            tweenList.Add(t1);
                            item.icon.visible = true;
                            Tween tween2 = DOVirtual.DelayedCall(toSizeAniTime + _tweenDelay, () =>
                            { 
                                float _moveAniTime = moveAniTime;
                                var t2 = DOTween.To(
                                    () => { return item.icon.alpha; },
                                    (val) => { item.icon.alpha = val; },
                                    0.6f, _moveAniTime);
                                tweenList.Add(t2);
                                // The end point is offset by subtracting the parent's position and
                                // then adding half the parent's size, because the coin moves in
                                // its parent's local coordinates.
                                item?.TweenMove(
                                    data.rewardSingleData.endPosition - (Vector2)item.parent.position +
                                    item.parent.size / 2, _moveAniTime);
                                Tween tween3 = DOVirtual.DelayedCall(_moveAniTime, () =>
                                {
                                    item.icon.visible = false;
                                    //实例播放结束
                                    completeSum++;

                                    // The effect is placed at the coin's landing point, converted
                                    // to root coordinates.
                                    FxPlayData fxPlayData = FxPlayData.Get(Fx_Type.fx_ui_jinbi_click, 1,
                                        item.LocalToRoot(Vector2.zero, GRoot.inst));
                                    uiCtrlDispatcher.Dispatch(UICtrlMsg.PlayUIFX, fxPlayData);
                                    // The first landing starts the per-frame data updates in
                                    // OnUpdate.
                                    if (!isUpdate)
                                    {
                                        isUpdate = true;
                                    }

                                    // A single reward restarts the 2 s close timer on every
                                    // landing, so the view closes 2 s after the last coin lands.
                                    if (data.isSingle)
                                    {
                                        if (closeTween != null && closeTween.active)
                                        {
                                            closeTween.Kill();
                                        }

                                        closeTween =
                                            DOVirtual.DelayedCall(2.0f, CtrlCloseUI);
                                        tweenList.Add(closeTween);
                                    }
                                    else
                                    {
                                        // Multi rewards schedule the close only once completeSum
                                        // reaches comFly's child count; any landing after that
                                        // restarts the timer.
                                        if (completeSum >= comFly.numChildren)
                                        {
                                            if (closeTween != null && closeTween.active)
                                            {
                                                closeTween.Kill();
                                            }

                                            closeTween =
                                                DOVirtual.DelayedCall(2.0f, CtrlCloseUI);
                                            tweenList.Add(closeTween);
                                        }
                                    }
                                });
                                tweenList.Add(tween3);
                            });
                            tweenList.Add(tween2);
                        });
                        tweenList.Add(tween);
                        // Each visible coin starts 0.02 s after the one before it: 0, 0.02, 0.04
                        // and so on.
                        tweenDelay += 0.02f;
                    }
                }

                ui.AddChild(comFly);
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
        }

        protected override void RemoveListener()
        {
        }
    }
}
