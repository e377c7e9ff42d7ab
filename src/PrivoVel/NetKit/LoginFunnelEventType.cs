namespace PrivoVel.NetKit
{
    /// <summary>
    /// Steps of the login funnel, in the order a start of the game passes them.
    /// </summary>
    public enum LoginFunnelEventType
    {
        Bootstrap,
        AfSend,
        AfRecv,
        LoginSend,
        LoginRecv,
        LoadBegin,
        LoadFinish,
        EnterButtonShow,
        EnterButtonClick,
        EnterHall
    }
}
