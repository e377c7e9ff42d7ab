// Stand-in for the LhorionSdkManager web-view SDK: a plain stand-in. It logs what it would show
// and keeps whether its web view is showing.
using UnityEngine;

public class LhorionSdkManager
{
    private static readonly LhorionSdkManager _instance = new LhorionSdkManager();

    private bool _initialized;
    private bool _showing;

    private LhorionSdkManager()
    {
    }

    public static LhorionSdkManager Instance
    {
        get { return _instance; }
    }

    public static LhorionSdkManager GetInstance()
    {
        return _instance;
    }

    public void InitSDK()
    {
        if (_initialized)
        {
            return;
        }
        _initialized = true;
        Debug.Log("[LhorionSdk] Init");
    }

    public void ShowWebView(RectTransform area)
    {
        _showing = true;
        Debug.Log("[LhorionSdk] Show web view in " + (area != null ? area.name : "the screen"));
    }

    public void CloseWebView()
    {
        if (!_showing)
        {
            return;
        }
        _showing = false;
        Debug.Log("[LhorionSdk] Close web view");
    }
}
