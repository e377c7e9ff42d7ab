using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// 极彩缤纷游戏结算数据结构
/// </summary>
public class SettleUp
{
    /// <summary>
    /// 结算状态：2：关卡通过 3：关卡不通过
    /// </summary>
    public int type;

    /// <summary>
    /// 游戏结果数据（类型string，为json字符串（中间游戏保存数据格式））
    /// </summary>
    public string result;
}

/// <summary>
/// 极彩缤纷游戏日志格式
/// </summary>
public class PlayLog
{
    /// <summary>
    /// 当前关卡
    /// </summary>
    public int level;

    /// <summary>
    /// 当前层数
    /// </summary>
    public int layer;

    /// <summary>
    /// 当前道具类型
    /// </summary>
    public int item_type;

    /// <summary>
    /// 总计道具数
    /// </summary>
    public int total_item;

    /// <summary>
    /// 移除道具数量
    /// </summary>
    public int remove_item;

    /// <summary>
    /// Always three entries unless the array is replaced, so indexes 0 to 2 are valid.
    /// </summary>
    public int[] item_costs = new int[3];

    public bool pass;

    public long begin_time;

    public long end_time;
}

/// <summary>
/// State of one card; every field except sheep_card round-trips through JSON.
/// </summary>
public class Card_item
{
    public int card_type;
    public float pos_x;
    public float pos_y;
    public int _layer;
    public bool can_click;
    public bool in_slot;
    public bool is_out;
    public bool is_gray;
    public int out_layer;

    /// <summary>
    /// Left out of JSON, so after loading this is null and must be relinked to a scene object.
    /// </summary>
    [JsonIgnore]
    public UnityEngine.GameObject sheep_card;

    public bool is_extra;
}

/// <summary>
/// 游戏成功数据模型
/// </summary>
public class SuccessData
{
    /// <summary>
    /// 是否胜利
    /// </summary>
    public bool IsWin;

    /// <summary>
    /// 额外筹码
    /// </summary>
    public float ch_number;

    public bool IsLevelSuccess;
    
    public bool IsH5Reward;
    /// <summary>
    /// 倍数
    /// </summary>
    public int rate;

    public int[] boost_array;
    public int level;
}

/// <summary>
/// 当日签到奖励数据
/// </summary>
public class GiftData
{
    /// <summary>
    /// 类型
    /// </summary>
    public List<int> type;

    /// <summary>
    /// 奖励
    /// </summary>
    public List<int> reward;

    public string uiName;
}
