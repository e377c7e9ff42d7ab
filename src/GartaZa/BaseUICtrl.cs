/*
 * Base for UI controllers whose close request goes straight to CloseUI unless the subclass maps
 * the UI name to a nonzero message, in which case the close is sent through the UI controller
 * dispatcher.
 */
namespace GartaZa
{
    public abstract class BaseUICtrl : BaseCtrl
    {
        public abstract void OpenUI(object args = null);
        public abstract void CloseUI(object args = null);

        public virtual uint GetOpenUIMsg(string uiName)
        {
            return 0;
        }

        public virtual uint GetCloseUIMsg(string uiName)
        {
            return 0;
        }

        public void DispatchCloseUI(string uiName = null, object args = null)
        {
            uint msg = GetCloseUIMsg(uiName);
            // Zero is the base class's "no message" value, so subclasses that don't override
            // GetCloseUIMsg always close directly.
            if (msg == 0)
            {
                CloseUI(args);
            }
            else
            {
                uiCtrlDispatcher?.Dispatch(msg, args);
            }
        }
    }
}
