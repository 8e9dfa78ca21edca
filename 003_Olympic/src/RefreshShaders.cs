/*
 * On start, looks up every renderer's shader again by name, for this object and all its children.
 * It then turns off shadow casting and receiving on each mesh and skinned mesh renderer found
 * there.
 */
using UnityEngine;

public class RefreshShaders : MonoBehaviour
{
	private void Start()
	{
		// Renderer
		Renderer[] rendererList = GetComponentsInChildren<Renderer>();
		foreach (Renderer renderer in rendererList)
		{
			renderer.material.shader = Shader.Find(renderer.material.shader.name);
		}
		
		// MeshRenderer
		MeshRenderer[] meshRendererList = GetComponentsInChildren<MeshRenderer>();
		foreach (MeshRenderer meshRenderer in meshRendererList)
		{
			meshRenderer.castShadows = false;
			meshRenderer.receiveShadows = false;
		}
		
		// SkinnedMeshRenderer
		SkinnedMeshRenderer[] skinnedMeshRendererList = GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach (SkinnedMeshRenderer skinnedMeshRenderer in skinnedMeshRendererList)
		{
			skinnedMeshRenderer.castShadows = false;
			skinnedMeshRenderer.receiveShadows = false;
		}
	}
}
