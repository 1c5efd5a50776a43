/*
 * While toggled on, sets the skybox cloud rotation every frame from elapsed game time rather than
 * adding to it, so turning it back on jumps to the current time-based angle; it starts off.
 */
using Tellafen.FarlandSkies.LowPoly.Helpers;
using UnityEngine;

namespace Tellafen.FarlandSkies.LowPoly
{
    public class CloudsRotationButton : MonoBehaviour
    {
        public float RotationPerSecond = 1f;
        private bool _rotate;

        //------------------------------------------
        // Life Cycle
        //----------------------------------------
        protected void Update()
        {
            // Example: at 2 per second after 10 seconds of play, the rotation is set to 20.
            if (_rotate) Singleton<SkyboxController>.Instance.CloudsRotation = Time.time*RotationPerSecond;
        }

        //------------------------------------------
        // Public Methods
        //----------------------------------------
        public void ToggleCloudsRotation()
        {
            _rotate = !_rotate;
        }
    }
}
