// The start (not part of the game): the scenes as Unity would load them. Each scene name (a value of the
// game's SceneManager.Scene) is registered with the engine stand-in together with what builds its root
// objects: the scene's root script, blank placeholder objects for the art its fields point at (see
// PrefabBuilder), and the NGUI root whose camera the popups play under, with the popups the scene holds.
// The scenes and prefabs themselves are engine assets that are not in the repo.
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
            EngineLoop.RegisterScene("EndGame", () => Activate(UIRoot(), Root("EndGame", "EndGame")));
            EngineLoop.RegisterScene("Loading", BuildLoading);
            EngineLoop.RegisterScene("LoadingSports", () => Activate(UIRoot(), Root("LoadingSports", "LoadingSports")));
            EngineLoop.RegisterScene("Archery", ArcheryScene.Build);
            EngineLoop.RegisterScene("Basketball", BasketballScene.Build);
            EngineLoop.RegisterScene("ClayShooting", ClayShootingScene.Build);
            EngineLoop.RegisterScene("Soccer", SoccerScene.Build);
            EngineLoop.RegisterScene("TableTennis", TableTennisScene.Build);
            EngineLoop.RegisterScene("Tennis", TennisScene.Build);
        }

        // The publisher and developer logos (and the "powered by" one) in front of a white camera.
        private static void BuildSplash()
        {
            Camera camera = new GameObject("Main Camera").AddComponent<Camera>();

            GameObject root = Root("Splash", null);
            Splash splash = root.AddComponent<Splash>();
            splash.camera = camera;
            splash.powered = PrefabBuilder.Child(root, "powered");
            splash.published = PrefabBuilder.Child(root, "published");
            splash.developed = PrefabBuilder.Child(root, "developed");
            splash.orientation = ScreenOrientation.Portrait;
            splash.delayTime = 1.5f;

            // The persistent service that schedules the reminders when the app goes to the background.
            new GameObject("BackGroundService").AddComponent<BackGroundService>();
            Activate(root);
        }

        private static void BuildTitle()
        {
            GameObject root = Root("Title", null);
            PrefabBuilder.Build(root, typeof(Title));
            Activate(UIRoot(), root);
        }

        // The menu's back sky, top bar and navigation are panels of the scene, under its UI camera.
        private static void BuildMainMenu()
        {
            GameObject root = Root("MainMenu", null);
            GameObject ui = UIRoot();
            Transform camera = ui.transform.GetChild(0);
            Mainmenu menu = root.AddComponent<Mainmenu>();
            menu.uiPopupPanelBack = ScenePopup<UIPopupPanelBack>(camera, "PanelBack");
            menu.uiPopupPanelTopBar = ScenePopup<UIPopupPanelTopBar>(camera, "PanelTop");
            menu.uiPopupPanelNavi = ScenePopup<UIPopupPanelNavi>(camera, "PanelNavi");
            Prefabs.NaviIcons(menu.uiPopupPanelNavi);
            foreach (UIPopupPanel panel in new UIPopupPanel[] { menu.uiPopupPanelBack, menu.uiPopupPanelTopBar, menu.uiPopupPanelNavi })
            {
                Prefabs.MenuPanel(panel);
            }
            PrefabBuilder.Fill(menu, root, 0);
            Activate(ui, root);
        }

        /// <summary>
        /// The scene's NGUI root and its camera on the UI layer, which the popup manager plays popups under.
        /// </summary>
        public static GameObject UIRoot()
        {
            GameObject root = new GameObject("UI Root");
            root.SetActive(false);
            root.layer = PrefabBuilder.UILayer;
            root.AddComponent<UIRoot>();
            GameObject camera = PrefabBuilder.Child(root, "Camera");
            camera.AddComponent<Camera>();
            camera.AddComponent<UICamera>();
            return root;
        }

        /// <summary>
        /// A popup that the scene holds under its UI camera, built as a popup prefab is.
        /// </summary>
        public static T ScenePopup<T>(Transform camera, string name) where T : UIPopupPanel
        {
            GameObject go = PrefabBuilder.Child(camera.gameObject, name);
            T panel = go.AddComponent<T>();
            PrefabBuilder.Panel(panel);
            PrefabBuilder.Fill(panel, go, 0);
            return panel;
        }

        private static void BuildLoading()
        {
            GameObject root = Root("Loading", null);
            Loading loading = root.AddComponent<Loading>();
            loading.screenTexture = PrefabBuilder.Child(root, "ScreenTexture").AddComponent<UITexture>();
            Activate(root);
        }

        // A scene root, inactive while it is put together (Unity wakes a scene's scripts once the scene
        // is loaded whole). With a script name, the root carries that script of the game assembly; a
        // script that is not in the build is reported as Unity reports a missing script.
        public static GameObject Root(string name, string rootScript)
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

        /// <summary>
        /// What every sport's root script binds beside its own parts: the game system and its fever
        /// gauge (four stages), the game camera (tagged MainCamera, with its Camera), the sport's 2D
        /// UI script and, as the 2D UI camera, the UI root's; its other fields are filled as a prefab's.
        /// </summary>
        public static void Game(GameBase game, GameObject ui, GameSystemBase system, IngameCamera camera, Ingame2DUI ui2D)
        {
            Fever(system.feverSystem);
            if (camera.GetComponent<Camera>() == null)
            {
                camera.gameObject.AddComponent<Camera>();
            }
            camera.tag = "MainCamera";
            game.gameSystem = system;
            game.gameCamera = camera;
            game.inGame2DUI = ui2D;
            game.uiCamera2D = ui.transform.GetChild(0).GetComponent<Camera>();
            PrefabBuilder.Fill(game, game.gameObject, 0);
        }

        /// <summary>
        /// The fever gauge's four stages: a point a score, fever at 30.
        /// </summary>
        public static void Fever(FeverSystem fever)
        {
            fever.oneAddPoint = new float[] { 1f, 1f, 1f, 1f };
            fever.feverTerm = new float[] { 0f, 10f, 20f, 30f };
            fever.decreaseGaugeInSecond = new float[] { 0f, 1f, 1f, 1f };
        }

        // The UI root first, so that a script's Awake finds the popup camera, as in a loaded scene.
        public static void Activate(params GameObject[] roots)
        {
            foreach (GameObject root in roots)
            {
                root.SetActive(true);
            }
        }
    }
}
