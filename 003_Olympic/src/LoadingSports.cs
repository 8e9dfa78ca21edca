/*
 * Plays the sports-ready popup, then loads the current scene in the background with activation
 * held back so the popup can finish before the new scene appears. Start takes the popup's play
 * duration as the delay before loading. OnLoading then waits for the load to reach 0.9, one second
 * more and the popup's stop duration before it allows activation. TextureCapture stores a screen
 * grab in SceneManager, the texture Loading displays, and keeps it across scene loads.
 */
using UnityEngine;
using System.Collections;

public class LoadingSports : MonoBehaviour
{
    UIPopupPanelSportsReady m_sportsReady;
    UIPopupPanelIngameBase m_uiIngamePanel;

    AsyncOperation m_async;

    void Start()
    {
        float delayTime = 0;

        m_uiIngamePanel = null;

		// m_uiIngamePanel has just been set to null, so this branch runs on every Start.
		if ( null == m_uiIngamePanel )
		{
            m_sportsReady = UIPopupPanelManager.PlayPopup<UIPopupPanelSportsReady>(PopupAttribute.None);
            delayTime = m_sportsReady.Play(0);
		}

        StartCoroutine("OnLoading", delayTime);
    }

	IEnumerator OnLoading(float _delayTime) 
    {
        // Even a zero delay waits until the end of the frame before loading starts.
        if(_delayTime == 0)
            yield return new WaitForEndOfFrame();
        else
            yield return new WaitForSeconds(_delayTime);

		m_async = Application.LoadLevelAsync(SceneManager.Instance.CurrentSceneName);
        m_async.allowSceneActivation = false;

        if (null != m_uiIngamePanel)
        {
            yield return new WaitForSeconds(5f);
        }  

        // While activation is held back, Unity stops progress at 0.9 and isDone stays false, so
        // the loop ends at 0.9.
        while (!m_async.isDone && m_async.progress < 0.9f)
        {
            yield return null;
        }

        if (null == m_uiIngamePanel)
        {
            yield return new WaitForSeconds(1f);
            yield return new WaitForSeconds(m_sportsReady.Stop());

        }
        // Activation is released only after the popup's closing time has passed.
        m_async.allowSceneActivation = true;

	}


    IEnumerator TextureCapture()
    {
        // ReadPixels must follow the end of the frame so the rendered image is complete; the
        // previous capture is destroyed first.
        yield return new WaitForEndOfFrame();

        if (SceneManager.Instance.TexCapture != null)
        {
            DestroyImmediate(SceneManager.Instance.TexCapture);
        }

        SceneManager.Instance.TexCapture = null;

        Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        tex.Apply();

        SceneManager.Instance.TexCapture = tex;

        DontDestroyOnLoad(SceneManager.Instance.TexCapture);
    }

}
