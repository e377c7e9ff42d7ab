/*
 * Lists the selection modes; Single is zero, so it is the default.
 */
namespace FairyGUI
{
    public enum ListSelectionMode
    {
        Single,
        Multiple,
        Multiple_SingleClick,
        None
    }
}
