/*
 * Boots the game from a scene object. Awake hides the in-game debug console, starts the ad kit,
 * runs the launcher, records the bootstrap step of the login funnel, then registers the test tools
 * and starts the GM network tool and data storage. OnLauncher loads localized text and creates a
 * persistent root object carrying LoveLegendCore. The test tools edit saved values such as sign-in
 * records, ad counts, level and tickets, and write their actions into a shared static text that a
 * label shows.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using GartaZa;
using PrivoVel.NetKit;
using UnityEngine;
using Random = UnityEngine.Random;

public class LoveLegendRoot : MonoBehaviour
{
    public void Awake()
    {
        // Find returns only an active object with this name, or null, so startup goes on in builds
        // that have no console.
        var go = GameObject.Find("IngameDebugConsole");
        if (go != null)
        {
            go.SetActive(false);
        }

        MaxADKit.Init();

        OnLauncher();
        TrackKit.TrackLoginFunnel(LoginFunnelEventType.Bootstrap);

        BuildGMTool();
        NetGmTool.Instance.Init();
        PrivoVel.DataStorage.DataManager.Instance.Init();

    }

    /// <summary>
    /// Static so it can run without a component; localized text is loaded before
    /// Language.Initialize, and the root object exists before App.InitApplication runs.
    /// </summary>
    public static void OnLauncher()
    {
        Language.LoadLocalizedText();

        Language.Initialize();

        AppObjConst.FrameGo = new GameObject("[ Jarvis ]");
        AppObjConst.FrameGo.AddComponent<LoveLegendCore>();
        // Keeps the root object and its LoveLegendCore alive across scene loads.
        DontDestroyOnLoad(AppObjConst.FrameGo);

        App.InitApplication(SuperApplication.Instance);
    }

    private static void BuildGMTool()
    {
        GMTool.Instance.AddItem(new GMToolItem(GUIType.Separator, () => "测试工具"));
        GMTool.Instance.AddItem(new GMToolItem(GUIType.Separator, () => "测试工具"));
        GMTool.Instance.AddItem(new GMToolItem(GUIType.Button, () => "清空签到记录", s =>
        {
            DataMgr.SignState.Value = new List<long>();
        }));
        GMTool.Instance.AddItem(new GMToolItem(GUIType.Button, () => "测试签到", s =>
        {
            // Each press adds a record one day later than the last: with 2 records the new one is
            // now plus 2 × 86400 = 172800 seconds.
            DataMgr.SignState.Value.Add(GameHelper.GetNowTime() + (long)TimeSpan.FromDays(DataMgr.SignState.Value.Count).TotalSeconds);
            DataMgr.SignState.Save();
        }));

        GMTool.Instance.AddItem(new GMToolItem(GUIType.Button, () => "打开礼包界面", s =>
        {
            UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.LuckyPackUI_Open, true);
        }));

        GMTool.Instance.AddItem(new GMToolItem(GUIType.Button, () => "加广告次数+1", s =>
        {
            var currentAdNum = AdExchangeManager.Instance.GetLookRewardADNum();
            currentAdNum += 1;
            AdExchangeManager.Instance.SetLookRewardADNum(currentAdNum);
        }));
        GMTool.Instance.AddItem(new GMToolItem(GUIType.Button, () => "加广告次数+10", s =>
        {
            var currentAdNum = AdExchangeManager.Instance.GetLookRewardADNum();
            currentAdNum += 10;
            AdExchangeManager.Instance.SetLookRewardADNum(currentAdNum);
        }));
        GMTool.Instance.AddItem(new GMToolItem(GUIType.Button, () => "类型测试+10", s =>
        {
            DataMgr.Ticket.Value += 10;
        }));
        GMTool.Instance.AddItem(new GMToolItem(GUIType.Button, () => "客户端日志上传", s =>
        {
        }));

        GMTool.Instance.AddItem(new GMToolItem(GUIType.Button, () => "关卡+1", s =>
        {
            DataMgr.GameLevel.Value += 1;
        }));

        GMTool.Instance.AddItem(new GMToolItem(GUIType.InputField, () => "设置等级", s =>
        {
            // Non-numeric input leaves the level unchanged and appends an error line to the log
            // label.
            if (int.TryParse(s, out int level))
            {
                DataMgr.GameLevel.Value = level;
                adInfoLabel += $"手动设置等级 = {level}\n";
                DataMgr.GameLevel.Save();
            }
            else
            {
                adInfoLabel += $"等级输入错误：{s}\n";
            }
        }));

        GMTool.Instance.AddItem(new GMToolItem(GUIType.InputField, () => "设置等级", s =>
        {
            if (int.TryParse(s, out int level))
            {
                DataMgr.GameLevel.Value = level;
                adInfoLabel += $"手动设置等级 = {level}\n";
                DataMgr.GameLevel.Save();
            }
            else
            {
                adInfoLabel += $"等级输入错误：{s}\n";
            }
        }));
        
        GMTool.Instance.AddItem(new GMToolItem(GUIType.Button, () => "打开 跳过广告", s =>
        {
            adInfoLabel += $"跳过广告开关, 已打开";
            MaxADKit.IsOpenAd = true;
        }));

        // Label texts are lambdas, so they are re-evaluated and show the current ticket count and
        // log text.
        GMTool.Instance.AddItem(new GMToolItem(GUIType.Label, () => $"{DataMgr.Ticket.Value} 类型测试"));
        GMTool.Instance.AddItem(new GMToolItem(GUIType.Label, () => $"{adInfoLabel}"));
    }

    /// <summary>
    /// Shared log text: level inputs append a line, and the ad switch appends its text without a
    /// newline.
    /// </summary>
    static String adInfoLabel = "";
}
