/*
 * Binds the generated component classes of each FairyGUI UI package, with one BindAll call per
 * package, and passes two package names to UIManager as resident packages.
 * ManagerRegister.RegisterData runs the binder step first and the resident-package step after it.
 */
using System.Collections.Generic;
using FGUI.ZM_Common_01;
using FGUI.ZM_Img_02;
using FGUI.ZM_Sign_06;
using FGUI.ZM_Setting_07;
using FGUI.ZM_Login_05;
using FGUI.ZM_Lobby_03;
using FGUI.ZM_Game_04;
using FGUI.ZM_Prop_09;
using FGUI.ZM_Reward_10;
using FGUI.ZM_Turntable_11;
using FGUI.ZM_Tasks_13;
using FGUI.GameResult_08;
using FGUI.ZM_AddCell_12;
using FGUI.ZM_Pass_14;
using FGUI.ZM_Pack_16;
using FGUI.ZM_store_17;
using FGUI.ZM_Tab_19;
using FGUI.ZM_EMail_20;
using FGUI.ZM_Novice_21;
using FGUI.ZM_Coins_101;
using FGUI.ZM_Fx_502;
using FGUI.ZM_Toast_23;
using FGUI.ZM_Loading_25;
using FGUI.ZM_Privacy_24;
using FGUI.ZM_NetIdle_22;
using FGUI.bkg_jilu;
using FGUI.threeDaysGift;
using FGUI.bkg_reward_new;
using FGUI.LG_LuckyGift;
using FGUI.LG_AIchat;
using FGUI.LG_Common;
using FGUI.LG_End;
using FGUI.LG_Vip;
using FGUI.LG_albums;
using FGUI.LG_live;
using FGUI.LG_secretAlbums;
using FGUI.LG_Unlock;
using FGUI.Egg_20;
using FGUI.ZM_H5_15;
using FGUI.Arrow_game;
using FGUI.Arrow_Theme;
using FGUI.ZM_Petty;
using FGUI.tixian;
namespace GartaZa
{
	/// <summary>
	/// UI的管理器
	/// 管理所有的UI，只有在控制器中才能打开关闭UI
	/// 绑定（Binder）由脚本工具自动生成
	/// </summary>
	public static class UIManagerRegister
	{
		/// <summary>
		/// 所有UI绑定
		/// </summary>
		public static void AutoRegisterBinder()
		{
			// Each BindAll ties one package's components to their generated classes. It has to run
			// before UI from that package is created, because FairyGUI applies the binding when
			// objects are created.
			ZM_Common_01Binder.BindAll();//通用
			ZM_Img_02Binder.BindAll();//背景
			ZM_Sign_06Binder.BindAll();//登录返现
			ZM_Setting_07Binder.BindAll();//设置
			ZM_Login_05Binder.BindAll();//登录
			ZM_Lobby_03Binder.BindAll();//主页
			GameResult_08Binder.BindAll();//结算面板
			ZM_Game_04Binder.BindAll();//游戏面板
			ZM_Prop_09Binder.BindAll();//道具商城
			ZM_Reward_10Binder.BindAll();//每日登录奖励
			ZM_Turntable_11Binder.BindAll();//转盘
			ZM_Tasks_13Binder.BindAll();//成就任务
			ZM_AddCell_12Binder.BindAll();//获取格子
			ZM_Pass_14Binder.BindAll();//战斗通行证
			ZM_Pack_16Binder.BindAll();//新手大礼包
			ZM_store_17Binder.BindAll();//商店
			ZM_Tab_19Binder.BindAll();//通用弹窗
			ZM_EMail_20Binder.BindAll();
			ZM_Novice_21Binder.BindAll(); //新手引导
			ZM_Coins_101Binder.BindAll();//金币栏
			ZM_Fx_502Binder.BindAll();//特效
			ZM_Toast_23Binder.BindAll();//提示	
			ZM_Loading_25Binder.BindAll();//加载
			ZM_Privacy_24Binder.BindAll();//同意隐私		
			ZM_NetIdle_22Binder.BindAll();   
			bkg_jiluBinder.BindAll();
			threeDaysGiftBinder.BindAll();
			
			// This group includes LG_Common, which is also one of the two resident packages
			// registered in AutoRegisterCommonPackages.
			bkg_reward_newBinder.BindAll();
			LG_LuckyGiftBinder.BindAll();
			LG_AIchatBinder.BindAll();
			LG_CommonBinder.BindAll();
			LG_EndBinder.BindAll();
			LG_VipBinder.BindAll();
			LG_albumsBinder.BindAll();
			LG_liveBinder.BindAll();
			LG_secretAlbumsBinder.BindAll();
			LG_UnlockBinder.BindAll();
			
			Egg_20Binder.BindAll();	
			ZM_H5_15Binder.BindAll();
			
			Arrow_gameBinder.BindAll();	
			Arrow_ThemeBinder.BindAll();
	
			ZM_PettyBinder.BindAll();
			// A new UI package needs its binder call added here, along with its using directive,
			// or its components are not bound to their generated classes.
			tixianBinder.BindAll();



		}

		/// <summary>
		/// UI常驻包注册
		/// </summary>
		public static void AutoRegisterCommonPackages()
		{
			// A new list is built on each call and handed to RegisterCommonPackages, so what
			// happens on repeated registration depends on UIManager.
			List<string> packages = new List<string>();
			// These names must match the package names used by the binders above, ZM_Common_01 and
			// LG_Common.
			packages.Add("ZM_Common_01");
			packages.Add("LG_Common");
			UIManager.Instance.RegisterCommonPackages(packages);
		}
	}
}
