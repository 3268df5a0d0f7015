/*
 * Checks each job of the scripts by building a fresh GameScene per test, which resets the engine's
 * static scene, then driving it with the example's actions and asserting on components, parents,
 * positions and camera fields. Time moves only through frames: the constructor runs one and ends
 * at 0.02 s, and each action adds its own, so the waits bracket the moments the scripts act.
 * Helpers read a vehicle's Arrow child and its target, the camera's RCCCarCamera and the
 * SwitchToCar button.
 */
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job of the scripts, run through the example's scene and actions.
/// </summary>
public class JobTests
{
    static GameObject Arrow(GameObject vehicle) => GameScene.ChildNamed(vehicle, "Arrow").gameObject;
    static Transform ArrowTarget(GameObject vehicle) => Arrow(vehicle).GetComponent<LookAtTargetController>().Target;
    static RCCCarCamera CarCamera(GameScene scene) => scene.camera.GetComponent<RCCCarCamera>();
    /// <summary>
    /// Searches the canvas's children, hidden ones included, so null means the button no longer
    /// exists rather than that it is hidden.
    /// </summary>
    static GameObject SwitchToCar() => GameScene.ChildNamed(GameObject.Find("RCCCanvas"), "SwitchToCar")?.gameObject;

    /// <summary>
    /// Per level in mode 1: the vehicle driven first and whether car2 is shown; car1 is expected
    /// shown on every level.
    /// </summary>
    [Theory]
    [InlineData(1, "car1", false)]
    [InlineData(2, "car2", true)]
    [InlineData(3, "truck", true)]
    [InlineData(4, "car1", false)]
    [InlineData(5, "car2", true)]
    [InlineData(6, "car1", false)]
    [InlineData(7, "car2", true)]
    [InlineData(8, "truck", false)]
    [InlineData(9, "truck", true)]
    [InlineData(10, "truck", false)]
    [InlineData(11, "truck", true)]
    [InlineData(12, "car1", false)]
    [InlineData(13, "car2", true)]
    [InlineData(14, "car1", true)]
    [InlineData(15, "car2", true)]
    public void EachLevelDrivesItsVehicleFromTheSpawnPoint(int level, string driven, bool bothCars)
    {
        var scene = new GameScene(level, 1);
        var vehicle = scene.Named(driven);

        Assert.Equal("Level_" + level, scene.logic.currentLevelGameObject.name);
        // Compares world positions; the truck spawn point of Level_n lies at (n*1000, 0, -20).
        Assert.Equal(GameScene.ChildNamed(scene.logic.currentLevelGameObject, "TruckSpawnPoint").position, scene.truck.transform.position);
        Assert.True(scene.car1.activeInHierarchy);
        Assert.Equal(bothCars, scene.car2.activeInHierarchy);
        Assert.True(vehicle.GetComponent<RCCCarControllerV2>().enabled);
        Assert.True(Arrow(vehicle).activeInHierarchy);
        Assert.Same(vehicle.transform, CarCamera(scene).playerCar);
        // Assert.Equal on floats compares exactly, so the camera must hold these exact values.
        Assert.Equal(driven == "truck" ? 20.02f : 7.49f, CarCamera(scene).distance);
        Assert.Equal(driven == "truck" ? 9f : 3.31f, CarCamera(scene).height);
    }

