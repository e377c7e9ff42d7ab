using System.Collections.Generic;

/// <summary>
/// 调试工具: the registry of debug items. Items are listed in the order they were added and can
/// be invoked by their current label.
/// </summary>
public class GMTool : GartaZa.Singleton<GMTool>
{
    private readonly List<GMToolItem> items = new List<GMToolItem>();

    public IReadOnlyList<GMToolItem> Items
    {
        get { return items; }
    }

    public void AddItem(GMToolItem item)
    {
        if (item != null)
        {
            items.Add(item);
        }
    }

    /// <summary>
    /// Finds the first item that has an action and whose label reads label now, or null.
    /// </summary>
    public GMToolItem Find(string label)
    {
        foreach (GMToolItem item in items)
        {
            if (item.CanInvoke && item.Label == label)
            {
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// Invokes the first item with an action whose label reads label; false when there is none.
    /// </summary>
    public bool Invoke(string label, string input = "")
    {
        GMToolItem item = Find(label);
        if (item == null)
        {
            return false;
        }

        item.Invoke(input);
        return true;
    }
}
