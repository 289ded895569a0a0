// The host's part of the engine: engine scene files are not written, so each scene that the game
// loads by name is built here, with the objects, tags, components and inspector values that the
// scripts look up.
using System.Collections.Generic;
using EVP;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds every scene the host can load out of plain objects, with no scene files. Register
    /// maps each scene name to one of the builder methods. Each builder creates objects under the
    /// exact names, tags and parent chains that lookups rely on, such as Host.Find by name,
    /// FindGameObjectWithTag and GetChild indexes. Renaming, re-tagging or reordering an object
    /// here changes what those lookups return.
    /// </summary>
    public static class GameScenes
    {
        /// <summary>
        /// Main calls this before the first SceneManager.LoadScene, so every scene name already has
        /// its builder when loading starts.
        /// </summary>
        public static void Register()
        {
            SceneManager.RegisterScene(Scenes.MainMenu, MainMenu);
            // Level select gets only Common: the canvas and the music, with no camera and no world
            // objects.
            SceneManager.RegisterScene(Scenes.SelectLevel, Common);
            SceneManager.RegisterScene(Scenes.Scene1, GamePlay);
        }

        /// <summary>
        /// The tag defaults to "Untagged" rather than null. SetParent is called with false before
        /// the position is set, so x, y and z are always relative to the parent, and to the world
        /// for root objects. For example, Make("PackagePosition", vehicle, 0, 2, -1) sits 2 above
        /// and 1 behind the vehicle's origin.
        /// </summary>
        static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
        {
            GameObject go = new GameObject(name) { tag = tag };
            go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        /// <summary>
        /// Returns the collider so callers can move its centre. With isTrigger left false the box
        /// is solid; true makes it an overlap-only volume.
        /// </summary>
        static Collider Box(GameObject go, float sx, float sy, float sz, bool isTrigger = false)
        {
            Collider c = go.AddComponent<Collider>();
            c.size = new Vector3(sx, sy, sz);
            c.isTrigger = isTrigger;
            return c;
        }

        /// <summary>
        /// Each name becomes its own child of parent carrying a Button. Duplicate names would give
        /// two objects that Host.Find cannot tell apart.
        /// </summary>
        static void Buttons(Transform parent, params string[] names)
        {
            foreach (string name in names)
                Make(name, parent).AddComponent<Button>();
        }

        static void Texts(Transform parent, params string[] names)
        {
            foreach (string name in names)
                Make(name, parent).AddComponent<Text>();
        }

        /// <summary>
        /// A panel is a bare child with no components. It returns its transform so calls can nest,
        /// as in Panel(Panel(panels, ...), ...).
        /// </summary>
        static Transform Panel(Transform parent, string name)
        {
            return Make(name, parent).transform;
        }

        /// <summary>The canvas with every panel that UiManager looks up, and the music.</summary>
        static void Common()
        {
            // The canvas sits at the root and is found by tag rather than by name.
            GameObject canvas = Make("Canvas", tag: Tags.Canvas);
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<AudioSource>();
            // The button-click clip carries only a name and no sound data.
            canvas.AddComponent<UiManager>().AudioButtonClick = new AudioClip { name = "ButtonClick" };
            // Every panel is a child of Panels, in creation order, so later panels come later in
            // the child list.
            Transform panels = Make("Panels", canvas.transform).transform;

            Buttons(Panel(panels, "Pnl_MainMenu"), "Btn_ScSelectLevel", "Btn_ScGamePlay", "Btn_MoreGames");

            Transform selectLevel = Panel(panels, "Pnl_SelectLevel");
            Transform content = Panel(selectLevel, "Pnl_Content");
            // Gives Btn_Level (1) through Btn_Level (15), numbered from 1 with a space before the
            // bracket.
            for (int i = 1; i <= 15; i++)
                Buttons(content, "Btn_Level (" + i + ")");
            Buttons(selectLevel, "Btn_ScMainMenu");

            Transform gamePlay = Panel(panels, "Pnl_GamePlay");
            Make("Img_FuelCurFg", gamePlay).AddComponent<Image>();
            Texts(gamePlay, "Txt_WoodLogs", "Txt_WoodLogInfo", "Txt_Speedometer", "Txt_WaterFellInfo", "Txt_VehicleRespawnInfo", "Txt_Ad", "Txt_Interstitial");
            Buttons(gamePlay, "Btn_Pause", "Btn_ChangeCameraView", "Btn_RespawnVehicle", "Btn_ResetVehicle");
            Panel(gamePlay, "Pnl_VehAclControls");
            Transform btnControls = Panel(gamePlay, "Pnl_VehBtnControls");
            // Right and Left are the two directions of one axis. TouchInputManager sums the held
            // directions, so holding both gives a target of 0. The axis type's name (Horizontal,
            // Vertical, Handbrake) is the key it reads back for steer, throttle and handbrake.
            AxisButton(btnControls, "Btn_SteerRight", AxisTouchButton.AxisTypes.Horizontal, AxisTouchButton.AxisValues.Positive);
            AxisButton(btnControls, "Btn_SteerLeft", AxisTouchButton.AxisTypes.Horizontal, AxisTouchButton.AxisValues.Negative);
            AxisButton(btnControls, "Btn_Race", AxisTouchButton.AxisTypes.Vertical, AxisTouchButton.AxisValues.Positive);
            // Negative Vertical becomes a negative throttle, which drives the vehicle backwards.
            AxisButton(btnControls, "Btn_Reverse", AxisTouchButton.AxisTypes.Vertical, AxisTouchButton.AxisValues.Negative);
            // Handbrake has only a Positive button, so its axis runs from 0 to 1.
            AxisButton(btnControls, "Btn_Handbrake", AxisTouchButton.AxisTypes.Handbrake, AxisTouchButton.AxisValues.Positive);
            // Sprint is a plain press-and-hold button, not an axis.
            Make("Btn_Sprint", btnControls).AddComponent<ButtonPressedDown>();

            Transform missionComplete = Panel(panels, "Pnl_MissionComplete");
            // IAS_Handler steps through its children with a wrap-around index. With these two it
            // alternates: advert 1 (index 0) is hidden and advert 2 shown, then the reverse.
            GameObject adverts = Make("IAS_Adverts", missionComplete);
            adverts.AddComponent<IAS_Handler>();
            Make("Img_IasAdvert (1)", adverts.transform);
            // Only the first advert starts visible, matching IAS_Handler's starting index of 0.
            Make("Img_IasAdvert (2)", adverts.transform).SetActive(false);
            Buttons(missionComplete, "Btn_SaveMe");
            Panel(missionComplete, "Pnl_ButtonsPass");
            Panel(missionComplete, "Pnl_ButtonsFail");

            Buttons(Panel(panels, "Pnl_Pause"), "Btn_Resume", "Btn_MissionSelect", "Btn_ChangeController");
            Panel(panels, "Pnl_Settings");
            Panel(panels, "Pnl_Tutorial");
            Buttons(Panel(panels, "Pnl_Quit"), "Btn_QuitYes", "Btn_QuitNo", "Btn_RateUs");

            Transform fuel = Panel(panels, "Pnl_Fuel");
            // The fill image is two levels down: Pnl_Fuel, then Img_FuelRefillHolder, then
            // Img_FuelRefillBarFg.
            Make("Img_FuelRefillBarFg", Make("Img_FuelRefillHolder", fuel).transform).AddComponent<Image>();
            Texts(fuel, "Txt_FuelRefill");
            Buttons(fuel, "Btn_FuelFull");

            Buttons(Panel(panels, "Pnl_Controller"), "Btn_ControllerAccelerometer", "Btn_ControllerButtons");
            // AdvertLoadingHandler resets itself in OnEnable. Each time this panel is shown it
            // acts once, on the next Update.
            Panel(panels, "Pnl_AdvertLoading").gameObject.AddComponent<AdvertLoadingHandler>();
            Panel(panels, "Pnl_RateUs");

            // Drawn last, over every panel.
            GameObject fader = Make("Pnl_SceneFader", panels);
            // The fader's Image is what Host.Show reports as the fader's alpha or "off".
            fader.AddComponent<Image>();
            fader.AddComponent<SceneFader>();
            Transform holder = Make("Pnl_Holder", fader.transform).transform;
            Make("Img_Loading", holder).AddComponent<Image>();
            // Txt_Loading sits three levels under the fader: Pnl_Holder, then Text_Holder.
            Texts(Make("Text_Holder", holder).transform, "Txt_Loading");

            // Music lives at the root, outside the canvas. Host.Show finds it by the GameAudio
            // tag.
            GameObject music = Make("GameAudio", tag: Tags.GameAudio);
            music.AddComponent<AudioSource>();
            music.AddComponent<Immortal>();
        }

        /// <summary>
        /// Sets which axis the button drives and in which direction; the names only label the
        /// objects.
        /// </summary>
        static void AxisButton(Transform parent, string name, AxisTouchButton.AxisTypes type, AxisTouchButton.AxisValues value)
        {
            AxisTouchButton button = Make(name, parent).AddComponent<AxisTouchButton>();
            button.AxisType = type;
            button.AxisValue = value;
        }

        static void MainMenu()
        {
            // Common comes first, so the canvas and the music exist before the menu-only objects.
            Common();
            Make("GAv3").AddComponent<GoogleAnalyticsV3>();
            Make("AdmobAdAgent").AddComponent<AdmobAdAgent>();
            // Root camera at (0, 10, -20), tagged MainCamera.
            GameObject camera = Make("Main Camera", null, 0, 10, -20, Tags.MainCamera);
            camera.AddComponent<Camera>();
            camera.AddComponent<GRCamRotate>();
        }

        static void GamePlay()
        {
            Common();

            // A 1-high box centred at y = -0.5 spans -1 to 0, so its top face is the y = 0 plane
            // that the other objects rest on.
            Box(Make("Ground", null, 0, -0.5f, 0, Tags.Ground), 400, 1, 400);

            GameObject vehicle = Make("VehiclePlayer", null, 0, 0.5f, 0, Tags.VehiclePlayer);
            // The Rigidbody is added before VehicleController, whose Awake caches
            // GetComponent<Rigidbody>().
            vehicle.AddComponent<Rigidbody>();
            vehicle.AddComponent<RigidbodyPause>();
            vehicle.AddComponent<VehicleController>();
            vehicle.AddComponent<VehicleHandler>();
            vehicle.AddComponent<AudioSource>();
            // A 1-high box around an origin at y = 0.5 has its bottom at y = 0, on the ground's
            // top face.
            Box(vehicle, 2, 1, 4);
            // The body's collider wraps the chassis, so rays meet the Player tag first.
            Box(Make("Body", vehicle.transform, tag: Tags.Player), 2.2f, 1.6f, 4.4f).center = new Vector3(0, 0.3f, 0);
            Make("PackagePosition", vehicle.transform, 0, 2, -1);

            // Kinematic, so physics never moves it.
            GameObject parker = Make("VehiclePlayerParker", null, -20, 0.5f, -10, Tags.VehiclePlayerParker);
            parker.AddComponent<Rigidbody>().isKinematic = true;
            Box(parker, 1, 1, 1);

            GameObject logs = Make("WoodLogsHolder");
            // Each row is an (x, z) pair: seven logs alternating left and right of x = 0, going
            // away in z from 20 to 50. For example, row 2, {10, 30}, gives Package_WoodLog (2) at
            // (10, 0.4, 30).
            float[,] logPlaces = { { 0, 20 }, { 10, 30 }, { -10, 30 }, { 20, 40 }, { -20, 40 }, { 30, 50 }, { -30, 50 } };
            for (int i = 0; i < logPlaces.GetLength(0); i++)
            {
                GameObject log = Make("Package_WoodLog (" + (i + 1) + ")", logs.transform, logPlaces[i, 0], 0.4f, logPlaces[i, 1], Tags.Package);
                log.AddComponent<Rigidbody>();
                log.AddComponent<ObjectCollect>();
                // The log's box is a trigger, so the vehicle overlaps it instead of hitting it.
                Box(log, 1, 1, 2, true);
                Make("Log_Mesh", log.transform);
                Make("Log_Marker", log.transform);
            }

            GameObject controller = Make("GameController", tag: Tags.GameController);
            controller.AddComponent<TouchInputManager>();
            // ScManager receives the logs' parent object, not a list of logs.
            controller.AddComponent<ScManager>().WoodLogsHolder = logs;

            // The parking spot's parent holds the drop point as its first child.
            Transform parking = Make("ParkingArea", null, 0, 0, -30).transform;
            // Made before ParkingSpot, which is what makes it child 0. At local (8, 0.6, 0) it
            // lands at (8, 0.6, -30).
            Make("WoodLogDropPoint", parking, 8, 0.6f, 0);
            // The 6 × 2 × 8 trigger is raised by its centre offset of 1, so it spans y = 0 to 2
            // above the parking area.
            Box(Make("ParkingSpot", parking, tag: Tags.Parking), 6, 2, 8, true).center = new Vector3(0, 1, 0);

            GameObject water = Make("Water", null, 40, 0, 0, Tags.Water);
            // The centre offset of 0.25 puts the 1-high water trigger from y = -0.25 to 0.75,
            // around x = 40.
            Box(water, 20, 1, 20, true).center = new Vector3(0, 0.25f, 0);
            water.AddComponent<WaterTrigger>();

            // Arrow_Mesh is the arrow's first child. Host.Show reads GetChild(0).activeSelf to
            // report the arrow as hidden.
            GameObject arrow = Make("DirectionalArrow", null, 0, 3.5f, 0);
            arrow.AddComponent<DirectionalArrow>();
            Make("Arrow_Mesh", arrow.transform);

            GameObject camera = Make("Main Camera", null, 0, 5, -10, Tags.MainCamera);
            camera.AddComponent<Camera>();
            // The camera follows the vehicle's transform; its placement here only gives its
            // starting point.
            camera.AddComponent<VehicleCameraController>().target = vehicle.transform;

            TrafficCar();

            // Host.Show lists objects that carry these prop components.
            Make("Windmill", null, -50, 5, 80).AddComponent<ObjectRotator>();
            Make("Pulse", null, -40, 1, 80).AddComponent<ObjectScaler>();
            Make("Smoke", null, -30, 1, 80).AddComponent<ObjectDestroyer>();
            PackagesContainer container = Make("PackagesContainer", null, 0, 0, 100).AddComponent<PackagesContainer>();
            // Three points at local x = 0, 10 and 20, which gives world (0, 1, 100), (10, 1, 100)
            // and (20, 1, 100).
            for (int i = 0; i < 3; i++)
                container.Packages.Add(Make("Point (" + (i + 1) + ")", container.transform, i * 10, 1, 0).transform);
        }

        /// <summary>A traffic car on layer 13, which its own sensors skip, on a loop of four points.</summary>
        static void TrafficCar()
        {
            // Each row is an (x, z) corner of a 40-unit square, visited in this order.
            float[,] places = { { 100, 100 }, { 100, 140 }, { 140, 140 }, { 140, 100 } };
            List<Transform> points = new List<Transform>();
            Transform path = Make("TrafficPath").transform;
            for (int i = 0; i < 4; i++)
                points.Add(Make("PathPoint (" + (i + 1) + ")", path, places[i, 0], 0.5f, places[i, 1]).transform);
            // Each point links only to the next, with (i + 1) % 4 wrapping point 4 back to point
            // 1. The random pick from a one-item list therefore always gives the same loop, and no
            // list is empty.
            for (int i = 0; i < 4; i++)
                points[i].gameObject.AddComponent<AiPathPoints>().LinkedPathPoints.Add(points[(i + 1) % 4]);

            // The car starts on the spot of PathPoint (1).
            GameObject car = Make("TrafficCar", null, 100, 0.5f, 100);
            car.layer = 13;
            car.AddComponent<Rigidbody>();
            car.AddComponent<RigidbodyPause>();
            car.AddComponent<AudioSource>();
            GameObject body = Make("Car_Body", car.transform);
            GameObject trigger = Make("Trigger", car.transform);
            Box(trigger, 2, 1.2f, 4).center = new Vector3(0, 0.3f, 0);
            // Only the car, its body and its trigger get layer 13. The wheel, wheel-collider and
            // brake-light objects keep the layer that new objects start with.
            body.layer = trigger.layer = 13;
            Make("Wheel_Collider", car.transform).AddComponent<WheelCollider>();
            Renderer brakeLights = Make("BrakeLights", body.transform).AddComponent<Renderer>();

            SimpleCarAiPointFollow ai = car.AddComponent<SimpleCarAiPointFollow>();
            // The first target is the point the car already stands on.
            ai.PathPoint = points[0];
            ai.MaxSpeed = 8f;
            ai.Acceleration = 4f;
            ai.Wheels = new[] { Make("Wheel_Front", body.transform).transform, Make("Wheel_Rear", body.transform).transform };
            ai.HornSound = new AudioClip { name = "Horn" };
            ai.BrakeLightsMesh = brakeLights;
            // Both brake materials carry only a name.
            ai.BrakeOffLight = new Material { name = "BrakeOff" };
            ai.BrakeOnLight = new Material { name = "BrakeOn" };
        }
    }
}
