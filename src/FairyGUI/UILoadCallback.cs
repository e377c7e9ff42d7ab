/*
 * Declares a parameterless callback type for UI loading.
 */
namespace FairyGUI
{
    public delegate void UILoadCallback();
}
