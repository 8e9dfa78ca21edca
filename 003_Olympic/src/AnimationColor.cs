/*
 * Writes MColor into one shader property of one of the renderer's shared materials every
 * LateUpdate, in the editor as well, so changes to MColor show each frame.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AnimationColor : MonoBehaviour {
	
	[HideInInspector]
	public int targetMaterial;
	public string ShaderProperty = "_TintColor";
	public Color MColor = Color.white;
	
	private Renderer m_renderer;

	public Renderer GetRenderer
	{
		get{
			return m_renderer;
		}
	}
	
	void OnEnable()
	{
		m_renderer = GetComponent<Renderer>();
	}
	
	void LateUpdate()
	{
		SetColor( MColor );
	}
	
	void SetColor(Color _color)
	{
		// An index past the material array or an empty slot is skipped. Shared materials are
		// written, so every renderer using that material changes.
		if( targetMaterial >= m_renderer.sharedMaterials.Length || null == m_renderer.sharedMaterials[targetMaterial] )
			return;
		
		m_renderer.sharedMaterials[targetMaterial].SetColor( ShaderProperty, _color );
	}
}
