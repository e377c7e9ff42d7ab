/*
 * Chat screen for one partner, chosen by the open argument with 2 as default. On open it takes the
 * persisted DataMgr.ChatData record whose role matches ChatType.GetType(chat_index), drops entries
 * not from today, keeps the latest 100 and saves. It draws entry type 0 as the player's bubble and
 * other types as the partner's. Sending spends a free message before a paid one, appends the
 * player's text and a looping typing placeholder, saves, and schedules ChatHelper.CheckReply.
 * Replies arrive through the LiveChange event in addNewItem, which draws entries from list_count
 * onward and removes the placeholder.
 */
using DG.Tweening;
using FairyGUI;
using FGUI.LG_AIchat;
using FGUI.ZM_Common_01;
using Newtonsoft.Json;
using PrivoVel.Common;
using System;
using System.Linq;
using UnityEngine;

namespace GartaZa
{
    public class ChatUI : BaseUI
    {
        private ChatUICtrl ctrl;
        private ChatModel model;
        private com_chat ui;
        /// <summary>
        /// Record for the current partner. It is the same object held in DataMgr.ChatData, so
        /// changes to its content_list are what ChatData.Save writes. It stays null until a record
        /// exists.
        /// </summary>
        private ChatItem _ChatItem = null;
        private int chat_index = 2;
        /// <summary>
        /// Number of content_list entries already handled in list_. addNewItem starts drawing at
        /// this index, and sending raises it for the player's own message so that entry is not
        /// drawn twice.
        /// </summary>
        private int list_count = 0;
        /// <summary>
        /// True while a partner bubble playing the typing animation sits at the end of list_.
        /// </summary>
        private bool have_inputani = false;
        public ChatUI(ChatUICtrl ctrl) : base(ctrl)
        {
            uiName = "ChatUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "LG_AIchat";
            uiInfo.assetName = "com_chat";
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
            // Clears the red-dot flag for this partner and dispatches RefreshRedDot so
            // ChatChooseUI redraws its dots.
            ChatHelper.chat_red_list[chat_index] = false;
            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch((uint)GameMsg.RefreshRedDot);
        }
        protected override void OnBind()
        {
            ui = baseUI as com_chat;
        }
        protected override void OnOpenBefore(object args)
        {
            // Null keeps the current chat_index (2 on first open); otherwise args must be a boxed
            // int.
            if (args != null)
                chat_index = (int)args;

            if (DataMgr.ChatData.Value == null)
                DataMgr.ChatData.Value = new System.Collections.Generic.List<ChatItem>();
            if (Screen.safeArea.y != 0)
            {
                ui.group_.y += Screen.safeArea.y - 15;
            }
            Debug.Log(JsonConvert.SerializeObject(DataMgr.ChatData.Value));
            CommonExpand.SetClick(ui.btn_close, () => { CtrlCloseUI(); });

            ui.type.selectedIndex = ui.btn_tophead.type.selectedIndex = chat_index;
            InitView();
            CommonExpand.SetClick(ui.btn_photo, () => { GameHelper.ShowTips("launching_soon"); });
            CommonExpand.SetClick(ui.btn_video, () => { GameHelper.ShowTips("launching_soon"); });
        }

        /// <summary>
        /// 是否是同一天   
        /// </summary>
        public static bool IsSameDay(long timestamp)
        {
            // FromUnixTimeSeconds(...).DateTime is UTC, so days split at UTC midnight: 23:30 and
            // 00:10 UTC on the next day compare as different days.
            DateTime date1 = DateTimeOffset.FromUnixTimeSeconds(timestamp).DateTime;
            DateTime date2 = DateTimeOffset.FromUnixTimeSeconds(GameHelper.GetNowTime(false)).DateTime;
            return date1.Date == date2.Date;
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
            // LiveChange draws newly arrived messages; AddChatNum refreshes the send button after
            // ChatNumberUI adds messages.
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener((uint)GameMsg.LiveChange, addNewItem);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener((uint)GameMsg.AddChatNum, setChatNum);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener((uint)GameMsg.Gold_refresh, SetTopCurr);
        }

