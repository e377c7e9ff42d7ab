/*
 * Opens a URL in an external browser, through a native function on iPhone and Application.OpenURL
 * on other platforms.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class OpenBrowser
{
    /// <summary>
    /// ios调用外部浏览器
    /// </summary>
    /// <param name="url"></param>
    [DllImport("__Internal")]
    public static extern void _openURL(string url);
    /// <summary>
    /// Used by MaxPay to show the payment page.
    /// </summary>
    public static void OpenURL(string url)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _openURL(url);
        }
        //其他平台调用系统浏览器
        else
        {
            Application.OpenURL(url);
        }
    }

}
