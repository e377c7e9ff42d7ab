/*
 * Runs a pick-an-egg reward popup. The player taps one of four eggs, a Spine effect reveals a
 * hidden gold amount, and the player claims it or doubles it through a rewarded ad. The amount is
 * rolled once in InitView and captured by every handler, so the number shown on the egg is the
 * number granted. isShowAnim gates the claim and close buttons: it turns true only after the
 * reveal effect finishes and false again as soon as GetReward starts.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using FairyGUI;
using FGUI.Egg_20;
using Spine;
using Spine.Unity;
using UnityEngine;
namespace GartaZa
{
	public class EggViewUI : BaseUI
	{
		private EggViewUICtrl ctrl;

		private com_egg ui;

		private Action closeCallback;

		private List<com_egg_item> eggList = new List<com_egg_item>();

		private bool isShowAnim = false;

		public EggViewUI(EggViewUICtrl ctrl) : base(ctrl)
		{
			this.uiName = "EggViewUI";
			this.ctrl = ctrl;
		}

		protected override void SetUIInfo(UIInfo uiInfo)
		{
			uiInfo.packageName = "Egg_20";
			uiInfo.assetName = "com_egg";
			uiInfo.layerType = UILayerType.Popup;
			uiInfo.isNeedOpenAnim = false;
			uiInfo.isNeedCloseAnim = false;
			uiInfo.isNeedUIMask = true;
		}

		protected override void OnInit()
		{
		}

		protected override void OnClose()
		{
		}

		protected override void OnBind()
		{
			this.ui = (this.baseUI as com_egg);
		}

		protected override void OnOpenBefore(object args)
		{
			// Moves the gold counter down by the safe-area offset; the offset is 0 on screens that
			// have no inset at the top.
			float y = Screen.safeArea.y;
			if (y != 0f)
			{
				this.ui.com_gold.y += y;
			}
			this.eggList.Add(this.ui.egg_item0);
			this.eggList.Add(this.ui.egg_item1);
			this.eggList.Add(this.ui.egg_item2);
			this.eggList.Add(this.ui.egg_item3);
			this.InitView();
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
			this.ui.com_gold.GetChild("text_gold").text = GameHelper.Get101Str((decimal)GameHelper.GetGoldNumber());
			int num = GameHelper.GetCommonModel().eggReward[0];
			int num2 = GameHelper.GetCommonModel().eggReward[1];
			// Range with int bounds excludes the max, hence the +1: eggReward [10, 20] can roll
			// any value from 10 to 20.
			int randomNumber = UnityEngine.Random.Range(num, num2 + 1);
			this.setCliamStatus(false);
			// setCliamStatus hides the plain claim button only after a one-second delay, so it is
			// also hidden here right away.
			this.ui.btn_claim.visible = false;
			CommonExpand.SetClick(this.ui.btn_close, delegate
			{
				// Once an egg is revealed, closing still grants the base amount instead of
				// discarding it.
				if (this.isShowAnim)
				{
					this.GetReward(randomNumber);
					return;
				}
				this.CtrlCloseUI();
			}, false, true);
			CommonExpand.SetClick(this.ui.btn_claim, delegate
			{
				if (this.isShowAnim)
				{
					DOVirtual.DelayedCall(2f, delegate
					{
						GameHelper.addInterAdnumber();
					}, true);
					this.GetReward(randomNumber);
				}
			}, false, true);
			CommonExpand.SetClick(this.ui.btn_claim_mult, delegate
			{
				if (this.isShowAnim)
				{
					GameHelper.ShowVideoAd("reward_lobby", delegate(bool isSuccess)
					{
						if (isSuccess)
						{
							// Both claim buttons get empty handlers before the payout, so the
							// revealed amount cannot be claimed a second time from this screen.
							CommonExpand.SetClick(this.ui.btn_claim, delegate
							{
							}, false, true);
							CommonExpand.SetClick(this.ui.btn_claim_mult, delegate
							{
							}, false, true);
							this.GetReward(randomNumber * 2);
							BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.RefreshMakeupData, null);
						}
					});
				}
			}, false, true);
			for (int i = 0; i < this.eggList.Count; i++)
			{
				int index = i;
				this.eggList[index].egg_state.selectedIndex = 0;
				CommonExpand.SetClick(this.eggList[index], delegate
				{
					this.eggList[index].egg.visible = false;
					// Locks all four eggs so that only one can be opened.
					this.setEggClickStatus(false);
					if (SingletonUnity<AudioManager>.Instance.IsOpenEffect)
					{
						SingletonUnity<AudioManager>.Instance.PlayDynamicEffect("egg", 0f, false, true);
					}
					this.eggList[index].text_num.text = "x" + GameHelper.Get101Str((decimal)((double)randomNumber));
					SkeletonAnimation _ = SingletonUnity<FXManager>.Instance.SetFx<SkeletonAnimation>(this.eggList[index].GetChild("anim_bg") as GGraph, Fx_Type.fx_egg_light, ref this.closeCallback);
					_.state.SetAnimation(0, "animation", false);
					// Fires when the one-shot light effect ends; only then do the claim buttons
					// appear and the claim handlers accept taps.
					_.state.Complete += delegate(TrackEntry  a)
					{
						this.isShowAnim = true;
						SingletonUnity<FXManager>.Instance.SetFx<SkeletonAnimation>(this.eggList[index].GetChild("anim_bg1") as GGraph, Fx_Type.fx_egg, ref this.closeCallback).state.SetAnimation(0, "animation", true);
						this.eggList[index].egg_state.selectedIndex = 1;
						this.setCliamStatus(true);
					};
				}, false, true);
			}
		}

		private void setCliamStatus(bool show)
		{
			this.ui.btn_claim_mult.visible = show;
			// The doubled option shows at once, while the plain claim appears one second later.
			DOVirtual.DelayedCall(1f, delegate
			{
				this.ui.btn_claim.visible = show;
			}, true);
		}

		private void setEggClickStatus(bool isClick)
		{
			foreach (com_egg_item com_egg_item in this.eggList)
			{
				com_egg_item.touchable = isClick;
			}
		}

		private void GetReward(int awardNum)
		{
			this.isShowAnim = false;
			RewardData data = new RewardData();
			Vector2 uicenterPosition = GameHelper.GetUICenterPosition(this.ui.btn_claim_mult, false);
			Vector2 uicenterPosition2 = GameHelper.GetUICenterPosition(this.ui.com_gold, false);
			RewardSingleData singleData = new RewardSingleData(101, (decimal)awardNum, RewardOrigin.AdTask, 0)
			{
				startPosition = uicenterPosition,
				endPosition = new Vector2(uicenterPosition2.x, uicenterPosition2.y),
			};
			data.AddReward(singleData);
			data.displayType = (RewardDisplayType.ValueChange | RewardDisplayType.RewardFly);
			data.AddCompleted(delegate(bool success)
			{
				if (success)
				{
					// Counts the label up over one second from the balance before the award to the
					// current one, for example 950 to 1000 for an award of 50 on a new balance of
					// 1000; OnComplete then writes the exact coin value.
					DOVirtual.Float((float)(DataMgr.Coin.Value - awardNum), (float)GameHelper.GetGoldNumber(), 1f, delegate(float value)
					{
						this.ui.com_gold.GetChild("text_gold").text = GameHelper.Get101Str((decimal)value);
					}).OnComplete(delegate
					{
						this.ui.com_gold.GetChild("text_gold").text = GameHelper.Get101Str((decimal)DataMgr.Coin.Value);
					});
					DOVirtual.DelayedCall(1.2f, delegate
					{
						this.CtrlCloseUI();
					}, true);
					// Stores when the next egg may be opened: the current time plus the configured
					// eggCD.
					SaveData.GetSaveObject().crush_egg_time = (int)GameHelper.GetNowTime(false) + GameHelper.GetCommonModel().eggCD;
					SaveData.SaveDataFunc();
				}
			});
			BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.GetReward, data);
		}
	}
}
