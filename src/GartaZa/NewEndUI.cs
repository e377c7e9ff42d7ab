using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using FairyGUI;
using Newtonsoft.Json;
using PrivoVel.Common.Extensions;
using PrivoVel.NetKit;
using Spine.Unity;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

namespace GartaZa
{
    public class NewEndUI : BaseUI
    {
        public NewEndUI(NewEndUICtrl ctrl) : base(ctrl)
        {
            uiName = "NewEndUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "LG_End";
            uiInfo.assetName = "com_newend";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = true;
        }

        private Action closeCallback;
        private NewEndUICtrl ctrl;
        private List<FGUI.LG_Common.item_wheel> list_1;
        private NewEndModel model;
        
        private int next_level = 0;
        private int scroll_number = 0;
        private readonly List<FairyGUI.GLoader> loader_list = new();
        private readonly List<int> rate_list = new();
        private int rate_idnex = 3;
        private int scroll_type = 1;
        private FGUI.LG_End.com_newend ui;
        private bool is_unlock_level = false;

        private LevelUnlock LevelData;

        private SuccessData successData_;
        #region CallBack

        private void UnlockLevelsuccess(object a = null)
        {
            CtrlCloseUI();
        }
   
        #endregion
        #region 方法

        private void endClose()
        {
            if (GameHelper.GetLevel() >= GameHelper.GetCommonModel().MultiModal)
            {
                uiCtrlDispatcher.Dispatch(UICtrlMsg.UnlockLevelNewUI_Open);
                is_unlock_level = true;
            }
            CtrlCloseUI();
        }

