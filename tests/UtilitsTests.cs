/*
 * Checks the float helpers in Utilits against fixed expected values: clamping, linear and
 * smoothstep interpolation, tick-based interpolation, and tolerance comparison near zero.
 */
using System;
using Xunit;

namespace WeaponAttachments.Tests
{
    public class UtilitsTests
    {
        [Fact]
        public void MathRules()
        {
            Assert.Equal(0f, Utilits.Clamp01(-0.5f));
            Assert.Equal(1f, Utilits.Clamp01(1.5f));
            Assert.Equal(0.25f, Utilits.Clamp01(0.25f));
            Assert.Equal(7.5f, Utilits.Lerp(5f, 10f, 0.5f));
            // 0.25 eases to 0.25² × (3 − 2 × 0.25) = 0.15625, which scaled over 0–10 gives 1.5625,
            // compared to 4 decimals.
            Assert.Equal(1.5625f, Utilits.SmoothStep(0f, 10f, 0.25f), 4);
            // 2000 ms / 10000 * 2 = 0.4 of the way.
            Assert.InRange(Utilits.LerpTime(0f, 10f, Environment.TickCount - 2000, 2f), 3.9f, 4.5f);

            // At tolerance 0.01, a gap of 1 near 100 passes and a gap of 10 fails.
            Assert.True(Utilits.nearlyEqual(100f, 101f, 0.01f));
            Assert.False(Utilits.nearlyEqual(100f, 110f, 0.01f));
            Assert.True(Utilits.nearlyEqual(0f, 0f, 0.01f));
            // Beside zero the bound is epsilon times the smallest normal float.
            Assert.True(Utilits.nearlyEqual(0f, float.Epsilon, 0.01f));
            // 1e-30 lies far above that tiny near-zero bound, so it fails.
            Assert.False(Utilits.nearlyEqual(0f, 1e-30f, 0.01f));
        }
    }
}
