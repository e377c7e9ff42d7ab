/*
 * Gets the current save object from DataMgr on each call, writes it back through
 * DataMgr.SaveObject.Save, and works out red-dot flags. Each flag compares a claimed-id list in
 * the save with reward rows from ConfigSystem and the player's level, play time or video count.
 * Saveobject is the save record itself: flags, counters, timestamps and claimed-id lists that
 * start with the defaults shown.
 */
using DG.Tweening;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

namespace GartaZa
{
    /// <summary>
    /// 数据存档
    /// </summary>
    public class SaveData
    {
        /// <summary>
        /// Re-read from DataMgr.SaveObject.Value on each GetSaveObject call, so a replaced object
        /// (a data clear or a cloud restore) is the one edited and saved.
        /// </summary>
        public static Saveobject _saveObject;

        #region 广告时间

        public static float pay_time = 0;
        public static float rm_time = 0;

        public static Saveobject GetSaveObject()
        {
            _saveObject = DataMgr.SaveObject.Value;
            return _saveObject;
        }

        /// <summary>
        /// Changes made on the object returned by GetSaveObject reach storage through this call.
        /// </summary>
        public static void SaveDataFunc()
        {
            DataMgr.SaveObject.Save();
        }

        #endregion

        #region 小红点

        /// <summary>
        /// 战斗通行证小红点
        /// </summary>
        /// <returns></returns>
        public static bool battlepassred()
        {
            // Free rewards are indexed from 1, and level L unlocks indices 1 to L, capped at the
            // number of Passportrewards rows. With level 3 and a free list of {1, 2}, index 3 is
            // missing and the method returns true.
            int _level = GameHelper.GetBattleLv();
            List<int> _record1 = GetSaveObject().battle_pass_freelist;
            for (int i = 1; i <= ConfigSystem.GetConfig<Passportrewards>().Count; i++)
            {
                if (_level >= i)
                {
                    if (!_record1.Contains(i))
                    {
                        return true;
                    }
                }
            }

            // The paid track counts only after the battle pass is bought, and it runs the same
            // level test against the paid claim list.
            if (GetSaveObject().is_get_battlepass)
            {
                List<int> _record2 = GetSaveObject().battle_pass_paylist;
                for (int i = 1; i <= ConfigSystem.GetConfig<Passportrewards>().Count; i++)
                {
                    if (_level >= i)
                    {
                        if (!_record2.Contains(i))
                        {
                            return true;
                        }
                    }
                }
            }

            // Reached when every unlocked index on the checked tracks is already claimed, when the
            // level is below 1, or when there are no reward rows.
            return false;
        }

