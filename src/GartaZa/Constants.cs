using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using PrivoVel.ConfigLoader;
using UnityEngine;
using UnityEngine.UI;

namespace GartaZa
{
    public static class UICtrlMsg
    {
        public const string NAME = "UICtrlMsg";
    
        /// <summary>
        /// GW -> GW, UI -> UI 的消息偏移量
        /// </summary>
        public const uint BASE = 0;

        private static uint cursor_OpenClose = GartaZa.UICtrlMsg.BASE + 130000;
        public static uint GameLoginUI_Close = cursor_OpenClose += 1;
        public static uint MainTabUI_Open = cursor_OpenClose += 1;
        public static uint MainTabUI_Close = cursor_OpenClose += 1;
        public static uint FirstRewardUI_Open = cursor_OpenClose += 1;
        public static uint FirstRewardUI_Close = cursor_OpenClose += 1;
        public static uint RateUsDialogUI_Open = cursor_OpenClose += 1;
        public static uint RateUsDialogUI_Close = cursor_OpenClose += 1;
        public static uint OpenBgUI_Open = cursor_OpenClose += 1;
        public static uint OpenBgUI_Close = cursor_OpenClose += 1;
        public static uint FXWndUI_Open = cursor_OpenClose += 1;
        public static uint FXWndUI_Close = cursor_OpenClose += 1;
        public static uint RewardAniUI_Open = cursor_OpenClose += 1;
        public static uint RewardAniUI_Close = cursor_OpenClose += 1;
        public static uint NetLoadingUI_Open = cursor_OpenClose += 1;
        public static uint NetLoadingUI_Close = cursor_OpenClose += 1;
        public static uint SCTipsUI_Open = cursor_OpenClose += 1;
        public static uint SCTipsUI_Close = cursor_OpenClose += 1;
        public static uint GameLoginUI_Open = cursor_OpenClose += 1;


        public static uint RewardboxUI_Open = cursor_OpenClose += 1;
        public static uint RewardboxUI_Close = cursor_OpenClose += 1;


        public static uint RewardUI_Open = cursor_OpenClose += 1;
        public static uint RewardUI_Close = cursor_OpenClose += 1;


        public static uint NewTaskUI_Open = cursor_OpenClose += 1;
        public static uint MenuUI_Open = cursor_OpenClose += 1;
        public static uint MenuUI_Close = cursor_OpenClose += 1;
        public static uint PlayUI_Close = cursor_OpenClose += 1;
        public static uint NewTaskUI_Close = cursor_OpenClose += 1;
        public static uint H5UI_Open = cursor_OpenClose += 1;
        public static uint H5UI_Close = cursor_OpenClose += 1;
        public static uint PrivacyUI_Open = cursor_OpenClose += 1;
        public static uint PrivacyUI_Close = cursor_OpenClose += 1;
        public static uint PlayUIFX = cursor_OpenClose += 1;
        public static uint RainPlayUI_Open = cursor_OpenClose += 1;
        public static uint RainPlayUI_Close = cursor_OpenClose += 1;
        public static uint OpenGameUI_Open = cursor_OpenClose += 1;
        public static uint OpenGameUI_Close = cursor_OpenClose += 1;
        public static uint SheepwindowUI_Open = cursor_OpenClose += 1;
        public static uint SheepwindowUI_Close = cursor_OpenClose += 1;
        public static uint BuyslotUI_Open = cursor_OpenClose += 1;
        public static uint BuyslotUI_Close = cursor_OpenClose += 1;
        public static uint BuygoldUI_Open = cursor_OpenClose += 1;
        public static uint BuygoldUI_Close = cursor_OpenClose += 1;
        public static uint LevelSuccessUI_Open = cursor_OpenClose += 1;
        public static uint LevelSuccessUI_Close = cursor_OpenClose += 1;
        public static uint ChoosePropUI_Open = cursor_OpenClose += 1;
        public static uint ChoosePropUI_Close = cursor_OpenClose += 1;
        public static uint AdcomingUI_Open = cursor_OpenClose += 1;
        public static uint AdcomingUI_Close = cursor_OpenClose += 1;
        public static uint MapViewUI_Open = cursor_OpenClose += 1;
        public static uint MapViewUI_Close = cursor_OpenClose += 1;
        public static uint PassunlockUI_Open = cursor_OpenClose += 1;
        public static uint PassunlockUI_Close = cursor_OpenClose += 1;
        public static uint GetTaskRewardUI_Open = cursor_OpenClose += 1;
        public static uint GetTaskRewardUI_Close = cursor_OpenClose += 1;
        public static uint PayloadingUI_Open = cursor_OpenClose += 1;
        public static uint PayloadingUI_Close = cursor_OpenClose += 1;
        public static uint MainUI_Open = cursor_OpenClose += 1;
        public static uint MainUI_Close = cursor_OpenClose += 1;
        public static uint PlayBgUI_Close = cursor_OpenClose += 1;


        public static uint SignInUI_Open = cursor_OpenClose += 1;
        public static uint SignInUI_Close = cursor_OpenClose += 1;


