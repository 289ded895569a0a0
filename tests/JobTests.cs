/*
 * Checks the game's player-facing behaviour one xUnit fact at a time, each fact starting with a
 * Load of a scene. The facts then step frames and issue click or touch commands through the
 * statically imported Play helpers. Assertions read state back from named scene objects, from
 * logged lines such as screen logs, sounds and opened links, and from the shared PlayerPrefs and
 * Time.timeScale. Order inside each test matters. Most checks are timed by frame counts, so each
 * wait is sized to outlast a fade, a loading animation, a countdown or a refill before the next
 * assertion reads its result.
 */
using System.Collections.Generic;
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>One short test for each job in jobs.md, in its order.</summary>
public class JobTests
{
    /// <summary>
    /// The fader starts nearly opaque, with alpha above 0.9, and its Image must be disabled after
    /// 120 frames, so the fade-in has to finish within that span. Only the main menu panel of the
    /// five menu panels may be shown at load.
    /// </summary>
    [Fact]
    public void MainMenuOpensFadedInWithItsPanelMusicAndIds()
    {
        Load(Scenes.MainMenu);

        Assert.True(Get<Image>("Pnl_SceneFader").color.a > 0.9f);
        Assert.True(Shown("Pnl_MainMenu"));
        Assert.False(Shown("Pnl_SelectLevel") || Shown("Pnl_GamePlay") || Shown("Pnl_Quit") || Shown("Pnl_Pause"));
        Assert.True(Logged("LogScreen Main Menu"));
        Assert.Equal("YOUR_GA_TRACKING_ID", GoogleAnalyticsV3.instance.androidTrackingCode);
        Assert.Equal("YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID", Get<AdmobAdAgent>("AdmobAdAgent").interstitialAdUnitIdAndroid);
        Assert.Equal(1f, Get<AudioSource>("GameAudio").volume);

        Frames(120);
        Assert.False(Get<Image>("Pnl_SceneFader").enabled);
    }

    [Fact]
    public void MenuButtonsFadeShowLoadingAndLoadTheirScenes()
    {
        Load(Scenes.MainMenu);
        // Waiting 120 frames lets the opening fade finish before any button is clicked.
        Frames(120);
        Run("click Btn_MoreGames");
        Assert.True(Logged("OpenURL https://play.google.com/store/apps/developer?id=Example+Studio"));
        Assert.True(Logged("Sound ButtonClick on Canvas"));

        // The loading text is sampled every frame for 110 frames, and Distinct keeps first-seen
        // order, so the dots must grow from none to three in exactly that order.
        Run("click Btn_ScSelectLevel");
        var texts = new List<string>();
        for (int i = 0; i < 110; i++)
        {
            Frames(1);
            texts.Add(Text("Txt_Loading"));
        }
        Assert.Equal(new[] { "Loading", ".Loading.", "..Loading..", "...Loading..." }, texts.Distinct());
        // While loading, the holder panel is shown and the fader is fully opaque, to two decimal
        // places.
        Assert.True(Shown("Pnl_Holder"));
        Assert.Equal(1f, Get<Image>("Pnl_SceneFader").color.a, 2);

        // 15 more frames, 125 in all after the click, complete the load, and later scene changes
        // wait the same 125 frames.
        Frames(15);
        Assert.Equal(Scenes.SelectLevel, Scene);
        Run("click Btn_ScMainMenu");
        Frames(125);
        Assert.Equal(Scenes.MainMenu, Scene);
        Run("click Btn_ScGamePlay");
        Frames(125);
        Assert.Equal(Scenes.Scene1, Scene);
    }

    [Fact]
    public void LevelButtonLogsItsLevelAndLoadsGamePlay()
    {
        Load(Scenes.MainMenu);
        Load(Scenes.SelectLevel);
        // The number in brackets in the button's name is the level that must appear in the screen
        // log.
        Run("click Btn_Level (7)");
        Assert.True(Logged("LogScreen Level 7"));
        Frames(125);
        Assert.Equal(Scenes.Scene1, Scene);
    }

    [Fact]
    public void EscapeTogglesTheQuitPromptAndItsButtonsWork()
    {
        Load(Scenes.MainMenu);
        Load(Scenes.Scene1);
        // Escape toggles: the first press shows the quit prompt and sets timeScale to 0, and the
        // second hides it and restores 1.
        Escape();
        Assert.True(Shown("Pnl_Quit"));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Logged("LogScreen PreClose"));
        Escape();
        Assert.False(Shown("Pnl_Quit"));
        Assert.Equal(1f, Time.timeScale);

