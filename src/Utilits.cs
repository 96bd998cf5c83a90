/*
 * Static helpers for the mod: a relative float comparison, interpolation and easing, a weapon bone
 * name list, and extension methods wrapping game natives for camera mode, animation and task
 * queries. The interpolation helpers chain together: LerpTime turns elapsed ticks into a fraction,
 * and Lerp clamps that fraction through Clamp01 before blending.
 */
using GTA;
using GTA.Native;
using System;
using System.Collections.Generic;

namespace WeaponAttachments
{
    public static class Utilits
    {
        /// <summary>
        /// Members take the implicit values 0 to 4 and are compared as ints with the native's
        /// result, so their order must not change.
        /// </summary>
        public enum ViewMode
        {
            THIRD_PERSON_NEAR,
            THIRD_PERSON_MEDIUM,
            THIRD_PERSON_FAR,
            CINEMATIC,
            FIRST_PERSON,
        }
        /// <summary>The smallest positive normal float (float.MinValue is the most negative one).</summary>
        private const float MinNormal = 1.17549435E-38f;
        public static bool nearlyEqual(float a, float b, float epsilon)
        {
            var absA = Math.Abs(a);
            var absB = Math.Abs(b);
            var diff = Math.Abs(a - b);

            // Exact matches, including equal infinities, return here before infinity minus
            // infinity could produce NaN below.
            if (a == b) return true;
            if (a == 0 || b == 0 || diff < MinNormal)
            {
                // Near zero the relative error means nothing: the difference is measured against
                // epsilon times the smallest normal float.
                return diff < (epsilon * MinNormal);
            }
            else
            {
                // Example: a = 1.0 and b = 1.001 give 0.001 / 2.001 ≈ 0.0005, which is true for
                // epsilon 0.001.
                return diff / (absA + absB) < epsilon;
            }
        }
        public static bool IsFollowPedCamViewMode(ViewMode viewMode) => Function.Call<int>(Hash.GET_FOLLOW_PED_CAM_VIEW_MODE) == (int)viewMode;
        /// <summary>
        /// Public and mutable, so a change made by any caller is seen by every other caller.
        /// </summary>
        public static List<string> weapon_bones = new List<string>
        {
                "gun_root",
                "gun_gripr",
                "gun_gripl",
                "gun_muzzle",
                "gun_vfx_eject",
                "gun_magazine",
                "gun_ammo",
                "gun_vfx_projtrail",
                "gun_barrels",
                "WAPClip_2",
                "WAPScop_2",
                "WAPGrip_2",
                "WAPSupp_2",
                "WAPFlsh",
                "WAPFlsh_2",
                "WAPStck",
                "WAPSeWp",
                "WAPLasr",
                "WAPLasr_2",
                "WAPFlshLasr_2",
                "NM_Butt_Marker",
        };
        /// <summary>
        /// environmenttick is a start time taken from Environment.TickCount. For example, after
        /// 5000 ms with smooth 1 the fraction is 0.5 and the midpoint is returned; with smooth 2
        /// the fraction is 1, so max is returned and held.
        /// </summary>
        public static float LerpTime(float min, float max, int environmenttick, float smooth) { return Lerp(min, max, (Environment.TickCount - environmenttick) / 10000f * smooth); }
        public static float Lerp(float value1, float value2, float ammount) { return value1 + (value2 - value1) * Clamp01(ammount); }
        public static float Clamp01(float value) { if (value < 0d) { return 0f; } else if (value > 1d) { return 1f; } else return value; }
        public static float SmoothStep(float from, float to, float t)
        {
            t = Clamp01(t);
            // Applies the cubic ease 3t² − 2t³, which has zero slope at both ends. For example, t
            // = 0.25 becomes 0.15625, while t = 0.5 stays 0.5.
            t = (float)(-2.0 * t * t * t + 3.0 * t * t);
            return (float)((double)to * t + from * (1.0 - t));
        }
        public static float GetAnimTime(this Ped ped, string animDict, string animName) => Function.Call<float>(Hash.GET_ENTITY_ANIM_CURRENT_TIME, ped, animDict, animName);
        public static bool IsAnimPlay(this Ped ped, string animDict, string animName) => Function.Call<bool>(Hash.IS_ENTITY_PLAYING_ANIM, ped, animDict, animName, 3);
        public static bool IsTaskActive(this Ped ped, int taskIndex) => Function.Call<bool>(Hash.GET_IS_TASK_ACTIVE, ped, taskIndex);
    }
}