        public static uint ArrowGameUI_Open = cursor_OpenClose += 1;
        public static uint ArrowGameUI_Close = cursor_OpenClose += 1;
        public static uint MailUI_Open = cursor_OpenClose += 1;
        public static uint MailUI_Close = cursor_OpenClose += 1;
        public static uint WheelUI_Open = cursor_OpenClose += 1;
        public static uint WheelUI_Close = cursor_OpenClose += 1;
        public static uint PassViewUI_Open = cursor_OpenClose += 1;
        public static uint PassViewUI_Close = cursor_OpenClose += 1;
        public static uint PackrewardUI_Open = cursor_OpenClose += 1;
        public static uint PackrewardUI_Close = cursor_OpenClose += 1;
        public static uint PersonViewUI_Open = cursor_OpenClose += 1;
        public static uint PersonViewUI_Close = cursor_OpenClose += 1;
        public static uint GuideViewUI_Open = cursor_OpenClose += 1;
        public static uint GuideViewUI_Close = cursor_OpenClose += 1;
        public static uint TipsViewUI_Open = cursor_OpenClose += 1;
        public static uint TipsViewUI_Close = cursor_OpenClose += 1;
        public static uint ResurgenceUI_Open = cursor_OpenClose += 1;
        public static uint LuckyPackUI_Open = cursor_OpenClose += 1;
        public static uint LuckyPackUI_Close = cursor_OpenClose += 1;
        public static uint RecordViewUI_Open = cursor_OpenClose += 1;
        public static uint RecordViewUI_Close = cursor_OpenClose += 1;
        public static uint ThreeDaysGiftUI_Open = cursor_OpenClose += 1;
        public static uint ThreeDaysGiftUI_Close = cursor_OpenClose += 1;
        public static uint RewardMulNewUI_Open = cursor_OpenClose += 1;
        public static uint RewardMulNewUI_Close = cursor_OpenClose += 1;
        public static uint NewEndUI_Open = cursor_OpenClose += 1;
        public static uint NewEndUI_Close = cursor_OpenClose += 1;
        public static uint UnlockLevelUI_Open = cursor_OpenClose += 1;
        public static uint UnlockLevelUI_Close = cursor_OpenClose += 1;
        public static uint AlubumUI_Open = cursor_OpenClose += 1;
        public static uint AlubumUI_Close = cursor_OpenClose += 1;
        public static uint AlbumDetailUI_Open = cursor_OpenClose += 1;
        public static uint AlbumDetailUI_Close = cursor_OpenClose += 1;
        public static uint LiveUI_Open = cursor_OpenClose += 1;
        public static uint LiveUI_Close = cursor_OpenClose += 1;
        public static uint LiveDetailUI_Open = cursor_OpenClose += 1;
        public static uint LiveDetailUI_Close = cursor_OpenClose += 1;
        public static uint SecretAlbumsUI_Open = cursor_OpenClose += 1;
        public static uint SecretAlbumsUI_Close = cursor_OpenClose += 1;
        public static uint SecretGiftViewUI_Open = cursor_OpenClose += 1;
        public static uint SecretGiftViewUI_Close = cursor_OpenClose += 1;
        public static uint SecretUnlockUI_Open = cursor_OpenClose += 1;
        public static uint SecretUnlockUI_Close = cursor_OpenClose += 1;
        public static uint SecretAlbumsNextUI_Open = cursor_OpenClose += 1;
        public static uint SecretAlbumsNextUI_Close = cursor_OpenClose += 1;
        public static uint SecretDetailUI_Open = cursor_OpenClose += 1;
        public static uint SecretDetailUI_Close = cursor_OpenClose += 1;
        public static uint VipClubViewUI_Open = cursor_OpenClose += 1;
        public static uint VipClubViewUI_Close = cursor_OpenClose += 1;
        public static uint LiveUnlockUI_Open = cursor_OpenClose += 1;
        public static uint LiveUnlockUI_Close = cursor_OpenClose += 1;
        public static uint SubUnlockUI_Open = cursor_OpenClose += 1;
        public static uint SubUnlockUI_Close = cursor_OpenClose += 1;
        public static uint ScAlbumLockUI_Open = cursor_OpenClose += 1;
        public static uint ScAlbumLockUI_Close = cursor_OpenClose += 1;
        public static uint UnlockTipsUI_Open = cursor_OpenClose += 1;
        public static uint UnlockTipsUI_Close = cursor_OpenClose += 1;
        public static uint NetworkErrorTipsUI_Open = cursor_OpenClose += 1;
        public static uint NetworkErrorTipsUI_Close = cursor_OpenClose += 1;
        public static uint GoldRewardUI_Open = cursor_OpenClose += 1;
        public static uint GoldRewardUI_Close = cursor_OpenClose += 1;
        public static uint ChatChooseUI_Open =cursor_OpenClose += 1;
        public static uint ChatChooseUI_Close =cursor_OpenClose += 1;
        public static uint ChatUI_Open =cursor_OpenClose += 1;
        public static uint ChatUI_Close =cursor_OpenClose += 1;
        public static uint ChatNumberUI_Open =cursor_OpenClose += 1;
        public static uint ChatNumberUI_Close =cursor_OpenClose += 1;
        public static uint ChatUnlockUI_Open =cursor_OpenClose += 1;
        public static uint ChatUnlockUI_Close =cursor_OpenClose += 1;
        public static uint LanguageViewUI_Open = cursor_OpenClose += 1;
        public static uint LanguageViewUI_Close = cursor_OpenClose += 1;
        public static uint UnlockLevelNewUI_Open = cursor_OpenClose += 1;
        public static uint UnlockLevelNewUI_Close = cursor_OpenClose += 1;
        public static uint BroadcastUI_Open = cursor_OpenClose += 1;
        public static uint BroadcastUI_Close = cursor_OpenClose += 1;
        public static uint EggUI_Open = cursor_OpenClose += 1;
        public static uint EggUI_Close = cursor_OpenClose += 1;
        public static uint PettyAwardUI_Open = cursor_OpenClose += 1;
        public static uint PettyAwardUI_Close = cursor_OpenClose += 1;
        public static uint StatementViewUI_Open = cursor_OpenClose += 1;
        public static uint StatementViewUI_Close = cursor_OpenClose += 1;
        public static uint GameAgainUI_Open =cursor_OpenClose += 1;
        public static uint GameAgainUI_Close =cursor_OpenClose += 1;
        public static uint ArrowThemeUI_Open =cursor_OpenClose += 1;
        public static uint ArrowThemeUI_Close =cursor_OpenClose += 1;
        public static uint RedeemCodeUI_Open =cursor_OpenClose += 1;
        public static uint RedeemCodeUI_Close =cursor_OpenClose += 1;
        public static uint ArrowTipsUI_Open =cursor_OpenClose += 1;
        public static uint ArrowTipsUI_Close = cursor_OpenClose += 1;
        public static uint MakeupConfirmUI_Close =cursor_OpenClose += 1;
        public static uint MakeupConfirmUI_Open =cursor_OpenClose += 1;
        public static uint SaveingPotUI_Open = cursor_OpenClose += 1;
        public static uint SaveingPotUI_Close = cursor_OpenClose += 1;
        public static uint ArrowSettingUI_Open = cursor_OpenClose += 1;
        public static uint ArrowSettingUI_Close = cursor_OpenClose += 1;
        public static uint ArrowGameResultUI_Open = cursor_OpenClose += 1;
        public static uint ArrowGameResultUI_Close = cursor_OpenClose += 1;
        