        protected override void RemoveListener()
        {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener((uint)GameMsg.LiveChange, addNewItem);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener((uint)GameMsg.AddChatNum, setChatNum);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener((uint)GameMsg.Gold_refresh, SetTopCurr);
        }
        public void SetTopCurr(object a = null)
        {
            Debug.Log("??????????");
            var item = ui.btn_gold as com_gold;
            item.text_gold.text = $"{DataMgr.Coin.Value:N0}";

        }
        void addNewItem(object a = null)
        {
            // Looks the record up again on each event rather than relying on the field.
            _ChatItem = DataMgr.ChatData.Value.FirstOrDefault(c => c.role == ChatType.GetType(chat_index));
            if (_ChatItem.content_list.Count > list_count)
            {
                // With a placeholder showing and ChatHelper.unshow_message for this partner at 0
                // or below, the child at index list_count, expected to be the placeholder, is
                // removed before new bubbles are added.
                if (have_inputani && ChatHelper.unshow_message[chat_index] <= 0)
                {
                    ui.list_.RemoveChildAt(list_count);
                    have_inputani = false;
                }
                for (int i = list_count; i < _ChatItem.content_list.Count; i++)
                {
                    item_chatText_left itemIns;
                    // Only type 1 entries are drawn here; other types still count toward
                    // list_count below.
                    if (_ChatItem.content_list[i].type == 1)
                    {
                        itemIns = (item_chatText_left)UIPackage.CreateObject("LG_AIchat", "item_chatText_left");
                        itemIns.text_content.text = _ChatItem.content_list[i].text_content;
                        itemIns.type.selectedIndex = chat_index;
                        // While messages are still pending and the placeholder remains, new
                        // bubbles go just above it, e.g. at index 5 with 6 children, so the
                        // placeholder stays last.
                        if (ChatHelper.unshow_message[chat_index] <= 0 || !have_inputani)
                        {
                            ui.list_.AddChild(itemIns);
                        }
                        else
                            ui.list_.AddChildAt(itemIns, ui.list_.numChildren - 1);
                    }       
                }
                list_count = _ChatItem.content_list.Count;
                ui.list_.ScrollToView(list_count - 1);
            }
        }
        /// <summary>
        /// Free messages take priority. 0 free and 0 paid shows get_more and 0; 2 free shows Send
        /// with the Free_1 text for 2; 0 free and 7 paid shows Send and 7.
        /// </summary>
        void setChatNum(object a = null)
        {
            if (DataMgr.ChatFreeNumber.Value == 0 && DataMgr.ChatNumber.Value == 0)
            {
                ui.btn_send.title = Language.GetContent("get_more");
            }
            else
            {
                ui.btn_send.title = Language.GetContent("Send"); ;
            }
            if (DataMgr.ChatFreeNumber.Value > 0)
            {
                ui.btn_send.text_remainNum.text = Language.GetContentParams("Free_1", DataMgr.ChatFreeNumber.Value);
            }
            else
                ui.btn_send.text_remainNum.text = $"{DataMgr.ChatNumber.Value}";
        }
        private void InitView()
        {
            Debug.Log(DataMgr.ChatData.Value);
            SetTopCurr();
            _ChatItem = DataMgr.ChatData.Value.FirstOrDefault(c => c.role == ChatType.GetType(chat_index));
            Debug.Log(JsonConvert.SerializeObject(_ChatItem));
            // Compares only the day of the month in local time. When it differs, the free count is
            // reset to FreeMessages rather than added to, e.g. stored 14 and today 15 refills it.
            if(DataMgr.ChatRecoverDays.Value != DateTime.Now.Day) {
                DataMgr.ChatFreeNumber.Value = GameHelper.GetCommonModel().FreeMessages;
                DataMgr.ChatRecoverDays.Value = DateTime.Now.Day;
            }
            setChatNum();
            if (_ChatItem != null)
            {
                // Pruning edits the persisted record: entries from other days go first, then only
                // the last 100 remain, e.g. 130 entries from today lose the first 30.
                _ChatItem.content_list.RemoveAll(item => !IsSameDay(item.chat_time));
                if(_ChatItem.content_list.Count > 100)
                {
                    _ChatItem.content_list.RemoveRange(0, _ChatItem.content_list.Count - 100);
                }
                DataMgr.ChatData.Save();
                list_count = _ChatItem.content_list.Count;
                Debug.Log(list_count+"..................");
                for (int i = 0; i < _ChatItem.content_list.Count; i++)
                {
                    item_chatText_right itemIns;
                    if (_ChatItem.content_list[i].type == 0)
                    {
                        itemIns = (item_chatText_right)UIPackage.CreateObject("LG_AIchat", "item_chatText_right");
                        itemIns.text_content.text = _ChatItem.content_list[i].text_content;
                        GameHelper.SetSelfAvatar(itemIns.btn_head.load_avatar, DataMgr.PlayerAvatarId.Value);
                        ui.list_.AddChild(itemIns);
                    }
                    else
                    {
                        item_chatText_left itemIns2;
                        itemIns2 = (item_chatText_left)UIPackage.CreateObject("LG_AIchat", "item_chatText_left");
                        itemIns2.text_content.text = _ChatItem.content_list[i].text_content;
                        itemIns2.type.selectedIndex = chat_index;
                        ui.list_.AddChild(itemIns2);
                    }           
                }
                if (list_count > 3)
                    ui.list_.ScrollToView(list_count - 1);

                ChatHelper.CheckReply();
            }
            else
            {
                // With no record yet, ChatHelper.GetMessage is asked for this partner and
                // CheckReply follows one second later.
                ChatHelper.GetMessage(chat_index);
                DOVirtual.DelayedCall(1, () => { ChatHelper.CheckReply(); });
            }

            CommonExpand.SetClick(ui.btn_send, () =>
            {
                // With neither free nor paid messages the tap opens ChatNumberUI instead.
                if (DataMgr.ChatFreeNumber.Value > 0 || DataMgr.ChatNumber.Value > 0)
                {
                    // Empty or whitespace-only text and text longer than 200 characters are
                    // rejected before any message is spent.
                    if (string.IsNullOrWhiteSpace(ui.input_message.text))
                    {
                        GameHelper.ShowTips("message_tips");
                        return;
                    }
                    Debug.Log(ui.input_message.text.Length);
                    if (ui.input_message.text.Length > 200)
                    {
                        GameHelper.ShowTips("character_limit");
                        return;
                    }
                    if (DataMgr.ChatFreeNumber.Value > 0)
                    {
                        DataMgr.ChatFreeNumber.Value--;
                    }
                    else
                        DataMgr.ChatNumber.Value--;
                    setChatNum();
                    ChatHelper.SendMessage(chat_index, ui.input_message.text);
                    // Counts the player's own message, which is drawn right here, so addNewItem
                    // does not draw it again.
                    list_count++;
                    // CheckReply runs again four seconds after sending, in addition to the
                    // one-second call at the end.
                    DOVirtual.DelayedCall(4, () => { Debug.Log("重复一次"); ChatHelper.CheckReply(); });

                    if (have_inputani)
                    {
                        ui.list_.RemoveChildAt(ui.list_.numItems - 1);
                    }
                    item_chatText_right itemIns = (item_chatText_right)UIPackage.CreateObject("LG_AIchat", "item_chatText_right");
                    itemIns.text_content.text = ui.input_message.text;
                    GameHelper.SetSelfAvatar(itemIns.btn_head.load_avatar, DataMgr.PlayerAvatarId.Value);
                    ui.list_.AddChild(itemIns);

                    item_chatText_left itemIns2 = (item_chatText_left)UIPackage.CreateObject("LG_AIchat", "item_chatText_left");
                    // Plays the t0 transition with -1 times, which FairyGUI treats as looping
                    // forever.
                    itemIns2.t0.Play(-1, 0);
                    itemIns2.type.selectedIndex = chat_index;
                    ui.list_.AddChild(itemIns2);

                    have_inputani = true;

                    // The first message to this partner creates the record and adds it to the
                    // shared ChatData list.
                    if(_ChatItem == null)
                    {
                        _ChatItem = new ChatItem() { role = ChatType.GetType(chat_index), content_list = new System.Collections.Generic.List<ChatText>() };
                        DataMgr.ChatData.Value.Add(_ChatItem);
                    }

                    // Type 0 marks the player's message; chat_time feeds the same-day pruning on a
                    // later open.
                    _ChatItem.content_list.Add(new ChatText() { type = 0, text_content = ui.input_message.text,chat_time = GameHelper.GetNowTime(false) });
                    DataMgr.ChatData.Save();
                    ui.input_message.text = "";
                    ui.list_.ScrollToView(ui.list_.numItems - 1);
                    DOVirtual.DelayedCall(1, () => { ChatHelper.CheckReply(); });
                }
                else
                    uiCtrlDispatcher.Dispatch(UICtrlMsg.ChatNumberUI_Open);
            });
        }
    }
}
