// Stand-in for UnityEngine's renderers, materials, textures, meshes, Camera, ParticleSystem and Animator: they hold values and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material shared, own;
		public bool enabled = true;
		public int sortingLayerID, sortingOrder;
		public Material sharedMaterial { set { shared = value; own = null; } }
		// The first read gives this renderer its own copy of the shared material, as in Unity.
		public Material material
		{
			get { if (own == null) shared = own = shared != null ? new Material(shared) : new Material((Shader)null); return own; }
			set { shared = own = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		public Transform[] bones = new Transform[0];
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
		public static Shader Find(string name)
		{
			if (!found.TryGetValue(name, out Shader s)) found[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : "Material"; }
		public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; name = source.name; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		public static readonly Texture2D whiteTexture = new Texture2D(4, 4);

		// Lays the textures in one row, left to right, resizes this one to hold them and gives each one's 0..1 rect.
		public Rect[] PackTextures(Texture2D[] textures, int padding)
		{
			Rect[] rects = new Rect[textures.Length];
			if (textures.Length == 0) return rects;
			int w = -padding, h = 0;
			foreach (Texture2D t in textures) { w += t.width + padding; h = Mathf.Max(h, t.height); }
			width = w; height = h;
			int x = 0;
			for (int i = 0; i < textures.Length; i++)
			{
				rects[i] = new Rect((float)x / w, 0, (float)textures[i].width / w, (float)textures[i].height / h);
				x += textures[i].width + padding;
			}
			return rects;
		}
	}

	public struct BoneWeight
	{
		public int boneIndex0, boneIndex1, boneIndex2, boneIndex3;
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public Matrix4x4 transform;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public BoneWeight[] boneWeights = new BoneWeight[0];
		public Matrix4x4[] bindposes = new Matrix4x4[0];
		public int subMeshCount = 1;
		public int vertexCount { get { return vertices.Length; } }

		// Joins the meshes' vertices (moved by each matrix when useMatrices), uvs and bone weights in order.
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
			List<Vector3> v = new List<Vector3>();
			List<Vector2> u = new List<Vector2>();
			List<BoneWeight> b = new List<BoneWeight>();
			bool hasUv = false, hasWeights = false;
			subMeshCount = mergeSubMeshes ? 1 : 0;
			foreach (CombineInstance ci in combine)
			{
				Mesh m = ci.mesh;
				hasUv |= m.uv.Length > 0;
				hasWeights |= m.boneWeights.Length > 0;
				if (!mergeSubMeshes) subMeshCount += m.subMeshCount;
				for (int i = 0; i < m.vertexCount; i++)
				{
					v.Add(useMatrices ? ci.transform.MultiplyPoint3x4(m.vertices[i]) : m.vertices[i]);
					u.Add(i < m.uv.Length ? m.uv[i] : default(Vector2));
					b.Add(i < m.boneWeights.Length ? m.boneWeights[i] : default(BoneWeight));
				}
			}
			vertices = v.ToArray();
			uv = hasUv ? u.ToArray() : new Vector2[0];
			boneWeights = hasWeights ? b.ToArray() : new BoneWeight[0];
		}

		// Nothing culls or reads bounds here, so none are kept.
		public void RecalculateBounds() { }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		// The first active, enabled camera tagged MainCamera, else the first active camera.
		public static Camera main
		{
			get
			{
				Camera[] all = FindObjectsOfType<Camera>();
				foreach (Camera c in all) if (c.enabled && c.gameObject.tag == "MainCamera") return c;
				return all.Length > 0 ? all[0] : null;
			}
		}
	}

	public class ParticleSystem : Component { }

	public class Animator : Behaviour
	{
		public readonly List<string> triggers = new List<string>();
		public void SetTrigger(string name)
		{
			triggers.Add(name);
			Debug.Log("Animator " + this.name + " trigger " + name);
		}
	}
}
