/*
 * Left 1, Right 2, Up 4, Down 16; Horizontal, Vertical and All are unions of these.
 */
using System;

[Flags]
public enum TKSwipeDirection
{
    Left       = 1 << 0,
    Right      = 1 << 1,
    Up         = 1 << 2,
    Down       = 1 << 4,

    Horizontal = Left | Right,
    Vertical   = Up | Down,
    All        = Horizontal | Vertical
}
