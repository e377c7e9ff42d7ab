using System;

/// <summary>
/// 调试工具的一项: a label or separator (text only), a button, or an input field whose action
/// gets the text typed in.
/// </summary>
public class GMToolItem
{
    public GUIType Type { get; private set; }

    private readonly Func<string> label;

    private readonly Action<string> onAction;

    public GMToolItem(GUIType type, Func<string> label, Action<string> onAction = null)
    {
        Type = type;
        this.label = label;
        this.onAction = onAction;
    }

    /// <summary>
    /// The text as it reads now (labels are evaluated on each read).
    /// </summary>
    public string Label
    {
        get { return label != null ? label() : string.Empty; }
    }

    public bool CanInvoke
    {
        get { return onAction != null; }
    }

    /// <summary>
    /// Runs the item's action with the given input text (buttons get the text too and may ignore
    /// it). Items without an action do nothing.
    /// </summary>
    public void Invoke(string input = "")
    {
        onAction?.Invoke(input ?? string.Empty);
    }
}