        private static uint Cursor_BASE = GartaZa.UICtrlMsg.BASE + 0;
    }
}

//ADTask
namespace GartaZa
{
    [ConfigKey("ADTasks", true)]
    public class ADTask
    {
        public int id;
        public string text_read;
        public int tol_num;
        public int reward_num;       
        public bool is_get;  //是否已领取
        public int[] Boost;
        public int[] weight;
    }
}

namespace GartaZa
{
    [ConfigKey("BackgroundImage", true)]
    public class BackgroundImage
    {
        public int id;
        public string FeatureModule;//功能模块
        public string des_key;//描述表述文件key
        public string Name; //图标显示
    }

}


namespace GartaZa
{
    public class BoardModel
    {
        public List<Board> dataList;
    }
    public class Board
    {    
        public int[][] vector2;
        public int[] offset;
    }
}

namespace GartaZa
{
    public class StackedModel
    {
        public List<Stacked> dataList;
    }
    public class Stacked
    {
        public int[] site;
        public int[] offset;
        public int num;
    }
}

//公共配置
//Common
namespace GartaZa
{
    [ConfigKey("Common", false)]
    public class CommonModel
    {
        /// <summary>
        /// 开始初始道具数量
        /// </summary>
        public int InitialNum;
        /// <summary>
        /// 手动登录下载惩罚时间 分
        /// </summary>
        public int[] inlineLoginDown;
        /// <summary>
        /// 手动登录最小间隔 分
        /// </summary>
        public int inlineMin;
        /// <summary>
        /// 金币购买道具价格
        /// </summary>
        public int Purchaseprops;
        /// <summary>
        /// 赠金概率：整数0->100
        /// </summary>
        public int rewardrate;
        /// <summary>
        /// 复活金币
        /// </summary>
        public int RevivalCoins;
        /// <summary>
        /// 最大刷新
        /// </summary>
        public int[] wheelTimes;
        /// <summary>
        /// 通行礼包时长(小时)
        /// </summary>
        public float Passportgift;
        /// <summary>
        /// 通行礼包时长(小时)
        /// </summary>
        public float Passportgift2;
   
