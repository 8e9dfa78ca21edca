/*
 * Writes a texture offset on the renderer's shared material every LateUpdate, in the editor as
 * well. With UseDeltaTime, X and Y act as speeds in UV units per second, and the accumulated
 * offsets are wrapped below 1. Otherwise X and Y are used directly as a fixed offset.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AnimationUV : MonoBehaviour {
	
	public bool UseDeltaTime;
	[HideInInspector]
	public int targetMaterial;
	[HideInInspector]
	public int targetProperty;
	public string ShaderProperty = "_MainTex";
	public float X = 0.5f;
	public float Y = 0.5f;
	private float DeltaTimeU;
	private float DeltaTimeV;
	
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
		if( UseDeltaTime == true )
		{	
			DeltaTimeU += Time.deltaTime * X;
			// Only the upward wrap is done: for example, U at 0.98 plus 0.05 becomes 0.03.
			if( DeltaTimeU >= 1.0f )
				DeltaTimeU -= 1.0f;
			
			DeltaTimeV += Time.deltaTime * Y;
			if( DeltaTimeV >= 1.0f )
				DeltaTimeV -= 1.0f;
			
			SetOffset( DeltaTimeU, DeltaTimeV );
		}
		else
		{
			SetOffset( X, Y );
		}
	}
	
	void SetOffset(float _u, float _v)
	{
		m_renderer.sharedMaterial.SetTextureOffset( ShaderProperty, new Vector2( _u, _v ) );
	}
}