        private void InitView()
        {
            if (GameHelper.IsGiftSwitch())
            {
                if (!loader_list.Contains(ui.loader_bgimg))
                {
                    loader_list.Add(ui.loader_bgimg);
                }

                if (GameHelper.GetLevel() < GameHelper.GetCommonModel().MultiModal)
                {
                    var levelIndex = GameHelper.GetLevel() - 1;
                    if (levelIndex < 0)
                    {
                        levelIndex = 0;
                    }

                    if (levelIndex >= ConfigSystem.GetLevelUnlockConfig().Count)
                    {
                        levelIndex = ConfigSystem.GetLevelUnlockConfig().Count - 1;
                    }

                    TextureHelper.SetImgLoader(ui.loader_bgimg, ConfigSystem.GetLevelUnlockConfig()[levelIndex].Name, null, "LevelAlbums/", "LevelAlbums");
                }
                else
                {
                    var LevelDatas = DataMgr.LevelUnlockListNew.Value.FirstOrDefault(x => x.level_ == GameHelper.GetLevel());
                    if (LevelDatas != null)
                    {
                        if (LevelDatas.type == 0)
                        {
                            if (LevelDatas.config_index >= ConfigSystem.GetFreeImageConfig().Count)
                            {
                                LevelDatas.config_index = ConfigSystem.GetFreeImageConfig().Count - 1;
                            }

                            FreeImageLibrary model = ConfigSystem.GetFreeImageConfig()[LevelDatas.config_index];
                            TextureHelper.SetImgLoader(ui.loader_bgimg, model.Name, null, "LevelAlbums/", "LevelAlbums");
                        }
                        else if (LevelDatas.type == 1)
                        {
                            if (LevelDatas.config_index >= ConfigSystem.GetADImageConfig().Count)
                            {
                                LevelDatas.config_index = ConfigSystem.GetADImageConfig().Count - 1;
                            }

                            var model = ConfigSystem.GetADImageConfig()[LevelDatas.config_index];
                            TextureHelper.SetImgLoader(ui.loader_bgimg, model.Name, null, "LevelAlbums/", "LevelAlbums");
                        }
                        else if (LevelDatas.type == 2)
                        {
                            if (LevelDatas.config_index >= ConfigSystem.GetSpecialImageConfig().Count)
                            {
                                LevelDatas.config_index = ConfigSystem.GetSpecialImageConfig().Count - 1;
                            }

                            var model = ConfigSystem.GetSpecialImageConfig()[LevelDatas.config_index];
                            TextureHelper.SetImgLoader(ui.loader_bgimg, model.Name, null, "LevelAlbums/", "LevelAlbums");
                        }
                        else if (LevelDatas.type == 3)
                        {
                            if (LevelDatas.config_index >= ConfigSystem.GetVIPImageConfig().Count)
                            {
                                LevelDatas.config_index = ConfigSystem.GetVIPImageConfig().Count - 1;
                            }

                            var model = ConfigSystem.GetVIPImageConfig()[LevelDatas.config_index];
                            TextureHelper.SetImgLoader(ui.loader_bgimg, model.Name, null, "LevelAlbums/", "LevelAlbums");
                        }
                    }
                    else
                    {
                        int levelIndex = GameHelper.GetLevel() - 1;
                        if (levelIndex < 0)
                        {
                            levelIndex = 0;
                        }

                        if (levelIndex >= ConfigSystem.GetLevelUnlockConfig().Count)
                        {
                            levelIndex = ConfigSystem.GetLevelUnlockConfig().Count - 1;
                        }

                        TextureHelper.SetImgLoader(ui.loader_bgimg, ConfigSystem.GetLevelUnlockConfig()[levelIndex].Name, null, "LevelAlbums/", "LevelAlbums");
                    }
                }
            }

            //关卡
            ui.tetx_level.text = Language.GetContentParams("level", successData_.level);

            //奖励
            ui.text_award.text = successData_.ch_number.ToString();
            Debug.Log(JsonConvert.SerializeObject(successData_)+ "/////////////////");

            Debug.Log("/////////////////4");
            Debug.Log(GetNextSpecialLevel());
            next_level = GetNextSpecialLevel();
            LevelUnlock next_model = ConfigSystem.GetLevelUnlockConfig()[next_level];
            if (next_model.LeveType == 1)
            {
                ui.text_levelType.text = "Special level";
            }
            else if (next_model.LeveType == 2)
            {
                ui.text_levelType.text = "VIP level";
            }
            
            ui.progress_level.max = next_level;
            ui.progress_level.value = successData_.level;
            
            CommonExpand.SetClick(ui.btn_continue, () =>
            {
                endClose();
            });

            ui.btn_claim.title = $"{successData_.ch_number}";

            float delayTime = successData_.IsLevelSuccess ? 1.0f : 0f;

            if (!successData_.IsWin)
            {
                delayTime = 0;
                ui.win_lose.selectedIndex = 0;
            }
            else
            {
                ui.win_lose.selectedIndex = 1;
            }

            if (!GameHelper.IsGiftSwitch())
            {
                delayTime = 0;
            }

            ui.step.selectedIndex = (successData_.IsLevelSuccess && successData_.IsWin) ? 0 : 1; //动画选择器
            //一定时间后show出来
            Debug.Log("/////////////////5");
            DOVirtual.DelayedCall(delayTime, () =>
            {
                Debug.Log(delayTime);
                Debug.Log("/////////////////6");
                ui.step.selectedIndex = 1;
                if (successData_.IsWin)
                {
                    var skeletonAnimation = FXManager.Instance.SetFx<SkeletonAnimation>(ui.GetChild("congra_parent") as GGraph, Fx_Type.fx_win, ref closeCallback);
                    skeletonAnimation.state.SetAnimation(0, "out", true);
                    if (SaveData.GetSaveObject().LargeRewardNum < ConfigSystem.GetCommonConf().FreeClaims)
                    {
                        ui.btn_mult.state.selectedIndex = 1;
                    }
                    else
                    {
                        ui.btn_mult.state.selectedIndex = 0;
                    }
                    //X2
                    CommonExpand.SetClick(ui.btn_mult, () =>
                    {
                        if (!GameHelper.GetCloseResult())
                        {
                            return;
                        }
                        if (SaveData.GetSaveObject().LargeRewardNum < ConfigSystem.GetCommonConf().FreeClaims)
                        {
                            ui.btn_mult.touchable = ui.btn_claim.touchable = false;
                            SaveData.SaveDataFunc();
                            StartScroll();
                        }
                        else
                        {
                            GameHelper.ShowVideoAd("GameEnd", isSuccess =>
                                                   {
                                                       if (isSuccess)
                                                       {
                                                           ui.btn_mult.touchable = ui.btn_claim.touchable = false;
                                                           StartScroll();
                                                       }
                                                   });
                        }
                    });
                    CommonExpand.SetClick(ui.btn_claim, () =>
                    {
                        if (!GameHelper.GetCloseResult())
                        {
                            return;
                        }
                        ui.btn_mult.touchable = ui.btn_claim.touchable = false;
                        DOVirtual.DelayedCall(2f, () =>
                        {
                            GameHelper.addInterAdnumber();
                        });
                        GetReward(successData_.ch_number);
                    });
                    AudioManager.Instance.PlayDynamicEffect(AudioConst.Victoriously);
                }
                else
                {
                    CommonExpand.SetClick(ui.btn_restart, () =>
                    {
                        if (!GameHelper.GetCloseResult())
                        {
                            return;
                        }
                        GameHelper.addInterAdnumber();
                        if (!successData_.IsWin)
                        {
                            GameHelper.SetLevelstate(3);
                        }
                        UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.NewEndUI_Close);
                    });
                }
            }, true);
            
