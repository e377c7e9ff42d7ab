/*
 * Declares a timer callback type that receives one untyped param object.
 */
namespace FairyGUI
{
    public delegate void TimerCallback(object param);
}
