/*
 * Shows the screen captured before a scene change, stretched to cover the display, stops pending
 * downloads and API calls, and then loads the scene that SceneManager names as current.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Loading : MonoBehaviour
{
    public const float DEFAULT_SCREEN_WIDTH = 640f;
    public const float DEFAULT_SCREEN_HEIGHT = 960f;

    public UITexture screenTexture;

    IEnumerator Start()
    {
        screenTexture.material = CreateMaterial();
        screenTexture.mainTexture = SceneManager.Instance.TexCapture;

        // Image ratio
        int width = screenTexture.width;
        int height = screenTexture.height;

        float screenWidth = Screen.width;
        float screenHeight = Screen.height;

        float scaleX = screenWidth / DEFAULT_SCREEN_WIDTH;
        float scaleY = screenHeight / DEFAULT_SCREEN_HEIGHT;

        if (scaleX > scaleY)
        {
            float ratio = scaleX / scaleY;
            screenTexture.width = (int)(screenTexture.width * ratio);
        }
        else
        {
            float ratio = scaleY / scaleX;
            screenTexture.height = (int)(screenTexture.height * ratio);
        }

        WWWManager.Instance.StopAllLoadWWW();
        CSApi.Instance.StopAll();

        // Waiting for the end of the frame lets the captured image be drawn before the load
        // begins.
        yield return new WaitForEndOfFrame();
		
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(SceneManager.Instance.CurrentSceneName);
    }

    private Material CreateMaterial()
    {
        Shader shader = Shader.Find("Unlit/Texture");
        return new Material(shader);
    }
}