    [Fact]
    public void CarLevelFreezesTruckAndTrailerThreeSecondsIn()
    {
        var scene = new GameScene(1, 1);

        // The constructor ends at 0.02 s, 145 frames bring time to 2.92 and 10 more to 3.12, so
        // the freeze must land between those.
        scene.Act("wait", "2.9");
        Assert.False(scene.truck.GetComponent<Rigidbody>().isKinematic);
        scene.Act("wait", "0.2");
        Assert.True(scene.truck.GetComponent<Rigidbody>().isKinematic);
        Assert.True(scene.trailer.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void Level3LoadsBothCarsOnTheTrailerAndStripsThemASecondIn()
    {
        var scene = new GameScene(3, 1);

        Assert.Same(scene.trailer.transform, scene.car1.transform.parent);
        Assert.Same(scene.trailer.transform, scene.car2.transform.parent);
        Assert.False(GameScene.ChildNamed(scene.trailer, "Ramp").gameObject.activeSelf);
        // 0.9 s brings time to 0.92 with car2's rigidbody intact, and 0.2 more to 1.12, by which
        // both cars must have lost controller and rigidbody.
        scene.Act("wait", "0.9");
        Assert.NotNull(scene.car2.GetComponent<Rigidbody>());
        scene.Act("wait", "0.2");
        Assert.Null(scene.car1.GetComponent<RCCCarControllerV2>());
        Assert.Null(scene.car1.GetComponent<Rigidbody>());
        Assert.Null(scene.car2.GetComponent<RCCCarControllerV2>());
        Assert.Null(scene.car2.GetComponent<Rigidbody>());
        // Engine.Call logs a behaviour's exception by its type name and Describe prints new log
        // lines, so this checks that no script threw since the scene was built.
        Assert.DoesNotContain("Exception", scene.Describe());
    }

    [Theory]
    [InlineData(8)]
    [InlineData(9)]
    [InlineData(10)]
    [InlineData(11)]
    public void TruckLevelsHideTheRampAndCoupleTheTrailer(int level)
    {
        var scene = new GameScene(level, 1);

        Assert.False(GameScene.ChildNamed(scene.trailer, "Ramp").gameObject.activeSelf);
        Assert.True(scene.trailer.GetComponent<RCCTruckTrailer>().enabled);
    }

    [Fact]
    public void TruckOnlyModePlaysLevel8WithTheTruckAlone()
    {
        // Mode 2 with level 5 asked for still plays Level_8, whose object stays hidden.
        var scene = new GameScene(5, 2);
        var level = scene.logic.currentLevelGameObject;

        Assert.Equal("Level_8", level.name);
        Assert.False(level.activeSelf);
        Assert.True(scene.truck.GetComponent<RCCCarControllerV2>().enabled);
        Assert.Equal(GameScene.ChildNamed(level, "TruckSpawnPoint").position, scene.truck.transform.position);
        Assert.Same(scene.truck.transform, CarCamera(scene).playerCar);
        Assert.False(SwitchToCar().activeSelf);
        Assert.False(Arrow(scene.truck).activeSelf);
        Assert.False(scene.trailer.activeSelf);
        Assert.False(scene.car1.activeInHierarchy);
        // Two seconds of frames with the level hidden must log no exception.
        scene.Act("wait", "2");
        Assert.DoesNotContain("Exception", scene.Describe());
    }

    [Fact]
    public void ArrowsFollowTheCheckpointsThenFallBack()
    {
        var scene = new GameScene(4, 1);

        Assert.Equal("CarCheckpoint1", ArrowTarget(scene.car1).name);
        Assert.True(ArrowTarget(scene.car1).gameObject.activeInHierarchy);
        Assert.Equal("TruckCheckpoint1", ArrowTarget(scene.truck).name);
        scene.Act("checkpoint", "car");
        Assert.Equal("CarCheckpoint2", ArrowTarget(scene.car1).name);
        // A frame later the arrow at (4000, 0, 10) faces the checkpoint at (4200, 0, 50).
        scene.Act("wait", "0.02");
        // The expected yaw is atan2(200, 40) in degrees, the checkpoint lying 200 along x and 40
        // along z from the arrow.
        Assert.Equal(78.69, Arrow(scene.car1).transform.localEulerAngles.y, 2);
        scene.Act("checkpoint", "car");
        // With both car checkpoints gone the car's arrow falls back to Trigger1; with both truck
        // checkpoints gone, the truck's arrow points at car1.
        Assert.Same(scene.trigger1.transform, ArrowTarget(scene.car1));
        scene.Act("checkpoint", "truck");
        scene.Act("checkpoint", "truck");
        Assert.Same(scene.car1.transform, ArrowTarget(scene.truck));
    }

    [Fact]
    public void ReachingTheCarShowsTheSwitchButton()
    {
        var scene = new GameScene(8, 1);

        // Level 8 drives the truck with car1 shown, so "reach car1" can run OnTriggerEnter on
        // car1's SphereTrigger.
        Assert.False(SwitchToCar().activeSelf);
        scene.Act("reach", "car1");
        Assert.True(SwitchToCar().activeSelf);
    }

    [Fact]
    public void TappingSwitchToCarParksTheTruckAndDrivesTheCar()
    {
        var scene = new GameScene(8, 1);
        scene.Act("reach", "car1");

        scene.Act("tap");

        var truckController = scene.truck.GetComponent<RCCCarControllerV2>();
        Assert.False(truckController.engineRunning);
        Assert.False(truckController.enabled);
        Assert.True(scene.truck.GetComponent<Rigidbody>().isKinematic);
        Assert.False(Arrow(scene.truck).activeSelf);
        Assert.True(GameScene.ChildNamed(scene.trailer, "Ramp").gameObject.activeSelf);
        Assert.True(scene.car1.GetComponent<RCCCarControllerV2>().enabled);
        Assert.True(scene.car1.GetComponent<RCCCarControllerV2>().engineRunning);
        Assert.True(Arrow(scene.car1).activeSelf);
        Assert.Same(scene.car1.transform, CarCamera(scene).playerCar);
        Assert.Equal(7.49f, CarCamera(scene).distance);
        Assert.Equal(3.31f, CarCamera(scene).height);
        // After the tap the car's trigger flag is cleared again.
        Assert.False(scene.car1.GetComponentInChildren<SphereTrigger>().sphereTriggered);
        Assert.Null(SwitchToCar());
    }

    [Theory]
    [InlineData(1)]
    [InlineData(6)]
    [InlineData(8)]
    [InlineData(12)]
    public void ParkingWinsTheLevelThreeSecondsLater(int level)
    {
        var scene = new GameScene(level, 1);
        var controller = scene.car1.GetComponent<RCCCarControllerV2>();

        // Enter calls OnTriggerEnter and then runs one frame, so the park lands at time 0.04.
        scene.Act("park", "car1");

        Assert.False(controller.engineRunning);
        // The controller was taken before the park so its engine state can still be read after the
        // component is removed.
        Assert.Null(scene.car1.GetComponent<RCCCarControllerV2>());
        Assert.Null(scene.car1.GetComponent<Rigidbody>());
        Assert.False(Arrow(scene.car1).activeSelf);
        // Time reaches 2.94 here with no scene loaded (-1), and 3.14 after the next wait, by which
        // scene 3 must be loaded.
        scene.Act("wait", "2.9");
        Assert.Equal(-1, Application.loadedLevel);
        scene.Act("wait", "0.2");
        Assert.Equal(3, Application.loadedLevel);
    }

    [Theory]
    [InlineData(4)]
    [InlineData(10)]
    public void ParkingHandsOverToTheTruck(int level)
    {
        var scene = new GameScene(level, 1);
        // Frames run to 3.12 s, then the truck reaches car1 and the tap hands car1 the controls
        // before it is parked.
        scene.Act("wait", "3.1");
        scene.Act("reach", "car1");
        scene.Act("tap");

        scene.Act("park", "car1");

        Assert.True(scene.truck.GetComponent<RCCCarControllerV2>().enabled);
        Assert.True(scene.truck.GetComponent<RCCCarControllerV2>().engineRunning);
        Assert.False(scene.truck.GetComponent<Rigidbody>().isKinematic);
        Assert.True(Arrow(scene.truck).activeSelf);
        Assert.True(scene.trailer.GetComponent<RCCTruckTrailer>().enabled);
        Assert.False(scene.trailer.GetComponent<Rigidbody>().isKinematic);
        Assert.False(GameScene.ChildNamed(scene.trailer, "Ramp").gameObject.activeSelf);
        // The parked car stays a child of the trailer with its controller removed, while the
        // truck, trailer and camera go back to driving.
        Assert.Same(scene.trailer.transform, scene.car1.transform.parent);
        Assert.Null(scene.car1.GetComponent<RCCCarControllerV2>());
        Assert.Same(scene.truck.transform, CarCamera(scene).playerCar);
        Assert.Equal(20.02f, CarCamera(scene).distance);
        Assert.Equal(9f, CarCamera(scene).height);
    }

    /// <summary>
    /// Per level: the car parked, the car that takes over, and whether the parked car ends as the
    /// trailer's child.
    /// </summary>
    [Theory]
    [InlineData(2, "car2", "car1", false)]
    [InlineData(5, "car2", "car1", true)]
    [InlineData(7, "car2", "car1", false)]
    [InlineData(9, "car2", "car1", true)]
    [InlineData(11, "car2", "car1", true)]
    [InlineData(13, "car2", "car1", false)]
    [InlineData(14, "car1", "car2", true)]
    [InlineData(15, "car2", "car1", true)]
    public void ParkingHandsOverToTheOtherCar(int level, string parked, string next, bool onTrailer)
    {
        var scene = new GameScene(level, 1);
        var parkedCar = scene.Named(parked);
        var nextCar = scene.Named(next);

        scene.Act("park", parked);

        Assert.Null(parkedCar.GetComponent<RCCCarControllerV2>());
        Assert.False(Arrow(parkedCar).activeSelf);
        Assert.True(nextCar.GetComponent<RCCCarControllerV2>().enabled);
        Assert.True(Arrow(nextCar).activeSelf);
        Assert.Same(nextCar.transform, CarCamera(scene).playerCar);
        // With null expected, a car not on the trailer must end as a root.
        Assert.Equal(onTrailer ? scene.trailer.transform : null, parkedCar.transform.parent);
    }

    [Fact]
    public void ParkingAModelTheLevelHasNoCaseForDoesNothing()
    {
        var scene = new GameScene(2, 1);
        scene.Describe(); // lists the start's log once
        // This call lists no log lines, so equality after the parks also requires that they logged
        // nothing.
        var before = scene.Describe();

        scene.Act("park", "car1");
        scene.Act("park", "truck");

        Assert.Equal(before, scene.Describe());
    }

    [Fact]
    public void SwipingInTheMiddleBandTurnsTheCameraOnTheAnchor()
    {
        var scene = new GameScene(1, 1);

        // 540 is half of the 1080 Screen.width the scene sets; this 400-pixel upward drag runs 40
        // Moved frames.
        scene.Act("swipe", "540", "500", "540", "900");
        Assert.False(CarCamera(scene).enabled);
        Assert.Same(GameScene.ChildNamed(scene.car1, "Anchor"), scene.camera.transform.parent);
        // 335 is -25 wrapped into 0..360 by localEulerAngles.
        Assert.Equal(335f, scene.camera.transform.localEulerAngles.x);
        scene.Act("swipe", "540", "500", "700", "500");
        // 160 pixels to the right: 16 Moved frames.
        Assert.Equal(13f, scene.camera.transform.localEulerAngles.y);
    }

    [Fact]
    public void SwipingDownStopsThePitchAt20()
    {
        var scene = new GameScene(1, 1);

        // 600 pixels down: 60 Moved frames, yet the pitch holds at 20.
        scene.Act("swipe", "540", "900", "540", "300");
        Assert.Equal(20f, scene.camera.transform.localEulerAngles.x);
        scene.Act("swipe", "540", "300", "540", "400");
        // 100 pixels up, 10 Moved frames, bring the pitch from 20 to 13.
        Assert.Equal(13f, scene.camera.transform.localEulerAngles.x);
        // Dragged in from the left, a level touch yaws right and leaves the pitch alone.
        scene.Act("swipe", "100", "400", "540", "400");
        // 440 pixels: 44 Moved frames; y ends at 20 while x stays 13.
        Assert.Equal(new Vector3(13, 20, 0), scene.camera.transform.localEulerAngles);
    }

    [Fact]
    public void SwipingOutsideTheMiddleBandIsIgnored()
    {
        var scene = new GameScene(1, 1);

        // x = 100 and x = 1000 lie outside the band these tests treat as the middle of the
        // 1080-wide screen.
        scene.Act("swipe", "100", "900", "100", "300");
        scene.Act("swipe", "1000", "300", "1000", "900");

        Assert.True(CarCamera(scene).enabled);
        Assert.Null(scene.camera.transform.parent);
        // Nothing moved: the camera still follows on its own, unparented, at zero angles.
        Assert.Equal(new Vector3(0, 0, 0), scene.camera.transform.localEulerAngles);
    }
}
