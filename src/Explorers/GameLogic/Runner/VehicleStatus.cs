/*
 * Vehicle states; each, None included, is its own bit from 1 to 16.
 */
namespace Explorers.GameLogic.Runner
{
    public enum VehicleStatus
    {
        None     = 1 << 0,
        Driving  = 1 << 1,
        Jumping  = 1 << 2,
        Boosting = 1 << 3,
        Falling  = 1 << 4
    }
}
