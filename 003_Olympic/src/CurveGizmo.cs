using UnityEngine;


public class CurveGizmo : MonoBehaviour 
{
	public GameObject endPoint;
	private Vector3 vStartPos = Vector3.zero;
	Bezier3 bezier3 = new Bezier3();
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(endPoint)
		{
			// The curve is rebuilt each frame from the world origin, this object and the end
			// point.
			bezier3.Set(vStartPos ,gameObject.transform.position, endPoint.transform.position);
		}
	}

	void OnDrawGizmos()
	{
		if(endPoint)
		{
			bezier3.OnDrawGizmos();
		}
	}
}
