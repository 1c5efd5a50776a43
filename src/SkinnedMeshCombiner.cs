/*
 * Merges every child skinned mesh into one skinned mesh on this object when it starts. Each
 * child's bone weights are shifted by the number of bones gathered before it, and its bones are
 * appended to one list from which bind poses are built. Each child's main texture, or white if it
 * has none, is packed into one atlas. The merged mesh's UVs are then remapped vertex by vertex
 * into each child's atlas rectangle, and the child objects are destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkinnedMeshCombiner : MonoBehaviour
{
	private void Start()
	{
		SkinnedMeshRenderer[] renderers = GetComponentsInChildren<SkinnedMeshRenderer>();
		List<Transform> bones = new List<Transform>();
		List<BoneWeight> boneWeights = new List<BoneWeight>();
		List<CombineInstance> combineInstances = new List<CombineInstance>();
		List<Texture2D> textures = new List<Texture2D>();
		int subMeshCount = 0;
		foreach (SkinnedMeshRenderer renderer in renderers)
		{
			// The sum of submesh counts sets the length of the per-part vertex count array.
			subMeshCount += renderer.sharedMesh.subMeshCount;
		}
		int[] vertexCounts = new int[subMeshCount];
		int boneOffset = 0;
		for (int j = 0; j < renderers.Length; j++)
		{
			SkinnedMeshRenderer part = renderers[j];
			BoneWeight[] partWeights = part.sharedMesh.boneWeights;
			foreach (BoneWeight boneWeight in partWeights)
			{
				BoneWeight shiftedWeight = boneWeight;
				// Example: if the first part has 20 bones, a second part's bone index 3 becomes 23
				// in the combined bones array.
				shiftedWeight.boneIndex0 += boneOffset;
				shiftedWeight.boneIndex1 += boneOffset;
				shiftedWeight.boneIndex2 += boneOffset;
				shiftedWeight.boneIndex3 += boneOffset;
				boneWeights.Add(shiftedWeight);
			}
			// The offset grows only after the shift, so the first part keeps its original indices.
			boneOffset += part.bones.Length;
			foreach (Transform bone in part.bones)
			{
				bones.Add(bone);
			}
			if (part.material.mainTexture != null)
			{
				textures.Add(part.GetComponent<Renderer>().material.mainTexture as Texture2D);
			}
			else
			{
				textures.Add(Texture2D.whiteTexture);
			}
			CombineInstance combineInstance = new CombineInstance();
			combineInstance.mesh = part.sharedMesh;
			vertexCounts[j] = combineInstance.mesh.vertexCount;
			// Puts each part's vertices into this object's local space, the same space the bind
			// poses below start from.
			combineInstance.transform = transform.worldToLocalMatrix * part.transform.localToWorldMatrix;
			combineInstances.Add(combineInstance);
			// Destroy is deferred until the end of the frame, so this part's mesh and transform
			// can still be read in this loop.
			Destroy(part.gameObject);
		}
		List<Matrix4x4> bindPoses = new List<Matrix4x4>();
		for (int k = 0; k < bones.Count; k++)
		{
			// Each bind pose maps this object's local space into that bone's local space, as the
			// bone stands at the moment of combining.
			bindPoses.Add(bones[k].worldToLocalMatrix * transform.localToWorldMatrix);
		}
		SkinnedMeshRenderer combinedRenderer = gameObject.AddComponent<SkinnedMeshRenderer>();
		combinedRenderer.sharedMesh = new Mesh();
		// Merging submeshes leaves one submesh, so the single material below covers all of it.
		// Each part is moved by its own localToWorld matrix, then into this object's space.
		combinedRenderer.sharedMesh.CombineMeshes(combineInstances.ToArray(), true, true);
		Texture2D tex = new Texture2D(128, 128);
		// PackTextures can enlarge the 128 by 128 texture, and it returns one normalized rect for
		// each input texture in input order, which is also renderer order.
		Rect[] rects = tex.PackTextures(textures.ToArray(), 0);
		Vector2[] uv = combinedRenderer.sharedMesh.uv;
		Vector2[] atlasUv = new Vector2[uv.Length];
		int rectIndex = 0;
		int firstVertex = 0;
		for (int l = 0; l < atlasUv.Length; l++)
		{
			// Lerp clamps its factor, so a UV in 0 to 1 lands inside the rect and tiled UVs
			// outside that range are clamped; for a rect spanning x 0.5 to 1, u 0.2 becomes 0.6.
			atlasUv[l].x = Mathf.Lerp(rects[rectIndex].xMin, rects[rectIndex].xMax, uv[l].x);
			atlasUv[l].y = Mathf.Lerp(rects[rectIndex].yMin, rects[rectIndex].yMax, uv[l].y);
			// Moves to the next renderer's rect after this renderer's last vertex is mapped.
			if (l + 1 >= vertexCounts[rectIndex] + firstVertex)
			{
				firstVertex += vertexCounts[rectIndex];
				rectIndex++;
			}
		}
		Material material = new Material(Shader.Find("Diffuse"));
		material.mainTexture = tex;
		combinedRenderer.sharedMesh.uv = atlasUv;
		combinedRenderer.sharedMaterial = material;
		combinedRenderer.bones = bones.ToArray();
		combinedRenderer.sharedMesh.boneWeights = boneWeights.ToArray();
		combinedRenderer.sharedMesh.bindposes = bindPoses.ToArray();
		combinedRenderer.sharedMesh.RecalculateBounds();
	}
}
