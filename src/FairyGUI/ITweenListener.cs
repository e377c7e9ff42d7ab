/*
 * Declares start, update and completion notifications, each of which receives the GTweener
 * involved.
 */
namespace FairyGUI
{
    public interface ITweenListener
    {
        void OnTweenStart(GTweener tweener);
        void OnTweenUpdate(GTweener tweener);
        void OnTweenComplete(GTweener tweener);
    }
}
