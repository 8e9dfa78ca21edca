// The start (not part of the game): the scenes as Unity would load them. Each scene name (a value of the
// game's SceneManager.Scene) is registered with the engine stand-in together with what builds its root
// objects: the scene's root script and blank placeholder objects for the art its fields point at. The
// scenes and prefabs themselves are engine assets that are not in the repo.
using System;
using UnityEngine;

namespace Olympic.Host
{
    public static class SceneRoots
    {
        /// <summary>
        /// Registers every scene; Splash first, as the first scene of the build.
        /// </summary>
        public static void Register()
        {
            EngineLoop.RegisterScene("Splash", BuildSplash);
            EngineLoop.RegisterScene("Title", BuildTitle);
            EngineLoop.RegisterScene("MainMenu", BuildMainMenu);
            EngineLoop.RegisterScene("EndGame", () => Activate(Root("EndGame", "EndGame")));
            EngineLoop.RegisterScene("Loading", BuildLoading);
            EngineLoop.RegisterScene("LoadingSports", () => Activate(Root("LoadingSports", "LoadingSports")));
            RegisterSport("Archery", "ArcheryMainGame");
            RegisterSport("Basketball", "BasketBallMainGame");
            RegisterSport("ClayShooting", "ClayMaingame");
            RegisterSport("Soccer", "SoccerMainGame");
            RegisterSport("TableTennis", "TableMaingame");
            RegisterSport("Tennis", "TennisMainGame");
        }

        private static void RegisterSport(string sceneName, string rootScript)
        {
            EngineLoop.RegisterScene(sceneName, () => Activate(Root(sceneName, rootScript)));
        }

        // The publisher and developer logos (and the "powered by" one) in front of a white camera.
        private static void BuildSplash()
        {
            Camera camera = new GameObject("Main Camera").AddComponent<Camera>();

            GameObject root = Root("Splash", null);
            Splash splash = root.AddComponent<Splash>();
            splash.camera = camera;
            splash.powered = Child(root, "powered");
            splash.published = Child(root, "published");
            splash.developed = Child(root, "developed");
            splash.orientation = ScreenOrientation.Portrait;
            splash.delayTime = 1.5f;
            Activate(root);
        }

        private static void BuildTitle()
        {
            GameObject root = Root("Title", null);
            Title title = root.AddComponent<Title>();
            title.bgaPlayer = Child(root, "BGAPlayer").AddComponent<BGAPlayer>();
            Activate(root);
        }

        private static void BuildMainMenu()
        {
            GameObject root = Root("MainMenu", null);
            Mainmenu menu = root.AddComponent<Mainmenu>();
            menu.bgaPlayer = Child(root, "BGAPlayer").AddComponent<BGAPlayer>();
            menu.uiPopupPanelBack = Child(root, "UIPopupPanelBack").AddComponent<UIPopupPanelBack>();

            UIPopupPanelTopBar topBar = Child(root, "UIPopupPanelTopBar").AddComponent<UIPopupPanelTopBar>();
            topBar.btnProfile = Child(topBar.gameObject, "btnProfile");
            topBar.btnStamina = Child(topBar.gameObject, "btnStamina");
            topBar.btnPebble = Child(topBar.gameObject, "btnPebble");
            menu.uiPopupPanelTopBar = topBar;

            UIPopupPanelNavi navi = Child(root, "UIPopupPanelNavi").AddComponent<UIPopupPanelNavi>();
            navi.btnHome = Child(navi.gameObject, "btnHome");
            navi.btnMailBox = Child(navi.gameObject, "btnMailBox");
            navi.btnRewardCenter = Child(navi.gameObject, "btnRewardCenter");
            navi.btnRanking = Child(navi.gameObject, "btnRanking");
            navi.btnEquipments = Child(navi.gameObject, "btnEquipments");
            menu.uiPopupPanelNavi = navi;
            Activate(root);
        }

        private static void BuildLoading()
        {
            GameObject root = Root("Loading", null);
            Loading loading = root.AddComponent<Loading>();
            loading.screenTexture = Child(root, "ScreenTexture").AddComponent<UITexture>();
            Activate(root);
        }

        // A scene root, inactive while it is put together (Unity wakes a scene's scripts once the scene
        // is loaded whole). With a script name, the root carries that script of the game assembly; a
        // script that is not in the build is reported as Unity reports a missing script.
        private static GameObject Root(string name, string rootScript)
        {
            GameObject root = new GameObject(name);
            root.SetActive(false);
            if (rootScript != null)
            {
                Type type = typeof(Splash).Assembly.GetType(rootScript);
                if (type != null)
                {
                    root.AddComponent(type);
                }
                else
                {
                    Debug.LogWarning("The referenced script (" + rootScript + ") on this Behaviour (Game Object '" + name + "') is missing!");
                }
            }
            return root;
        }

        private static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.parent = parent.transform;
            return child;
        }

        private static void Activate(GameObject root)
        {
            root.SetActive(true);
        }
    }
}