        /// <summary>
        /// 像素间距
        /// </summary>
        public float addspace;
        /// <summary>
        /// 像素间距
        /// </summary>
        public float addspace2;
        /// <summary>
        /// 播放广告次数
        /// </summary>
        public int playtimes;
        /// <summary>
        /// 插页广告广告类型：0 admob， 1 Applovin
        /// </summary>
        public int interstitialtype;
        /// <summary>
        /// 大厅赠金广告观看奖励次数
        /// </summary>
        public int lobbyrewrdtime;
        /// <summary>
        /// 游戏内刷新赠金概率：整数0->100
        /// </summary>
        public int roomrewardrate;
        /// <summary>
        /// 活动次数
        /// </summary>
        public int Activetimes;
        /// <summary>
        /// 大厅出现广告或点击奖励概率：整数0->100000
        /// </summary>
        public int adrate;
        /// <summary>
        /// 游戏出现广告或点击奖励概率：整数0->100000
        /// </summary>
        public int roomrate;
        /// <summary>
        /// appflyer send-limit
        /// </summary>
        public float afSendLimit;
        /// <summary>
        /// appflyer send-num
        /// </summary>
        public float afSendNum;
        /// <summary>
        /// 安装奖励最大插页出现次数限制，插页
        /// </summary>
        public int rewardinsertion;
        /// <summary>
        /// 升级AddSpace权限层级
        /// </summary>
        public int AddSpaceLevel;
        /// <summary>
        /// RemoveADsPack 购买显示时长 按小时
        /// </summary>
        public int RemoveADsPackDuration;
        /// <summary>
        /// RemoveADsPack 购买显示有效时间
        /// </summary>
        public int RemoveADsPackPopup;
        /// <summary>
        /// 联系客服
        /// </summary>
        public string contactUs;
        /// <summary>
        /// 解锁金币买秘密画廊
        /// </summary>
        public int[] UnlockSecret;
        /// <summary>
        /// 解锁金币买直播间
        /// </summary>
        public int[] UnlockLive;
        /// <summary>
        /// 直播间是否开放 0  关闭 1 开放
        /// </summary>
        public int Live;
        /// <summary>
        /// 秘密画廊是否开放 0  关闭 1 开放
        /// </summary>
        public int Secret;
        /// <summary>
        /// 棋子指引title是否开放 0  关闭 1 开放
        /// </summary>
        public int Assitant;
        /// <summary>
        /// 直播间预览 0 200
        /// </summary>
        public int LivePreview;
        /// <summary>
        /// 秘密画廊预览 0：200
        /// </summary>
        public int SecretPreview;
        /// <summary>
        /// 棋子指引预览 0：200
        /// </summary>
        public int AssitantPreview;
        /// <summary>
        /// 大厅出现指引概率 0-10000
        /// </summary>
        public int HomeGuideRate;
        /// <summary>
        /// 关卡出现指引概率
        /// </summary>
        public int roomGuideRate;
        /// <summary>
        /// vip礼包新手指引 0关 1开
        /// </summary>
        public int VIPGuide;
        /// <summary>
        /// vip礼包新手指引概率 0-10000
        /// </summary>
        public int VIPGuideRate;
        /// <summary>
        /// 大厅插页广告及游戏后出插页
        /// </summary>
        public int HomeInterstitialAd;
        /// <summary>
        /// 免费领取按钮
        /// </summary>
        public int FreeClaims;
        /// <summary>
        /// ‌无按钮‌：
        /// </summary>
        public int non;
        /// <summary>
        /// 付费入口礼包倒计时概率
        /// </summary>
        public int TurnOffPackRate;
        /// <summary>
        /// 黑暗赠金概率
        /// </summary>
        public int TurnOffRewardsRate;
        /// <summary>
        /// 黑暗赠金cd
        /// </summary>
        public int TurnOffRewardsCD;
        /// <summary>
        /// 黑暗赠金 可领取次数
        /// </summary>
        public int TurnOffRewardslimit;
        /// <summary>
        /// 金币激活条件
        /// </summary>
        public int PayRate;
        /// <summary>
        /// 大厅弹窗次数
        /// </summary>
        public int FreeMessages;
        /// <summary>
        /// 前n个关打开bk
        /// </summary>
        public int[] CoinsAccess;
        /// <summary>
        /// 广告大于多少次开bk
        /// </summary>
        public int AdAccess;
        /// <summary>
        /// 测试 AI助手用，需要提审上线，确保不要被抓
        /// </summary>
        public int UnlockAIAssistant;
        /// <summary>
        /// ClearRAM
        /// </summary>
        public int ClearRAM;
        /// <summary>
        /// 有金币才能开资源下载
        /// </summary>
        public int CoinsDownload;
        /// <summary>
        /// 资源版本，会和cdn资源路径拼接
        /// </summary>
        public string ResVersion;
        /// <summary>
        /// 多模态 切换语言 切换货币类型
        /// </summary>
        public int MultiModal;
        /// <summary>
        /// 广告轮数 0，2，5，10
        /// </summary>
        public int[] eggReward;
        /// <summary>
        /// cd小时
        /// </summary>
        public int eggCD ;
        /// <summary>
        /// 资源版本，会和cdn资源路径拼接
        /// </summary>
        public string ResVersion1;
        /// <summary>
        /// 是否自然量用户 1-缓存区0-自带暗卡区
        /// </summary>
        public int IsOrganic;
        /// <summary>
        /// 消除方式开关
        /// </summary>
        public int propswitch;
        /// <summary>
        /// 飞行方式开关
        /// </summary>
        public int flyswitch ;
        /// <summary>
        /// 坐标偏移值2d3d
        /// </summary>
        public int[] WVOffset;
        /// <summary>
        /// 第二类刷新间隔
        /// </summary>
        public int[] darkWVRefreshtime2;
        /// <summary>
        /// 触发间隔
        /// </summary>
        public int[] darkWVRefreshtime;
        /// <summary>
        /// 自动1234游戏下方 //防止误触，要加点间距
        /// </summary>
        public int[] propCoord;
        /// <summary>
        /// 多种类型自动刷新-次
        /// </summary>
        public int[] darkWVDailyrefreshtimes;
        /// <summary>
        /// wv开关
        /// </summary>
        public int WVswitch;
        /// <summary>
        /// 10s刷新 15s刷新
        /// </summary>
        public int[] WVClickAddTime;
        /// <summary>
        /// 一个元素飞过来概率
        /// </summary>
        public int flyCtRate;
        /// <summary>
        ///  Hnew和others H5页面展示按钮
        /// </summary>
        public int otherH5switch;
        /// <summary>
        /// 几次type2 刷新几次4
        /// </summary>
        public int H5Refreshtime;
        /// <summary>
        /// type4H5出现的概率%
        /// </summary>
        public int darkThoughProbability;
        /// <summary>
        /// type4每日最多出现几次
        /// </summary>
        public int Dailyrefreshtimes;
        /// <summary>
        /// 小额赠金概率
        /// </summary>
        public int Smallrewardsrate;
        /// <summary>
        /// 储钱罐开关
        /// </summary>
        public int PiggyBankSwitch;//toggle
        /// <summary>
        /// 小猪过期解锁(小时) 储钱罐到期解锁
        /// </summary>
        public int ExpiryUnlock;
        /// <summary>
        /// 余额过期期限(小时) 兑换余额的有效期，过期自动转为小猪金币
        /// </summary>
        public int BalanceExpired;
        /// <summary>
        /// 虚实金兑换开关 Exchange冷却时间 兑换开关toggle
        /// </summary>
        public int ExchangeModeToggle;//toggle
        /// <summary>
        /// 实金兑换方式 开关2
        /// </summary>
        public int ExchangeProcessMode;
        /// <summary>
        /// 虚实金兑换方式 开关1
        /// </summary>
        public int CHProcessMode;//toggle
        /// <summary>
        /// 储钱罐小猪道具获取CD时间(小时)
        /// </summary>
        public int PiggyPropCD;
        /// <summary>
        /// 储钱道具和券数量关系 1：100 小猪道具数量：本次兑换数量
        /// </summary>
        public int SmallReward;//整倍数
        /// <summary>
        /// 兑换处理中滚动最大时间 动画的加速持续时间(秒)
        /// X- WwalaccelerationCD 动画的加速持续时间(秒)
        /// </summary>
        public int ProcessingTime;
        /// <summary>
        /// 商品加速持续时间(秒)
        /// </summary>
        public int WwalaccelerationCD;
        /// <summary>
        /// 实金兑换账户门槛(分)
        /// </summary>
        public int[] inlineInitNum;
        /// <summary>
        /// 虚金兑换(小猪)
        /// </summary>
        public int[] BalanceExchange;
        /// <summary>
        /// 实金兑换(小猪)
        /// </summary>
        public int[] PotExchange;
        /// <summary>
        /// 兑换按钮，变回绿色的等待时间(秒)
        /// </summary>
        public int exchangeCD = 120;
        /// <summary>
        /// 收支明细界面广告显示 0 关闭 1打开
        /// </summary>
        public int StatementSwitch;//toggle
        /// <summary>
        /// 模板缓存消除 处于彩蛋模板根据概率缓存优先消除
        /// </summary>
        public int WVChance;
        /// <summary>
        /// Redeemcode的指引文本 X
        /// </summary>
        public string X_Redeemcode;
        /// <summary>
        /// Shop打开网页指引 x
        /// </summary>
        public string X_ShopURL;
    }
}

