/*
 * Declares the callback signatures that custom controls raise for focus, mouse, value, checked,
 * text, position, size and visibility changes, plus the vertical and horizontal text alignment
 * choices.
 */
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace GAlarm
{
    public delegate void GotFocusHandler(object sender);
    public delegate void LostFocusHandler(object sender);
    public delegate void MouseDownHandler(object sender, MouseEventArgs e, bool Movable);
    public delegate void MouseUpHandler(object sender, MouseEventArgs e, bool Movable);
    public delegate void ValueChangedHandler(object sender);
    public delegate void CheckedChangedHandler(object sender);
    public delegate void TextChangedHandler(object sender);
    public delegate void PositionChangedHandler(object sender);
    public delegate void SizeChangedHandler(object sender);
    public delegate void VisibilityHandler(object sender);
    /// <summary>
    /// step is an int, so a single handler can receive increments of either sign.
    /// </summary>
    public delegate void UpDownChangedHandler(object sender, int step);

    /// <summary>
    /// Top is the first member and so the default value of a TextVAlignment field.
    /// </summary>
    public enum TextVAlignment
    {
        Top,
        Middle,
        Bottom
    }
    public enum TextHAlignment
    {
        Left,
        Center,
        Right
    }
}
