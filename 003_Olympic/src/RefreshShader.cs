/*
 * On start, looks the renderer's material shader up again by its own name and reassigns it.
 */
using UnityEngine;

public class RefreshShader : MonoBehaviour
{
	private void Start()
	{
		Renderer renderer = GetComponent<Renderer>();
		renderer.material.shader = Shader.Find(renderer.material.shader.name);
	}
}
