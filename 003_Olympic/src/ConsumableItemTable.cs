using UnityEngine;

/// <summary>
/// Empty Unity component with no table logic.
/// </summary>
public class ConsumableItemTable : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	}
