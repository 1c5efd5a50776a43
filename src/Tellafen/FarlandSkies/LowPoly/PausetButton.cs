/*
 * Each click flips the pause flag on the shared SceneManager.
 */
using Tellafen.FarlandSkies.LowPoly.Helpers;
using UnityEngine;

namespace Tellafen.FarlandSkies.LowPoly
{
    public class PausetButton : MonoBehaviour
    {
        public void OnClick()
        {
            var time = Singleton<SceneManager>.Instance;
            time.PauseTime = !time.PauseTime;
        }
    }
}
