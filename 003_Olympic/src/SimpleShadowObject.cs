/*
 * Draws a simple blob shadow. Each frame a ray is cast from this object along checkdirection. If
 * it hits a collider tagged checktag at a distance above near and within far, the shadow object
 * moves to the hit point plus offsetPosition and fades with distance. Otherwise it is made fully
 * transparent. The shadow is shown and hidden together with this component.
 */
using UnityEngine;

/// <summary>
/// 간단하게 그림자 효과를 구현
/// </summary>
public class SimpleShadowObject : MonoBehaviourObject
{

	public GameObject shadowGameObject = null;

	public string checktag = "bottom";
	public Vector3 checkdirection = new Vector3(0, -1, 0);
	public float far = 5.0f;
	public float near = 0.0f;

	public Vector3 offsetPosition = new Vector3(0, 0, 0);


	bool m_hasColor = false;
	Renderer m_renderer = null;
	Color m_shadowColor;

	/// <summary>
	/// When no shadow is assigned, an instance of the object loaded from Resources is used.
	/// </summary>
	private void Awake()
	{
		if (shadowGameObject == null)
		{
			// Needs a prefab named ShadowGameObject under Resources.
			shadowGameObject = Instantiate(Resources.Load("ShadowGameObject") as GameObject);
		}
				
		m_renderer = shadowGameObject.GetComponent<Renderer>();
		if (m_renderer == null)
		{
			m_renderer = shadowGameObject.GetComponentInChildren<Renderer>();
		}
		
		// Without a _Color property the computed alpha is never applied, so the shadow only moves
		// and does not fade.
		m_hasColor = m_renderer.material.HasProperty("_Color");
		if (m_hasColor)
		{
			m_shadowColor = m_renderer.material.color; 
		}
	}

	private void Update()
	{
		RaycastHit hit;
		if (Physics.Raycast(_position, checkdirection, out hit, far) == true
			&& hit.collider.CompareTag(checktag) == true 
			&& near < hit.distance)
		{
			// e.g. with far 5, a hit at distance 2 gives alpha 0.6.
			m_shadowColor.a = 1-hit.distance/far;
			shadowGameObject.transform.position = hit.point + offsetPosition;
		}
		else
		{
			m_shadowColor.a = 0;
		}
		
		if (m_hasColor)
		{
			m_renderer.material.color = m_shadowColor;
		}
	}

	private void OnEnable()
	{
		if (shadowGameObject != null)
		{
			shadowGameObject.SetActive(true);
		}
	}

	private void OnDisable()
	{
		if (shadowGameObject != null)
		{
			shadowGameObject.SetActive(false);
		}
	}
}
