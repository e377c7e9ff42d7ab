/*
 * Declares two list delegates: one maps an index to a string, and the other renders the item
 * object at an index.
 */
namespace FairyGUI
{
    public delegate string ListItemProvider(int index);
    public delegate void ListItemRenderer(int index, GObject item);
}
