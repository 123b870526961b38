/*
 * Shake channels as bits: position, scale and Euler angles combine freely.
 */
using System;

[Flags]
public enum GoShakeType
{
    Position = 1 << 0,
    Scale    = 1 << 1,
    Eulers   = 1 << 2
}
