/*
 * Runs the main board of a tile-matching game: cards laid out in stacked layers are clicked into a
 * slot bar of seven or eight places, any three of one type in the bar are cleared, and a full bar
 * stops play. The board lives in card_item_list, one list per layer, and CardClick,
 * ChangeSlotState, the three props (OutFunc, BackFunc, RefreshFunc) and RefreshCardState all edit
 * it together with slot_list and out_list, so each move is followed by a RefreshCardState pass to
 * recompute which cards are uncovered. Opening the view calls LoadData before InitView, which
 * either builds a fresh level from the board config (InitPosList then CreatCard) or rebuilds a
 * saved one from JSON, and SaveJson writes the layers back on focus loss, quit and return to the
 * hall. Around the board it also drives lobby buttons, reward and ad prompts, the background
 * image, a once-a-second refresh tick and the stage log sent when a round ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DG.Tweening;
using Newtonsoft.Json;
using PrivoVel;
using PrivoVel.Common.Extensions;
using PrivoVel.ConfigLoader;
using PrivoVel.NetKit;
using Spine;
using Spine.Unity;
using UnityEngine;

namespace GartaZa
{
    public class RainPlayUI : BaseUI
    {
        private RainPlayUICtrl ctrl;
        private RainPlayModel model;
        private FGUI.ZM_Game_04.com_game ui;
        /// <summary>
        /// Passed by ref to every FXManager.SetFx call in this class and invoked in OnClose, so the
        /// effects created here share one teardown hook.
        /// </summary>
        private Action closeCallback;
        private readonly Action clearSpinepool;
        /// <summary>
        /// Grid bounds for a board layer: InitPosList reads only columns j &lt; width_max and rows
        /// k &lt; height_max of each layout array, so cells beyond 7 columns or 6 rows are dropped.
        /// </summary>
        private int width_max = 7;
        private int height_max = 6;
        /// <summary>
        /// World-unit step between neighbouring grid cells; card_width is also the distance
        /// RefreshCardState uses to decide whether a higher card covers a lower one.
        /// </summary>
        private readonly float card_width = 6.8f;
        private readonly float card_height = 7.3f;
        /// <summary>
        /// Measured in OnOpenBefore from the card sprite bounds times 5.2, and read only by
        /// InitOffset.
        /// </summary>
        private float real_card_width = 6.8f;
        private float real_card_height = 7.3f;
        /// <summary>
        /// Horizontal step between places in the slot bar; slot index i sits at x = bg_x + i *
        /// 6.45, so index 3 is at -22.5 + 19.35 = -3.15.
        /// </summary>
        private readonly float card_width_slot = 6.45f;
        /// <summary>
        /// Scale of a card on the board; cards shrink to card_slot_scale when they fly into the
        /// slot bar and BackFunc restores this value.
        /// </summary>
        private readonly float card_scale = 5.2f;
        private readonly float card_slot_scale = 4.628f;
        /// <summary>
        /// Both defaults are overwritten by InitPosList from the level's board config before cards
        /// are created.
        /// </summary>
        private int card_type_max = 15;
        private int card_layer = 2;
        /// <summary>
        /// Number of triples on the board, i.e. total card places divided by three; also stored in
        /// the save object for the stage log and showResurgence.
        /// </summary>
        private int all_card_numbers;
        /// <summary>
        /// Seconds LookAd waits after the last ad once three have been watched; OnOpenBefore
        /// replaces it with lobbyrewrdtime minutes times 60.
        /// </summary>
        public int ad_cool_down = 20;
        /// <summary>
        /// Slot bar capacity; SetSlotNumber sets 7, or 8 when the extra slot has been bought, and
        /// ChangeSlotState ends play when slot_list reaches it.
        /// </summary>
        private int slot_max = 7;
        private int extra_max = 5;
        /// <summary>
        /// Card moved by the most recent click; BackFunc returns only this card, and it is cleared
        /// when the card leaves the bar by a match, an Out or an undo.
        /// </summary>
        private Card_item last_card_item;
        /// <summary>
        /// World positions of the left and right extra piles; each successive card in a pile is
        /// offset 0.5 units sideways.
        /// </summary>
        private List<Vector2> left_extra_list = new List<Vector2>();
        private List<Vector2> right_extra_list = new List<Vector2>();
        /// <summary>
        /// Card positions per board layer, built by InitPosList and handed to CreatCardNew.
        /// </summary>
        private List<List<Vector2>> map_list = new List<List<Vector2>>();
        /// <summary>
        /// The board: index is the layer, and a card in a higher index covers cards in lower ones;
        /// slot and out cards stay in these lists until cleared.
        /// </summary>
        private List<List<Card_item>> card_item_list = new List<List<Card_item>>();
        /// <summary>
        /// Cards currently in the slot bar, kept grouped by type so CardClick can insert a new card
        /// right after its matching ones.
        /// </summary>
        private List<Card_item> slot_list = new List<Card_item>();
        /// <summary>
        /// Scratch list of (x, y, layer) used only during RefreshFunc, emptied as positions are
        /// handed out.
        /// </summary>
        private List<Vector3> refresh_list = new List<Vector3>();
        /// <summary>
        /// Cards pushed out of the slot bar by OutFunc that have not been clicked again; a level
        /// counts as won only when this is empty.
        /// </summary>
        private List<Card_item> out_list = new List<Card_item>();
        /// <summary>
        /// Filled only while restoring a saved board, and read by GetExtra.
        /// </summary>
        private List<Card_item> pool_list = new List<Card_item>();
        /// <summary>
        /// Saved board JSON found by LoadData; InitView restores from it when non-null and
        /// CreatSaveItem clears it after use.
        /// </summary>
        private string jsonstr;
        /// <summary>
        /// Origin of the slot bar; bg_y is read from the match_bg_down scene object when this
        /// instance is constructed, so that object must already exist.
        /// </summary>
        private float bg_x = -22.5f;
        private float bg_y = GameObject.Find("match_bg_down").transform.position.y;
        private int[] layer_array;
        private int[] type_array;
        private int[] all_array;
        public int ad_numbers;
        public int ad_times;
        private bool is_first_login_go_to_h5;
        private int clear_nubers;
        private bool main_ui_show = true;
        /// <summary>
        /// Looked up at construction; Setbg checks its current sprite to avoid replacing an already
        /// shown background.
        /// </summary>
        private SpriteRenderer game_bg = GameObject.Find("game_bg").GetComponent<SpriteRenderer>();
        private decimal updateTime;
        private SaveingPotClass _makeupTaskData;
        /// <summary>
        /// Count of upData ticks since the look-ad button was last shown; the button hides once it
        /// passes 15.
        /// </summary>
        private int btn_look_ad_showtime;
        private List<Paidcoins> Paidcoins_list = ConfigSystem.GetConfig<Paidcoins>();
        /// <summary>
        /// Makes the first ReSetGame after opening return early; RefreshGame clears it.
        /// </summary>
        private bool first_reset = true;
        private int name_index;
        public Camera orthoCamera;
        private bool is_resurgence;
        public Color white_color = new Color(1f, 1f, 1f, 1f);
        public Color dark_color = new Color(0.5019608f, 0.5019608f, 0.5019608f, 1f);

        private static string jsonFilePath =
            Path.Combine(Application.persistentDataPath, "RainData1.json"); // JSON 文件存储路径

        /// <summary>
        /// Takes the last entry of saveingpot_history, so that list must hold at least one entry or
        /// the index -1 throws.
        /// </summary>
        public RainPlayUI(RainPlayUICtrl ctrl) : base(ctrl)
        {
            List<SaveingPotClass> pot_history = SaveData.GetSaveObject().saveingpot_history;
            _makeupTaskData = pot_history[pot_history.Count - 1];
            uiName = "RainPlayUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_Game_04";
            uiInfo.assetName = "com_game";
            uiInfo.layerType = UILayerType.Bottom;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = false;
        }

        protected override void OnInit()
        {
        }

        /// <summary>
        /// Removes the three per-second handlers added in OnOpenBefore, then runs closeCallback to
        /// tear down the spine effects.
        /// </summary>
        protected override void OnClose()
        {
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent -= upData;
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent -= GameHelper.AddGameTime;
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent -= GameHelper.SetGameTimes;
            closeCallback?.Invoke();
        }

        protected override void OnBind()
        {
            ui = baseUI as FGUI.ZM_Game_04.com_game;
        }

        /// <summary>
        /// Order matters here: LoadData must run before InitView because InitView branches on
        /// jsonstr, and the card sprite size must be measured before InitView lays out the board.
        /// </summary>
        protected override void OnOpenBefore(object args)
        {
            // On devices with a top safe-area inset the top group is pushed down by the inset less
            // 15 pixels.
            if (Screen.safeArea.y != 0f)
            {
                ui.group_.y += Screen.safeArea.y - 15f;
                ui.btn_wv.y += 20f;
            }

            GameHelper.IsShowFirstReward();
            ui.gift_switch.selectedIndex = GameHelper.IsGiftSwitch() ? 1 : 0;
            CreateGoldtimeList();
            layer_array = new int[] { 19 };
            type_array = new int[] { 14 };
            all_array = new int[] { 30 };
            Sprite card_sprite = Resources.Load<Sprite>("card/card_sprite/1");
            // Card world size is sprite bounds times card_scale (5.2), the same scale the board
            // cards use.
            real_card_width = card_sprite.bounds.size.x * 5.2f;
            real_card_height = card_sprite.bounds.size.y * 5.2f;
            // Ad state persists in PlayerPrefs; a first launch starts with time 0 and count 1.
            ad_times = PlayerPrefs.GetInt("ad_time", 0);
            ad_numbers = PlayerPrefs.GetInt("ad_number", 1);
            ad_cool_down = ConfigSystem.GetCommonConf().lobbyrewrdtime * 60;
            CheckFeature();
            CommonExpand.SetClick(ui.btn_head, () =>
            {
                uiCtrlDispatcher.Dispatch(UICtrlMsg.PersonViewUI_Open);
                GameHelper.showGameUI = false;
            });
            CommonExpand.SetClick(ui.btn_game_menu, () =>
            {
                uiCtrlDispatcher.Dispatch(UICtrlMsg.MenuUI_Open, 1);
            });
            // upData runs once immediately so the gold and badge states are right before the first
            // per-second tick arrives.
            upData();
            OnChangeAvatar();
            SetName();
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent += GameHelper.AddGameTime;
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent += GameHelper.SetGameTimes;
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent += upData;
            LoadData();
            InitView();

            // With the gift switch on, returning players skip the opening game UI only when
            // is_first_login_go_to_h5 is set; everyone else gets it.
            LoginModel login_model = GameHelper.GetLoginModel();
            if (GameHelper.IsGiftSwitch() && !login_model.NewPlayer)
            {
                if (!is_first_login_go_to_h5)
                {
                    uiCtrlDispatcher.Dispatch(UICtrlMsg.OpenGameUI_Open);
                    GameHelper.is_first_login = false;
                }
            }
            else
            {
                uiCtrlDispatcher.Dispatch(UICtrlMsg.OpenGameUI_Open);
                GameHelper.is_first_login = false;
            }

            // Compares day of month only, so the daily game time and timed-task records reset
            // whenever the stored day number differs from today's.
            if (GameHelper.GetGameday() != DateTime.Now.Day)
            {
                DataMgr.GameTime.Value = 0;
                SaveData.GetSaveObject().time_task_record = new List<int>();
                GameHelper.SetGameday();
            }

            // Guide popup roll: a value 0 to 99 below roomGuideRate (e.g. rate 30 gives a 30%
            // chance) picks one eligible feature at random.
            int guide_rate = UnityEngine.Random.Range(0, 100);
            if (GameHelper.IsGiftSwitch() && guide_rate < GameHelper.GetCommonModel().roomGuideRate)
            {
                List<int> guide_list = new List<int>();
                // Each candidate is added only while the feature is enabled, the player is past
                // its preview level, still below its unlock level, has not unlocked it and lacks
                // the VIP privilege for it.
                if (GameHelper.GetCommonModel().Live == 1 &&
                    GameHelper.GetLevel() >= GameHelper.GetCommonModel().LivePreview &&
                    GameHelper.GetLevel() < GameHelper.GetCommonModel().UnlockLive[1] &&
                    DataMgr.IsUnlockLive.Value < 0 &&
                    !GameHelper.GetVipPrivilege(Subscription.UnlockLive.As<int>()))
                {
                    guide_list.Add(0);
                }

                if (GameHelper.GetCommonModel().Secret == 1 &&
                    GameHelper.GetLevel() >= GameHelper.GetCommonModel().SecretPreview &&
                    GameHelper.GetLevel() < GameHelper.GetCommonModel().UnlockSecret[1] &&
                    DataMgr.IsUnlockSecret.Value < 0 &&
                    !GameHelper.GetVipPrivilege(Subscription.UnlockSecret.As<int>()))
                {
                    guide_list.Add(1);
                }

                if (GameHelper.GetCommonModel().Assitant == 1 &&
                    GameHelper.GetLevel() >= GameHelper.GetCommonModel().AssitantPreview &&
                    DataMgr.IsUnlockChat.Value < 0 &&
                    !GameHelper.GetVipPrivilege(Subscription.UnlockAssitant.As<int>()))
                {
                    guide_list.Add(2);
                }

                // Only candidates 0 (live) and 1 (secret) have a dispatch; picking 2 opens
                // nothing.
                if (guide_list.Count > 0 && GameHelper.IsGiftSwitch())
                {
                    int index = UnityEngine.Random.Range(0, guide_list.Count);
                    if (guide_list[index] == 0)
                    {
                        uiCtrlDispatcher.Dispatch(UICtrlMsg.LiveUnlockUI_Open);
                    }
                    else if (guide_list[index] == 1)
                    {
                        uiCtrlDispatcher.Dispatch(UICtrlMsg.ScAlbumLockUI_Open);
                    }
                }
            }

            ui.btn_add.t0.Play();
            SingletonUnity<FXManager>.Instance
                .SetFx<SkeletonAnimation>((ui.btn_chat as FGUI.ZM_Common_01.btn_chat).ani_parent, Fx_Type.fx_btnchat,
                    ref closeCallback).state.SetAnimation(0, "animation", true);
        }

        /// <summary>
        /// Destroys every card GameObject, saves the board JSON, then closes this UI and returns to
        /// the main scene.
        /// </summary>
        private void OnBackToHall(object obj = null)
        {
            if (!GameHelper.GetVipPrivilege(Subscription.RemoveInterstitialAd.As<int>()) && GameHelper.IsGiftSwitch())
            {
                Debug.Log(
                    $"[back hall] SaveData.GetSaveObject().is_get_removead=========={SaveData.GetSaveObject().is_get_removead} ");
            }

            for (int i = 0; i < card_item_list.Count; i++)
            {
                for (int j = 0; j < card_item_list[i].Count; j++)
                {
                    if (card_item_list[i][j] != null)
                    {
                        GameObject.Destroy(card_item_list[i][j].sheep_card);
                    }
                }
            }

            SaveJson();
            uiCtrlDispatcher.Dispatch(UICtrlMsg.RainPlayUI_Close);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.BackMainScene, null);
            CtrlCloseUI();
        }

        /// <summary>
        /// Called directly with no argument at open, or by the avatar preference event with a
        /// ChangeValue&lt;int&gt; whose newValue replaces the stored avatar id.
        /// </summary>
        private void OnChangeAvatar(object obj = null)
        {
            int avatar_id = DataMgr.PlayerAvatarId.Value;
            if (obj != null)
            {
                avatar_id = obj.As<ChangeValue<int>>().newValue;
            }

            FGUI.ZM_Common_01.btn_head head = ui.btn_head as FGUI.ZM_Common_01.btn_head;
            GameHelper.SetSelfAvatar(head.head.load_avatar, avatar_id);
            if (head != null)
            {
                // A positive VIP level shows the matching vip_N badge; zero hides it.
                var vip_level = GameHelper.GetVipLevel();
                if (vip_level > 0)
                {
                    head.vip_loader.visible = true;
                    head.vip_loader.url = $"ui://LG_Common/vip_{vip_level}";
                }
                else
                {
                    head.vip_loader.visible = false;
                }

                GameHelper.SetSelfAvatar(head.head.load_avatar, avatar_id);
            }
        }

        private void OnChangeName(ChangeValue<string> obj)
        {
            SetName();
        }

        private void SetName()
        {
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
        /// Each listener here has a matching removal in RemoveListener; adding one here without
        /// removing it there keeps this instance subscribed after close.
        /// </summary>
        protected override void AddListener()
        {
            BaseDispatcher<PreferencesDispatcher<string>, string, ChangeValue<string>>.Instance
                .AddListener("Preferences_playerName", OnChangeName);
            BaseDispatcher<PreferencesDispatcher<int>, string, ChangeValue<int>>.Instance
                .AddListener("Preferences_playerAvatarId", OnChangeAvatar);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.Sheep_item_refresh, SetItemNumber);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.Slot_refresh, SetSlotNumber);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.Remake_state, ReceiveRemakState);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.Gold_refresh, SetTopCurr);
            BaseDispatcher<AppDispatcher, uint, object>.Instance.AddListener(AppMsg.App_Focus_False, SaveJson);
            BaseDispatcher<AppDispatcher, uint, object>.Instance.AddListener(AppMsg.App_Quit, SaveJson);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.Ad_success, ad_success);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.reset_game, ReSetGame);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.card_click, CardClick);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.RefreshGame, RefreshGame);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.Update101, SetTopCurr);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.ExitGame, OnBackToHall);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.RefreshRedDot, RefreshRed);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.resurgence, Resurgence);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.resurgence_close, ChangeSlotState);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.creatCARD, CreatCard);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.CheckEnd, CheckEnd);
        }

        protected override void RemoveListener()
        {
            BaseDispatcher<PreferencesDispatcher<string>, string, ChangeValue<string>>.Instance
                .RemoveListener("Preferences_playerName", OnChangeName);
            BaseDispatcher<PreferencesDispatcher<int>, string, ChangeValue<int>>.Instance
                .RemoveListener("Preferences_playerAvatarId", OnChangeAvatar);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.Sheep_item_refresh, SetItemNumber);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.Slot_refresh, SetSlotNumber);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.Remake_state, ReceiveRemakState);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.Gold_refresh, SetTopCurr);
            BaseDispatcher<AppDispatcher, uint, object>.Instance.RemoveListener(AppMsg.App_Focus_False, SaveJson);
            BaseDispatcher<AppDispatcher, uint, object>.Instance.RemoveListener(AppMsg.App_Quit, SaveJson);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.reset_game, ReSetGame);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.Ad_success, ad_success);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.card_click, CardClick);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.RefreshGame, RefreshGame);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.Update101, SetTopCurr);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.ExitGame, OnBackToHall);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.RefreshRedDot, RefreshRed);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.resurgence, Resurgence);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.resurgence_close, ChangeSlotState);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.creatCARD, CreatCard);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.CheckEnd, CheckEnd);
        }

        public override void OnSwitchLanguage()
        {
            base.OnSwitchLanguage();
            ui.btn_secret.title = "LV." + GameHelper.GetCommonModel().UnlockSecret[1].ToString();
        }

        /// <summary>
        /// Starts button effects, builds or restores the board, binds all buttons, then runs daily
        /// and battle-pass resets and picks the background.
        /// </summary>
        private void InitView()
        {
            FGUI.LG_Common.btn_secret secret = ui.btn_secret as FGUI.LG_Common.btn_secret;
            SingletonUnity<FXManager>.Instance
                .SetFx<SkeletonAnimation>(secret.anim, Fx_Type.fx_btn_secret, ref closeCallback)
                .state.SetAnimation(0, "animation", true);
            FGUI.LG_Common.btn_vip vip = ui.btn_vip as FGUI.LG_Common.btn_vip;
            SingletonUnity<FXManager>.Instance
                .SetFx<SkeletonAnimation>(vip.anim, Fx_Type.fx_btn_vip, ref closeCallback)
                .state.SetAnimation(0, "animation", true);
            FGUI.LG_Common.btn_albums album = ui.btn_album as FGUI.LG_Common.btn_albums;
            SingletonUnity<FXManager>.Instance
                .SetFx<SkeletonAnimation>(album.anim, Fx_Type.fx_btn_album, ref closeCallback)
                .state.SetAnimation(0, "animation", true);
            FGUI.LG_Common.btn_live live = ui.btn_live as FGUI.LG_Common.btn_live;
            SingletonUnity<FXManager>.Instance
                .SetFx<SkeletonAnimation>(live.anim, Fx_Type.fx_btn_live, ref closeCallback)
                .state.SetAnimation(0, "animation", true);
            ui.fairyBatching = true;

            int level = GameHelper.GetLevel();
            ui.com_stage.text_level.text = level.ToString();
            Debug.Log(jsonstr);
            // No saved board: compute the level layout and create fresh cards; otherwise rebuild
            // cards from the saved JSON.
            if (jsonstr == null)
            {
                SetLeveldiff();
                InitPosList();
                CreatCard();
            }
            else
            {
                CreatSaveItem();
            }

            // is_first sets card colors instantly rather than fading them, since nothing is on
            // screen yet.
            RefreshCardState(true);
            ui.btn_remove.prop.selectedIndex = 2;
            ui.btn_back.prop.selectedIndex = 0;
            ui.btn_refresh.prop.selectedIndex = 1;
            CommonExpand.SetClick(ui.btn_back, BackFunc);
            CommonExpand.SetClick(ui.btn_refresh, RefreshFunc);
            ui.btn_wv.visible = GameHelper.IsGiftSwitch();
            CommonExpand.SetClick(ui.btn_wv, () => { uiCtrlDispatcher.Dispatch(UICtrlMsg.H5UI_Open); });
            CommonExpand.SetClick(ui.btn_back, () => { uiCtrlDispatcher.Dispatch(UICtrlMsg.SheepwindowUI_Open, 1); });
            CommonExpand.SetClick(ui.btn_remove, () => { uiCtrlDispatcher.Dispatch(UICtrlMsg.SheepwindowUI_Open, 0); });
            CommonExpand.SetClick(ui.btn_refresh, () => { uiCtrlDispatcher.Dispatch(UICtrlMsg.SheepwindowUI_Open, 2); });
            CommonExpand.SetClick(ui.btn_album, () => { uiCtrlDispatcher.Dispatch(UICtrlMsg.AlubumUI_Open); });
            CommonExpand.SetClick(ui.btn_live, () => { uiCtrlDispatcher.Dispatch(UICtrlMsg.LiveUI_Open); });
            CommonExpand.SetClick(ui.btn_record, () => { uiCtrlDispatcher.Dispatch(UICtrlMsg.RecordViewUI_Open); });
            CommonExpand.SetClick(ui.btn_chat, () => { uiCtrlDispatcher.Dispatch(UICtrlMsg.ChatChooseUI_Open); });

            ui.btn_secret.title = "LV." + GameHelper.GetCommonModel().UnlockSecret[1].ToString();
            CommonExpand.SetClick(ui.btn_secret, () =>
            {
                if (GameHelper.GetLevel() < GameHelper.GetCommonModel().UnlockSecret[1])
                {
                    if (DataMgr.IsUnlockSecret.Value < 0 &&
                        !GameHelper.GetVipPrivilege(Subscription.UnlockSecret.As<int>()))
                    {
                        uiCtrlDispatcher.Dispatch(UICtrlMsg.SecretUnlockUI_Open);
                        return;
                    }
                }
                uiCtrlDispatcher.Dispatch(UICtrlMsg.SecretAlbumsUI_Open);
            });

            setBtnAds();
            CommonExpand.SetClick(ui.btn_noads, () =>
            {
                if (!SaveData.GetSaveObject().is_get_packreward && !SaveData.GetSaveObject().is_get_removead)
                {
                    if ((ui.btn_noads as FGUI.ZM_Common_01.btn_noads).img_ad.visible)
                    {
                        uiCtrlDispatcher.Dispatch(UICtrlMsg.LuckyPackUI_Open, true);
                        return;
                    }

                    uiCtrlDispatcher.Dispatch(UICtrlMsg.LuckyPackUI_Open);
                    return;
                }

                if (SaveData.GetSaveObject().is_get_packreward)
                {
                    uiCtrlDispatcher.Dispatch(UICtrlMsg.LuckyPackUI_Open, true);
                    return;
                }

                uiCtrlDispatcher.Dispatch(UICtrlMsg.LuckyPackUI_Open);
            });
            CommonExpand.SetClick(ui.btn_vip, () => { uiCtrlDispatcher.Dispatch(UICtrlMsg.VipClubViewUI_Open); });

            // Device models whose lowercased name does not start with "iph" get btn_add shifted 20
            // left and 34 up.
            if (SystemInfo.deviceModel.ToLower().Trim().Substring(0, 3) != "iph")
            {
                ui.btn_add.x += -20f;
                ui.btn_add.y += -34f;
            }

            CommonExpand.SetClick(ui.btn_add, () =>
            {
                uiCtrlDispatcher.Dispatch(UICtrlMsg.BuyslotUI_Open);
                GameHelper.showGameUI = false;
            });
            SetItemNumber();
            SetSlotNumber();
            SetTopCurr();
            CommonExpand.SetClick(ui.btn_pass, () =>
            {
                uiCtrlDispatcher.Dispatch(UICtrlMsg.PassViewUI_Open);
                GameHelper.showGameUI = false;
            });
            CommonExpand.SetClick(ui.btn_gold, () =>
            {
                uiCtrlDispatcher.Dispatch(UICtrlMsg.BuygoldUI_Open, true);
                GameHelper.showGameUI = false;
            });

            // The auto-shown lucky pack flag is cleared when the stored show day differs from
            // today, letting upData pop it once more today.
            if (SaveData.GetSaveObject().is_autopack_show_day != DateTime.Now.Day)
            {
                SaveData.GetSaveObject().is_autopack_show = false;
            }

            CheckEnd();
            if (!is_first_login_go_to_h5)
            {
                ChangeSlotState();
            }

            // A zero start time means no round has been timed yet; SendLog uses it as the round's
            // begin time.
            if (SaveData.GetSaveObject().start_time == 0L)
            {
                SaveData.GetSaveObject().start_time = GameHelper.GetNowTime();
            }

            // Battle pass resets when its cycle has elapsed: with Passportrewards_CD of 7 days the
            // cycle is 7 * 24 * 3600 = 604800 seconds after battle_pass_time.
            if (SaveData.GetSaveObject().battle_pass_time +
                ConfigSystem.GetConfig<Passportrewards>()[0].Passportrewards_CD * 24 * 3600 < GameHelper.GetNowTime())
            {
                SaveData.GetSaveObject().battle_pass_time = (int)GameHelper.GetNowTime();
                GameHelper.ResetGameExp();
                SaveData.GetSaveObject().battle_pass_freelist.Clear();
                SaveData.GetSaveObject().battle_pass_paylist.Clear();
                SaveData.GetSaveObject().is_get_battlepass = false;
            }

            CommonExpand.SetClick(ui.btn_three_day, () => { });
            CommonExpand.SetClick(ui.btn_look_ad, () => { LookAd(); });
            Setbg();
        }

        /// <summary>
        /// Chooses the board background; it does nothing with the gift switch off, and uses the
        /// level-unlock list by level below the MultiModal level.
        /// </summary>
        public void Setbg(object a = null)
        {
            if (!GameHelper.IsGiftSwitch())
            {
                return;
            }

            if (GameHelper.GetLevel() < GameHelper.GetCommonModel().MultiModal)
            {
                TextureHelper.setGamebg(ConfigSystem.GetLevelUnlockConfig()[GameHelper.GetLevel() - 1].Name);
                return;
            }

            // From MultiModal on, the unlock record for the current level picks one of four image
            // lists by type 0 to 3.
            Levelunlock unlock = DataMgr.LevelUnlockListNew.Value.FirstOrDefault(x => x.level_ == GameHelper.GetLevel());
            if (unlock != null)
            {
                if (unlock.type == 0)
                {
                    // An index past the list end is clamped to the last image and the clamped
                    // index is written back into the unlock record.
                    if (unlock.config_index >= ConfigSystem.GetFreeImageConfig().Count)
                    {
                        unlock.config_index = ConfigSystem.GetFreeImageConfig().Count - 1;
                    }

                    TextureHelper.setGamebg(ConfigSystem.GetFreeImageConfig()[unlock.config_index].Name);
                }
                else if (unlock.type == 1)
                {
                    if (unlock.config_index >= ConfigSystem.GetADImageConfig().Count)
                    {
                        unlock.config_index = ConfigSystem.GetADImageConfig().Count - 1;
                    }

                    TextureHelper.setGamebg(ConfigSystem.GetADImageConfig()[unlock.config_index].Name);
                }
                else if (unlock.type == 2)
                {
                    if (unlock.config_index >= ConfigSystem.GetSpecialImageConfig().Count)
                    {
                        unlock.config_index = ConfigSystem.GetSpecialImageConfig().Count - 1;
                    }

                    TextureHelper.setGamebg(ConfigSystem.GetSpecialImageConfig()[unlock.config_index].Name);
                }
                else if (unlock.type == 3)
                {
                    if (unlock.config_index >= ConfigSystem.GetVIPImageConfig().Count)
                    {
                        unlock.config_index = ConfigSystem.GetVIPImageConfig().Count - 1;
                    }

                    TextureHelper.setGamebg(ConfigSystem.GetVIPImageConfig()[unlock.config_index].Name);
                }
            }
            else
            {
                // With no unlock record, a background sprite that already has a named texture is
                // kept as is.
                if (game_bg && game_bg.sprite && game_bg.sprite.texture.name != "")
                {
                    return;
                }

                // Level N uses entry N - 1 of the level-unlock list; levels past its end use the
                // last entry.
                if (GameHelper.GetLevel() - 1 < ConfigSystem.GetLevelUnlockConfig().Count)
                {
                    TextureHelper.setGamebg(ConfigSystem.GetLevelUnlockConfig()[GameHelper.GetLevel() - 1].Name);
                    return;
                }

                TextureHelper.setGamebg(ConfigSystem.GetLevelUnlockConfig()[ConfigSystem.GetLevelUnlockConfig().Count - 1].Name);
            }
        }

        /// <summary>
        /// A level counts as won only when no out cards remain and every board layer is empty; the
        /// win screen then opens after 0.5 s.
        /// </summary>
        private void CheckEnd(object a = null)
        {
            if (out_list.Count == 0 && CheckSuccess())
            {
                float[] ch_array = GameHelper.GetRewardValue(2);
                DOVirtual.DelayedCall(0.5f, () =>
                {
                    var successData = new SuccessData();
                    successData.IsWin = true;
                    successData.ch_number = ch_array[0];
                    successData.rate = (int)ch_array[1];
                    successData.IsLevelSuccess = true;
                    successData.IsH5Reward = false;
                    successData.boost_array = GameHelper.GetRewardBoost(0);
                    successData.level = GameHelper.GetLevel();
                    uiCtrlDispatcher.Dispatch(UICtrlMsg.NewEndUI_Open, successData);
                });
            }
        }

        /// <summary>
        /// The three-day gift button hides once three_gift_got_index passes 3; otherwise its red
        /// dot shows while today's gift is still unclaimed.
        /// </summary>
        private void checkThreeGift(object obj = null)
        {
            bool got_today = GameHelper.InToday(SaveData.GetSaveObject().last_got_three_gift_time, 0, true);
            if (SaveData.GetSaveObject().three_gift_got_index > 3)
            {
                ui.btn_three_day.visible = false;
                return;
            }

            ui.btn_three_day.GetChild("red").visible = !got_today;
        }

        /// <summary>
        /// Reviving is a free Out: up to three slot cards leave the bar without spending a prop,
        /// and play is unblocked.
        /// </summary>
        private void Resurgence(object state)
        {
            OutFunc(true);
            GameHelper.IsTemporaryEnd = false;
        }

        private void RefreshRed(object a = null)
        {
            ui.btn_pass.red.visible = SaveData.getRed();
            ui.btn_chat.GetChild("red").visible = ChatHelper.GetChatRed();
        }

        /// <summary>
        /// The argument is the reward amount as a boxed float; the gold label counts up from the
        /// balance minus that amount to the new balance over one second once the reward arrives.
        /// </summary>
        private void ad_success(object a = null)
        {
            float ch = (float)a;
            
            {
                var booster_center_ocal = GameHelper.GetUICenterPosition(ui.btn_look_ad);
                var booster_target_ocal = GameHelper.GetUICenterPosition(ui.btn_gold.GetChild("text_gold"));
                GameHelper.GetRewardOnly1(101, (decimal)ch, RewardOrigin.Play,
                    new Vector2(booster_center_ocal.x - 200f, booster_center_ocal.y - 150f),
                    new Vector2(booster_target_ocal.x - 300, booster_target_ocal.y - 140),_=>
                    DOVirtual.Float((float)((decimal)DataMgr.Coin.Value - (decimal)ch), DataMgr.Coin.Value, 1f,
                        value =>
                        {
                            ui.btn_gold.GetChild("text_gold").text = GameHelper.Get101Str((decimal)value);
                        }));
            }
            ui.btn_look_ad.visible = false;
        }

        /// <summary>
        /// After three ads, a new ad is refused until ad_cool_down seconds have passed since the
        /// stored ad time; with a 20 minute setting that is 1200 seconds.
        /// </summary>
        private void LookAd()
        {
            if (ad_numbers >= 3 &&
                GameHelper.GetNowTime() <= PlayerPrefs.GetInt("ad_time") + ad_cool_down)
                return;
            uiCtrlDispatcher.Dispatch(UICtrlMsg.RewardboxUI_Open);
            GameHelper.showGameUI = false;
            ui.btn_look_ad.visible = false;
        }

        /// <summary>
        /// Rebuilds the per-package claim timestamps when missing or when the package count
        /// changes; a rebuilt array starts at zero for every package.
        /// </summary>
        private void CreateGoldtimeList()
        {
            Saveobject so = SaveData.GetSaveObject();
            if (so._goldtime == null || so._goldtime.Length != Paidcoins_list.Count)
            {
                so._goldtime = new int[Paidcoins_list.Count];
            }
        }

        /// <summary>
        /// Per-second tick: updates the gold button state, pass red dot, three-day gift,
        /// background, the daily auto lucky pack and the look-ad timeout.
        /// </summary>
        private void upData()
        {
            FGUI.ZM_Common_01.com_gold gold = ui.btn_gold as FGUI.ZM_Common_01.com_gold;
            gold.state.selectedIndex = 1;
            for (int i = 0; i < Paidcoins_list.Count; i++)
            {
                if (!Paidcoins_list[i].is_paid)
                {
                    // Any unpaid package whose receive cooldown has elapsed since its last claim
                    // switches the gold button to state 2.
                    if (SaveData.GetSaveObject()._goldtime[i] + Paidcoins_list[i].receive_CD < GameHelper.GetNowTime())
                    {
                        gold.state.selectedIndex = 2;
                    }
                }
            }
            
            ui.btn_pass.red.visible = SaveData.getRed();
            
            checkThreeGift();


            Setbg();
            // The lucky pack auto-opens at most once per day while either reward is unclaimed, the
            // game view is showing, the app has run for Activetimes minutes and no popup is open.
            if (!SaveData.GetSaveObject().is_get_packreward || !SaveData.GetSaveObject().is_get_removead)
            {
                if (!SaveData.GetSaveObject().is_autopack_show && GameHelper.showGameUI &&
                    Time.time > ConfigSystem.GetCommonConf().Activetimes * 60)
                {
                    if ((FairyGUI.GRoot.inst.GetChild("Popup") as FairyGUI.Window).GetChildren().Length > 0)return ;
                    GameHelper.isAutoPop = true;
                    uiCtrlDispatcher.Dispatch(UICtrlMsg.LuckyPackUI_Open);
                    SaveData.GetSaveObject().is_autopack_show = true;
                    SaveData.GetSaveObject().is_autopack_show_day = DateTime.Now.Day;
                    SaveData.SaveDataFunc();
                }
            }
            
            // Counts ticks since the button was shown; ChangeSlotState resets this to 0 when it
            // reveals the button, so it stays about 16 seconds.
            btn_look_ad_showtime++;
            if (btn_look_ad_showtime > 15)
            {
                ui.btn_look_ad.visible = false;
            }

            FGUI.ZM_Common_01.btn_head head = ui.btn_head as FGUI.ZM_Common_01.btn_head;
            if (head != null)
            {
                var vip_level = GameHelper.GetVipLevel();
                if (vip_level > 0)
                {
                    head.vip_loader.visible = true;
                    head.vip_loader.url = $"ui://LG_Common/vip_{vip_level}";
                }
                else
                {
                    head.vip_loader.visible = false;
                }
            }
        }

        /// <summary>
        /// Clearing first_reset lets the next ReSetGame rebuild the board; ChangeSlotState
        /// re-checks the bar for matches and a full bar.
        /// </summary>
        private void RefreshGame(object obj = null)
        {
            GameHelper.is_first_login = false;
            first_reset = false;
            ChangeSlotState();
        }

        /// <summary>
        /// Flashes the three prop buttons for three seconds when the bar is one card from full.
        /// </summary>
        private void PlayPropEffect()
        {
            for (int i = 0; i < 3; i++)
            {
                FGUI.ZM_Game_04.btn_prop prop = null;
                if (i == 0)
                {
                    prop = ui.btn_back;
                }
                else if (i == 1)
                {
                    prop = ui.btn_remove;
                }
                else if (i == 2)
                {
                    prop = ui.btn_refresh;
                }

                var prop_effect = SingletonUnity<FXManager>.Instance
                    .SetFx<SkeletonAnimation>(prop.ani_parent, Fx_Type.fx_proplight, ref closeCallback);
                prop_effect.state.SetAnimation(0, "animation", true);

                DOVirtual.DelayedCall(3.0f, () =>
                {
                    if (prop_effect != null)
                    {
                        GameObject.Destroy(prop_effect.gameObject);
                    }
                });
            }
        }

        /// <summary>
        /// The "N0" format adds group separators with no decimals, e.g. 12345 becomes 12,345 in an
        /// English culture.
        /// </summary>
        public void SetTopCurr(object a = null)
        {
            (ui.btn_gold as FGUI.ZM_Common_01.com_gold).text_gold.text = string.Format("{0:N0}",
                DataMgr.Coin.Value);
        }
        
        /// <summary>
        /// Four display states of the no-ads button by which of the two rewards has been claimed;
        /// with neither, the pulse animation loops.
        /// </summary>
        public void setBtnAds()
        {
            FGUI.ZM_Common_01.btn_noads noads = ui.btn_noads as FGUI.ZM_Common_01.btn_noads;
            if (!SaveData.GetSaveObject().is_get_removead && !SaveData.GetSaveObject().is_get_packreward)
            {
                noads.t0.Play(-1, 0f, null);
            }
            else if (SaveData.GetSaveObject().is_get_removead && SaveData.GetSaveObject().is_get_packreward)
            {
                noads.t0.Stop();
                noads.img_pack.visible = false;
                noads.img_ad.visible = true;
            }
            else if (SaveData.GetSaveObject().is_get_packreward)
            {
                noads.t0.Stop();
                noads.t1.Play();
                noads.img_pack.visible = false;
                noads.img_ad.visible = true;
            }
            else if (SaveData.GetSaveObject().is_get_removead)
            {
                noads.t0.Stop();
                noads.t1.Play();
                noads.img_pack.visible = true;
                noads.img_ad.visible = false;
            }
        }

        /// <summary>
        /// True means a free Out that clears the temporary end; false reopens the game start UI.
        /// </summary>
        private void ReceiveRemakState(object state)
        {
            if ((bool)state)
            {
                GameHelper.IsTemporaryEnd = false;
                OutFunc(true);
            }
            else
            {
                uiCtrlDispatcher.Dispatch(UICtrlMsg.OpenGameUI_Open);
            }
        }

        /// <summary>
        /// Props are indexed 0 remove (Out), 1 back (undo), 2 refresh; a zero count shows the add
        /// icon and binds the buy window with that same index, otherwise the count is shown and the
        /// prop's action is bound.
        /// </summary>
        private void SetItemNumber(object a = null)
        {
            int num = GameHelper.GetItemNumber(0);
            if (num == 0)
            {
                ui.btn_remove.number_text.visible = false;
                ui.btn_remove.img_add.visible = true;
                CommonExpand.SetClick(ui.btn_remove, () =>
                {
                    uiCtrlDispatcher.Dispatch(UICtrlMsg.SheepwindowUI_Open,0);
                    GameHelper.showGameUI = false;
                });
            }
            else
            {
                ui.btn_remove.number_text.text = num.ToString();
                ui.btn_remove.number_text.visible = true;
                ui.btn_remove.img_add.visible = false;
                CommonExpand.SetClick(ui.btn_remove, () =>
                {
                    OutFunc();
                });
            }

            num = GameHelper.GetItemNumber(1);
            if (num == 0)
            {
                ui.btn_back.number_text.visible = false;
                ui.btn_back.img_add.visible = true;
                CommonExpand.SetClick(ui.btn_back, () =>
                {
                    uiCtrlDispatcher.Dispatch(UICtrlMsg.SheepwindowUI_Open,1);
                    GameHelper.showGameUI = false;
                });
            }
            else
            {
                ui.btn_back.number_text.text = num.ToString();
                ui.btn_back.number_text.visible = true;
                ui.btn_back.img_add.visible = false;
                CommonExpand.SetClick(ui.btn_back, () =>
                {
                    BackFunc();
                });
            }

            num = GameHelper.GetItemNumber(2);
            if (num == 0)
            {
                ui.btn_refresh.number_text.visible = false;
                ui.btn_refresh.img_add.visible = true;
                CommonExpand.SetClick(ui.btn_refresh, () =>
                {
                    uiCtrlDispatcher.Dispatch(UICtrlMsg.SheepwindowUI_Open,2);
                    GameHelper.showGameUI = false;
                });
            }
            else
            {
                ui.btn_refresh.number_text.text = num.ToString();
                ui.btn_refresh.number_text.visible = true;
                ui.btn_refresh.img_add.visible = false;
                CommonExpand.SetClick(ui.btn_refresh, () =>
                {
                    RefreshFunc();
                });
            }
        }

        /// <summary>
        /// Capacity is 7 by default and 8 once have_slot is set; btn_add, which sells the extra
        /// slot, is shown only while it is not owned.
        /// </summary>
        private void SetSlotNumber(object a = null)
        {
            if (!SaveData.GetSaveObject().have_slot)
            {
                slot_max = 7;
                ui.btn_add.visible = true;
            }
            else
            {
                slot_max = 8;
                ui.btn_add.visible = false;
            }
        }

        /// <summary>
        /// extra_max is set to 0 here, and that value is what CreatCardNew receives.
        /// </summary>
        private void SetLeveldiff()
        {
            int level = GameHelper.GetLevel();
            ui.com_stage.text_level.text = level.ToString();
            extra_max = 0;
        }

        /// <summary>
        /// Starts a new round on the current level, skipping the first call after open while
        /// first_reset is set.
        /// </summary>
        private void ReSetGame(object a = null)
        {
            (ui.btn_album as FGUI.LG_Common.btn_albums).t0.Play();
            (ui.btn_live as FGUI.LG_Common.btn_live).t0.Play();
            if (first_reset)
            {
                first_reset = false;
                return;
            }
            // An explicit false argument logs the abandoned round as a failure before the board is
            // rebuilt.
            if (a != null && !(bool)a)
            {
                SendLog(false);
            }
            // Rebuild order: layout, cards, then visibility, because RefreshCardState reads the
            // new card_item_list.
            SetLeveldiff();
            slot_list.Clear();
            out_list.Clear();
            SaveData.GetSaveObject().all_card_numbers = 0;
            SaveData.GetSaveObject().card_layer = 2;
            InitPosList();
            CreatCard();
            RefreshCardState(true);
            GameHelper.SetLevelstate(3);
            GameHelper.IsTemporaryEnd = false;
            SaveData.GetSaveObject().clear_number = 0;

            // Prop usage counters reset so the next stage log counts only this round.
            for (int i = 0; i < SaveData.GetSaveObject().usePropsNum.Length; i++)
            {
                SaveData.GetSaveObject().usePropsNum[i] = 0;
            }

            Setbg();
            CheckFeature();
        }

        /// <summary>
        /// Shows the live and secret buttons once their preview level is reached, and marks secret
        /// and live as unlockable (value 0) at their unlock level when both features are enabled.
        /// </summary>
        private void CheckFeature()
        {
            if (!ui.btn_live.visible && GameHelper.GetCommonModel().Live == 1 &&
                GameHelper.GetLevel() >= GameHelper.GetCommonModel().LivePreview)
            {
                ui.btn_live.visible = true;
            }
            if (!ui.btn_secret.visible && GameHelper.GetCommonModel().Secret == 1 &&
                GameHelper.GetLevel() >= GameHelper.GetCommonModel().SecretPreview)
            {
                ui.btn_secret.visible = true;
            }

            CommonModel model = GameHelper.GetCommonModel();
            int level = GameHelper.GetLevel();
            
            Debug.Log($"[Game End1]  {level}/{model.UnlockSecret[1]}/{DataMgr.IsUnlockSecret.Value}");
            if (!GameHelper.GetVipPrivilege(Subscription.UnlockSecret.As<int>()) && DataMgr.IsUnlockSecret.Value < 0 && level >= model.UnlockSecret[1]&&GameHelper.GetCommonModel().Secret == 1 && GameHelper.GetCommonModel().Live==1)
            {
                DataMgr.IsUnlockSecret.Value = 0;
            }

            Debug.Log($"[Game End2]  {level}/{model.UnlockLive[1]}/{DataMgr.IsUnlockLive.Value}");
            if (!GameHelper.GetVipPrivilege(Subscription.UnlockLive.As<int>()) && DataMgr.IsUnlockLive.Value < 0 && level >= model.UnlockLive[1]&&GameHelper.GetCommonModel().Secret == 1 && GameHelper.GetCommonModel().Live==1)
            {
                DataMgr.IsUnlockLive.Value = 0;
            }
        }

        /// <summary>
        /// Shuffles positions among all board cards not in the bar and not pushed out, costing one
        /// refresh prop; the set of positions stays the same, only which card sits where changes.
        /// </summary>
        private void RefreshFunc()
        {
            int num = GameHelper.GetItemNumber(2);
            if (num <= 0)
            {
                return;
            }

            // First pass records each eligible card and its (x, y, layer) as a Vector3 with the
            // layer in z.
            List<Card_item> card_list = new List<Card_item>();
            for (int i = 0; i < card_item_list.Count; i++)
            {
                for (int j = 0; j < card_item_list[i].Count; j++)
                {
                    if (card_item_list[i][j].in_slot == false && card_item_list[i][j].is_out == false)
                    {
                        card_list.Add(card_item_list[i][j]);
                        refresh_list.Add(new Vector3(card_item_list[i][j].pos_x, card_item_list[i][j].pos_y,
                            card_item_list[i][j]._layer));
                    }
                }
            }

            // Cards are removed from their old layers before reinsertion so no card appears in two
            // layers.
            for (int i = 0; i < card_list.Count; i++)
            {
                card_item_list[(int)refresh_list[i].z].Remove(card_list[i]);
            }

            // Each card takes a random remaining position and joins that position's layer;
            // removing the used entry guarantees every position is taken exactly once.
            for (int i = 0; i < card_list.Count; i++)
            {
                int index = UnityEngine.Random.Range(0, refresh_list.Count);
                card_list[i].pos_x = refresh_list[index].x;
                card_list[i].pos_y = refresh_list[index].y;
                card_list[i]._layer = (int)refresh_list[index].z;
                card_item_list[(int)refresh_list[index].z].Add(card_list[i]);
                refresh_list.RemoveAt(index);
                card_list[i].sheep_card.transform.DOLocalMove(
                    new Vector3(card_list[i].pos_x, card_list[i].pos_y, 300 - card_list[i]._layer), 0.2f);
            }

            // Visibility is recomputed after the 0.2 s moves have finished.
            DOVirtual.DelayedCall(0.5f, () => { RefreshCardState(); });

            GameHelper.SetItemNumber(2, num - 1);
            SetItemNumber();
            SaveData.GetSaveObject().usePropsNum[2]++;
        }

        /// <summary>
        /// Moves up to three cards from the front of the bar into a row below the board, costing
        /// one remove prop unless isfree; an empty bar does nothing.
        /// </summary>
        private void OutFunc(bool isfree = false)
        {
            if (slot_list.Count > 0)
            {
                int num = GameHelper.GetItemNumber(0);
                if (num <= 0 && !isfree)
                {
                    return;
                }

                // The new row is placed one level above the highest existing out row, or at 0 with
                // none, so repeated Outs stack rows 0.5 units higher.
                int maxout_layer = 0;
                for (int j = 0; j < out_list.Count; j++)
                {
                    if (maxout_layer < out_list[j].out_layer + 1)
                    {
                        maxout_layer = out_list[j].out_layer + 1;
                    }
                }

                // The three cards go to x = -6.45, 0 and 6.45, and y = -22.5 + row * 0.5; they
                // move into the board layer numbered by the row, adding a layer if needed.
                for (int i = 0; i < 3; i++)
                {
                    if (i < slot_list.Count)
                    {
                        out_list.Add(slot_list[i]);
                        slot_list[i].in_slot = false;
                        slot_list[i].can_click = true;
                        slot_list[i].out_layer = maxout_layer;
                        if (slot_list[i] == last_card_item)
                        {
                            last_card_item = null;
                        }

                        slot_list[i].sheep_card.transform.DOLocalMove(
                            new Vector3((i - 1) * card_width_slot, -22.5f + maxout_layer * 0.5f, 300 - maxout_layer),
                            0.2f);
                        slot_list[i].pos_x = (i - 1) * card_width_slot;
                        slot_list[i].pos_y = -22.5f + maxout_layer * 0.5f;
                        card_item_list[slot_list[i]._layer].Remove(slot_list[i]);
                        if (maxout_layer >= card_item_list.Count)
                        {
                            card_item_list.Add(new List<Card_item>());
                        }

                        card_item_list[maxout_layer].Add(slot_list[i]);
                        slot_list[i]._layer = maxout_layer;
                        slot_list[i].is_out = true;
                    }
                }

                // Removal is done after the loop because the loop above indexes slot_list by
                // position.
                for (int i = 0; i < 3; i++)
                {
                    if (slot_list.Count > 0)
                    {
                        slot_list.RemoveAt(0);
                    }
                }

                // Remaining bar cards slide left to close the gap.
                for (int i = 0; i < slot_list.Count; i++)
                {
                    slot_list[i].sheep_card.transform.DOLocalMove(
                        new Vector3((i) * card_width_slot + bg_x, bg_y, 1), 0.2f);
                }

                if (!isfree)
                {
                    GameHelper.SetItemNumber(0, num - 1);
                }

                RefreshCardState();
                SetItemNumber();
                SaveData.GetSaveObject().usePropsNum[0]++;
            }
        }

        /// <summary>
        /// Undoes only the latest click: the card returns to its stored position and the back prop
        /// is spent; with nothing to undo a tip is shown.
        /// </summary>
        private void BackFunc()
        {
            if (slot_list.Count == 0)
            {
                last_card_item = null;
            }

            if (last_card_item != null)
            {
                int num = GameHelper.GetItemNumber(1);
                if (num <= 0)
                {
                    return;
                }

                slot_list.Remove(last_card_item);
                last_card_item.in_slot = false;
                last_card_item.can_click = true;


                // The bar is re-evaluated right after the card leaves, before the return
                // animation.
                ChangeSlotState();

                if (last_card_item.is_out == false)
                {
                    last_card_item.sheep_card.transform.DOScale(new Vector3(card_scale, card_scale, 1), 0.2f);
                }

                // last_card_item is read again in the completion callback, so it is cleared only
                // after the move ends.
                last_card_item.sheep_card.transform
                    .DOLocalMove(
                        new Vector3(last_card_item.pos_x, last_card_item.pos_y, 300 - last_card_item._layer),
                        0.2f)
                    .OnComplete(() =>
                    {
                        RefreshCardState();
                        last_card_item = null;
                    });
                for (int i = 0; i < slot_list.Count; i++)
                {
                    slot_list[i].sheep_card.transform.DOLocalMove(
                        new Vector3((i) * card_width_slot + bg_x, bg_y, 1), 0.2f);
                }

                GameHelper.SetItemNumber(1, num - 1);
                SetItemNumber();
                SaveData.GetSaveObject().usePropsNum[1]++;
            }
            else
            {
                GameHelper.ShowTips("no_undone");
            }
        }

        /// <summary>
        /// Handles a click on a card identified by its GameObject name, inserting it into the bar
        /// and checking for matches and a full bar.
        /// </summary>
        private void CardClick(object obj = null)
        {
            // 如果游戏暂时到达终点来，则不能点击
            if (GameHelper.IsTemporaryEnd)
            {
                return;
            }

            // Searches every layer for a live card with that name; the break leaves only the inner
            // loop, so the last match found wins.
            string name = (string)obj;
            Card_item card_self = null;
            for (int i = 0; i < card_item_list.Count; i++)
            {
                if (card_item_list[i].Count != 0)
                {
                    for (int j = 0; j < card_item_list[i].Count; j++)
                    {
                        if (!Unity.VisualScripting.UnityObjectUtility.IsDestroyed(card_item_list[i][j].sheep_card) && card_item_list[i][j].sheep_card != null &&
                            card_item_list[i][j].sheep_card.gameObject.name == name)
                        {
                            card_self = card_item_list[i][j];
                            break;
                        }
                    }
                }
            }

            if (card_self == null)
            {
                return;
            }

            is_resurgence = false;
            if (SingletonUnity<AudioManager>.Instance.IsOpenEffect)
            {
                SingletonUnity<AudioManager>.Instance.PlayDynamicEffect("ui_ButtonDefault");
            }

            // Only uncovered cards outside the bar move; covered or already slotted cards ignore
            // the click.
            if (card_self.can_click && card_self.in_slot == false)
            {
                // Inserts after the last bar card of the same type, or at the end; e.g. bar [A, A,
                // B] plus A gives index 2 and [A, A, A, B].
                int insert_indet = -1;
                for (int i = 0; i < slot_list.Count; i++)
                {
                    if (slot_list[i].card_type == card_self.card_type)
                    {
                        insert_indet = i + 1;
                    }
                }

                if (insert_indet < 0)
                {
                    insert_indet = slot_list.Count;
                }

                slot_list.Insert(insert_indet, card_self);
                card_self.in_slot = true;
                card_self.can_click = false;
                // Records where the card was so BackFunc can send it back there.
                card_self.pos_x = card_self.sheep_card.transform.position.x;
                card_self.pos_y = card_self.sheep_card.transform.position.y;
                if (card_self.is_out)
                {
                    out_list.Remove(card_self);
                }

                RefreshCardState();
                // Cards after the inserted one slide one place right to make room.
                if (insert_indet < slot_list.Count)
                {
                    for (int i = insert_indet + 1; i < (slot_list.Count); i++)
                    {
                        slot_list[i].sheep_card.transform.DOLocalMove(
                            new Vector3(i * card_width_slot + bg_x, bg_y, 1), 0.2f);
                    }
                }

                // ChangeSlotState runs before the fly-in animation, so a completed triple is
                // cleared while the card is still moving.
                last_card_item = card_self;
                ChangeSlotState();

                // The flying card draws above everything until it lands, then its sorting order
                // returns to 0.
                card_self.sheep_card.GetComponent<SpriteRenderer>().sortingOrder = 1000;
                card_self.sheep_card.transform.DOScale(
                    new Vector3(card_scale * 1.2f, card_scale * 1.2f, 1), 0.1f
                ).OnComplete(() =>
                {
                    card_self.sheep_card.transform.DOScale(new Vector3(card_slot_scale, card_slot_scale, 1), 0.2f);
                    card_self.sheep_card.transform
                        .DOLocalMove(
                            new Vector3(bg_x + insert_indet * card_width_slot, bg_y, 1),
                            0.2f)
                        .OnComplete(() =>
                        {
                            card_self.sheep_card.GetComponent<SpriteRenderer>().sortingOrder = 0;
                        });
                });

                // One free place left (6 cards with capacity 7) triggers the prop highlight.
                if (slot_list.Count == slot_max - 1)
                {
                    // 这个地方播放效果
                    PlayPropEffect();
                }

                RefreshRed();
            }
        }

        /// <summary>
        /// Picks the board set from PlayerPrefs game_conf_num (default 1), falling back to set 1
        /// when the config has no such key, so set 1 must exist.
        /// </summary>
        public List<GameBoard> GetGameConfig()
        {
            int _conf_num = PlayerPrefs.GetInt("game_conf_num", 1);
            GameConfigModel game_config_model_ = ConfigLoader.Instance.GetConfig<GameConfigModel>();
            _conf_num = _conf_num != GameHelper.conf_num ? _conf_num : GameHelper.conf_num;
            List<GameBoard> _game_conf = game_config_model_.game_conf[1];
            UnityEngine.Debug.Log($"GetGameConfig==== {_conf_num}, exist== {game_config_model_.game_conf.ContainsKey(_conf_num)}");

            if (game_config_model_.game_conf.ContainsKey(_conf_num))
            {
                _game_conf = game_config_model_.game_conf[_conf_num];
            }
            return _game_conf;
        }
        
        /// <summary>
        /// Builds map_list and the extra piles for the current level from its board config, and
        /// sets card_layer, card_type_max and all_card_numbers.
        /// </summary>
        private void InitPosList()
        {
            map_list.Clear();
            left_extra_list.Clear();
            right_extra_list.Clear();
            float x_width = 0 - 3 * card_width; //-20这个数字是根据原图 以及 卡牌宽度，长度计算所得
            // Top-left cell centre is (-20.4, 23.9): -3 * 6.8 across and 3 * 7.3 + 2 up.
            float y_height = 0 + 3 * card_height +2;
            int level = GameHelper.GetLevel();

            List<GameBoard> _game_conf = GetGameConfig();
            // Levels beyond the configured count reuse the last board.
            if (level > _game_conf.Count)
            {
                level = _game_conf.Count;
            }

            StackedModel stacked_model = new StackedModel
                { dataList = PrivoVel.Common.Helper.SerializeHelper.ToObject<List<Stacked>>(_game_conf[level - 1].stacked) };
            BoardModel board_model = new BoardModel
                { dataList = PrivoVel.Common.Helper.SerializeHelper.ToObject<List<Board>>(_game_conf[level - 1].board) };


            card_layer = board_model.dataList.Count;
            card_type_max = _game_conf[level - 1].item_type;

            // 创建额外牌点位
            if (stacked_model.dataList.Count > 0)
            {
                Stacked stacked_left = stacked_model.dataList[0];
                for (int i = 0; i < stacked_left.num; i++)
                {
                    // Pile sites are 1-based grid cells; the left pile steps +0.5 in x per card,
                    // the right pile -0.5.
                    left_extra_list.Add(new Vector2(x_width + (stacked_left.site[0] - 1) * card_width + (i) * 0.5f,
                        y_height - (stacked_left.site[1] - 1) * card_height));
                }

                Stacked stacked_right = stacked_model.dataList[1];
                for (int i = 0; i < stacked_right.num; i++)
                {
                    right_extra_list.Add(new Vector2(x_width + (stacked_right.site[0] - 1) * card_width - i * 0.5f,
                        y_height - (stacked_right.site[1] - 1) * card_height));
                }

                // Layer count is raised to the taller pile so every pile card gets its own layer.
                int max_extar_layer = (stacked_left.num >= stacked_right.num) ? stacked_left.num : stacked_right.num;
                card_layer = (card_layer >= max_extar_layer) ? card_layer : max_extar_layer;
            }

            SaveData.GetSaveObject().card_layer = card_layer;

            int _layer_index = 0;
            // Board entries are read from last to first, so map_list[0] holds the last config
            // entry.
            for (int i = board_model.dataList.Count; i > 0; i--)
            {
                _layer_index++;
                Board boardObj = board_model.dataList[i - 1];
                int[][] vector2 = boardObj.vector2;
                var layer_list = new List<Vector2>();
                InitOffset(boardObj.offset, out var x_offset, out var y_offset);
                for (int j = 0; j < vector2.Length; j++)
                {
                    if (j < width_max)
                    {
                        for (int k = 0; k < vector2[j].Length; k++)
                        {
                            // A nonzero cell (j, k) becomes a card at (x_width + j * 6.8, y_height
                            // - k * 7.3) plus the layer offset; e.g. (2, 1) gives (-6.8, 16.6)
                            // with no offset.
                            if (k < height_max && vector2[j][k] != 0)
                            {
                                var x = x_width + j * card_width + x_offset;
                                var y = y_height - k * card_height + y_offset;
                                layer_list.Add(new Vector2(x,y));
                            }
                        }
                    }
                }

                map_list.Add(layer_list);
            }

            int number = 0;
            for (int i = 0; i < map_list.Count; i++)
            {
                number += map_list[i].Count;
            }

            // Integer division gives the number of triples: 60 board places plus piles of 5 and 4
            // give 69 / 3 = 23.
            all_card_numbers = (number + left_extra_list.Count + right_extra_list.Count) / 3;
            SaveData.GetSaveObject().all_card_numbers = all_card_numbers;
        }

        /// <summary>
        /// Reads a four-value offset as [up, right, down, left]; fewer than four values means no
        /// offset.
        /// </summary>
        private void InitOffset(int[] offset, out float x_offset, out float y_offset)
        {
            x_offset = 0f;
            y_offset = 0f;
            if (offset.Length < 4)
            {
                return;
            }

            // The factor reduces to half a card step, so an offset of 1 right shifts 3.4 units and
            // 1 up shifts 3.65 units.
            x_offset = offset[1] != 0 ? offset[1] : -offset[3];
            x_offset = x_offset * (real_card_width / 2f - (real_card_width - card_width) / 2f);
            y_offset = offset[0] != 0 ? offset[0] : -offset[2];
            y_offset = y_offset * (real_card_height / 2f - (real_card_height - card_height) / 2f);
        }

        /// <summary>
        /// Destroys any existing card objects, then lets CreatCardNew build the new layers from the
        /// positions computed by InitPosList.
        /// </summary>
        private void CreatCard(object a = null)
        {
            for (int i = 0; i < card_item_list.Count; i++)
            {
                for (int j = 0; j < card_item_list[i].Count; j++)
                {
                    if (card_item_list[i][j].sheep_card != null)
                    {
                        GameObject.Destroy(card_item_list[i][j].sheep_card);
                    }
                }
            }

            card_item_list = CreatAnimalCard.instance.CreatCardNew(all_card_numbers, card_type_max, card_layer,
                extra_max,
                map_list, left_extra_list, right_extra_list);
        }

        /// <summary>
        /// Retries random indices until a non-extra card is found, so pool_list must hold at least
        /// one non-extra card.
        /// </summary>
        private int GetExtra()
        {
            int index = UnityEngine.Random.Range(0, pool_list.Count);
            if (pool_list[index].is_extra)
            {
                index = GetExtra();
            }

            return index;
        }

        /// <summary>
        /// Retries random layers until a non-empty one is found, so at least one layer must have
        /// positions.
        /// </summary>
        private int GetMaplayer()
        {
            int index = UnityEngine.Random.Range(0, map_list.Count);
            if (map_list[index].Count == 0)
            {
                index = GetMaplayer();
            }

            return index;
        }

        /// <summary>
        /// Clears one triple from the bar if present, then checks for level win, the type-15 reward
        /// and a full bar.
        /// </summary>
        private void ChangeSlotState(object a=null)
        {
            int hide_type = -1;
            bool isend = false;
            // A type is chosen when an entry has two later entries of the same type; if several
            // types qualify, the last one found is cleared.
            for (int i = 0; i < slot_list.Count; i++)
            {
                int count = 0;
                for (int j = i + 1; j < slot_list.Count; j++)
                {
                    if (slot_list[j].card_type == slot_list[i].card_type)
                    {
                        count++;
                    }

                    if (count >= 2)
                    {
                        hide_type = slot_list[j].card_type;
                        break;
                    }
                }
            }

            if (hide_type >= 0)
            {
                if (SingletonUnity<AudioManager>.Instance.IsOpenEffect)
                {
                    SingletonUnity<AudioManager>.Instance.PlayDynamicEffect("dissolve");
                }

                // Matched cards leave their board layer at once, while their GameObjects are
                // animated and destroyed 0.3 s later.
                int count = 0;
                for (int i = 0; i < slot_list.Count; i++)
                {
                    if (slot_list[i].card_type == hide_type)
                    {
                        slot_list[i].in_slot = false;
                        GameObject temp = slot_list[i].sheep_card;
                        card_item_list[slot_list[i]._layer].Remove(slot_list[i]);
                        DOVirtual.DelayedCall(0.3f, () =>
                        {
                            temp.transform
                                .DOScale(new Vector3(card_scale * 1.1f, card_scale * 1.1f, 1), 0.15f)
                                .OnComplete(
                                    () =>
                                    {
                                        temp.transform.DOScale(new Vector3(1, 1, 1), 0.15f);
                                    });
                            temp.transform.DOLocalRotate(new Vector3(0, 0, 17), 0.15f)
                                .OnComplete(() =>
                                {
                                    temp.transform
                                        .DOScale(new Vector3(0, 0, 0), 0.15f)
                                        .OnComplete(() =>
                                        {
                                            // Even card types spawn spine effect 1 at the vanished
                                            // card, odd types effect 2.
                                            if (hide_type % 2 == 0)
                                            {
                                                CreatAnimalCard.instance.creatSpine(1, temp.transform.position);
                                            }
                                            else
                                            {
                                                CreatAnimalCard.instance.creatSpine(2, temp.transform.position);
                                            }

                                            GameObject.Destroy(temp);
                                        });
                                });
                        }, true);
                        card_item_list[slot_list[i]._layer].Remove(slot_list[i]);
                        count++;
                    }
                }

                name_index++;

                if (last_card_item != null)
                {
                    if (last_card_item.card_type == hide_type)
                    {
                        last_card_item = null;
                    }
                }

                // All cards of the cleared type leave the bar, and the survivors slide left after
                // 0.5 s.
                slot_list.RemoveAll(new Predicate<Card_item>(delegate(Card_item item)
                {
                    if (item.card_type == hide_type)
                    {
                        return true;
                    }
                    return false;
                }));

                for (int i = 0; i < slot_list.Count; i++)
                {
                    int temp = i;
                    DOVirtual.DelayedCall(0.5f, () =>
                    {
                        slot_list[temp].sheep_card.transform.DOLocalMove(
                            new Vector3(temp * card_width_slot + bg_x, bg_y, 1), 0.2f);
                    });
                }

                GameHelper.AddGameExp(3);
                SaveData.GetSaveObject().clear_number += 3;
                // With the gift switch on, each clear has a roomrewardrate percent chance to
                // reveal the look-ad button.
                if (GameHelper.IsGiftSwitch() && UnityEngine.Random.Range(0, 100) <
                    ConfigSystem.GetCommonConf().roomrewardrate)
                {
                    if (!ui.btn_look_ad.visible)
                    {
                        ui.btn_look_ad.visible = true;
                        btn_look_ad_showtime = 0;
                    }
                }

                // Win is checked only after a clear, since only a clear empties board layers.
                isend = CheckSuccess();
                if (!isend && hide_type >= 0)
                {
                    // Clearing type 15 without finishing the level opens a reward screen flagged
                    // as not a level success.
                    if (hide_type == 15)
                    {
                        float[] ch_array = GameHelper.GetRewardValue(0);

                        var successData = new SuccessData();
                        successData.IsWin = true;
                        successData.ch_number = ch_array[0];
                        successData.rate = (int)ch_array[1];
                        successData.IsLevelSuccess = false;
                        successData.IsH5Reward = false;
                        successData.boost_array = GameHelper.GetRewardBoost(0);
                        successData.level = GameHelper.GetLevel();

                        DOVirtual.DelayedCall(0.55f, () =>
                        {
                            uiCtrlDispatcher.Dispatch(UICtrlMsg.NewEndUI_Open, successData);
                            clearSpinepool?.Invoke();
                        });
                    }
                }
            }

            // A level win needs no out cards left; it logs success and opens the win screen after
            // 0.5 s.
            if (out_list.Count == 0)
            {
                if (isend)
                {
                    SendLog(true);
                    float[] ch_array = GameHelper.GetRewardValue(2);

                    var successData = new SuccessData();
                    successData.IsWin = true;
                    successData.ch_number = ch_array[0];
                    successData.rate = (int)ch_array[1];
                    successData.IsLevelSuccess = true;
                    successData.IsH5Reward = false;
                    successData.boost_array = GameHelper.GetRewardBoost(2);
                    successData.level = GameHelper.GetLevel();

                    DOVirtual.DelayedCall(0.5f, () =>
                    {
                        uiCtrlDispatcher.Dispatch(UICtrlMsg.NewEndUI_Open, successData);
                    });
                    return;
                }
            }
            
            // A full bar blocks clicks; level state 0 opens the loss screen, any other state
            // offers prop choices after 0.75 s.
            if (slot_list.Count >= slot_max)
            {
                GameHelper.IsTemporaryEnd = true;
                showResurgence();
                if (GameHelper.GetLevelstate() != 0)
                {
                    DOVirtual.DelayedCall(0.75f, () =>
                    {
                        uiCtrlDispatcher.Dispatch(UICtrlMsg.ChoosePropUI_Open );
                    });
                }
                else
                {
                    float[] ch_array = GameHelper.GetRewardValue(2);
                    var successData = new SuccessData();
                    successData.IsWin = false;
                    successData.ch_number = ch_array[0];
                    successData.IsLevelSuccess = true;
                    successData.IsH5Reward = false;
                    successData.boost_array = GameHelper.GetRewardBoost(2);
                    successData.level = GameHelper.GetLevel();

                    DOVirtual.DelayedCall(0.5f, () =>
                    {
                        uiCtrlDispatcher.Dispatch(UICtrlMsg.NewEndUI_Open, successData);
                    });
                }

                if (SingletonUnity<AudioManager>.Instance.IsOpenEffect)
                {
                    SingletonUnity<AudioManager>.Instance.PlayDynamicEffect("fail");
                }
            }
        }

        /// <summary>
        /// Returns the cleared fraction, 1 minus live cards over total cards; e.g. 23 left of 69
        /// gives about 0.667.
        /// </summary>
        private float showResurgence()
        {
            int play_cardcount = 0;
            for (int i = 0; i < card_item_list.Count; i++)
            {
                for (int j = 0; j < card_item_list[i].Count; j++)
                {
                    if (!Unity.VisualScripting.UnityObjectUtility.IsDestroyed(card_item_list[i][j].sheep_card) &&
                        card_item_list[i][j].sheep_card != null)
                    {
                        play_cardcount++;
                    }
                }
            }

            Debug.Log(play_cardcount);
            Debug.Log(SaveData.GetSaveObject().all_card_numbers*3);
            return 1 - (float)play_cardcount / (float)(SaveData.GetSaveObject().all_card_numbers * 3);
        }

        /// <summary>
        /// True when every layer list is empty, including when card_item_list has no layers.
        /// </summary>
        private bool CheckSuccess()
        {
            bool flag = true;
            for (int i = 0; i < card_item_list.Count; i++)
            {
                if(flag==false)
                {
                    break;
                }
                for (int j = 0; j < card_item_list[i].Count; j++)
                {
                    flag = false;
                    break;
                }
            }

            return flag;
        }

        /// <summary>
        /// Marks each board card clickable when no card outside the bar in a higher layer lies
        /// within card_width - trans of it, recolouring cards white or dark.
        /// </summary>
        private void RefreshCardState(bool is_first = false)
        {
            for (int i = 0; i < card_item_list.Count; i++)
            {
                for (int j = 0; j < card_item_list[i].Count; j++)
                {
                    if (Unity.VisualScripting.UnityObjectUtility.IsDestroyed(card_item_list[i][j].sheep_card) == false &&
                        !object.ReferenceEquals(card_item_list[i][j].sheep_card, null))
                    {
                        bool result = true;
                        // Cards in the bar keep their flags; only board and out cards are
                        // recomputed.
                        if (!card_item_list[i][j].in_slot)
                        {
                            for (int k = i + 1; k < card_item_list.Count; k++)
                            {
                                bool in_flag = false;
                                for (int l = 0; l < card_item_list[k].Count; l++)
                                {
                                    if (!card_item_list[k][l].in_slot)
                                    {
                                        // Two out cards cover each other only within 5.9 units;
                                        // otherwise the limit is 6.7, so cells one full step apart
                                        // (6.8) never overlap.
                                        var trans = 0.1f;
                                        if (card_item_list[k][l].is_out && card_item_list[i][j].is_out)
                                        {
                                            trans = 0.9f;
                                        }

                                        if (Vector2.Distance(
                                                new Vector2(card_item_list[k][l].pos_x, card_item_list[k][l].pos_y),
                                                new Vector2(card_item_list[i][j].pos_x, card_item_list[i][j].pos_y)) <=
                                            card_width - trans)
                                        {
                                            in_flag = true;
                                            result = false;
                                            break;
                                        }
                                    }
                                }

                                if (in_flag)
                                {
                                    break;
                                }
                            }

                            // On first build colors are set directly; later only cards whose state
                            // changed fade over 0.25 s.
                            if (is_first)
                            {
                                if (result)
                                {
                                    card_item_list[i][j].sheep_card.GetComponent<SpriteRenderer>().color = white_color;
                                }
                                else
                                {
                                    card_item_list[i][j].sheep_card.GetComponent<SpriteRenderer>().color = dark_color;
                                }
                            }
                            else
                            {
                                if (card_item_list[i][j].can_click != result)
                                {
                                    if (result)
                                    {
                                        card_item_list[i][j].sheep_card.GetComponent<SpriteRenderer>().DOColor(white_color, 0.25f);
                                    }
                                    else
                                    {
                                        card_item_list[i][j].sheep_card.GetComponent<SpriteRenderer>().DOColor(dark_color, 0.25f);
                                    }
                                }
                            }

                            card_item_list[i][j].can_click = result;
                        }
                    }
                }
            }

            // Clickable board cards are sorted by y, highest first, and given sorting orders 0, 1,
            // 2 so lower cards draw above higher ones.
            List<Card_item> sheep_list = new List<Card_item>();
            for (int i = 0; i < card_item_list.Count; i++)
            {
                for (int j = 0; j < card_item_list[i].Count; j++)
                {
                    card_item_list[i][j].sheep_card.GetComponent<SpriteRenderer>().sortingOrder = 0;
                    if (card_item_list[i][j].can_click && card_item_list[i][j].in_slot == false &&
                        card_item_list[i][j].is_out == false)
                    {
                        sheep_list.Add(card_item_list[i][j]);
                    }
                }
            }

            sheep_list.Sort(new Comparison<Card_item>((x, y) => { return y.pos_y.CompareTo(x.pos_y); }));
            for (int i = 0; i < sheep_list.Count; i++)
            {
                sheep_list[i].sheep_card.GetComponent<SpriteRenderer>().sortingOrder = i;
            }
        }

        /// <summary>
        /// Stores the layer lists as JSON in DataMgr.LevelData; LoadData reads the same value when
        /// the view opens.
        /// </summary>
        public void SaveJson(object a=null)
        {
            UnityEngine.Debug.Log("SaveJson---------------------" + card_item_list.Count);
            string json = JsonConvert.SerializeObject(card_item_list);
            UnityEngine.Debug.Log("SaveJson---------------------" + json);
            DataMgr.LevelData.Value = json;
        }

        /// <summary>
        /// Rebuilds cards from saved JSON, then recreates slot_list, out_list and pool_list from
        /// each card's flags.
        /// </summary>
        private void CreatSaveItem()
        {
            card_item_list = JsonConvert.DeserializeObject<List<List<Card_item>>>(jsonstr);
            jsonstr = null;
            int slot_count = 0;
            CreatAnimalCard.instance.creatSaveCard(card_item_list);

            for (int i = 0; i < card_item_list.Count; i++)
            {
                for (int j = 0; j < card_item_list[i].Count; j++)
                {
                    if (card_item_list[i][j].in_slot)
                    {
                        slot_list.Add(card_item_list[i][j]);
                        slot_count++;
                    }

                    if (card_item_list[i][j].is_out)
                    {
                        out_list.Add(card_item_list[i][j]);
                    }

                    pool_list.Add(card_item_list[i][j]);
                }
            }

            // Sorting the bar by type restores the grouping that CardClick's insertion relies on.
            slot_list.Sort(new Comparison<Card_item>((x, y) => { return x.card_type.CompareTo(y.card_type); }));
            for (int i = 0; i < slot_list.Count; i++)
            {
                slot_list[i].sheep_card.transform.position = new Vector3(i * card_width_slot + bg_x, bg_y,
                    101);
                slot_list[i].sheep_card.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }
        }

        /// <summary>
        /// Stores a non-empty saved board in jsonstr for InitView; an empty value leaves jsonstr
        /// null so a new level is built.
        /// </summary>
        private void LoadData()
        {
            string json =
                DataMgr.LevelData.Value;
            UnityEngine.Debug.Log("LoadData========= " + json);
            if (!string.IsNullOrEmpty(json))
            {
                jsonstr = json;
                return;
            }

            UnityEngine.Debug.Log("Data file not found!");
        }

        /// <summary>
        /// Reports the round's level, layers, card counts, cleared cards, times and prop usage to
        /// the server, then resets the cleared count and start time for the next round.
        /// </summary>
        private void SendLog(bool success)
        {
            RequestStageData requestStageData = new RequestStageData();
            requestStageData.Level = GameHelper.GetLevel();
            requestStageData.Layer = SaveData.GetSaveObject().card_layer;
            requestStageData.ItemType = SaveData.GetSaveObject().this_time_cardtype;
            requestStageData.TotalItem = SaveData.GetSaveObject().all_card_numbers * 3;
            requestStageData.RemoveItem = SaveData.GetSaveObject().clear_number;
            requestStageData.Pass = success;
            requestStageData.BeginTime = (int)SaveData.GetSaveObject().start_time;
            requestStageData.EndTime = (int)GameHelper.GetNowTime();
            requestStageData.ItemCosts = SaveData.GetSaveObject().usePropsNum;

            NetApi.SettleUp(1, requestStageData, isSuccess =>
            {
                Debug.Log($"send log=  {isSuccess}=========== {GameHelper.GetLoginModel().Uid}");
            });
            SaveData.GetSaveObject().clear_number = 0;
            SaveData.GetSaveObject().start_time = GameHelper.GetNowTime();
            SaveData.SaveDataFunc();
        }
    }
}
