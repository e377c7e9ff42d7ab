/*
 * Listens for reward messages and decides how each reward is shown: as a dialog, as an instant
 * number, or as fly and value-change animations for each item. The display mode comes from bit
 * flags on the reward, checked in that order, and every path except the dialog ends by dispatching
 * ProcessReward. Animated items report progress through update messages keyed by item id. A shared
 * static tween restores the raised UI layer after id 101 finishes.
 */
using DG.Tweening;
using UnityEngine;
using GartaZa;

public class RewardSystem : BaseSystem {
    /// <summary>
    /// Passing false defers listener registration until Init is called.
    /// </summary>
    public RewardSystem(bool isAutoInit = true) {
        if (isAutoInit) {
            Init();
        }
    }

    public sealed override void Init() {
        base.Init();
        AddListener();
    }

    private void AddListener() {
        BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.GetReward, OnGetReward);
    }

    /// <summary>
    /// Dialog wins over Number when both flags are set; on the dialog path, ProcessReward is left
    /// to whatever handles RewardUI_Open.
    /// </summary>
    private void OnGetReward(object obj) {
        RewardData rewardData = obj as RewardData;
        if (rewardData is null) {
            return;
        }

        if (IsRewardDialog(rewardData)) {
            BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.RewardUI_Open, rewardData);
            return;
        }

        if (IsRewardNumber(rewardData)) {
            // With the Number flag no animation runs, so the reward is marked complete before it
            // is processed.
            rewardData.OnCompleted();
            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.ProcessReward, rewardData);
            return;
        }

        GetReward(rewardData);
    }

    public static bool IsRewardFly(RewardData rewardData) {
        // Each check tests one bit, so a displayType carrying several flags passes every matching
        // check.
        return (rewardData.displayType & RewardDisplayType.Fly) == RewardDisplayType.Fly;
    }

    public static bool IsRewardValueChange(RewardData rewardData) {
        return (rewardData.displayType & RewardDisplayType.ValueChange) == RewardDisplayType.ValueChange;
    }

    public static bool IsRewardNumber(RewardData rewardData) {
        return (rewardData.displayType & RewardDisplayType.Number) == RewardDisplayType.Number;
    }

    public static bool IsRewardDialog(RewardData rewardData) {
        return (rewardData.displayType & RewardDisplayType.Dialog) == RewardDisplayType.Dialog;
    }

    public static void GetReward(RewardData rewardData) {
        // This only starts the animations. ProcessReward is dispatched right away, before any fly
        // completes.
        PlayReward(rewardData);
        BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.ProcessReward, rewardData);
    }

    private static void PlayReward(RewardData rewardData) {
        if (rewardData is null) {
            return;
        }

        int completed = 0;
        foreach (RewardSingleData rewardSingleData in rewardData.GetRewardDataList()) {
            // Items with zero or negative value get neither an animation nor a value-change state.
            if (rewardSingleData.value <= decimal.Zero) {
                continue;
            }

            int id = rewardSingleData.id;
            bool isValueChange = IsRewardValueChange(rewardData);
            if (isValueChange) {
                // 改变飞行道具最终位置，需要等确认再设置回来
                if (rewardSingleData.endPosition == Vector2.zero && (id == 101 || id == 102)) {
                    // Kill(false) stops a pending delayed recover without running it, so a new
                    // reward is not dropped back to the Normal layer while it plays.
                    if (_tween != null && _tween.active) _tween.Kill(false);
                    GameHelper.OnRiseUI(id, UILayerType.Highest);
                } else if (id == 111) {
                    if (_tween != null && _tween.active) _tween.Kill(false);
                }

                // 改变飞行道具的显示状态，并同步到界面值
                SetRewardValueChangeState(id, true);
            }

            if (rewardSingleData.IsCanFly()) {
                bool isFly = IsRewardFly(rewardData);
                RewardDisplayData rewardDisplayData = new RewardDisplayData(rewardSingleData) {
                    isSingle = rewardData.isSingle,
                    isPlayAudio = true,
                    isNeedFly = isFly,
                    isNeedValueChange = isValueChange,
                    audioName = "coinfly"
                };
                rewardDisplayData.SetUpdate((changeValue) => OnChangeValue(id, changeValue));
                // completed is shared by all items of this reward. OnCompleted fires on the
                // completion that makes completed reach GetRewardFlyCount; with a fly count of 3,
                // that is the third completion.
                rewardDisplayData.SetUpdateComplete(() => {
                    completed++;
                    if (isValueChange) {
                        SetRewardValueChangeState(id, false);
                        
                        // Only id 101 schedules the layer recovery, half a second after its value
                        // change ends.
                        if(id == 101)
                        _tween = DOVirtual.DelayedCall(0.5f, () => {
                            GameHelper.OnRiseUIRecover(id, UILayerType.Normal);
                        } );
                    }

                    if (completed >= rewardData.GetRewardFlyCount()) {
                        rewardData.OnCompleted();
                    }
                });
                rewardSingleData.InitFlyPosition();
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.RewardAniUI_Open, rewardDisplayData);
            }
        }
    }

    /// <summary>
    /// Ids other than 101, 102 and 111 have no state flag and are ignored.
    /// </summary>
    private static void SetRewardValueChangeState(int id, bool isShow) {
        switch (id) {
            case 101:
                DataMgr.IsShowRewardFly101.Value = isShow;
                break;
            case 102:
                DataMgr.IsShowRewardFly102.Value = isShow;
                break;
            case 111:
                DataMgr.IsShowRewardFly111.Value = isShow;
                break;
        }
    }

    /// <summary>
    /// Sends the item's partial change in the matching Update message; other ids send nothing.
    /// </summary>
    private static void OnChangeValue(int id, decimal changeValue) {
        switch (id) {
            case 101:
                BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.Update101, changeValue);
                break;
            case 102:
                BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.Update102, changeValue);
                break;
            case 111:
                BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.Update111, changeValue);
                break;
        }
    }

    /// <summary>
    /// A single tween slot is shared by all rewards, so a newer delayed recover replaces the
    /// reference to an older one.
    /// </summary>
    private static Tween _tween;
}