//Durationtasks
namespace GartaZa
{
    [ConfigKey("Durationtasks", true)]
    public class Durationtasks
    {
        public int id;
        public string text_read;
        public int tol_num;
        public int reward_num;       
        public bool is_get;  //是否已领取
        public int[] Boost;
        public int[] weight;
    }
}

//TurnOffRewards
namespace GartaZa
{
    [ConfigKey("TurnOffRewards", true)]
    public class TurnOffRewards
    {
        public int Reward_Type;
        public float quantity;
        public int weight;
    }
}

//Withdraw_User_Pool
namespace GartaZa
{
    [ConfigKey("exBrPool", true)]
    public class exBrPool
    {
        public int id;

        public string user_name;

        public string amount;
    }

    /// <summary>
    /// 提现名单配置读取解析 直接数据存进pdb无需解析
    /// </summary>
    public class exBrPoolModel
    {
        public static List<string> config_name_list;
        public static List<string> config_money_list;
    }
}

//Withdraw_User_Pool
namespace GartaZa
{
    [ConfigKey("exBrPool_2", true)]
    public class exBrPool_2
    {
        public int id;

        public string user_name;

        public string amount;
    }

    /// <summary>
    /// 提现名单配置读取解析 直接数据存进pdb无需解析
    /// </summary>
    public class exBrPoolModel2
    {
        public static List<string> config_name_list;
        public static List<string> config_money_list;
    }
}

