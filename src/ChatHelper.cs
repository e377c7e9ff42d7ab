using DG.Tweening;
using Newtonsoft.Json;
using GartaZa;
using PrivoVel.NetKit;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Static helpers for the AI companion chat. The per-role lists are indexed by ChatType.GetIndex.
/// </summary>
public class ChatHelper : MonoBehaviour
{
    static Coroutine pollingCoroutine;
    //轮询等待期间又请求了检查（发送或打开聊天），本轮结束时不停止
    static bool checkAgain;
    /// <summary>
    /// Only three slots, but GetIndex returns up to 4, so Taffy and Quinn would index out of range.
    /// </summary>
    public static List<int> unshow_message = new List<int>{ 0, 0, 0 };
    public static List<bool> chat_red_list = new List<bool> { false, false, false };
    /// <summary>
    /// 发送消息
    /// </summary>
    /// <param name="type"></param>
    /// <param name="text"></param>
    public static void SendMessage(int type, string text)
    {
        ChatSendClass info = new ChatSendClass();
        info.role = ChatType.GetType(type);
        info.content = text;
        info.style = ChatType.GetStyle(type);
        NetKit.Instance.Post<object>(
            path: "chat/sendAiMsg",
            requestData: info,
            (response) =>
            {
                if (response.IsSuccess)
                {
                    Debug.Log(JsonConvert.SerializeObject(response.Data));
                }
            }
        );
    }

    /// <summary>
    /// 发送初始化消息
    /// </summary>
    /// <param name="type"></param>
    public static void GetMessage(int type)
    {
        ChatetClass info = new ChatetClass();
        info.role = ChatType.GetType(type);
        info.style = ChatType.GetStyle(type);
        NetKit.Instance.Post<object>(
            path: "chat/initiateAi",
            requestData: info,
            (response) =>
            {
                if (response.IsSuccess)
                {
                    Debug.Log(JsonConvert.SerializeObject(response.Data));
                }
            }
        );
    }
    /// <summary>
    /// 发送重置消息
    /// </summary>
    /// <param name="type"></param>
    public static void ResetMessage(int type)
    {
        var req = new
        {
            role = ChatType.GetType(type)
        };

        NetKit.Instance.Post<object>(
            path: "chat/resetAiChat",
            requestData: req,
            (response) =>
            {
                if (response.IsSuccess)
                {
                    Debug.Log(JsonConvert.SerializeObject(response.Data));
                }
            }
        );
    }
    /// <summary>
    /// 启动 ChatHelper 检查
    /// </summary>
    public static void CheckReply()
    {
        if (DataMgr.ChatData.Value == null)
        {
            DataMgr.ChatData.Value = new List<ChatItem>();
        }

        // Only one polling loop runs at a time; the loop clears this field when it stops, which
        // lets a later call start polling again. A call while it runs makes it poll once more.
        if (pollingCoroutine == null)
        {
            pollingCoroutine = CrazyAsyKit.StartCoroutine(CheckReplyLoop());
        }
        else
        {
            checkAgain = true;
        }
    }
    private static IEnumerator CheckReplyLoop()
    {
        while (true)
        {
            // The Post is asynchronous. The callback may finish before or after the wait below,
            // and if no successful response arrives in time the loop stops, because this flag
            // stays true, unless CheckReply was called during the wait.
            bool shouldStop = true;
            checkAgain = false;
            NetKit.Instance.Post<List<ReplyItem>>(
            path: "chat/checkAiReply",
            requestData: null,
            (response) =>
            {
                if (response.IsSuccess)
                {
                    Debug.Log(JsonConvert.SerializeObject(response.Data));
                    for (int j = 0; j < response.Data.Count; j++)
                    {
                        if (response.Data[j].list.Count > 0)
                        {
                            for (int i = 0; i < response.Data[j].list.Count; i++)
                            {
                                string content = response.Data[j].list[i].content;
                                string role = response.Data[j].role;
                                var item = DataMgr.ChatData.Value.FirstOrDefault(c => c.role == role);
                                if (item == null)
                                {
                                    item = new ChatItem
                                    {
                                        role = role,
                                        content_list = new List<ChatText>()
                                    };

                                    DataMgr.ChatData.Value.Add(item);
                                }
                                // Counts messages that are queued but not yet shown. Each reply is
                                // revealed 2 s after the previous one (i = 0, 1, 2 gives 0, 2, 4
                                // s) and decremented when it appears.
                                unshow_message[ChatType.GetIndex(role)]++;
                                DOVirtual.DelayedCall(i * 2, () =>
                                {
                                    item.content_list.Add(new ChatText()
                                    {
                                        type = 1,
                                        text_content = content,
                                        chat_time = GameHelper.GetNowTime()
                                    });
                                    chat_red_list[ChatType.GetIndex(role)] = true;
                                    unshow_message[ChatType.GetIndex(role)]--;
                                    GameDispatcher.Instance.Dispatch(GameMsg.RefreshRedDot);
                                    GameDispatcher.Instance.Dispatch(GameMsg.LiveChange);
                                });
                            }
                        }
                        if (response.Data[j].status == "pending")
                        {
                            shouldStop = false;
                        }
                    }
                    // Saves right after the response, before the delayed messages are appended, so
                    // those messages are kept only by a later save.
                    DataMgr.ChatData.Save();
                }
            }
            );
            // Polls every 3 s while ChatUI is open and every 10 s otherwise.
            if (UIManager.Instance.IsExistUI("ChatUI"))
            {
                yield return new WaitForSeconds(3.0f);
            }
            else
            {
                yield return new WaitForSeconds(10.0f);
            }

            if (shouldStop && !checkAgain)
            {
                Debug.Log("检测到 status 为 done，停止轮询");
                // 清空引用，下次可以重新检查
                pollingCoroutine = null;
                yield break; // 中断协程
            }
        }
    }

    /// <summary>
    /// 获取聊天红点
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public static bool GetChatRed(int index = -1)
    {
        // A negative index checks whether any role has an unread marker.
        if (index >= 0)
        {
            return chat_red_list[index];
        }
        else
        {
            for (int i = 0; i < chat_red_list.Count; i++)
            {
                if (chat_red_list[i])
                {
                    return true;
                }
            }
            return false;
        }
    }
}
