using FairyGUI;
using UnityEngine;

namespace GartaZa
{
    /// <summary>
    /// UI的队列的信息
    /// </summary>
    public class UISequenceInfo
    {
        /// <summary>
        /// UI本体
        /// </summary>
        public BaseUI ui;
        /// <summary>
        /// 参数
        /// </summary>
        public object args;
        /// <summary>
        /// 是否被调用了
        /// </summary>
        public bool isLaunch;
    }
    

    /// <summary>
    /// UI父物体的信息
    /// </summary>
    public class UIParentInfo
    {
        /// <summary>
        /// UI的父物体
        /// </summary>
        public GComponent parent;
        /// <summary>
        /// UI在父物体中的下标
        /// </summary>
        public int index;
    }
    

    /// <summary>
    /// These are static mutable fields, not constants, so a change at runtime applies to every
    /// screen that reads them afterwards. Scales are fractions of full size, so 0.8 means 80%. The
    /// open scale holds separate x and y factors.
    /// </summary>
    public static class UIMgrConst
    {
        /// <summary>
        /// 是否开启界面打开动画效果
        /// </summary>
        public static bool IsEnableOpenUIAnim=true;
        /// <summary>
        /// 是否开启界面关闭动画效果
        /// </summary>
        public static bool IsEnableCloseUIAnim=true;
        /// <summary>
        /// UI界面打开是的动画缩放比
        /// </summary>
        public static Vector2 OpenUIAnimEffectScale=new Vector2(0.8f,0.8f);
        /// <summary>
        /// UI界面打开是的动画时长
        /// </summary>
        public static float OpenUIAnimEffectTime=0.3f;
        /// <summary>
        /// UI界面按键点下时的动画的缩放比
        /// </summary>
        public static float ClickDownAnimEffectScale=0.9f;
    }

}
