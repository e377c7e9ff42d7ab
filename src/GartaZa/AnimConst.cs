/*
 * Fixes the animation frame rate at 30 fps, so SecondRateUnit is 1/30, about 0.0333 seconds per
 * frame.
 */
namespace GartaZa
{
    public static class AnimConst
    {
        public const float AnimFrameRate = 30F;
        public const float SecondRateUnit = 1F/AnimFrameRate;
    }
}
