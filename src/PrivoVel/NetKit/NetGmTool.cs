/*
 * Adds a network section to the GM debug tool. It shows labels for connection status, the
 * logged-in uid, token expiry and the token history, plus two buttons that move the cached token
 * expiry earlier to test refresh and expiry handling.
 */
using PrivoVel.Common.Base;
using PrivoVel.Common.Helper;
using PrivoVel.Net;

namespace PrivoVel.NetKit
{
    public class NetGmTool : SingletonMonoBehaviour<NetGmTool>
    {
        public void Init()
        {
            GMTool.Instance.AddItem(new GMToolItem(GUIType.Separator, () => "网络模块"));
            // Label text comes from lambdas, so the values are read whenever GMTool evaluates
            // them, not once at Init.
            GMTool.Instance.AddItem(new GMToolItem(GUIType.Label, () => $"当前网络状态：{NetChecker.Instance.GetConnectionStatus()}"));
            GMTool.Instance.AddItem(new GMToolItem(GUIType.Label, () => $"loginModel uid：{(LoginKit.Instance.LoginModel == null ? "null" : LoginKit.Instance.LoginModel.Uid.ToString())}"));
            GMTool.Instance.AddItem(new GMToolItem(GUIType.Label, () => $"Token过期时间：" + TimeHelper.ConvertToLocalTime(TokenManager.Instance.CachedExpiresAt)));

            GMTool.Instance.AddItem(new GMToolItem(GUIType.Label, () =>
            {
                var content = string.Empty;
                // One line per recorded token; the label is empty when there are none.
                foreach (var token in TokenManager.Instance.GetTokenRecord())
                {
                    content += "Token: " + token + " \n";
                }
                return content;
            }));
            GMTool.Instance.AddItem(new GMToolItem(GUIType.Button, () => "Token刷新测试", _ => VerifyTokenExpiryImminent()));
            GMTool.Instance.AddItem(new GMToolItem(GUIType.Button, () => "Token过期测试", _ => VerifyTokenExpirationBehavior()));
        }
        
        // token即将过期
        public void VerifyTokenExpiryImminent()
        {
            // Each press subtracts again, so repeated presses add up; this shift is 1000 less than
            // the one in the expiry test.
            TokenManager.Instance.CachedExpiresAt -= 85400L;
        }

        // token过期
        public void VerifyTokenExpirationBehavior()
        {
            TokenManager.Instance.CachedExpiresAt -= 86400L;
        }
    }
}
