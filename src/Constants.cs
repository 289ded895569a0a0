/*
 * Groups the string and number constants shared across the game: input axis names, keys for saved
 * settings, store and service identifiers, scene names, object tags and gameplay values. Because
 * they are const, their values are copied into the code that uses them at compile time. A tag or
 * scene name changed here must still match the tags and scenes defined in the Unity project.
 */
using UnityEngine;

public class Names
{
    /// <summary>
    /// The handbrake reads the input named Jump rather than one named Handbrake.
    /// </summary>
    public const string Horizontal = "Horizontal";
    public const string Vertical = "Vertical";
    public const string Handbrake = "Jump";
}

public class Prefs
{
    public const string FirstGameRun = "FirstGameRun";
    public const string RateUsPopup = "RateUsPopup";
    public const string VignetteVal = "VignetteVal";
    public const string ColorVal    = "ColorVal";
    public const string Rain         = "Rain";
    public const string ControllerType = "ControllerType";
}

/// <summary>
/// Identifiers and links for the store listing, analytics and advertising services.
/// </summary>
public class ProductInfo
{
    public const string CompanyName             = "Sample Studio";
    public const string ProductName             = "Offroad Adventure 4x4 Driving";
    public const string BundleIdentifier        = "com.SampleStudio.OffroadAdventure4x4Driving";
    public const string BundleVersionAndStore   = "version:1.0,store:google";
    public const string BundleVersion           = "2.0.1";
    public const string BundleVersionCode       = "4";

    public const string LinkMoreGames           = "https://play.google.com/store/apps/developer?id=Sample+Studio.";
    public const string LinkRateUs              = "https://play.google.com/store/apps/details?id=com.SampleStudio.OffroadAdventure4x4Driving";

    public const string GoogleTrackingId        = "<GOOGLE_TRACKING_ID>";
    public const string AdmobBannerId           = "<ADMOB_BANNER_ID>";
    public const string AdmobInterstitialId     = "<ADMOB_INTERSTITIAL_ID>";
    public const string AdColonyAppId           = "<ADCOLONY_APP_ID>";
    public const string AdColonyWatchVideoId    = "";
    public const string AdColonySaveMeId        = "<ADCOLONY_SAVE_ME_ZONE_ID>";

    public const string IasAdUrl                = "http://ias.studio.example/ad/3.json";
    public const string IasAdUrlBackscreen      = "http://ias.studio.example/ad/2.json";
    public const string IasPackageList1         = "com.samplestudio.";
    public const string IasPackageList2         = "com.samplepartner.";
}

public class Scenes
{
    /// <summary>
    /// Scene names passed to scene loading, such as SceneFader.FncLoadScene; each must be a scene
    /// included in the build.
    /// </summary>
    public const string MainMenu = "S0_MainMenu";
    public const string SelectLevel = "S0_SelectLevel";
    public const string Scene1   = "S1_GamePlay";
}

public class Tags
{
    /// <summary>
    /// AxisTouchButton finds the TouchInputManager on the object with this tag.
    /// </summary>
    public const string GameController  = "GameController";
    public const string Canvas          = "Canvas";
    public const string Player          = "Player";
    public const string Enemy           = "Enemy";
    public const string Ground          = "Ground";
    public const string MainCamera      = "MainCamera";
    public const string Bullet          = "Bullet";
    public const string BulletPlayer    = "BulletPlayer";
    public const string BulletEnemy     = "BulletEnemy";

    public const string Police          = "Police";
    public const string Audience        = "Audience";
    public const string PoliceCar       = "PoliceCar";
    public const string PoliceSpawner   = "PoliceSpawner";
    public const string GameAudio       = "GameAudio";
    public const string FpsCamera       = "FpsCamera";
    /// <summary>
    /// ObjectCollect looks up the player vehicle by this tag.
    /// </summary>
    public const string VehiclePlayer   = "VehiclePlayer";

    public const string Parking         = "Parking";
    /// <summary>
    /// WaterTrigger reacts to colliders with this tag, while ObjectCollect reacts to Ground and
    /// Water.
    /// </summary>
    public const string VehiclePlayerParker = "VehiclePlayerParker";

    public const string Package         = "Package";
    public const string Water           = "Water";
}

public class Values
{
    public const int NumberOfLevels = 20;
    public const int GameStartMoney = 60000;

    /// <summary>
    /// The three soldier states are ordered 0 to 2: player unseen, soldier warned, player seen.
    /// </summary>
    public const int SoldierCannotSeePlayer = 0;
    public const int SoldierWarned          = 1;
    public const int SoldierSeePlayer       = 2;

    /// <summary>
    /// Prizes rise in steps of 2000, so mission n pays 2000 × n.
    /// </summary>
    public const int Mission1Prize          = 2000;
    public const int Mission2Prize          = 4000;
    public const int Mission3Prize          = 6000;
}
