using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On Start, merges every child SkinnedMeshRenderer into one skinned mesh on this object, with one
/// packed texture and one material.
/// </summary>
public class SkinnedMeshCombiner : MonoBehaviour
{
	private void Start()
	{
		SkinnedMeshRenderer[] componentsInChildren = base.GetComponentsInChildren<SkinnedMeshRenderer>();
		List<Transform> list = new List<Transform>();
		List<BoneWeight> list2 = new List<BoneWeight>();
		List<CombineInstance> list3 = new List<CombineInstance>();
		List<Texture2D> list4 = new List<Texture2D>();
		int num = 0;
		foreach (SkinnedMeshRenderer skinnedMeshRenderer in componentsInChildren)
		{
			num += skinnedMeshRenderer.sharedMesh.subMeshCount;
		}
		int[] array = new int[num];
		int num2 = 0;
		for (int j = 0; j < componentsInChildren.Length; j++)
		{
			SkinnedMeshRenderer skinnedMeshRenderer2 = componentsInChildren[j];
			BoneWeight[] boneWeights = skinnedMeshRenderer2.sharedMesh.boneWeights;
			foreach (BoneWeight boneWeight in boneWeights)
			{
				BoneWeight boneWeight2 = boneWeight;
				// The bone lists are joined in renderer order, so each index is shifted by the
				// bones of earlier renderers. With 20 bones before this one, index 3 becomes 23.
				boneWeight2.boneIndex0 += num2;
				boneWeight2.boneIndex1 += num2;
				boneWeight2.boneIndex2 += num2;
				boneWeight2.boneIndex3 += num2;
				list2.Add(boneWeight2);
			}
			// The offset grows only after this renderer's weights are remapped.
			num2 += skinnedMeshRenderer2.bones.Length;
			foreach (Transform item in skinnedMeshRenderer2.bones)
			{
				list.Add(item);
			}
			if (skinnedMeshRenderer2.material.mainTexture != null)
			{
				list4.Add(skinnedMeshRenderer2.GetComponent<Renderer>().material.mainTexture as Texture2D);
			}
			else
			{
				list4.Add(Texture2D.whiteTexture);
			}
			CombineInstance combineInstance = default(CombineInstance);
			combineInstance.mesh = skinnedMeshRenderer2.sharedMesh;
			// Stores vertex counts per renderer, so the UV loop can tell which packed rect a
			// vertex uses.
			array[j] = combineInstance.mesh.vertexCount;
			combineInstance.transform = base.transform.worldToLocalMatrix * skinnedMeshRenderer2.transform.localToWorldMatrix;
			list3.Add(combineInstance);
			// Destroy is deferred to the end of the frame, so this renderer's mesh and bones are
			// still read after this line.
			UnityEngine.Object.Destroy(skinnedMeshRenderer2.gameObject);
		}
		List<Matrix4x4> list5 = new List<Matrix4x4>();
		for (int k = 0; k < list.Count; k++)
		{
			list5.Add(list[k].worldToLocalMatrix * base.transform.localToWorldMatrix);
		}
		SkinnedMeshRenderer skinnedMeshRenderer3 = base.gameObject.AddComponent<SkinnedMeshRenderer>();
		skinnedMeshRenderer3.sharedMesh = new Mesh();
		// Merging submeshes leaves one submesh, so the single material below covers all of it.
		// Each part is moved by its own localToWorld matrix, then into this object's space.
		skinnedMeshRenderer3.sharedMesh.CombineMeshes(list3.ToArray(), true, true);
		Texture2D tex = new Texture2D(128, 128);
		Rect[] array2 = tex.PackTextures(list4.ToArray(), 0);
		Vector2[] uv = skinnedMeshRenderer3.sharedMesh.uv;
		Vector2[] array3 = new Vector2[uv.Length];
		int num3 = 0;
		int num4 = 0;
		for (int l = 0; l < array3.Length; l++)
		{
			// Maps a 0..1 UV into its texture's rect in the atlas. Rect x 0.5..1.0 with u 0.2
			// gives 0.6.
			array3[l].x = Mathf.Lerp(array2[num3].xMin, array2[num3].xMax, uv[l].x);
			array3[l].y = Mathf.Lerp(array2[num3].yMin, array2[num3].yMax, uv[l].y);
			// Moves to the next renderer's rect after this renderer's last vertex is mapped.
			if (l + 1 >= array[num3] + num4)
			{
				num4 += array[num3];
				num3++;
			}
		}
		Material material = new Material(Shader.Find("Diffuse"));
		material.mainTexture = tex;
		skinnedMeshRenderer3.sharedMesh.uv = array3;
		skinnedMeshRenderer3.sharedMaterial = material;
		skinnedMeshRenderer3.bones = list.ToArray();
		skinnedMeshRenderer3.sharedMesh.boneWeights = list2.ToArray();
		skinnedMeshRenderer3.sharedMesh.bindposes = list5.ToArray();
		skinnedMeshRenderer3.sharedMesh.RecalculateBounds();
	}
}
