/*
 * Every method body is empty; the class only exposes the score combo widget as a field.
 */
using UnityEngine;

public class ArcheryUI : Ingame2DUI
{
	public override void Init()
	{
	}

	public ArcheryUICombo uiIngameScore;

	public void AddScore(Vector3 pos, float score, int goldzone)
	{
	}

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
