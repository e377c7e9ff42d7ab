// Stand-in for the FreeWebViewManager web-view manager: a plain stand-in. It logs the page it
// would open and keeps which page is open.
using UnityEngine;

public class FreeWebViewManager
{
    private static readonly FreeWebViewManager _instance = new FreeWebViewManager();

    private string _openUrl;

    private FreeWebViewManager()
    {
    }

    public static FreeWebViewManager Instance
    {
        get { return _instance; }
    }

    public void OpenWeb(string url)
    {
        _openUrl = url;
        Debug.Log("[FreeWebView] Open " + url);
    }

    public void CloseWeb()
    {
        if (_openUrl == null)
        {
            return;
        }
        Debug.Log("[FreeWebView] Close " + _openUrl);
        _openUrl = null;
    }
}
