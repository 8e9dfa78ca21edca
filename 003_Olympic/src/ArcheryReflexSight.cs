/*
 * Draws a line through the points gathered each frame. The point list is static, so all instances
 * share it, and the first LateUpdate to run consumes and clears it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArcheryReflexSight : MonoBehaviour 
{
	static List<Vector3> m_points = new List<Vector3>();
	public LineRenderer m_line;

	void Awake()
	{
		m_line.SetWidth(0.01f , 0.01f);
		m_line.SetColors(Color.red * 0.75f, Color.red * 0.75f);
		m_line.SetVertexCount(4);
	}

	public void AddPoint(Vector3 point)
	{
		m_points.Add(point);
	}

	void LateUpdate()
	{
		m_line.SetVertexCount(m_points.Count);
		for(int i = 0; i < m_points.Count; ++i)
		{
			m_line.SetPosition(i, m_points[i]);
		}
		m_points.Clear();
	}
}
