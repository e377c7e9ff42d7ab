/*
 * Declares two event callback types: one takes no argument and one takes an EventContext.
 */
namespace FairyGUI
{
    public delegate void EventCallback0();
    public delegate void EventCallback1(EventContext context);
}
