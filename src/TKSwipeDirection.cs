/*
 * Flag set of swipe directions; Down is 16 rather than 8, so All equals 1+2+4+16 = 23.
 */
using System;

[Flags]
public enum TKSwipeDirection
{
    Left = 1,
    Right = 2,
    Up = 4,
    Down = 16,
    Horizontal = Right | Left,
    Vertical = Down | Up,
    All = Horizontal | Vertical
}
