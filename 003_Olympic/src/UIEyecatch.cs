/*
 * Shows the eyecatch image for the game tied to a scene, and when OnEyecatchFinish runs it loads
 * that scene asynchronously, so Init must run first to set both the icon and m_Scene.
 */
using UnityEngine;

public class UIEyecatch : MonoBehaviour
{
    public UITexture texIcon;
#region Member Variables
	SceneManager.Scene m_Scene;
#endregion
	
#region Public
	public void Init(SceneManager.Scene _scene)
	{
		m_Scene = _scene;
		
		Olympic.Common.eSport currentGame = SceneManager.Instance.GetGameFromScene(_scene);
		texIcon.mainTexture = AssetBundleManager.Instance.GetEyecatchImage((int)CommonDefine.GameToOlympicGame(currentGame));
	}

	public void Play()
	{
		this.gameObject.SetActive(true);
	}
	
	void OnEyecatchFinish()
	{
		SceneManager.Instance.ChangeSceneAsync (m_Scene);
	}
#endregion

}