        /// <summary>
        /// 闯关任务小红点
        /// </summary>
        /// <returns></returns>
        public static bool passtaskred()
        {
            List<int> _record = GetSaveObject().pass_task_record;
            for (int i = 0; i < ConfigSystem.GetConfig<PassingTask>().Count; i++)
            {
                // The level must be strictly above tol_num, so a row with tol_num 10 becomes
                // claimable at level 11. Claims are matched by task id, not by row index.
                if (GameHelper.GetLevel() > ConfigSystem.GetConfig<PassingTask>()[i].tol_num)
                {
                    if (!_record.Contains(ConfigSystem.GetConfig<PassingTask>()[i].id))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 时长任务小红点
        /// </summary>
        /// <returns></returns>
        public static bool timetaskred()
        {
            List<int> _record = GetSaveObject().time_task_record;
            for (int i = 0; i < ConfigSystem.GetConfig<Durationtasks>().Count; i++)
            {
                // tol_num is multiplied by 60 before the comparison, so a row with tol_num 5 needs
                // a game time of at least 300. Unlike the pass tasks, this test is inclusive.
                if (GameHelper.GetGameTime() >= ConfigSystem.GetConfig<Durationtasks>()[i].tol_num * 60)
                {
                    if (!_record.Contains(ConfigSystem.GetConfig<Durationtasks>()[i].id))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 广告任务小红点
        /// </summary>
        /// <returns></returns>
        public static bool AdTaskred()
        {
            List<int> _record = GetSaveObject().ad_task_record;
            for (int i = 0; i < ConfigSystem.GetConfig<ADTask>().Count; i++)
            {
                // Unlocks once the stored video watch count reaches tol_num, inclusive, so a row
                // with tol_num 3 counts at exactly 3 views.
                if (DataMgr.VideoWatchCount.Value >= ConfigSystem.GetConfig<ADTask>()[i].tol_num)
                {
                    if (!_record.Contains(ConfigSystem.GetConfig<ADTask>()[i].id))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Only the battle pass check feeds this combined flag; the task red-dot methods are not
        /// consulted here.
        /// </summary>
        public static bool getRed()
        {
            if (battlepassred())
            {
                return true;
            }

            return false;
        }

        #endregion
    }

    /// <summary>
    /// 存档数据类
    /// </summary>
    public class Saveobject
    {
        //购买战斗通行证？
        public bool is_get_battlepass = false;

        //购买游戏时长内应得金额
        public int _goldtime0 = 0;

        /// <summary>
        /// _goldtime0 to _goldtime4 are separate fields next to the _goldtime array, which has no
        /// initializer and stays null until something assigns it.
        /// </summary>
        public int _goldtime1 = 0;
        public int _goldtime2 = 0;
        public int _goldtime3 = 0;
        public int _goldtime4 = 0;
        public int[] _goldtime;
        //要保存的东西
        //购买格子？
        public bool have_slot = false;
        //战斗通行证时长
        public int battle_pass_time = 0;
        //观看广告cd
        public int _watch_ad_cd = 0;
        //当前UI第几层
        public int card_layer = 0;
        //当前升级转动牌顶，一共多少个
        public int all_card_numbers = 0;
        //登录天数
        public int login_day;
        // 注册时间
        public int login_hour = 0;
        //存储提现额度
        public int ch_people = 0;
        //存储提现额度
        public float ch_people_1 = 0;
        public float ch_people_2 = 0;
        //获取新手大礼包？
        public bool is_get_packreward = false;
        //是否移除广告
        public bool is_get_removead = false;
        //是否弹出自动收集
        public bool is_autopack_show = false;
        //记录首次弹出自动收集的时间
        public int is_autopack_show_day = 0;
        //开始游戏
        public long start_time = 0;
        //翻牌次数
        public int clear_number = 0;
        //去除广告时间
        public int remove_ad_time = 0;
        //统计翻黄卡是哪种类型
        public int this_time_cardtype = 0;

        /// <summary>
        /// With no initializer, this list is null on a fresh Saveobject, while the claim lists
        /// below start empty.
        /// </summary>
        public List<int> dark_Dayref;

        //战斗通行证是否领取
        public List<int> battle_pass_freelist = new List<int>();
        /// <summary>
        /// Paid-track claims are kept apart from free-track claims. battlepassred checks this list
        /// only when is_get_battlepass is true.
        /// </summary>
        public List<int> battle_pass_paylist = new List<int>();

        //闯关任务领取情况
        public List<int> pass_task_record = new List<int>();

        //时长任务领取情况
        public List<int> time_task_record = new List<int>();

        //广告任务领取情况
        public List<int> ad_task_record = new List<int>();

        //记录每次通关用道具情况
        public int[] usePropsNum = new int[3] { 0, 0, 0 };

        //记录提现历史记录
        public ApplePayClass max_pay_object = null;

        //存储存钱罐数据
        public float saveingpot_ch = 0;

        //存钱罐记录
        public List<SaveingPotClass> saveingpot_history = new List<SaveingPotClass>();

        // 战魂送礼 记录点击位置
        public int three_gift_got_index = 1;

        // 应用上一次存贮金额数据
        public float last_saveingpot_ch;

        /// <summary>
        /// These time fields have no initializer, so a fresh record holds 0 in each.
        /// </summary>
        public long failed_pack_time;

        public long last_got_three_gift_time;
        public bool is_get_ThreeDaysGift;

        /// ---------------------------------------------------------- 以下是商业性逻辑

        // 剩余奖励的次数
        public int watchRewardADnumbers;

        //记录获得数值
        public double watchRewardAD_value;

        public int LargeRewardNum;

        // 记录全屏视频播放次数，客户端主引用到这这个数值
        public int InterstitialPLayNum;

        public int TurnOffNumbers;
        public int TurnOffDay;

        // 一局内容关停时间
        public long TurnOffTime;

        /// <summary>
        /// The default is the text "null", not a null reference, so a null check does not catch the
        /// default value.
        /// </summary>
        public string attribution = "null";

        public int crush_egg_time = 0;
    }
}
