/*
 * Advances a time of day in hours, wrapping at 24, each frame unless paused, and pushes it to the
 * day-night cycle singleton fetched in Start.
 */
using Tellafen.FarlandSkies.LowPoly.Helpers;
using UnityEngine;

namespace Tellafen.FarlandSkies.LowPoly
{
    public class SceneManager : Singleton<SceneManager>
    {
        public float TimeOfDay;
        public float TimeMultiplier = 1f;

        [Space(10f)]
        public bool PauseTime;

        private SkyboxDayNightCycle _skyboxDayNightCycle;

        //------------------------------------------
        // Life Cycle
        //----------------------------------------
        protected void Start()
        {
            _skyboxDayNightCycle = Singleton<SkyboxDayNightCycle>.Instance;
        }

        protected void Update()
        {
            // Example: at 23.9 with a delta of 0.2 and a multiplier of 1, the sum 24.1 wraps to
            // 0.1.
            if (!PauseTime) TimeOfDay = (TimeOfDay + Time.deltaTime*TimeMultiplier)%24f;
            // Runs even while paused, but is skipped while no cycle instance was obtained.
            if (_skyboxDayNightCycle != null) _skyboxDayNightCycle.TimeOfDay = TimeOfDay;
        }
    }
}