        // Reopening the prompt before the No button checks that No undoes the same pause.
        Escape();
        Run("click Btn_QuitNo");
        Assert.False(Shown("Pnl_Quit"));
        Assert.Equal(1f, Time.timeScale);

        // Rate Us opens the store page and sets the RateUsPopup preference to 1, and Yes must then
        // log an application quit.
        Run("click Btn_RateUs");
        Assert.True(Logged("OpenURL https://play.google.com/store/apps/details?id=com.examplestudio.OffroadAdventure4x4Driving"));
        Assert.Equal(1, PlayerPrefs.GetInt(Prefs.RateUsPopup));
        Run("click Btn_QuitYes");
        Assert.True(Logged("Application.Quit"));
    }

    [Fact]
    public void ControllerChoiceIsSavedSwitchesControlsAndAppliesOnReload()
    {
        // A controllerType of 0 means no saved choice, so the picker is shown. The accelerometer
        // choice saves 1 and the buttons choice saves 2.
        Load(Scenes.Scene1, controllerType: 0);
        Assert.True(Shown("Pnl_Controller"));

        Run("click Btn_ControllerAccelerometer");
        Assert.Equal(1, PlayerPrefs.GetInt(Prefs.ControllerType));
        Assert.True(Shown("Pnl_VehAclControls"));
        Assert.False(Shown("Pnl_VehBtnControls") || Shown("Pnl_Controller"));

        Run("click Btn_ChangeController");
        Assert.True(Shown("Pnl_Controller"));
        Run("click Btn_ControllerButtons");
        Assert.Equal(2, PlayerPrefs.GetInt(Prefs.ControllerType));
        Assert.True(Shown("Pnl_VehBtnControls"));
        Assert.False(Shown("Pnl_VehAclControls"));

        // keepPrefs keeps the saved 2, so the reload skips the picker and goes straight to button
        // controls.
        Load(Scenes.Scene1, keepPrefs: true);
        Assert.False(Shown("Pnl_Controller"));
        Assert.True(Shown("Pnl_VehBtnControls"));
    }

    [Fact]
    public void TouchButtonsDriveTheTruck()
    {
        Load(Scenes.Scene1);
        VehicleController car = Vehicle.GetComponent<VehicleController>();
        // Holding race and steer-right for 60 frames must give full throttle and steer inputs and
        // move the truck forward along z and right along x.
        Run("touch Btn_Race down");
        Run("touch Btn_SteerRight down");
        Frames(60);
        Assert.Equal(1f, car.throttleInput);
        Assert.Equal(1f, car.steerInput);
        Assert.True(Vehicle.transform.position.z > 1f && Vehicle.transform.position.x > 0.1f);
        // Speed in km/h is the rigidbody speed times 3.6, printed in a width of five with one
        // decimal. For example, 4.2 becomes 15.12, shown as " 15.1 km/h".
        float kmh = Vehicle.GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
        Assert.Equal(string.Format("{0,5:0.0} km/h", kmh), Text("Txt_Speedometer"));

        // Releasing both buttons must bring both inputs back to exactly zero within 30 frames.
        Run("touch Btn_SteerRight up");
        Run("touch Btn_Race up");
        Frames(30);
        Assert.Equal(0f, car.throttleInput);
        Assert.Equal(0f, car.steerInput);

        // Reverse only has to give a negative throttle, not exactly -1.
        Run("touch Btn_Reverse down");
        Run("touch Btn_SteerLeft down");
        Frames(20);
        Assert.Equal(-1f, car.steerInput);
        Assert.True(car.throttleInput < 0);
        // The held buttons are never released here, so switching the controller must itself clear
        // both inputs within one frame.
        Run("click Btn_ControllerAccelerometer");
        Frames(1);
        Assert.Equal(0f, car.throttleInput);
        Assert.Equal(0f, car.steerInput);
    }

    [Fact]
    public void EmptyTankPausesRefillsInUnscaledTimeAndFullButtonResumes()
    {
        Load(Scenes.Scene1);
        Run("touch Btn_Race down");
        Frames(60);
        // 60 is the full tank used as the divisor for the bar, checked to three decimals. For
        // example, 54 units fill 0.9.
        Assert.True(Sc.CurrentVehicleFuel < 60f);
        Assert.Equal(Sc.CurrentVehicleFuel / 60f, Get<Image>("Img_FuelCurFg").fillAmount, 3);

        // Emptying the tank pauses everything within two frames: the rigidbody pause, timeScale 0,
        // engine audio off, the refill holder shown and the Full button hidden.
        Sc.CurrentVehicleFuel = 0f;
        Frames(2);
        Assert.True(Vehicle.GetComponent<RigidbodyPause>().pause);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Vehicle.GetComponent<AudioSource>().enabled);
        Assert.True(Shown("Pnl_Fuel") && Shown("Img_FuelRefillHolder"));
        Assert.False(Shown("Btn_FuelFull"));

        // The refill runs while timeScale is 0. 60 frames add 20 units, to the nearest whole unit,
        // so 60 units need about 180 frames, and the 185 frames allowed in all cover that before
        // the Full button replaces the holder.
        Frames(60);
        Assert.Equal(20f, Sc.CurrentVehicleFuel, 0);
        Assert.Equal(Sc.CurrentVehicleFuel / 60f, Get<Image>("Img_FuelRefillBarFg").fillAmount, 3);
        Frames(125);
        Assert.True(Shown("Btn_FuelFull"));
        Assert.False(Shown("Img_FuelRefillHolder"));

        // Full must undo every part of the empty-tank pause.
        Run("click Btn_FuelFull");
        Assert.False(Shown("Pnl_Fuel"));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Vehicle.GetComponent<RigidbodyPause>().pause);
        Assert.True(Vehicle.GetComponent<AudioSource>().enabled);
    }

    [Fact]
    public void LogsAreCollectedRefusedDroppedAndResetByWater()
    {
        Load(Scenes.Scene1);
        Frames(40);
        // A collected log snaps to the PackagePosition point, and its child at index 1 is
        // deactivated.
        Collect(1);
        Assert.Equal(Obj("PackagePosition").transform.position, Obj("Package_WoodLog (1)").transform.position);
        Assert.Equal("1 / 5", Text("Txt_WoodLogs"));
        Assert.False(Obj("Package_WoodLog (1)").transform.GetChild(1).gameObject.activeSelf);

        // Logs 2 to 6 make six attempts against a capacity of five, so the count stops at 5 and
        // the refusal text shows.
        for (int i = 2; i <= 6; i++)
            Collect(i);
        Assert.Equal(5, Sc.CurrentWoodLogs);
        Assert.Equal("You can't carry anymore logs.", Text("Txt_WoodLogInfo"));

        // Moving a carried log away from the truck counts as a drop, and the count falls from 5 to
        // 4.
        Move("Package_WoodLog (2)", new Vector3(50, 0, 50));
        Frames(2);
        Assert.Equal("You dropped a log.", Text("Txt_WoodLogInfo"));
        Assert.Equal("4 / 5", Text("Txt_WoodLogs"));

        // Log 7 placed at the spot the water test uses is sent back to its reset position within
        // two frames.
        Move("Package_WoodLog (7)", new Vector3(40, 0.5f, 0));
        Frames(2);
        Assert.Equal(new Vector3(-30, 0.4f, 50), Obj("Package_WoodLog (7)").transform.position);
    }

    [Fact]
    public void ParkedSlowTruckUnloadsOneLogAtATime()
    {
        Load(Scenes.Scene1);
        Frames(40);
        Collect(1);
        Collect(2);
        // The first arrival on the spot is at 3 units per second. Parking is flagged but no log is
        // unloaded, so unloading needs the truck slow as well as in place.
        Rigidbody body = Vehicle.GetComponent<Rigidbody>();
        body.velocity = new Vector3(0, 0, 3);
        Move("VehiclePlayer", new Vector3(0, 0.5f, -30));
        Frames(2);
        Assert.True(Sc.IsPlayerVehicleParked);
        Assert.Equal(2, Sc.CurrentWoodLogs);

        // Stopped on the spot, one log is unloaded on the next frame. Log 2, the later one
        // collected, goes first: it is placed on the drop point and marked delivered.
        body.velocity = Vector3.zero;
        Move("VehiclePlayer", new Vector3(0, 0.5f, -30));
        Frames(1);
        Assert.Equal(1, Sc.CurrentWoodLogs);
        GameObject delivered = Obj("Package_WoodLog (2)");
        Assert.Equal(Obj("WoodLogDropPoint").transform.position, delivered.transform.position);
        Assert.True(delivered.GetComponent<ObjectCollect>().IsDelivered);
        // The next log follows only after about 30 frames: the count is still 1 after 29 more
        // frames and 0 after 2 more.
        Frames(29);
        Assert.Equal(1, Sc.CurrentWoodLogs);
        Frames(2);
        Assert.Equal("0 / 5", Text("Txt_WoodLogs"));
        // The parked flag outlasts the unloading and clears between 55 and 62 frames later.
        Frames(55);
        Assert.True(Sc.IsPlayerVehicleParked);
        Frames(7);
        Assert.False(Sc.IsPlayerVehicleParked);
    }

    /// <summary>
    /// Returns the yaw in degrees the arrow would need to face the target. Height is ignored by
    /// flattening the direction onto the ground plane, so the result compares with the arrow's y
    /// angle.
    /// </summary>
    static float ArrowHeadingTo(Vector3 target)
    {
        Vector3 d = target - Obj("DirectionalArrow").transform.position;
        return Quaternion.LookRotation(new Vector3(d.x, 0, d.z), Vector3.up).eulerAngles.y;
    }

    [Fact]
    public void ArrowFollowsTheTruckAndPointsAtTheNearestLogOrTheParkingSpot()
    {
        Load(Scenes.Scene1);
        Frames(40);
        // The arrow sits 3 units above the truck. From (-12, 25) it must face (-10, 0, 30), the
        // nearest log to that position.
        Move("VehiclePlayer", new Vector3(-12, 0.5f, 25));
        Frames(2);
        Transform arrow = Obj("DirectionalArrow").transform;
        Assert.Equal(new Vector3(-12, 3.5f, 25), arrow.position);
        Assert.Equal(ArrowHeadingTo(new Vector3(-10, 0, 30)), arrow.rotation.eulerAngles.y, 1);

        // With five logs carried, the arrow turns to the parking spot at (0, 0, -30), and its mesh
        // hides once the truck is there.
        for (int i = 1; i <= 5; i++)
            Collect(i);
        Frames(1);
        Assert.Equal(ArrowHeadingTo(new Vector3(0, 0, -30)), arrow.rotation.eulerAngles.y, 1);

        Move("VehiclePlayer", new Vector3(0, 0.5f, -30));
        Frames(1);
        Assert.False(Shown("Arrow_Mesh"));
    }

    [Fact]
    public void ArrowPointsAtTheParkingSpotOnceNoLogIsLeft()
    {
        Load(Scenes.Scene1);
        Frames(40);
        // Filling up, parking for 200 frames to unload all five, then collecting the last two
        // leaves no free log. That must not throw, and the arrow must stay shown and aimed at the
        // parking spot.
        for (int i = 1; i <= 5; i++)
            Collect(i);
        Move("VehiclePlayer", new Vector3(0, 0.5f, -30));
        Frames(200);
        Collect(6);
        Collect(7);
        Frames(5);
        Assert.False(AnyException);
        Assert.True(Shown("Arrow_Mesh"));
        Assert.Equal(ArrowHeadingTo(new Vector3(0, 0, -30)), Obj("DirectionalArrow").transform.rotation.eulerAngles.y, 1);
    }

    [Fact]
    public void WaterStopsTheTruckCountsDownAndRespawnsIt()
    {
        Load(Scenes.Scene1);
        // The truck dropped at (40, 0.5, 0) falls into water, and the fall message appears between
        // 29 and 31 frames later.
        Move("VehiclePlayer", new Vector3(40, 0.5f, 0));
        Frames(29);
        Assert.False(Shown("Txt_WaterFellInfo"));
        Frames(2);
        Assert.True(Vehicle.GetComponent<RigidbodyPause>().pause);
        Assert.Equal("Your vehicle fell into water!", Text("Txt_WaterFellInfo"));
        Assert.False(Vehicle.GetComponent<AudioSource>().enabled);
        // The countdown text is recorded each frame until "Respawned!" appears or 185 frames pass,
        // and its distinct values must read 2, 1, 0 in that order.
        var counts = new List<string>();
        for (int i = 0; i < 185 && Text("Txt_VehicleRespawnInfo") != "Respawned!"; i++)
        {
            counts.Add(Text("Txt_VehicleRespawnInfo"));
            Frames(1);
        }
        Assert.Equal(new[] { "Respawning in 2", "Respawning in 1", "Respawning in 0" }, counts.Distinct());
        // Respawn returns the truck to (0, 0.5, 0), unpaused and with engine audio on, and 125
        // frames later the respawn text is hidden.
        Assert.Equal(new Vector3(0, 0.5f, 0), Vehicle.transform.position);
        Assert.False(Vehicle.GetComponent<RigidbodyPause>().pause);
        Assert.True(Vehicle.GetComponent<AudioSource>().enabled);
        Frames(125);
        Assert.False(Shown("Txt_VehicleRespawnInfo"));

        // VehiclePlayerParker entering the water also triggers the fall, and the countdown
        // restarts at 2 within one frame.
        Move("VehiclePlayerParker", new Vector3(40, 0.5f, 0));
        Frames(1);
        Assert.Equal("Your vehicle fell into water!", Text("Txt_WaterFellInfo"));
        Assert.Equal("Respawning in 2", Text("Txt_VehicleRespawnInfo"));
    }

    [Fact]
    public void RespawnReturnsTruckAndLogsAndResetRightsIt()
    {
        Load(Scenes.Scene1);
        Frames(40);
        Collect(1);
        // Respawn puts both the truck and its carried log back: the log returns to (0, 0.4, 20),
        // and the next frame reports it dropped, leaving 0 / 5.
        Move("VehiclePlayer", new Vector3(5, 0.5f, 5));
        Run("click Btn_RespawnVehicle");
        Assert.Equal(new Vector3(0, 0.5f, 0), Vehicle.transform.position);
        Assert.Equal(new Vector3(0, 0.4f, 20), Obj("Package_WoodLog (1)").transform.position);
        Frames(1);
        Assert.Equal("You dropped a log.", Text("Txt_WoodLogInfo"));
        Assert.Equal("0 / 5", Text("Txt_WoodLogs"));

        // Reset keeps the 45 degree heading but zeroes pitch and roll, and lifts the truck one
        // unit above the spot where it stood.
        Vehicle.transform.rotation = Quaternion.Euler(30, 45, 10);
        Run("click Btn_ResetVehicle");
        Assert.Equal(new Vector3(0, 1.5f, 0), Vehicle.transform.position);
        Vector3 e = Vehicle.transform.rotation.eulerAngles;
        Assert.Equal(45f, e.y, 2);
        Assert.True(e.x < 0.01f && e.z < 0.01f);
    }

    [Fact]
    public void PauseStopsTimeAndSoundsAndResumeUndoesIt()
    {
        Load(Scenes.Scene1);
        // Pause sets timeScale to 0, pauses the music rather than stopping it, disables engine
        // audio and shows the pause panel.
        Run("click Btn_Pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Get<AudioSource>("GameAudio").isPaused);
        Assert.False(Vehicle.GetComponent<AudioSource>().enabled);
        Assert.True(Shown("Pnl_Pause"));

        // The rate panel is opened by hand to check that Resume hides it along with the pause
        // panel.
        Obj("Pnl_RateUs").SetActive(true);
        Run("click Btn_Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Get<AudioSource>("GameAudio").isPaused);
        Assert.True(Vehicle.GetComponent<AudioSource>().enabled);
        Assert.False(Shown("Pnl_Pause") || Shown("Pnl_RateUs"));

        // Mission Select reaches the level select scene after the usual 125 frames.
        Run("click Btn_MissionSelect");
        Frames(125);
        Assert.Equal(Scenes.SelectLevel, Scene);
    }

    [Fact]
    public void CameraViewButtonSwitchesBetweenPlacesTwoAndOne()
    {
        Load(Scenes.Scene1);
        VehicleCameraController cam = Get<VehicleCameraController>("Main Camera");
        // Two presses go from place 1 to 2 and back, so the view toggles between those two places.
        Run("click Btn_ChangeCameraView");
        Assert.Equal(2, cam.CurrentCameraPos);
        Run("click Btn_ChangeCameraView");
        Assert.Equal(1, cam.CurrentCameraPos);
    }

    [Fact]
    public void ReadyInterstitialGoesThroughTheAdvertPanel()
    {
        Load(Scenes.MainMenu);
        // Loading the main menu requests an interstitial. Once it is reported ready, a scene
        // button first shows the advert panel, shows the ad one frame later, and then loads the
        // scene.
        Assert.True(Logged("AdmobAd LoadInterstitialAd"));
        UiManager.Instance.FncStatusAdmobInterstitialAd(true);
        Run("click Btn_ScGamePlay");
        Assert.True(Shown("Pnl_AdvertLoading"));
        Frames(1);
        Assert.True(Logged("AdmobAd ShowInterstitialAd"));
        Frames(125);
        Assert.Equal(Scenes.Scene1, Scene);
        Assert.False(Shown("Pnl_AdvertLoading"));

        // With the ad still ready, the Full button also passes through the advert panel, which
        // closes after one frame with the game resumed. The ready flag is cleared at the end.
        Sc.CurrentVehicleFuel = 0f;
        Frames(200);
        Run("click Btn_FuelFull");
        Assert.True(Shown("Pnl_AdvertLoading"));
        Frames(1);
        Assert.False(Shown("Pnl_AdvertLoading"));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Vehicle.GetComponent<RigidbodyPause>().pause);
        UiManager.Instance.FncStatusAdmobInterstitialAd(false);
    }

    [Fact]
    public void SaveMeChangesTheAdvertAndARewardedVideoAddsTime()
    {
        Load(Scenes.MainMenu);
        Load(Scenes.Scene1);
        // The mission complete panel, which holds the Save Me button, is shown by hand.
        Obj("Pnl_MissionComplete").SetActive(true);
        // After one frame the second advert image replaces the first, and it is still shown a
        // frame later, so the change holds rather than flipping each frame.
        Run("click Btn_SaveMe");
        Frames(1);
        Assert.True(Shown("Img_IasAdvert (2)"));
        Assert.False(Shown("Img_IasAdvert (1)"));
        Frames(1);
        Assert.True(Shown("Img_IasAdvert (2)"));
        Assert.True(Logged("LogScreen Save Me"));
        // With no rewarded video available, the ad text says so.
        Assert.Equal("Video Ad V4VC Not Available", Text("Txt_Ad"));

        // The game is paused first so the reward can be seen to resume it: a successful result of
        // 30 "Time" closes the panel and sets timeScale back to 1.
        UiManager.Instance.FncPauseGame(true);
        AdColony.OnV4VCResult(true, "Time", 30);
        Assert.False(Shown("Pnl_MissionComplete"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TrafficCarFollowsItsPathBrakesForThePlayerReversesAndResumes()
    {
        Load(Scenes.Scene1);
        SimpleCarAiPointFollow car = Car;
        // With the player at (100, 0.5, 106), within two frames the car brakes, switches to the
        // brake-on material and sounds the horn exactly once.
        Move("VehiclePlayer", new Vector3(100, 0.5f, 106));
        Frames(2);
        Assert.True(car.IsBraking);
        Assert.Equal("BrakeOn", Get<Renderer>("BrakeLights").material.name);
        Assert.Single(Debug.Lines, "Sound Horn on TrafficCar");
        // If the player stays, 200 frames later the car has honked a second time and is reversing
        // with negative speed.
        Frames(200);
        Assert.Equal(2, Debug.Lines.Count(l => l == "Sound Horn on TrafficCar"));
        Assert.True(car.IsReversing);
        Assert.True(car.CurSpeed < 0);
        // Moving the player away ends braking and reversing within 200 frames, and the car drives
        // on past z 135 within 600 more.
        Move("VehiclePlayer", Vector3.zero);
        Frames(200);
        Assert.False(car.IsReversing || car.IsBraking);
        Frames(600);
        Assert.True(car.transform.position.z > 135f);

        // Reset deactivates the car and parks it at (1000, 1000, 1000). Enabling it again from a
        // chosen path point makes it drive, here toward lower x from x 140.
        car.FncResetVehicle();
        Assert.False(car.gameObject.activeSelf);
        Assert.Equal(new Vector3(1000, 1000, 1000), car.transform.position);
        car.transform.position = new Vector3(140, 0.5f, 100);
        car.gameObject.SetActive(true);
        car.FncEnable(Obj("PathPoint (4)").transform);
        Frames(60);
        Assert.True(car.transform.position.x < 139.9f);

        // Standing, the car neither drives nor senses (the stand-in has no friction to stop it).
        car.FncCanVehicleMove(false);
        float speed = car.CurSpeed;
        Move("VehiclePlayer", car.transform.position + car.transform.forward * 4);
        Frames(30);
        Assert.Equal(speed, car.CurSpeed);
        Assert.False(car.IsBraking);
    }

    [Fact]
    public void SceneDressingRotatesScalesHidesAndStaysImmortal()
    {
        // After 99 frames the menu camera has turned to a yaw of 30 degrees.
        Load(Scenes.MainMenu);
        Frames(99);
        Assert.Equal(30f, Obj("Main Camera").transform.rotation.eulerAngles.y, 1);
        GameObject music = Obj("GameAudio");

        // GameAudio survives the scene change as the same single object, not a second copy.
        Load(Scenes.Scene1);
        Assert.Single(PlayerLoop.Objects, g => g.name == "GameAudio");
        Assert.Same(music, Obj("GameAudio"));
        // 59 frames after loading, the windmill's yaw is 50 and the pulse has grown to an equal x
        // and z scale between 1.5 and 2. The smoke is hidden within 242 more frames.
        Frames(59);
        Assert.Equal(50f, Obj("Windmill").transform.rotation.eulerAngles.y, 1);
        Vector3 scale = Obj("Pulse").transform.localScale;
        Assert.True(scale.x > 1.5f && scale.x < 2f && scale.x == scale.z);
        Assert.True(Shown("Smoke"));
        Frames(242);
        Assert.False(Shown("Smoke"));

        // An ObjectDestroyer in Destroy mode with a one second lifetime removes its object, and 62
        // frames are allowed for that.
        ObjectDestroyer destroyer = Obj("Pulse").AddComponent<ObjectDestroyer>();
        destroyer.DestroyMode = ObjectDestroyer.DestroyModes.Destroy;
        destroyer.LifeTime = 1f;
        Frames(62);
        Assert.Null(Obj("Pulse"));

        // A new object given Immortal is gone by the next frame, while the earlier GameAudio
        // object is kept across a load of an empty scene.
        GameObject keeper = new GameObject("Keeper");
        keeper.AddComponent<Immortal>();
        Frames(1);
        Assert.False(keeper);
        UnityEngine.SceneManagement.SceneManager.RegisterScene("Empty", () => { });
        UnityEngine.SceneManagement.SceneManager.LoadScene("Empty");
        Assert.Same(music, Obj("GameAudio"));
    }

    [Fact]
    public void PackagesContainerDrawsItsGizmoAndARadiusTwentySphere()
    {
        Load(Scenes.Scene1);
        // Switching the gizmo to a wired cube gives six drawn shapes. The third and fourth are a
        // 0.1 wire cube and a radius 20 wire sphere, both white at (10, 1, 100).
        Get<PackagesContainer>("PackagesContainer").GizmoShape = PackagesContainer.GizmoShapes.WiredCube;
        Frames(1);
        Assert.Equal(6, Gizmos.Drawn.Count);
        Assert.Equal("WireCube (10.00, 1.00, 100.00) 0.1 rgba(1,1,1,1)", Gizmos.Drawn[2]);
        Assert.Equal("WireSphere (10.00, 1.00, 100.00) 20 rgba(1,1,1,1)", Gizmos.Drawn[3]);
    }

    [Fact]
    public void SprintDoubleTapResetsTheCountOnlyOnBtnSprint()
    {
        Load(Scenes.Scene1);
        ButtonPressedDown sprint = Get<ButtonPressedDown>("Btn_Sprint");
        var taps = new List<int>();
        // Sends a single click and records the clickCount the button leaves on the event.
        void Tap(ButtonPressedDown b)
        {
            var data = new PointerEventData { clickCount = 1 };
            b.OnPointerClick(data);
            taps.Add(data.clickCount);
        }
        // A second tap 10 frames later is a double tap and resets the count to 0. The tap right
        // after starts over at 1, and after 31 more frames a tap counts as 1 again.
        Tap(sprint);
        Frames(10);
        Tap(sprint);
        Tap(sprint);
        Frames(31);
        Tap(sprint);
        Assert.Equal(new[] { 1, 0, 1, 1 }, taps);

        taps.Clear();
        // On a button not named Btn_Sprint, the count is left at 1 even for back-to-back taps.
        ButtonPressedDown other = Obj("Btn_Pause").AddComponent<ButtonPressedDown>();
        Tap(other);
        Tap(other);
        Assert.Equal(new[] { 1, 1 }, taps);
    }
}
