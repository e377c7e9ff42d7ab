// Stand-in for the publisher SDK's H5 web view (TCJPLYRM1xJTSDKManager.Instance.H5): a plain
// stand-in. It logs what it would show, keeps whether it is showing, and calls the close
// callback when it is hidden.
using System;
using UnityEngine;

namespace TCJPLYRM1xJTSDK
{
    public class TCJPLYRM1xJTSDKH5
    {
        private bool _showing;
        private Action _onClose;

        internal TCJPLYRM1xJTSDKH5()
        {
        }

        public void ShowH5(Action onClose, Action onShowFailed)
        {
            Debug.Log("[SDK] Show H5 page");
            _showing = true;
            _onClose = onClose;
        }

        public void ShowH5(RectTransform area)
        {
            Debug.Log("[SDK] Show H5 page in " + (area != null ? area.name : "the screen"));
            _showing = true;
            _onClose = null;
        }

        public void ShowWebView(Action onClose)
        {
            Debug.Log("[SDK] Show H5 web view");
            _showing = true;
            _onClose = onClose;
        }

        public void HideH5()
        {
            if (!_showing)
            {
                return;
            }
            Debug.Log("[SDK] Hide H5 page");
            _showing = false;
            Action onClose = _onClose;
            _onClose = null;
            onClose?.Invoke();
        }

        public bool IsShowH5()
        {
            return _showing;
        }
    }
}
