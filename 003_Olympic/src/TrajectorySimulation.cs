/*
 * Predicts a projectile's path under Physics.gravity in fixed-timestep steps and draws the sampled
 * points as gizmo lines. SetInfo walks step indices, casts a ray along each segment and stops at
 * the first hit. GetTrajectoryVelocity inverts the same step formula to find the launch velocity
 * that reaches a target after lob seconds.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 포물선 궤적 구하기
/// </summary>
public class TrajectorySimulation : MonoBehaviour
{
	public Color lineColor = Color.white;

	List<Vector3> points = new List<Vector3>();

	public Vector3 EndPoint
	{
		get
		{
			return (points.Count == 0) ? Vector3.zero : points[points.Count - 1];
		}
	}

	public void SetInfo(Vector3 position, Vector3 velocity, float startTime, float endTime, string mask = "ball")
	{
		points.Clear();
		
		// Both times are whole step indices after truncation, e.g. startTime 0.5 and endTime 10.9
		// give begin 0 and count 10.
		int begin = (int)startTime;
		int count = (int)(endTime - startTime);
		
		Vector3 origin = position;
		for (int time = begin; time < begin + count; time++)
		{
			Vector3 point = GetTrajectoryPoint(position, velocity, time, Physics.gravity);
			
			Vector3 direction = point - origin;
			direction.Normalize();
			
			float length = Vector3.Distance(point, origin);
			// A zero-length segment, such as step 0 where the point equals the start, skips the
			// raycast.
			if (length != 0.0f)
			{
				RaycastHit info = new RaycastHit();
				if (Physics.Raycast(origin, direction, out info, length))
				{
					points.Add(info.point);
					// The hit point ends the path in place of the segment's end.
					break;
				}
			}
			
			origin = point;
			points.Add(point);
		}
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = lineColor;
		
		for (int i = 0; i < points.Count - 1; i++)
		{
			Gizmos.DrawLine(points[i], points[i + 1]);
		}
	}

	public Vector3 GetTrajectoryPoint(Vector3 startPosition, Vector3 startVelocity, float timeStep, Vector3 gravity)
	{
		float dt = Time.fixedDeltaTime;
		Vector3 stepVelocity = dt * startVelocity;
		Vector3 stepGravity = dt * dt * gravity;
		// Position after n fixed steps is p0 + n·dt·v + (n² + n)/2 · dt²·g. For example, n = 1
		// gives p0 + dt·v + dt²·g.
		return startPosition + timeStep * stepVelocity + (timeStep * timeStep + timeStep) * stepGravity * 0.5f;
	}

	/// <summary>
	/// 랍 회전 속도표 구하기
	/// </summary>
	public Vector3 GetTrajectoryVelocity(Vector3 startPosition, Vector3 targetPosition, float lob)
	{    
		float dt = Time.fixedDeltaTime;
		float frequency = Mathf.Ceil(1 / dt);
		// Time is measured in steps, e.g. dt 0.02 gives 50 steps per second, so lob 1.5 gives 75
		// steps.
		float time = lob * frequency;
		Vector3 stepGravity = dt * dt * Physics.gravity;
		
		Vector3 targetLocation = targetPosition;
		Vector3 handLocation = startPosition;

		// Solves the step formula for the per-step velocity, which is then divided by dt to get
		// velocity per second.
		Vector3 velocity = (handLocation + (time * time + time) * stepGravity / 2.0f - targetLocation) * -1 / time;
		velocity = velocity / dt;

		return velocity;
	}

}
