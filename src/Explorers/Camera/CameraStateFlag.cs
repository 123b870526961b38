/*
 * Camera behaviour flags; each member is its own bit, so states combine.
 */
using System;

namespace Explorers.Camera
{
	[Flags]
    public enum CameraStateFlag
    {
        UseInput              = 1 << 0,
        Update                = 1 << 1,
        ExternallyControlled  = 1 << 2,
        Restrict              = 1 << 3
    }
}
