using FairyGUI;
using UnityEngine;

namespace GartaZa
{
	/// <summary>
	/// UI常量
	/// </summary>
	public static class UIInfoConst
	{
		/// <summary>
		/// 默认UI遮罩颜色
		/// </summary>
		public static Color DefaultUIMaskColor = new Color(0, 0, 0, 0.8f);
	}

	/// <summary>
	/// Describes how one window is loaded and shown. Fields carry defaults, so each window's setup
	/// only sets what differs.
	/// </summary>
	public class UIInfo
	{
		public string						packageName;						// 	包名
		public string						assetName;							//	资源名
		public UILayerType					layerType = UILayerType.Normal;		//	UI层级
		public UIGComType					gComType;							//  UI组件类型
		public uint							closeUIMsgId = 0;					//	点击关闭UI时的事件通知Id, 这个是关闭UI的特殊处理, 正常都是用OnClick处理, 大家不要随便使用此功能
		public bool							isSwitchSceneCloseUI = false;		//	打开场景时是否关闭本UI，默认为false
		public bool							isTickUpdate = false;				//	是否接受Update回调

		public bool							isClosetWorldRaycast = false;		//	是否会遮挡世界射线

		public bool							isNeedOpenAnim = false;				//  是否需要执行打开动画
		public bool							isNeedCloseAnim = false;			//  是否需要执行关闭动画
		public bool							isNeedUIMask = false;				//  是否需要UI黑背景遮罩	

		public bool							isNeedUIMaskCloseEvent = false;		//  点击UI遮罩是否会关闭UI

		/// <summary>
		/// Color is a struct, so each UIInfo copies the default when built. Changing
		/// DefaultUIMaskColor later does not affect UIInfo objects that already exist.
		/// </summary>
		public Color						uiMaskCustomColor = UIInfoConst.DefaultUIMaskColor;	//  UI遮罩的颜色

	}

}
