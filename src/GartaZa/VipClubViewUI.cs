/*
 * VIP club popup that shows three subscription tiers, the benefit rows for the selected tier, and
 * starts a purchase. OnOpenBefore loads the benefits table through SetBenefits, picks the starting
 * tier, loads the VipClub price table and calls InitView. InitView fills prices, wires the buttons
 * and calls SetSubBtnState. SetSubBtnState stores the tier in _level and sets the list count, and
 * the list then calls ItemRenderer for each row using vip_list[_level]. A successful payment whose
 * product name starts with "vip_club", or a BuyVip message, runs InitView again so the owned tier
 * is refreshed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using FairyGUI;

using Newtonsoft.Json;


namespace GartaZa
{
    public class VipClubViewUI : BaseUI
    {
        private VipClubViewUICtrl ctrl;
        private VipClubViewModel model;
        private FGUI.LG_Vip.com_vip ui;
        /// <summary>
        /// Keys of benefits whose Type is not 1; these rows are shown when the gift switch is off.
        /// </summary>
        private readonly List<string> _vipEquity1 = new List<string>();
        /// <summary>
        /// Keys of Type 1 benefits; these rows are shown when the gift switch is on.
        /// </summary>
        private readonly List<string> _vipEquity2 = new List<string>();
        /// <summary>
        /// Whole benefits table, read in ItemRenderer by a benefit id minus one, so that lookup
        /// needs ids to be 1-based positions in this list.
        /// </summary>
        private List<SubscriptionBenefits> _benefitsList = new List<SubscriptionBenefits>();
        private List<VipClub> vip_list = new List<VipClub>();
        /// <summary>
        /// Selected tier, used both as the vip_list index (0, 1 or 2) and as the suffix of the
        /// "vip_club" shop name sent with a purchase.
        /// </summary>
        int _level = 2;

        /// <summary>
        /// Keeps a reference to bg_loader so that OnClose can release its texture.
        /// </summary>
        GLoader _loader = new GLoader();
        public VipClubViewUI(VipClubViewUICtrl ctrl) : base(ctrl)
        {
            this.uiName = "VipClubViewUI";
            this.ctrl = ctrl;
        }
        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "LG_Vip";
            uiInfo.assetName = "com_vip";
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
            // Reverses the SetDarkThough(false) call made in OnOpenBefore.
            DontConfuse.WebviewManager.Instance.SetDarkThough(true);
            // The texture is cleared only if the loader still exists and is not disposed, so
            // closing twice or after disposal does nothing.
            if (_loader != null && !_loader.isDisposed && _loader.texture != null) _loader.texture = null;
            _loader = null;
        }

        // UI绑定
        protected override void OnBind()
        {
            ui = baseUI as FGUI.LG_Vip.com_vip;
        }
        /// <summary>
        /// Benefit ids in the same order as _vipEquity1, so row i of the non-gift list has id
        /// _vipEquity1_id_list[i].
        /// </summary>
        List<int> _vipEquity1_id_list = new List<int>();
        protected override void OnOpenBefore(object args)
        {
            _loader = ui.bg_loader;
            // Must run before InitView, because SetSubBtnState sizes the list from the lists
            // filled here.
            SetBenefits();
            // A nonzero safe-area y moves the content group down by 68 so it clears the notch
            // area.
            if (UnityEngine.Screen.safeArea.y != 0)
            {
                ui.group_.y += 68;
            }
            DontConfuse.WebviewManager.Instance.SetDarkThough(false);
            if (GameHelper.IsGiftSwitch())
            {
                var name = GameHelper.GetBackgroundName(4);
                TextureHelper.SetImgLoader(ui.bg_loader, name, abName: "Background/", defaultABName: "Background", isCachUIRes: true);
            }
            PrivoVel.NetKit.TrackKit.SendEvent(ADEventTrack.Subscription, ADEventTrack.Property.vip_show_page, 1);
            GameHelper.CheckVipExpiration();
            // The tier just below the owned VIP level is preselected: level 3 gives tier 2, and
            // level 1 gives tier 0. A level of zero or below falls back to tier 2. A non-null args
            // must be a boxed int and replaces this choice.
            _level = GameHelper.GetVipLevel() > 0 ? GameHelper.GetVipLevel() - 1 : 2;
            if (args != null)
            {
                _level = (int)args;
            }
            vip_list = ConfigSystem.GetConfig<VipClub>();
            InitView();
            CommonExpand.SetClick(ui.btn_terns, () =>
            {
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.PrivacyUI_Open, TypeList.termofAndPri);
            });
            CommonExpand.SetClick(ui.btn_pri, () =>
            {
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.PrivacyUI_Open, TypeList.privacy);
            });
            if (GameHelper.IsGiftSwitch())
            {
                // Range with int bounds returns 0 to 99, so VIPGuideRate works as a percentage; a
                // rate of 30 lets rolls 0–29 through.
                int a = UnityEngine.Random.Range(0, 100);
                bool isOpen = false;

                if (a < GameHelper.GetCommonModel().VIPGuideRate)
                {
                    // For subscribers at or above the VIPGuide level, the unlock popup opens only
                    // if live or secret is enabled and the player level is inside that feature's
                    // preview window. For example, with LivePreview 5 and UnlockLive[1] 10, levels
                    // 5 to 9 qualify.
                    if (GameHelper.GetVipLevel() > 0 && GameHelper.GetLevel() >= GameHelper.GetCommonModel().VIPGuide)
                    {
                        if (GameHelper.GetCommonModel().Live == 1 && GameHelper.GetLevel() >= GameHelper.GetCommonModel().LivePreview && GameHelper.GetLevel() < GameHelper.GetCommonModel().UnlockLive[1])
                        {
                            isOpen = true;
                        }
                        if (GameHelper.GetCommonModel().Secret == 1 && GameHelper.GetLevel() >= GameHelper.GetCommonModel().SecretPreview && GameHelper.GetLevel() < GameHelper.GetCommonModel().UnlockSecret[1])
                        {
                            isOpen = true;
                        }
                    }
                    if (isOpen)
                    {
                        uiCtrlDispatcher.Dispatch(UICtrlMsg.SubUnlockUI_Open, null);
                    }
                    else
                    {
                        // Players with a negative VIP level who have reached VIPGuide get the
                        // popup whenever the roll passes; a VIP level of exactly 0 matches neither
                        // branch.
                        if (GameHelper.GetVipLevel() < 0 && GameHelper.GetLevel() >= GameHelper.GetCommonModel().VIPGuide)
                        {
                            uiCtrlDispatcher.Dispatch(UICtrlMsg.SubUnlockUI_Open, null);
                        }
                    }
                }

            }
        }



        protected override void OnOpen(object args = null)
        {
            
        }
        protected override void OnHide() { }
        protected override void OnDisplay(object args = null)
        {

        }
        protected override void AddListener()
        {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.IAP_PAY_SUCCESS, pay_success);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.BuyVip, this.InitView);

        }
        protected override void RemoveListener()
        {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.IAP_PAY_SUCCESS, pay_success);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.BuyVip, this.InitView);

        }
        private void pay_success(object str)
        {
            // The payload is cast to string, and the prefix matches the shopName built in the
            // purchase handler.
            if (((string)str).StartsWith("vip_club"))
            {
                InitView();
            }

        }
        /// <summary>
        /// The unused object parameter lets this method be registered directly as a GameMsg.BuyVip
        /// listener.
        /// </summary>
        void InitView(object a = null)
        {
            resetVipLevel();
            // Indices 0, 1 and 2 are read directly, so the VipClub config needs at least three
            // rows, in week, month, year order.
            ui.btn_week.text_price.text = GameHelper.getPrice((decimal)vip_list[0].DiscountPrice);
            ui.btn_month.text_price.text = GameHelper.getPrice((decimal)vip_list[1].DiscountPrice);
            ui.btn_year.text_price.text = GameHelper.getPrice((decimal)vip_list[2].DiscountPrice);
            ui.btn_week.text_price_old.text = GameHelper.getPrice((decimal)vip_list[0].Price);
            ui.btn_month.text_price_old.text = GameHelper.getPrice((decimal)vip_list[1].Price);
            ui.btn_year.text_price_old.text = GameHelper.getPrice((decimal)vip_list[2].Price);
            CommonExpand.SetClick(ui.btn_close, CtrlCloseUI);
            ui.btn_restore.visible = !GameHelper.IsGiftSwitch();
            CommonExpand.SetClick(ui.btn_restore, () =>
            {
            });
            SetSubBtnState(_level, 365);
            CommonExpand.SetClick(ui.btn_week, () =>
            {
                SetSubBtnState(0, 7);
            });
            CommonExpand.SetClick(ui.btn_month, () =>
            {
                SetSubBtnState(1, 30);
            });
            CommonExpand.SetClick(ui.btn_year, () =>
            {
                SetSubBtnState(2, 365);
            });
            CommonExpand.SetClick(ui.btn_sub, () =>
            {
                // Index 1 is set by SetSubBtnState when the selected tier is already owned, so a
                // tap on an owned tier does nothing.
                if (ui.btn_sub.is_buy.selectedIndex == 1)
                {
                    return;
                }
                string shopname = "vip_club" + _level;
                ApplePayClass applePayClass = new ApplePayClass
                {
                    amount = (int)Math.Round(vip_list[_level].DiscountPrice * 100.0f),
                    sku = GetTypeByIndex(_level),
                    currency = "USD",
                    shopName = shopname,
                };
                MaxPayManager.Instance.Buy(applePayClass);
            });
        }
        void resetVipLevel(object obj = null)
        {
            // A VIP level of zero or below maps to state 0 and hides the icon.
            int a = GameHelper.GetVipLevel() > 0 ? GameHelper.GetVipLevel() : 0;
            ui.vip_lv.selectedIndex = a;
            ui.vip_icon_loader.visible = a > 0;
            ui.vip_icon_loader.url = $"ui://LG_Common/vip_{(a)}";
        }
        string GetTypeByIndex(int index)
        {
            switch (index)
            {
                case 0: return IAPPayManager.PRODUCT_VIP_WEEK;
                case 1: return IAPPayManager.PRODUCT_VIP_MONTH;
                case 2: return IAPPayManager.PRODUCT_VIP_YEAR;
                // Any index outside 0 to 2 falls back to the weekly product.
                default: return IAPPayManager.PRODUCT_VIP_WEEK;
            }
        }

        void SetSubBtnState(int index, int day)
        {
            UnityEngine.Debug.Log($"lvele============{index}");
            _level = index;
            // The buy button title is the "vip_buy" text filled with the tier's discount price and
            // the day count.
            ui.btn_sub.title = Language.GetContentParams("vip_buy", new string[] { GameHelper.getPrice((decimal)vip_list[index].DiscountPrice), day.ToString() });
            ui.btn_week.img_select.visible = index == 0;
            ui.btn_month.img_select.visible = index == 1;
            ui.btn_year.img_select.visible = index == 2;
            // The renderer is assigned before numItems, because setting numItems makes FairyGUI
            // render each row with it, reading the new _level.
            ui.list.itemRenderer = ItemRenderer;
            ui.list.numItems = GameHelper.IsGiftSwitch() ? _vipEquity2.Count : _vipEquity1.Count;
            int haveVip = 0;
            // Tiers up to VIP level minus one count as owned. With VIP level 2, tiers 0 and 1 show
            // as bought, and tier 2 (2 <= 1 is false) stays purchasable.
            if (_level <= GameHelper.GetVipLevel() - 1)
            {
                haveVip = 1;
            }
            ui.btn_sub.is_buy.selectedIndex = haveVip;
        }


        void ItemRenderer(int index, GObject obj)
        {

            FGUI.LG_Vip.item_viplist item = (FGUI.LG_Vip.item_viplist)obj;
            if (GameHelper.IsGiftSwitch())
            {
                //记录是否开启
                int selected = 1;
                //取解锁文本数据
                string text = GameHelper.getLanguageByKey(_vipEquity2[index]);
                // SubscriptionBenefits2 lists 1-based row positions, so row 0 is included when it
                // contains 1; selected 0 means the tier includes the benefit.
                if (vip_list[_level].SubscriptionBenefits2.Contains(index + 1))
                {
                    selected = 0;
                }
                item.title.text = text;
                item.have.selectedIndex = selected;
                // The icon follows the row position: row 0 uses icon_1.
                item.icon_loader.url = $"ui://LG_Vip/icon_{(index + 1)}";
            }
            else
            {
                //记录是否开启
                int selected = 1;
                // SubscriptionBenefits1 holds benefit ids, which are compared with the id that
                // SetBenefits stored for this row.
                if (vip_list[_level].SubscriptionBenefits1.Contains(_vipEquity1_id_list[index]))
                {
                    selected = 0;
                }
                // The title comes from the tier's own id list at this row, not from _vipEquity1.
                // For ids {2,4}, row 1 reads _benefitsList[3]. Rows beyond that list keep their
                // previous title text.
                if (vip_list[_level].SubscriptionBenefits1 != null && index < vip_list[_level].SubscriptionBenefits1.Length)
                {
                    var benefitsIndex = vip_list[_level].SubscriptionBenefits1[index] - 1;
                    //取解锁文本数据

                    item.title.text = GameHelper.getLanguageByKey(_benefitsList[benefitsIndex].key);
                }            //取开启状态
                item.have.selectedIndex = selected;
                // Only rows 0 to 3 get an icon, and rows 2 and 3 share icon_6.
                if (index == 0)
                {
                    item.icon_loader.url = $"ui://LG_Vip/icon_3";
                }
                if (index == 1)
                {
                    item.icon_loader.url = $"ui://LG_Vip/icon_5";
                }
                if (index == 2)
                {
                    item.icon_loader.url = $"ui://LG_Vip/icon_6";
                }
                if (index == 3)
                {
                    item.icon_loader.url = $"ui://LG_Vip/icon_6";
                }
            }
        }


        void SetBenefits()
        {
            //获取会员权益表
            _benefitsList = ConfigSystem.GetConfig<SubscriptionBenefits>();
            UnityEngine.Debug.Log(JsonConvert.SerializeObject(_benefitsList));
            //遍历数据,放到对应数据中
            if (_benefitsList == null)
                return;
            // Null entries are skipped; every other entry goes to exactly one of the two lists,
            // and only the Type-not-1 branch records ids.
            foreach (var vip in _benefitsList.Where(vip => vip != null))
            {
                if (vip.Type == 1)
                {
                    _vipEquity2.Add(vip.key);
                }
                else
                {
                    _vipEquity1.Add(vip.key);
                    UnityEngine.Debug.Log(JsonConvert.SerializeObject(vip));
                    _vipEquity1_id_list.Add(vip.id);
                }
            }
            UnityEngine.Debug.Log(JsonConvert.SerializeObject(_vipEquity1_id_list));
        }
    }
}