            //是否是vip
            if (GameHelper.GetVipPrivilege(Subscription.DoubleLevelReward.As<int>()))
            {
                ui.wheel.have_vip.selectedIndex = 1;
            }
            //转盘
            if (successData_.boost_array != null)
            {
                (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).t0.Play(Scroll);
                (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).t1.
                    Play(() =>
                     {
                         rate_idnex++;
                         ui.btn_mult.title =
                             GameHelper.Get101Str((decimal)successData_.ch_number  * (decimal)successData_.boost_array[rate_idnex % successData_.boost_array.Length]);
                     });
                ui.btn_mult.title =
                    GameHelper.Get101Str((decimal)successData_.ch_number  * (decimal)successData_.boost_array[rate_idnex]);
                list_1 = new List<FGUI.LG_Common.item_wheel>
                {
                    (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).item_0,
                    (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).item_1,
                    (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).item_2,
                    (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).item_3,
                    (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).item_4,
                    (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).item_5,
                    (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).item_6,
                    (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).item_7
                };
                for (int i = 0; i < list_1.Count; i++)
                {
                    list_1[i].type.selectedIndex = (i + scroll_number) % 3;
                    list_1[i].text_rate.text = "X" +
                                               successData_.boost_array[i % successData_.boost_array.Length];
                }
            }
        }
        private void StartScroll()
        {
            (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).t0.timeScale =
                (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).t0.timeScale = 5;
            scroll_type = 2;
        }
        private void Scroll()
        {
            //把倍率更新好
            if (scroll_type == 1)
            {
                scroll_number++;
                rate_list.Clear();

                for (int i = 0; i < 8; i++)
                {
                    rate_list.Add(successData_.boost_array[(scroll_number + i) % successData_.boost_array.Length]);
                }

                for (int i = 0; i < list_1.Count; i++)
                {
                    list_1[i].type.selectedIndex = (i + scroll_number) % 3;
                    list_1[i].text_rate.text = "X" + rate_list[i];
                }

                //scroll
                (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).t1.Play(() =>
                {
                    rate_idnex++;
                    ui.btn_mult.title =
                        GameHelper.Get101Str((decimal)successData_.ch_number * (decimal)successData_.boost_array[rate_idnex % successData_.boost_array.Length]);
                });
                (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).t0.Play(Scroll);
            }
            else //开始减速
            {
                //把倍率更新好
                scroll_number++;
                rate_list.Clear();

                for (int i = 0; i < 8; i++)
                {
                    rate_list.Add(successData_.boost_array[(scroll_number + i) % successData_.boost_array.Length]);
                }

                //倍数睡着到中奖
                if (((ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).t0.timeScale < 2.2f) &&
                    list_1[4].text_rate.text == "X" + successData_.rate)
                {
                    float sss = (successData_.ch_number)  * (successData_.rate);
                    if (GameHelper.GetVipPrivilege(Subscription.DoubleLevelReward.As<int>()))
                    {
                        sss *= 2;
                    }
                    GetReward(sss);
                    GameDispatcher.Instance.Dispatch(GameMsg.RefreshMakeupData);
                    SaveData.GetSaveObject().LargeRewardNum += 1;
                    SaveData.SaveDataFunc();
                }
                else
                {
                    for (int i = 0; i < list_1.Count; i++)
                    {
                        list_1[i].type.selectedIndex = (i + scroll_number) % 3;
                        list_1[i].text_rate.text = "X" + rate_list[i];
                    }

                    //scroll
                    (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).t1.Play(() =>
                    {
                        rate_idnex++;
                        ui.btn_mult.title =
                            GameHelper.Get101Str((decimal)successData_.ch_number *  (decimal)successData_.boost_array[rate_idnex % successData_.boost_array.Length]);
                    });
                    (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).t0.Play(Scroll);
                    (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).t0.timeScale =
                        (ui.wheel.GetChild("wheel_") as FGUI.LG_Common.wheel_).t0.timeScale - 0.3f;
                }
            }
        }
        private void GetReward(float awardNum)
        {
            var startUI = ui.btn_mult;
            Vector2 coinPosition = GameHelper.GetUICenterPosition(ui.btn_gold);
            
            //创建战斗奖励
            RewardData data = new RewardData();
            var singleData = new RewardSingleData(101, (decimal)awardNum, RewardOrigin.Play, 0)
                {
                    startPosition = GameHelper.GetUICenterPosition(startUI),
                    endPosition = new Vector2(coinPosition.x, coinPosition.y)
                }
                ;
                
            data.AddReward(singleData);
            data.displayType = RewardDisplayType.ValueChange | RewardDisplayType.RewardFly;
            data.AddCompleted(success =>
            {
                if (success)
                {
                    //刷新金币数量
                    RefreshAwardNum((decimal)awardNum, 101);
                    if (successData_.IsLevelSuccess)
                    {
                        if (!loader_list.Contains(ui.com_loader.GetChild("loader") as GLoader))
                        {
                            loader_list.Add(ui.com_loader.GetChild("loader") as GLoader);
                        }
                        GameDispatcher.Instance.Dispatch(GameMsg.reset_game);
                        if (GameHelper.GetLevel() < GameHelper.GetCommonModel().MultiModal)
                        {
                            TextureHelper.SetImgLoader(ui.com_loader.GetChild("loader") as GLoader, LevelData.Name, null,
                                "LevelAlbums/", "LevelAlbums");
                            int downloadCoinNum = ConfigSystem.GetCommonConf().CoinsDownload;
                            CommonExpand.SetClick(ui.btn_download_coin, () =>
                            {
                                if (GameHelper.Get101() >= downloadCoinNum)
                                {
                                    GameHelper.AddGold(-downloadCoinNum);
                                    ui.btn_gold.GetChild("text_gold").text = $"{DataMgr.Coin.Value:N0}";
                                    TextureHelper.SaveImageToAlbum(LevelData.Name, "LevelAlbums");
                                    TrackKit.SendEvent(ADEventTrack.Coinsbuy, ADEventTrack.Property.download);
                                    endClose();
                                }
                                else
                                {
                                    GameHelper.ShowTips("no_enough_gold");
                                    uiCtrlDispatcher.Dispatch(UICtrlMsg.BuygoldUI_Open);
                                }
                                
                            });
                            CommonExpand.SetClick(ui.btn_download, () =>
                            {
                                if (GameHelper.GetVipPrivilege(Subscription.FreeDownImage.As<int>()))
                                {
                                    TextureHelper.SaveImageToAlbum(LevelData.Name, "LevelAlbums");
                                    endClose();
                                }
                                else
                                {
                                    GameHelper.ShowVideoAd("DownloadImage", isSuccess =>
                                    {
                                        if (isSuccess)
                                        {
                                            TextureHelper.SaveImageToAlbum(LevelData.Name, "LevelAlbums");
                                            endClose();
                                        }
                                    });
                                }
                            });
                        }
                        else
                        {
                            var LevelDatas = DataMgr.LevelUnlockListNew.Value.FirstOrDefault(x => x.level_ == GameHelper.GetLevel());
                            string file_name = "";
                            if (LevelDatas != null)
                            {
                                if (LevelDatas.type == 0)
                                {
                                    if (LevelDatas.config_index >= ConfigSystem.GetFreeImageConfig().Count)
                                    {
                                        LevelDatas.config_index = ConfigSystem.GetFreeImageConfig().Count - 1;
                                    }

                                    FreeImageLibrary model = ConfigSystem.GetFreeImageConfig()[LevelDatas.config_index];
                                    TextureHelper.SetImgLoader(ui.com_loader.GetChild("loader") as GLoader, model.Name,
                                        null, "LevelAlbums/", "LevelAlbums");
                                    file_name = model.Name;
                                }
                                else if (LevelDatas.type == 1)
                                {
                                    if (LevelDatas.config_index >= ConfigSystem.GetADImageConfig().Count)
                                    {
                                        LevelDatas.config_index = ConfigSystem.GetADImageConfig().Count - 1;
                                    }

                                    ADImageLibrary model = ConfigSystem.GetADImageConfig()[LevelDatas.config_index];
                                    TextureHelper.SetImgLoader(ui.com_loader.GetChild("loader") as GLoader, model.Name,
                                        null, "LevelAlbums/", "LevelAlbums");
                                    file_name = model.Name;
                                }
                                else if (LevelDatas.type == 2)
                                {
                                    if (LevelDatas.config_index >= ConfigSystem.GetSpecialImageConfig().Count)
                                    {
                                        LevelDatas.config_index = ConfigSystem.GetSpecialImageConfig().Count - 1;
                                    }

                                    SpecialImageLibrary model = ConfigSystem.GetSpecialImageConfig()[LevelDatas.config_index];
                                    TextureHelper.SetImgLoader(ui.com_loader.GetChild("loader") as GLoader, model.Name,
                                        null, "LevelAlbums/", "LevelAlbums");
                                    file_name = model.Name;
                                }
                                else if (LevelDatas.type == 3)
                                {
                                    if (LevelDatas.config_index >= ConfigSystem.GetVIPImageConfig().Count)
                                    {
                                        LevelDatas.config_index = ConfigSystem.GetVIPImageConfig().Count - 1;
                                    }

                                    VIPImageLibrary model = ConfigSystem.GetVIPImageConfig()[LevelDatas.config_index];
                                    TextureHelper.SetImgLoader(ui.com_loader.GetChild("loader") as GLoader, model.Name,
                                        null, "LevelAlbums/", "LevelAlbums");
                                    file_name = model.Name;
                                }
                            }
                            else
                            {
                                TextureHelper.SetImgLoader(ui.com_loader.GetChild("loader") as GLoader, LevelData.Name, null,
                                    "LevelAlbums/", "LevelAlbums");
                                file_name = LevelData.Name;
                            }

                            int downloadCoinNum = ConfigSystem.GetCommonConf().CoinsDownload;
                            CommonExpand.SetClick(ui.btn_download_coin, () =>
                            {
                                if (GameHelper.Get101() >= downloadCoinNum)
                                {
                                    GameHelper.AddGold(-downloadCoinNum);
                                    ui.btn_gold.GetChild("text_gold").text = $"{DataMgr.Coin.Value:N0}";
                                    TextureHelper.SaveImageToAlbum(file_name, "LevelAlbums");
                                    TrackKit.SendEvent(ADEventTrack.Coinsbuy, ADEventTrack.Property.download);
                                    endClose();
                                }
                                else
                                {
                                    GameHelper.ShowTips("no_enough_gold");
                                    uiCtrlDispatcher.Dispatch(UICtrlMsg.BuygoldUI_Open);
                                }
                            });
                            CommonExpand.SetClick(ui.btn_download, () =>
                            {
                                if (GameHelper.GetVipPrivilege(Subscription.FreeDownImage.As<int>()))
                                {
                                    TextureHelper.SaveImageToAlbum(file_name, "LevelAlbums");
                                    endClose();
                                }
                                else
                                {
                                    GameHelper.ShowVideoAd("DownloadImage", isSuccess =>
                                    {
                                        if (isSuccess)
                                        {
                                            TextureHelper.SaveImageToAlbum(file_name, "LevelAlbums");
                                            endClose();
                                        }
                                    });
                                }
                            });
                        }

                        //出现下关界面
                        GameHelper.SetLevel(GameHelper.GetLevel() + 1);
                        DOVirtual.DelayedCall(1.5f, () =>
                        {
                            if (GameHelper.IsGiftSwitch())
                            {
                                ui.step.selectedIndex = 2;
                            }
                            else
                            {
                                CtrlCloseUI();
                            }
                        });
                    }
                    else
                    {
                        CtrlCloseUI();
                    }
                }
            });
            GameDispatcher.Instance.Dispatch(GameMsg.GetReward, data);
        }

