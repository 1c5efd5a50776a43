// Stand-in for the Farland Skies package's Singleton helper and skybox components: values are held, nothing is drawn.
using UnityEngine;

namespace Tellafen.FarlandSkies.LowPoly.Helpers
{
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null) instance = FindObjectOfType<T>();
				return instance;
			}
		}
	}
}

namespace Tellafen.FarlandSkies.LowPoly
{
	public class SkyboxController : Helpers.Singleton<SkyboxController>
	{
		public float CloudsRotation;
	}

	public class SkyboxDayNightCycle : Helpers.Singleton<SkyboxDayNightCycle>
	{
		public float TimeOfDay;
	}
}
