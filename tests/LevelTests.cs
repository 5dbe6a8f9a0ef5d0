/*
 * Plays levels from a fresh start and checks their vehicle handovers, win panels, countdown and
 * minimap icons. Each level test calls Play, then Drive to walk the vehicles in order, then Win
 * with the final destination number. Every test returns early without asserting when InFreshStart
 * reports false. Destination numbers line up with vehicle positions: entering DestinationN hands
 * over to vehicle N+1, so a level with k vehicles is won at Destination k.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Vehicles.Aeroplane;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Drives each vehicle of the level in play in turn to the destination that hands over to the
    /// next, checking that control, minimap, camera and bombs follow the vehicle in play.
    /// </summary>
    static void Drive(params string[] vehicles)
    {
        // Stage 0 is the starting vehicle, so nothing is entered. For Level4, stages 1 to 3 enter
        // Destination1 to Destination3, which leaves Destination4 for Win(4).
        for (int stage = 0; stage < vehicles.Length; stage++)
        {
            if (stage > 0)
            {
                Run("enter Destination" + stage);
            }
            // The vehicle in play is read from the minimap target, so each name check also
            // confirms that the minimap followed the handover.
            GameObject vehicle = GamePlayManager.Instance.minimap.m_Target;
            Assert.Equal(vehicles[stage], vehicle.name);
            // No intermediate destination may show the win panel.
            Assert.Null(Find("GameWinPanel"));
            // The aircraft is followed by AutoCam rather than RCC_Camera, and Level5 asserts that
            // no RCC_Camera exists. The control, camera and bomb-target checks therefore apply
            // only to ground vehicles.
            if (!vehicle.GetComponent<AeroplaneUserControl4Axis>())
            {
                // Tanks report control through RTCTankController and cars through
                // RCC_CarControllerV3.
                Assert.True(vehicle.GetComponent<RTCTankController>() ? vehicle.GetComponent<RTCTankController>().canControl : vehicle.GetComponent<RCC_CarControllerV3>().canControl);
                Assert.Same(vehicle, Object.FindObjectOfType<RCC_Camera>().playerCar);
                Assert.Same(vehicle.transform, Object.FindObjectOfType<BombDropper>().target);
            }
        }
    }

    static void Win(int destination)
    {
        Run("enter Destination" + destination);
        Assert.NotNull(Find("GameWinPanel"));
    }

    [Fact]
    public void Level1WinsAtItsDestinationAndTheCountdownStops()
    {
        if (!InFreshStart()) return;
        Play("Level1");
        Win(1);
        // The remaining time is captured right after the win. An equal value after a one-second
        // wait proves the countdown halted.
        float left = GamePlayManager.Instance.gamePlayTime;
        Run("wait 1");
        Assert.Equal(left, GamePlayManager.Instance.gamePlayTime);
    }

    [Fact]
    public void Level2HandsTheTankOverToTheCarAndIgnoresDestinationsOutOfTurn()
    {
        if (!InFreshStart()) return;
        Play("Level2");
        Assert.Null(Find("Car"));
        // Destination2 is still inactive before the tank reaches Destination1, so this command
        // only logs the checked message instead of winning.
        Run("enter Destination2");
        Assert.Contains("No active object named Destination2", Output);
        Drive("Tank", "Car");
        Assert.NotNull(Find("CarControls"));
        Assert.Null(Find("TankControls"));
        Assert.True(Find("Car").GetComponent<RCC_CarControllerV3>().engineRunning);
        Win(2);
    }

    [Fact]
    public void Level3HandsTank1OverToTank2()
    {
        if (!InFreshStart()) return;
        Play("Level3");
        Drive("Tank1", "Tank2");
        Win(2);
    }

    [Fact]
    public void Level4HandsOverFromTankToTankToCarToCar()
    {
        if (!InFreshStart()) return;
        Play("Level4");
        Drive("Tank1", "Tank2", "Car1", "Car2");
        Win(4);
    }

    [Fact]
    public void Level5EndsInTheAircraftWithoutBombs()
    {
        if (!InFreshStart()) return;
        Play("Level5");
        Drive("Tank", "Car", "Aircraft");
        GameObject aircraft = Find("Aircraft");
        // With all constraints cleared, the aircraft's body is free to move once it is in play.
        Assert.Equal(RigidbodyConstraints.None, aircraft.GetComponent<Rigidbody>().constraints);
        Assert.True(aircraft.GetComponent<AeroplaneUserControl4Axis>().enabled);
        Assert.Same(aircraft.transform, Object.FindObjectOfType<AutoCam>().target);
        Assert.Null(Object.FindObjectOfType<RCC_Camera>());
        Assert.NotNull(Find("AircraftControls"));
        // Handing over to the aircraft removes the earlier Tank and Car from the scene.
        Assert.Null(Find("Tank"));
        Assert.Null(Find("Car"));
        Assert.False(Object.FindObjectOfType<Level5Manager>().dropBombs);
        Win(3);
        // Winning also takes user control away from the aircraft.
        Assert.False(aircraft.GetComponent<AeroplaneUserControl4Axis>().enabled);
    }

    [Fact]
    public void Level10HandsOverThroughFiveVehicles()
    {
        if (!InFreshStart()) return;
        Play("Level10");
        Drive("Tank1", "Tank2", "Car1", "Car2", "Aircraft");
        Win(5);
    }

    [Fact]
    public void ASwitchedOffDestinationLosesItsMinimapIcon()
    {
        if (!InFreshStart()) return;
        Play("Level2");
        Assert.NotNull(Find("Destination1Icon"));
        // Reaching Destination1 removes only its own icon, while the next destination's icon
        // stays.
        Run("enter Destination1");
        Assert.Null(Find("Destination1Icon"));
        Assert.NotNull(Find("Destination2Icon"));
    }
}
