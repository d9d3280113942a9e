using UnityEngine;

/// <summary>
/// Inspector heading drawn above a field (title, subtitle, font size); data only.
/// </summary>
public class W_Header : PropertyAttribute
{
    public string Title, Subtitle;
    public int Size;

    public W_Header(string title, string subtitle, int size)
    {
        Title = title;
        Subtitle = subtitle;
        Size = size;
    }
}