        private void RefreshAwardNum(decimal num = -1, int id = 102)
        {
            if (num < 0)
            {
                num = (decimal)DataMgr.Coin.Value;
            }
            CommonHelper.ShowNumAnim((ui.btn_gold as FGUI.ZM_Common_01.com_gold).text_gold, num, id);
        }
        #endregion

        #region 生命周期函数
        
        /// <summary>初始化</summary>
        protected override void OnInit()
        {
        }

        /// <summary>关闭UI</summary>
        protected override void OnClose()
        {
            GameHelper.SetCloseResult(false);
            closeCallback?.Invoke();
            if (!is_unlock_level)
            {
                if (successData_.IsLevelSuccess && !GameHelper.is_first_login)
                {
                    UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.OpenGameUI_Open, successData_.IsWin);
                }
                else
                {
                    GameDispatcher.Instance.Dispatch(GameMsg.CheckEnd);
                }
            }

            foreach (var VARIABLE in loader_list)
            {
                if (VARIABLE != null && !VARIABLE.isDisposed)
                {
                    if (VARIABLE.texture != null)
                    {
                        VARIABLE.texture.Dispose();
                        VARIABLE.texture = null;
                    }
                }
            }
            loader_list.Clear();
            
            MemoryManager.CleanMemoryMonitor();
        }

        /// <summary>绑定组件</summary>
        protected override void OnBind()
        {
            ui = baseUI as FGUI.LG_End.com_newend;
        }

        protected override void OnOpenBefore(object args)
        {
#if PACK_FOR_IOS
            if (Screen.safeArea.y != 0)
            {
                ui.btn_gold.y += 68;
            }
#endif
            Debug.Log("//////////////////////0");
            Debug.Log(JsonConvert.SerializeObject(args));
            successData_ = (SuccessData)args;
            successData_.ch_number = (int)successData_.ch_number;
            var levelUnlockList = ConfigSystem.GetLevelUnlockConfig();
            var index = successData_.level-1;
            if (levelUnlockList != null && levelUnlockList.Count > 0)
            {
                if (index >= 0 && index < levelUnlockList.Count)
                {
                    LevelData = levelUnlockList[index];
                }
                else
                {
                    LevelData = levelUnlockList[levelUnlockList.Count-1];
                }
            }
            else
            {
                Debug.LogError("LevelUnlockModel DataList is null or empty");
            }

            var down_num = ui.btn_download_coin as FGUI.LG_Common.btn_unlock_1;
            down_num.title = ConfigSystem.GetCommonConf().CoinsDownload.ToString();
            ui.btn_gold.GetChild("text_gold").text = $"{DataMgr.Coin.Value:N0}";
            if (GameHelper.GetVipPrivilege(Subscription.FreeDownImage.As<int>()))
            {
                ui.btn_download.have_vip.selectedIndex = 1;
                ui.is_vip.selectedIndex = 1;
            }
            else
            {
                ui.is_vip.selectedIndex = 0;
                down_num.down_load.selectedIndex = 1;
            }

            //判断下是否是开闭屏
            if (GameHelper.IsGiftSwitch() && successData_.IsLevelSuccess)
            {
                UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.PayloadingUI_Open);
                GameHelper.PlayGameTimeEvent(1, () => GameHelper.RequestGameConfig());
            }
            else
            {
                GameHelper.SetCloseResult(true);
            }
            
            Debug.Log("//////////////////////3");
            InitView();
        }

        private int GetNextSpecialLevel()
        {
            var level = successData_.level;
            var allLevelModels = ConfigSystem.GetLevelUnlockConfig();
            for (var i = level; i < allLevelModels.Count; i++)
            {
                var d = allLevelModels[i];
                if (d.LeveType != 0)
                {
                    return i;
                }
            }
            return 0;
        }

        /// <summary>打开UI</summary>
        /// <param name="args">参数</param>
        protected override void OnOpen(object args)
        {
            
        }

        /// <summary>隐藏UI</summary>
        protected override void OnHide()
        {
        }

        /// <summary>显示UI</summary>
        protected override void OnDisplay(object args)
        {
        }

        public void OnUpdate101(object a = null)
        {
            (ui.btn_gold as FGUI.ZM_Common_01.com_gold).text_gold.text = $"{DataMgr.Coin.Value:N0}";
        }
        /// <summary>添加事件监听</summary>
        protected override void AddListener()
        {
            GameDispatcher.Instance.AddListener(GameMsg.UnlockLevelsuccess, UnlockLevelsuccess);
            
            GameDispatcher.Instance.AddListener(GameMsg.Update101, OnUpdate101);
        }
        /// <summary>取消事件监听</summary>
        protected override void RemoveListener()
        {
            GameDispatcher.Instance.RemoveListener(GameMsg.UnlockLevelsuccess, UnlockLevelsuccess);
            GameDispatcher.Instance.RemoveListener(GameMsg.Update101, OnUpdate101);
        }

        #endregion
    }
}