//Withdraw_User_Pool
namespace GartaZa
{
    [ConfigKey("LevelAttempts", true)]
    public class LevelAttempts
    {
        public int id;

        public string user_name;

        public string amount;
    }

    /// <summary>
    /// 提现名单配置读取解析 直接数据存进pdb无需解析
    /// </summary>
    public class LevelAttemptsModel
    {
        public static List<string> config_name_list;
        public static List<string> config_money_list;
    }
}

//ExchangeRate
namespace GartaZa
{
    [ConfigKey("ExchangeRate", true)]
    public class ExchangeRate
    {
        public int ID; //id
        public List<string> CountryKey; //国家标识可选项
        public float Multi; //外币兑换比例
        public string Payicon; //付费入口上显示的币种Icon
        public string Currency; //货币类型
    }
}

namespace GartaZa
{
    public class GameConfigModel
    {
        public Dictionary<int, List<GameBoard>> game_conf = new Dictionary<int, List<GameBoard>>();
    }
    public class GameBoard
    {
        public int level;
        public string board;
        public string stacked;
        public int item_type;
    }

}


//GameUrls
namespace GartaZa
{
    /// <summary>
    /// 配置读取解析
    /// </summary>
    public class GameUrlsModel
    {
        public static GameUrls GetData(int id)
        {
            return ConfigSystem.GetConfig<GameUrls>().FirstOrDefault(makeup=>makeup.id == id);
        }

    }
}



//GameUrls
namespace GartaZa
{
    [ConfigKey("GameUrls", true)]
    public class GameUrls
    {
        [JsonProperty("id")] 
        public int id;
        [JsonProperty("webLink")] 
        public string webLink;
        /// <summary>
        /// 0 打开h5，2：自然量，3：首次启动或者三天后启动使用
        /// </summary>
        [JsonProperty("webType")] 
        public int webType;
        /// <summary>
        /// 任务倒计时
        /// </summary>
        [JsonProperty("probability")] 
        public int probability;
        /// <summary>
        /// 每日总刷新
        /// </summary>
        [JsonProperty("refreshMax")] 
        public int refreshMax;
        /// <summary>
        /// darkwebTimes
        /// </summary>
        [JsonProperty("darkWebTimesCT")] 
        public int darkWebTimesCT;
        /// <summary>
        /// webviewType  0-关闭1-刷棕色消除2-模板匹配消除类型3-模板匹配不消除糖类型 4-无限scroll列表分类类型
        /// </summary>
        [JsonProperty("wvType")] 
        public int wvType;
        /// <summary>
        /// webviewtrough 无消除完整模式方法，0使用1东方fnet使用
        /// </summary>
        [JsonProperty("wvthrough")] 
        public int wvthrough;
        /// <summary>
        /// type4替代，避免出现不可点击元素 0关闭 
        /// </summary>
        [JsonProperty("isMagic")] 
        public int isMagic;
        /// <summary>
        /// 同一个工具一段时间来过2次发生刷新概率
        /// </summary>
        [JsonProperty("darkWebTimesCT2")] 
        public int darkWebTimesCT2;
        /// <summary>
        /// 一天刷新一次
        /// </summary>
        [JsonProperty("darkWVRefreshtime")] 
        public int[] darkWVRefreshtime;
        /// <summary>
        /// 多种类型自动刷新-次
        /// </summary>
        [JsonProperty("darkWVDailyrefreshtimes")] 
        public int darkWVDailyrefreshtimes;
        /// <summary>
        /// 10s刷新 15s刷新
        /// </summary>
        [JsonProperty("WVClickAddTime")] 
        public int WVClickAddTime;
        /// <summary>
        /// 坐标偏移值2d3d
        /// </summary>
        [JsonProperty("WVOffset")] 
        public int WVOffset;
    }
}

//Language
namespace GartaZa
{
    [ConfigKey("Language", true)]
    public class LanguageTable
    {
        public int id;
        public string key;
        public string en;
        public string fr;
        public string de;
        public string es;
        public string pt;
        public string ja;
        public string ko;
        public string ru;
      
    }
}

//LargerewardNum
namespace GartaZa
{
    [ConfigKey("LargerewardNum", true)]
    public class LargerewardNum
    {
        public int id;
        public float[] nor_1;
        public float[] nor_2;
        public float[] nor_3;
        public float rv_1;
        public float rv_2;
        public float rv_3;
        public int[] Boost_1;
        public int[] Boost_2;
        public int[] Boost_3;
        public int[] weight_1;
        public int[] weight_2;
        public int[] weight_3;
    }
}

//LevelUnlock
namespace GartaZa
{
    [ConfigKey("LevelUnlock", true)]
    public class LevelUnlock
    {
        public int LeveType;//ID
        public string Name;//图标
        public int GoldCoins;//金币解锁价格 
        public int PassCoins;//通行证等级解锁价格
    }

}


//LevelUnlock
namespace GartaZa
{
    [ConfigKey("LevelUnlock_A", true)]
    public class LevelUnlock_A
    {
        public int LeveType;//ID
        public string Name;//图标
        public int GoldCoins;//金币解锁价格 
        public int PassCoins;//通行证等级解锁价格
    }

}

