/*
 * Plays a timed startup splash. It keeps the screen awake and sets orientation and frame rate,
 * then shows the published panel and the developed panel for delayTime seconds each. After that it
 * sets up the web client and game data and loads the Title scene.
 */
using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviourObject
{
    public Camera camera;
    public GameObject powered, published, developed;
    public ScreenOrientation orientation;
    public float delayTime;

    void Awake()
    {
        published.SetActive(false);
        developed.SetActive(false);
    }

    IEnumerator Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Screen.orientation = orientation;
        // Turning vSync off lets the 60 fps targetFrameRate take effect.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;

        camera.backgroundColor = IngameUtility.HexToColor("ffffff");
        published.SetActive(true);
        developed.SetActive(false);
        powered.SetActive(false);

        yield return new WaitForSeconds(delayTime);

        camera.backgroundColor = IngameUtility.HexToColor("ffffff");
        published.SetActive(false);
        developed.SetActive(true);
        powered.SetActive(false);

        yield return new WaitForSeconds(delayTime);

        WebClientManager.ReassignInstance();
        // The handler path is appended to the server base URL.
        WebClientManager.Instance.SetUrl(WebClientManager.Instance.GameServeURL + "/HandlingMsg.aspx");
        GameData.Instance.Initialize();
        SceneManager.Instance.ChangeScene(SceneManager.Scene.Title);
    }
}
