using UnityEngine;

/// <summary>
/// 현재 씬을 다시 리로드함. 개발 테스트용
/// </summary>
public class SceneRestarter : MonoBehaviour
{
	private void OnGUI()
	{
		if (GUI.Button(new Rect(0, 0, 100, 100), "Restart"))
		{
			// The 100x100 button in the top-left corner reloads the current scene by name.
			Application.LoadLevel(Application.loadedLevelName);
		}
	}
}