//Live
namespace GartaZa
{
    [ConfigKey("Live", true)]
    public class Live
    {
        public int Progress;//进度
        public string Name;//图标显示
        public int GoldCoins;//金币解锁价格 
        public int AD;//广告解锁次数
        public int CD;//转账等待时长 分
        public int SubscribeUnlock;//订阅解锁
    }
}

namespace GartaZa
{
    [ConfigKey("Live_A", true)]
    public class Live_A
    {
        public int Progress;//进度
        public int SubscribeUnlock;//订阅解锁
        public string Name;//图标显示
        public int GoldCoins;//金币解锁价格 
        public int AD;//广告解锁次数
        public int CD;//转账等待时长 分
    }
}

namespace GartaZa
{
    [ConfigKey("FreeImageLibrary", true)]
    public class FreeImageLibrary
    {
        public int id;
        public string Name;//图标
        public int State;//显示状态
    }
}

//ADImageLibrary
namespace GartaZa
{
    [ConfigKey("ADImageLibrary", true)]
    public class ADImageLibrary
    {
        public int id;
        public string Name;//图标
        public int State;//显示状态
        public int GoldCoins;//解锁价格
    }

}


//SpecialImageLibrary
namespace GartaZa
{
    [ConfigKey("SpecialImageLibrary", true)]
    public class SpecialImageLibrary
    {
        public int id;
        public string Name;//图标
        public int State;//显示状态
        public int GoldCoins;//解锁价格
    }
}

//VIPImageLibrary
namespace GartaZa
{
    [ConfigKey("VIPImageLibrary", true)]
    public class VIPImageLibrary
    {
        public int id;
        public string Name;//图标
        public int State;//显示状态
        public int GoldCoins;//解锁价格
    }
}

namespace GartaZa
{
    [ConfigKey("FreeImageLibrary_A", true)]
    public class FreeImageLibrary_A
    {
        public int id;
        public string Name;//图标
        public int State;//显示状态
    }
}

//ADImageLibrary
namespace GartaZa
{
    [ConfigKey("ADImageLibrary_A", true)]
    public class ADImageLibrary_A
    {
        public int id;
        public string Name;//图标
        public int State;//显示状态
        public int GoldCoins;//解锁价格
    }

}


//SpecialImageLibrary
namespace GartaZa
{
    [ConfigKey("SpecialImageLibrary_A", true)]
    public class SpecialImageLibrary_A
    {
        public int id;
        public string Name;//图标
        public int State;//显示状态
        public int GoldCoins;//解锁价格
    }
}

//VIPImageLibrary
namespace GartaZa
{
    [ConfigKey("VIPImageLibrary_A", true)]
    public class VIPImageLibrary_A
    {
        public int id;
        public string Name;//图标
        public int State;//显示状态
        public int GoldCoins;//解锁价格
    }
}

namespace GartaZa
{
    /// <summary>
    /// 配置读取解析
    /// </summary>
    public class MakeupModel 
    {
        public static Makeup GetData(int id)
        {
            return ConfigSystem.GetConfig<Makeup>().FirstOrDefault(makeup=>makeup.id == id);
        }

    }
}



namespace GartaZa
{
    [ConfigKey("makeup", true)]
    public class Makeup
    {
        public int id;
        /// <summary>
        /// 道具需求 -1跳过
        /// </summary>
        public int item_need; //"道具需求 -1跳过"字段外，其他字段均 >=0  >=0
        /// <summary>
        /// 是否一次性任务 1是 0否
        /// </summary>
        public bool is_onetime; //是否一次性任务 1是 0否
        /// <summary>
        /// 任务需求 -1跳过
        /// </summary>
        public int task_need;//任务需求 -1跳过
        /// <summary>
        /// 广告需求 -1跳过
        /// </summary>
        public int ad_need;//广告需求 -1跳过
        /// <summary>
        /// 购买道具 -1跳过
        /// </summary>
        public int item;//购买道具 -1跳过
        /// <summary>
        /// 通关关卡 -1跳过
        /// </summary>
        public int levels_need;//通关关卡 -1跳过
        /// <summary>
        /// 广告观看降低
        /// </summary>
        public int AD_Down;
        /// <summary>
        /// 广告观看降低次数上限
        /// </summary>
        public int AD_Limit_times;
        /// <summary>
        /// 登录分钟降低。反向随机
        /// </summary>
        public int Login_Limit_times;
        /// <summary>
        /// 当前激活登录时间=当前时间减去登录时间。按负反随机
        /// </summary>
        public int Active_time;
        /// <summary>
        /// 当前激活时间降低
        /// </summary>
        public int Active_time_Down;
        /// <summary>
        /// 当前激活时间降低次数上限
        /// </summary>
        public int Active_Limit_times;
        /// <summary>
        /// redeemcode
        /// </summary>
        public string[] T_Redeemcode;
        /// <summary>
        /// shop商城链接，视频解锁
        /// </summary>
        public string T_ShopURL;
    }
}

namespace GartaZa
{
    /// <summary>
    /// 配置读取解析
    /// </summary>
    public class MakeupModel_2 
    {
        public static Makeup_2 GetData(int id)
        {
            return ConfigSystem.GetConfig<Makeup_2>().FirstOrDefault(makeup=>makeup.id == id);
        }

    }
}



