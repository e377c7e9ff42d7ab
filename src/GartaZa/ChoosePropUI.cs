/*
 * Shows a revival-choice popup that offers an ad, a gold purchase or both, depending on the saved
 * level state. InitView reads that state and the RevivalCoins price and fills the price label. It
 * then lets initProp pick the controller page and bind the paying buttons. A successful payment
 * lowers the state, dispatches Remake_state and closes the popup. The thanks and close buttons
 * instead open the end screen with a non-winning result and close this popup.
 */
using DG.Tweening;
using FairyGUI;
using FGUI.ZM_Prop_09;
using UnityEngine;
namespace GartaZa
{
	public class ChoosePropUI : BaseUI
	{
		private ChoosePropUICtrl ctrl;

		private ChoosePropModel model;

		private com_choose ui;

		public ChoosePropUI(ChoosePropUICtrl ctrl) : base(ctrl)
		{
			this.uiName = "ChoosePropUI";
			this.ctrl = ctrl;
		}

		protected override void SetUIInfo(UIInfo uiInfo)
		{
			uiInfo.packageName = "ZM_Prop_09";
			uiInfo.assetName = "com_choose";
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
			this.ui = (this.baseUI as com_choose);
		}

		protected override void OnOpenBefore(object args)
		{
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
			int levelstate = GameHelper.GetLevelstate();
			// The same RevivalCoins value is read again in initProp as the price actually charged.
			int num = ConfigSystem.GetCommonConf().RevivalCoins;
			this.ui.btn_gold_buy.GetChild("text_gold").text = GameHelper.Get101Str((decimal)num);
			this.initProp(levelstate);
			// The thanks and close handlers are identical: both build a SuccessData from slot 0 of
			// GetRewardValue(2) and the matching boost, open the end screen, then close this
			// popup.
			CommonExpand.SetClick(this.ui.btn_thanks, delegate
			{
				float[] rewardValue = GameHelper.GetRewardValue(2);
				SuccessData data = new SuccessData
				{
					IsWin = false,
					ch_number = rewardValue[0],
					IsLevelSuccess = true,
					IsH5Reward = false,
					boost_array = GameHelper.GetRewardBoost(2),
					level = GameHelper.GetLevel()
				};
				BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.NewEndUI_Open, data);
				BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.ChoosePropUI_Close, null);
			}, false, true);
			CommonExpand.SetClick(this.ui.btn_close, delegate
			{
				float[] rewardValue = GameHelper.GetRewardValue(2);
				SuccessData data = new SuccessData
				{
					IsWin = false,
					ch_number = rewardValue[0],
					IsLevelSuccess = true,
					IsH5Reward = false,
					boost_array = GameHelper.GetRewardBoost(2),
					level = GameHelper.GetLevel()
				};
				BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.NewEndUI_Open, data);
				BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.ChoosePropUI_Close, null);
			}, false, true);
		}

		/// <summary>
		/// The state acts as two flags: 2 means the ad option is still open and 1 means the gold
		/// option is. Using an option clears its flag, so 3 becomes 1 after an ad or 2 after gold,
		/// and 2 or 1 becomes 0. Any other value, such as 0, selects no page and binds neither
		/// button.
		/// </summary>
		private void initProp(int state)
		{
			int need_gold = ConfigSystem.GetCommonConf().RevivalCoins;
			if (state == 3)
			{
				this.ui.state.selectedIndex = this.ui._State_all_;
				CommonExpand.SetClick(this.ui.btn_ad, delegate
				{
					GameHelper.ShowVideoAd("reward_lobby", delegate(bool isSuccess)
					{
						// A failed or skipped ad changes nothing, and the popup stays open.
						if (isSuccess)
						{
							GameHelper.SetLevelstate(1);
							BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.Remake_state, true);
							BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.ChoosePropUI_Close, null);
						}
					});
				}, false, true);
				CommonExpand.SetClick(this.ui.btn_gold_buy, delegate
				{
					// Gold is deducted only after CheckGoldNumber passes; Gold_refresh then lets
					// other views redraw the balance.
					if (GameHelper.CheckGoldNumber(need_gold))
					{
						GameHelper.AddGoldNumber(-need_gold);
						GameHelper.SetLevelstate(2);
						BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.Remake_state, true);
						BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.Gold_refresh, null);
						BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.ChoosePropUI_Close, null);
					}
					else
					{
						// With too little gold nothing is charged or changed, and the popup stays
						// open.
						GameHelper.ShowTips("no_enough_gold", true);
					}
				}, false, true);
				return;
			}
			if (state == 2)
			{
				this.ui.state.selectedIndex = this.ui._State_ad;
				CommonExpand.SetClick(this.ui.btn_ad, delegate
				{
					GameHelper.ShowVideoAd("reward_lobby", delegate(bool isSuccess)
					{
						if (isSuccess)
						{
							GameHelper.SetLevelstate(0);
							BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.Remake_state, true);
							BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.ChoosePropUI_Close, null);
						}
					});
				}, false, true);
				return;
			}
			if (state == 1)
			{
				this.ui.state.selectedIndex = this.ui._State_gold;
				CommonExpand.SetClick(this.ui.btn_gold_buy, delegate
				{
					if (GameHelper.CheckGoldNumber(need_gold))
					{
						GameHelper.AddGoldNumber(-need_gold);
						GameHelper.SetLevelstate(0);
						BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.Remake_state, true);
						BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.Gold_refresh, null);
						BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.ChoosePropUI_Close, null);
					}
					else
					{
						GameHelper.ShowTips("no_enough_gold", true);
					}
				}, false, true);
			}
		}
	}
}
