using Newtonsoft.Json;
using System.Collections.Generic;

/*
// 聊天
方法	            路径	        请求体 JSON	            描述	            返回值
POST	chat/sendAiMsg	role：chat 角色  content:消息内容  style:角色人物性格  	用户向指定的chat发送一条消息请求	success success：方法是否响应是否成功  code：错误代码 0=成功；1=失败
POST	chat/initiateAi	role：chat 角色  style:角色人物性格  	启动用户和chat的对话的消息请求	success success：方法是否响应是否成功  code：错误代码 0=成功；1=失败
POST	chat/resetAiChat	role：chat 角色  	重置chat对话	success success：方法是否响应是否成功  code：错误代码 0=成功；1=失败
POST	chat/checkAiReply	 	检查是否有老公的回复	return role：chat 角色  list content：信息内容  type： 1= 语音信息  3= 图片信息  4= 视频信息；status 检测状态（pending:会话中, done:会话终止）
*/

public static class ChatType
{
    public const string Ainsley = "Ainsley";
    public const string Lacey = "Lacey";
    public const string Beatrice = "Beatrice";
    public const string Taffy = "Taffy";
    public const string Quinn = "Quinn";

    /// <summary>
    /// Out-of-range type values fall back to Ainsley; GetStyle and GetIndex also fall back to the
    /// first role.
    /// </summary>
    public static string GetType(int type)
    {
        switch (type)
        {
            case 0: return Ainsley;
            case 1: return Lacey;
            case 2: return Beatrice;
            case 3: return Taffy;
            case 4: return Quinn;
            default: return Ainsley;  // 默认值
        }
    }
    public static string GetStyle(int type)
    {
        switch (type)
        {
            case 0: return "playful";
            case 1: return "nurturing";
            case 2: return "confident";
            case 3: return "affectionate";
            case 4: return "reserved";
            default: return "playful";
        }
    }

    /// <summary>
    /// Unknown role names map to index 0, so their replies count toward Ainsley's marker.
    /// </summary>
    public static int GetIndex(string type) => type switch
    {
        Ainsley => 0,
        Lacey => 1,
        Beatrice => 2,
        Taffy => 3,
        Quinn => 4,
        _ => 0
    };
}
public class ChatItem
{
    [JsonProperty("role")]
    public string role; //角色
    [JsonProperty("content_list")]
    public List<ChatText> content_list;  //文本列表

}


public class ChatText
{
    [JsonProperty("type")]
    public int type; //类型  0为用户输入 1为文本 2为语音 3为图片 4为视频
    [JsonProperty("text_content")]
    public string text_content;  //文本
    [JsonProperty("chat_time")]
    public long chat_time;  //时间
}

/// <summary>
/// One entry of the chat/checkAiReply response. A status of "pending" keeps the polling going.
/// </summary>
public class ReplyItem
{
    [JsonProperty("role")]
    public string role { get; set; }

    [JsonProperty("list")]
    public List<ReplyContent> list { get; set; }

    [JsonProperty("status")]
    public string status { get; set; }
}
public class ReplyContent
{
    [JsonProperty("type")]
    public int type { get; set; }

    [JsonProperty("content")]
    public string content { get; set; }
}
