// Stand-in for MeshBaker's MB3_MeshBaker (MadCommons): nothing is drawn, so baking only logs.
using UnityEngine;

namespace MadCommons
{
	public class MB3_MeshBaker : MonoBehaviour
	{
		public void BuildSceneMeshObject() { Debug.Log("MB3_MeshBaker: baked " + name); }
	}
}
