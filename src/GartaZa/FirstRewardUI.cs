/*
 * Shows a one-time starting reward popup. InitView shows the coin balance and the configured
 * InitialNum and plays an intro Spine animation. It then loops an idle animation and lets the
 * player tap to play an opening animation that switches the view to its second state. The get and
 * close buttons both call GetReward, which sends one gold reward through GameMsg.GetReward. When
 * that succeeds, it marks the first reward as taken, saves that flag and closes the popup 1.5
 * seconds later.
 */
using System;
using DG.Tweening;
using FairyGUI;
using FGUI.ZM_Lobby_03;
using Spine;
using Spine.Unity;
using UnityEngine;
namespace GartaZa
{
	public class FirstRewardUI : BaseUI
	{
		private FirstRewardUICtrl ctrl;

		private FirstRewardModel model;

		private com_first_award ui;

		private Action closeCallback;

		private Action open_sign=null;
		private bool is_get = false;
		

		public FirstRewardUI(FirstRewardUICtrl ctrl) : base(ctrl)
		{
			this.uiName = "FirstRewardUI";
			this.ctrl = ctrl;
		}

		protected override void SetUIInfo(UIInfo uiInfo)
		{
			uiInfo.packageName = "ZM_Lobby_03";
			uiInfo.assetName = "com_first_award";
			uiInfo.layerType = UILayerType.Popup;
			uiInfo.isNeedOpenAnim = false;
			uiInfo.isNeedCloseAnim = false;
			uiInfo.isNeedUIMask = true;
		}

		protected override void OnInit()
		{
			this.model = (BaseInterfaceManager<ModuleManager>.Instance.GetModel("FirstRewardModel") as FirstRewardModel);
		}

		protected override void OnClose()
		{
			// closeCallback is filled only through the ref argument of SetFx in InitView.
			this.closeCallback.Invoke();
		}

		protected override void OnBind()
		{
			this.ui = (this.baseUI as com_first_award);
		}

		protected override void OnOpenBefore(object args)
		{
			float y = Screen.safeArea.y;
			if (y != 0f)
			{
				this.ui.com_gold.y += y;
			}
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
			// N0 formats with group separators and no decimals under the current culture, for
			// example 12345 as 12,345 in an English culture.
			this.ui.com_gold.GetChild("text_gold").text = string.Format("{0:N0}", DataMgr.Coin.Value);
			this.ui.text_num.text = GameHelper.Get101Str((decimal)ConfigSystem.GetCommonConf().InitialNum);
			SkeletonAnimation sk = SingletonUnity<FXManager>.Instance.SetFx<SkeletonAnimation>(this.ui.spine_parent, Fx_Type.fx_first_reward, ref this.closeCallback);
			TrackEntry intro = sk.state.SetAnimation(0, "newbie_reward_an01", false);
			// The intro handler is bound to the intro's own track entry, so only the intro's
			// completion starts the idle loop and binds the claim button.
			intro.Complete += delegate(TrackEntry  a)
			{
				sk.state.SetAnimation(0, "newbie_reward_an02", true);
				CommonExpand.SetClick(this.ui.btn_getreward, delegate
				{
					// Hiding the button first stops a second tap from restarting the opening
					// animation.
					this.ui.btn_getreward.visible = false;
					sk.state.SetAnimation(0, "newbie_reward_an03", false);
					// This handler sits on the whole animation state, so it runs when the one-shot
					// newbie_reward_an03 completes and switches the view to state 1.
					sk.state.Complete += delegate(TrackEntry  b)
					{
						this.ui.state.selectedIndex = 1;
					};
				}, false, true);
			};
			CommonExpand.SetClick(this.ui.btn_get, new Action(this.GetReward), false, true);
			CommonExpand.SetClick(this.ui.btn_close, new Action(this.GetReward), false, true);
		}

		private void GetReward()
		{	
			// Both get and close route here, so the flag sends the reward only once even if both
			// buttons are tapped.
			if(is_get == true){
				return;
			}
			is_get = true;
			Vector2 uicenterPosition = GameHelper.GetUICenterPosition(this.ui.img_money, false);
			Vector2 uicenterPosition2 = GameHelper.GetUICenterPosition(this.ui.com_gold.GetChild("icon"), false);
			int awardNum = ConfigSystem.GetCommonConf().InitialNum;
			RewardData data = new RewardData();
			decimal value = Math.Floor((decimal)awardNum);
			RewardSingleData singleData = new RewardSingleData(101, value, RewardOrigin.AdTask, 0)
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
					this.ui.com_gold.GetChild("text_gold").text = string.Format("{0:N0}",  awardNum);
					// The saved GetFirstReaward flag is written only when the reward handler
					// reports success; on failure is_get stays true, so this popup grants nothing
					// more.
					DataMgr.GetFirstReaward.Value = true;
					DataMgr.GetFirstReaward.Save();
					DOVirtual.DelayedCall(1.5f, delegate
					{
						BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.FirstRewardUI_Close, null);
					}, true);
				}
			});
			BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.GetReward, data);
		}
	}
}