namespace GartaZa
{
    [ConfigKey("makeup_2", true)]
    public class Makeup_2
    {
        public int id;
        /// <summary>
        /// 道具需求 -1跳过
        /// </summary>
        public int item_need; //"道具需求 -1跳过"字段外，其他字段均 >=0  >=0
        /// <summary>
        /// 是否一次性任务 1是 0否
        /// </summary>
        public bool is_onetime; //是否一次性任务 1是 0否
        /// <summary>
        /// 任务需求 -1跳过
        /// </summary>
        public int task_need;//任务需求 -1跳过
        /// <summary>
        /// 广告需求 -1跳过
        /// </summary>
        public int ad_need;//广告需求 -1跳过
        /// <summary>
        /// 购买道具 -1跳过
        /// </summary>
        public int item;//购买道具 -1跳过
        /// <summary>
        /// 通关关卡 -1跳过
        /// </summary>
        public int levels_need;//通关关卡 -1跳过
        /// <summary>
        /// 广告观看降低
        /// </summary>
        public int AD_Down;
        /// <summary>
        /// 广告观看降低次数上限
        /// </summary>
        public int AD_Limit_times;
        /// <summary>
        /// 登录分钟降低。反向随机
        /// </summary>
        public int Login_Limit_times;
        /// <summary>
        /// 当前激活登录时间=当前时间减去登录时间。按负反随机
        /// </summary>
        public int Active_time;
        /// <summary>
        /// 当前激活时间降低
        /// </summary>
        public int Active_time_Down;
        /// <summary>
        /// 当前激活时间降低次数上限
        /// </summary>
        public int Active_Limit_times;
        //重置时长 2Z
        public int Reset_time;
        /// <summary>
        /// 翻倍比例 1.2代表1.2倍 2Z
        /// </summary>
        public float ADIncrease;
        /// <summary>
        /// 激活付费进入礼包  2Z
        /// </summary>
        public int PayIncrease;
        /// <summary>
        /// redeemcode
        /// </summary>
        public string[] C_Redeemcode;
        /// <summary>
        /// shop商城链接，视频解锁
        /// </summary>
        public string C_ShopURL;
    }
}

//在线奖励
namespace GartaZa
{
    [ConfigKey("OnlineRewards", true)]
    public class OnlineRewards
    {
    
        public int OnlineLimitNum;//累计领取次数，在线启动时+1，凌晨归零
        public int OnlineCountTime; //多少分钟可领取，从在线启动算起
        public int OnlineAward;     //奖励金额
    }
}

//PassingTasks
namespace GartaZa
{
    /// <summary>
    /// 通行证任务配表
    /// </summary>
    [ConfigKey("PassingTasks", true)]
    public class PassingTask
    {
        public int id;
        public string text_read;
        public int tol_num;
        public int reward_num;       
        public bool is_get;  //是否已领取
        public int[] Boost;
        public int[] weight;
    }
}

namespace GartaZa
{
    [ConfigKey("Passportrewards", true)]
    public class Passportrewards
    {
        public int id;
        public int Eliminating_quantity; //当前进度
        public int Free_rewards_num; //免费奖励数量
        public int Free_rewards_type;//免费奖励类型
        public int Paid_rewards_num ;//付费奖励数量
        public int Paid_rewards_type;//付费奖励类型
        public int Passportrewards_CD;//CD
        public int[] Boost;
        public int[] weight;
    }
}

namespace GartaZa
{
    [ConfigKey("Paidcoins", true)]
    public class Paidcoins
    {
        public int id;
        /// <summary>
        /// 实际获得金币
        /// </summary>
        public int Actual_coins;
        /// <summary>
        /// 折扣率
        /// </summary>
        public int Discount_rate;
        /// <summary>
        /// 付费金额 原价
        /// </summary>
        public float Payment_amount;
        /// <summary>
        /// 倒计时付费价格
        /// </summary>
        public float Payment_amount2;
        /// <summary>
        /// 领取条件及CD
        /// </summary>
        public int receive_CD;
        /// <summary>
        /// 是否付费 0 免费
        /// </summary>
        public bool is_paid;
        /// <summary>
        /// SKU
        /// </summary>
        public string SKU;
    }
}

//大厅 多重礼包
namespace GartaZa
{
    [ConfigKey("Multigift", true)]
    public class Multigift
    {
        public float  Paid_price;
        public float Paid_price2;
        public int coins_quantity;//(原价金币数量);
        public int[] props_type;
        public int[] props_quantity;
    }
}

namespace GartaZa
{
    [ConfigKey("rewardNum", true)]
    public class RewardNum
    {
        public int id;
        public int[] ch_1;
        public int[] ch_2;
        public int[] ch_3;
        public float[] nor_1;
        public float[] nor_2;
        public float[] nor_3;
        public float rv_1;
        public float rv_2;
        public float rv_3;
        public int[] Boost_1;
        public int[] Boost_2;
        public int[] Boost_3;
        public int[] weight_1;
        public int[] weight_2;
        public int[] weight_3;
    }
}
