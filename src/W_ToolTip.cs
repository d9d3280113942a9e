using UnityEngine;

/// <summary>
/// Inspector tooltip text for a field; data only.
/// </summary>
public class W_ToolTip : PropertyAttribute
{
    public string Text;

    public W_ToolTip(string text)
    {
        Text = text;
    }
}
