using System.Collections;
using UnityEngine;
using Olympic.Common;

/// <summary>
/// The game's scene switcher (not UnityEngine.SceneManagement.SceneManager). A lazily created,
/// persistent singleton. The name of each scene is the name of its Scene value. An asynchronous
/// change loads a small loading scene first ("Loading" or "LoadingSports"), whose root then loads
/// CurrentSceneName.
/// </summary>
public class SceneManager : MonoBehaviour
{
    public enum Scene
    {
        Splash,
        Title,
        MainMenu,
        EndGame,
        Loading,
        LoadingSports,

        // The six sports; the names are those CommonDefine.GetCurrentScene maps to a sport.
        Archery,
        Basketball,
        ClayShooting,
        Soccer,
        TableTennis,
        Tennis,
    }

    private static SceneManager m_instance = null;
    public static SceneManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = FindObjectOfType(typeof(SceneManager)) as SceneManager;
                if (m_instance == null)
                {
                    GameObject container = new GameObject("SceneManager");
                    m_instance = container.AddComponent<SceneManager>();
                    DontDestroyOnLoad(container);
                }
            }

            return m_instance;
        }
    }

    private Scene m_currentScene = Scene.Splash;
    private string m_currentSceneName = Scene.Splash.ToString();

    /// <summary>
    /// The screen captured before an asynchronous change; the Loading scene shows it.
    /// </summary>
    public Texture2D TexCapture { get; set; }

    /// <summary>
    /// The scene shown now, or the one being loaded during an asynchronous change.
    /// </summary>
    public Scene CurrentScene
    {
        get { return m_currentScene; }
    }

    /// <summary>
    /// Name of CurrentScene; the loading scenes load this one.
    /// </summary>
    public string CurrentSceneName
    {
        get { return m_currentSceneName; }
    }

    void Awake()
    {
        m_instance = this;

        // Created during a scene (usually Splash): that scene is the current one.
        string loadedName = Application.loadedLevelName;
        if (!string.IsNullOrEmpty(loadedName) && System.Enum.IsDefined(typeof(Scene), loadedName))
        {
            SetCurrent((Scene)System.Enum.Parse(typeof(Scene), loadedName));
        }
    }

    /// <summary>
    /// Loads the scene at once.
    /// </summary>
    public void ChangeScene(Scene _scene)
    {
        SetCurrent(_scene);
        NetworkLoading.StopAll();

        // A change still waiting for its capture is replaced by this one.
        StopAllCoroutines();
        Application.LoadLevel(m_currentSceneName);
    }

    /// <summary>
    /// Captures the screen, then loads the Loading scene, which loads the scene.
    /// </summary>
    public void ChangeSceneAsync(Scene _scene)
    {
        SetCurrent(_scene);
        NetworkLoading.StopAll();

        StopAllCoroutines();
        StartCoroutine(CaptureAndLoad(Scene.Loading.ToString()));
    }

    /// <summary>
    /// Goes to the scene of GameData.CurrentGame through LoadingSports (or through Loading when
    /// _isSportsLoading is false).
    /// </summary>
    public void ChangeGameSceneAsync(bool _isSportsLoading)
    {
        SetCurrent(GetSceneFromGame(GameData.Instance.CurrentGame));
        NetworkLoading.StopAll();

        StopAllCoroutines();
        if (_isSportsLoading)
        {
            Application.LoadLevel(Scene.LoadingSports.ToString());
        }
        else
        {
            StartCoroutine(CaptureAndLoad(Scene.Loading.ToString()));
        }
    }

    public void GoTitle()
    {
        ChangeSceneAsync(Scene.Title);
    }

    public void GoMainMenu()
    {
        ChangeSceneAsync(Scene.MainMenu);
    }

    /// <summary>
    /// The retry popup's other choice: the game goes on without the server, in the main menu.
    /// </summary>
    public void OfflineMode()
    {
        AccountManager.Instance.IsOfflineMode = true;
        ChangeSceneAsync(Scene.MainMenu);
    }

    public eSport GetGameFromScene(Scene _scene)
    {
        switch (_scene)
        {
            case Scene.Archery:         return eSport.Archery;
            case Scene.Basketball:      return eSport.Basketball;
            case Scene.ClayShooting:    return eSport.Skeet;
            case Scene.Soccer:          return eSport.Football;
            case Scene.TableTennis:     return eSport.TableTennis;
            case Scene.Tennis:          return eSport.Tennis;
        }

        return eSport.None;
    }

    private Scene GetSceneFromGame(eSport _sport)
    {
        switch (_sport)
        {
            case eSport.Archery:        return Scene.Archery;
            case eSport.Basketball:     return Scene.Basketball;
            case eSport.Skeet:          return Scene.ClayShooting;
            case eSport.Football:       return Scene.Soccer;
            case eSport.TableTennis:    return Scene.TableTennis;
            case eSport.Tennis:         return Scene.Tennis;
        }

        // No sport chosen: there is no game scene to go to.
        return Scene.MainMenu;
    }

    private void SetCurrent(Scene _scene)
    {
        m_currentScene = _scene;
        m_currentSceneName = _scene.ToString();
    }

    private IEnumerator CaptureAndLoad(string _loadingSceneName)
    {
        // ReadPixels needs the finished frame.
        yield return new WaitForEndOfFrame();

        if (TexCapture != null)
        {
            DestroyImmediate(TexCapture);
        }

        Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        tex.Apply();
        DontDestroyOnLoad(tex);
        TexCapture = tex;

        Application.LoadLevel(_loadingSceneName);
    }
}
