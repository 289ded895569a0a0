/*
 * Each test loads Scene1 first, then drives the game through the static Play helpers: it moves
 * objects, runs frames, clicks or presses keys, and checks counts, texts, flags and time scale.
 * The frame counts set timing windows, so changing a delay or cooldown in the game means moving
 * these numbers with it.
 */
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The rules that the jobs rest on, related cases grouped.</summary>
public class RuleTests
{
    [Fact]
    public void ScManagerNeverCarriesMoreThanTotalAndZeroChangesNothing()
    {
        Load(Scenes.Scene1);
        GameObject log = Obj("Package_WoodLog (1)");
        for (int i = 0; i < 7; i++)
            Sc.FncPackageCollected(1, log);
        // Seven single pickups stop at the total of 5, so the count never passes it.
        Assert.Equal(5, Sc.CurrentWoodLogs);
        Sc.FncPackageCollected(0, log);
        Assert.Equal(5, Sc.CurrentWoodLogs);
        Sc.FncPackageCollected(-3, log);
        Assert.Equal(4, Sc.CurrentWoodLogs);
        // The counter text shows the current count over the total.
        Assert.Equal("4 / 5", Text("Txt_WoodLogs"));
    }

    [Fact]
    public void PickupWaitsForTheLoadAndDropCoolDowns()
    {
        Load(Scenes.Scene1);
        Collect(1);
        // A pickup right after loading is refused until the truck has stood 30 frames.
        Assert.Equal(0, Sc.CurrentWoodLogs);
        Move("VehiclePlayer", Vector3.zero);
        Frames(30);
        Collect(1);
        Assert.Equal(1, Sc.CurrentWoodLogs);

        Move("VehiclePlayer", Vector3.zero);
        Move("Package_WoodLog (1)", new Vector3(50, 0, 50));
        Frames(2);
        // Moving the log far from the truck for 2 frames drops it.
        Assert.Equal(0, Sc.CurrentWoodLogs);
        Move("Package_WoodLog (1)", new Vector3(50, 0.6f, 50));
        Frames(100);
        Collect(1);
        // After a drop, a pickup is refused again until another 30-frame wait.
        Assert.Equal(0, Sc.CurrentWoodLogs);
        Move("VehiclePlayer", Vector3.zero);
        Frames(30);
        Collect(1);
        Assert.Equal(1, Sc.CurrentWoodLogs);
    }

    [Fact]
    public void ParkingNeedsLogsAndUnloadingShowsNoMessage()
    {
        Load(Scenes.Scene1);
        Frames(40);
        Move("VehiclePlayer", new Vector3(0, 0.5f, -30));
        Frames(2);
        // With no logs aboard, reaching the parking spot does not park.
        Assert.False(Sc.IsPlayerVehicleParked);

        Collect(1);
        Move("VehiclePlayer", new Vector3(0, 0.5f, -30));
        Frames(2);
        Assert.Equal(0, Sc.CurrentWoodLogs);
        Assert.Equal("", Text("Txt_WoodLogInfo"));
    }

    [Fact]
    public void LeavingWaterWithinHalfASecondKeepsTheTruckGoing()
    {
        Load(Scenes.Scene1);
        Move("VehiclePlayer", new Vector3(40, 0.5f, 0));
        Frames(20);
        Move("VehiclePlayer", Vector3.zero);
        Frames(20);
        // Twenty frames in water then back stays inside the allowed window, so the truck is
        // neither paused nor shown the water message.
        Assert.False(Vehicle.GetComponent<RigidbodyPause>().pause);
        Assert.False(Shown("Txt_WaterFellInfo"));
    }

    [Fact]
    public void QuitPromptKeepsTheGamePausedWhileAnotherPanelNeedsIt()
    {
        Load(Scenes.Scene1);
        Run("click Btn_Pause");
        Escape();
        Escape();
        Assert.Equal(0f, Time.timeScale);
        Escape();
        Run("click Btn_QuitNo");
        // Answering No closes the prompt, but time stays stopped because the pause panel still
        // holds it.
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Shown("Pnl_Quit"));
        Assert.True(UiManager.Instance.IsGamePaused);
    }

    [Fact]
    public void TrafficCarBrakesOnlyWhenAllSensorsAreBlockedAndReversesOnTime()
    {
        Load(Scenes.Scene1);
        SimpleCarAiPointFollow car = Car;
        GameObject wall = new GameObject("Wall");
        wall.AddComponent<Collider>().size = new Vector3(1, 2, 1);
        wall.transform.position = new Vector3(101, 0.5f, 104);
        Frames(2);
        Assert.False(car.IsBraking);

        wall.GetComponent<Collider>().size = new Vector3(6, 2, 1);
        Frames(2);
        // A one-wide wall blocks only some sensors; widening it to six blocks them all and braking
        // starts.
        Assert.True(car.IsBraking);
        Frames(170);
        Assert.False(car.IsReversing);
        Frames(12);
        // Reversing begins 170 to 182 frames after braking starts, and ends after about the same
        // span again.
        Assert.True(car.IsReversing);
        Frames(170);
        Assert.True(car.IsReversing);
        Frames(12);
        Assert.False(car.IsReversing);
    }

    [Fact]
    public void ObjectScalerZeroesOnlyTheFirstDisabledAxis()
    {
        Load(Scenes.Scene1);
        ObjectScaler scaler = Get<ObjectScaler>("Pulse");
        scaler.ScaleYAxis = false;
        scaler.ScaleZAxis = false;
        Frames(1);
        Vector3 scale = Obj("Pulse").transform.localScale;
        Assert.Equal(0f, scale.y);
        // With Y and Z disabled, only Y goes to zero; X grows past 1 and Z copies X.
        Assert.True(scale.x > 1f && scale.z == scale.x);
    }
}
