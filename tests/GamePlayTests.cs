using MadLevelManager;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : GameTest
{
    [Fact]
    public void LevelStartShowsInstructionsPlacesTheLevelAndTakesItsCountdown()
    {
        if (!InFreshStart()) return;
        Play("Level3");
        Assert.Equal("2", MadLevel.arguments);
        Assert.Equal(GamePlayManager.Instance.levelInstructions[2], Find("Instructions").GetComponent<Text>().text);
        Assert.False(GamePlayManager.Instance.uiCam.enabled);
        Assert.Same(GamePlayManager.Instance.transform, Find("Level3").transform.parent);
        // Level3's countdown is 90 s, and one 0.02 s frame has already run.
        Assert.Equal(90 - 0.02f, GamePlayManager.Instance.gamePlayTime, 3);
        Run("click OK");
        Assert.Null(Find("MissionPanel"));
    }

    [Fact]
    public void CountdownEndsTheRunAtZeroThenStops()
    {
        if (!InFreshStart()) return;
        Play("Level1");
        // After 89 s, 0.98 s remain of the 89.98, and one more second crosses zero.
        Run("wait 89");
        Assert.Null(Find("GameOverPanel"));
        Run("wait 1");
        Assert.NotNull(Find("GameOverPanel"));
        float left = GamePlayManager.Instance.gamePlayTime;
        // Once the run is over, the countdown no longer moves.
        Run("wait 1");
        Assert.Equal(left, GamePlayManager.Instance.gamePlayTime);
    }

    [Fact]
    public void PauseStopsTimeCountdownAndBombsUntilResumed()
    {
        if (!InFreshStart()) return;
        Play("Level1");
        float left = GamePlayManager.Instance.gamePlayTime;
        // Paused for 12 s, longer than the first drop takes, yet no bomb falls.
        Run("click gp_Pause", "wait 12");
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Find("PausePanel"));
        Assert.Equal(left, GamePlayManager.Instance.gamePlayTime);
        Assert.Equal(0, Count("Bomb"));
        // 2.1 s just covers the first drop, as after a level start.
        Run("click gp_Pause", "wait 2.1");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find("PausePanel"));
        Assert.Equal(1, Count("Bomb"));
    }

    [Fact]
    public void WinUnlocksTheNextLevelAndThePanelsLoadTheirLevels()
    {
        if (!InFreshStart()) return;
        Play("Level1");
        Run("click debug_GameWin");
        Assert.NotNull(Find("GameWinPanel"));
        Assert.False(MadLevelProfile.IsLocked("Level2"));
        Assert.True(MadLevelProfile.IsLocked("Level3"));
        Run("click gp_NextLevel");
        Assert.Equal("Level2", MadLevel.currentLevelName);
        Assert.Null(Find("GameWinPanel"));
        Run("click debug_GameOver");
        Assert.NotNull(Find("GameOverPanel"));
        Run("click gp_Restart");
        Assert.Equal("Level2", MadLevel.currentLevelName);
        Assert.Null(Find("GameOverPanel"));
        Run("click debug_GameOver", "click gp_MainMenu");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void BombsFallAroundTheVehicleAfterAGrowingWarningSign()
    {
        if (!InFreshStart()) return;
        Play("Level1");
        Transform sign = Find("Gun").transform.GetChild(0), tank = Find("Tank").transform;
        Assert.Equal("BombSign", sign.gameObject.name);
        Assert.Equal(0.1f, sign.position.y, 3);
        Run("wait 1");
        Assert.Equal(2, sign.localScale.x, 1);
        Assert.Equal(0, Count("Bomb"));
        Run("wait 1.1");
        Rigidbody bomb = Find("Bomb").GetComponent<Rigidbody>();
        AssertNear(new Vector3(0, -40, 0), bomb.velocity);
        Assert.InRange(bomb.transform.position.x - tank.position.x, -8, 8);
        Assert.InRange(bomb.transform.position.z - tank.position.z, -8, 8);
        Assert.Equal("FireSound", Find("BombDropper").transform.GetChild(1).gameObject.name);
        // By 6.9 s there is still one bomb, and by 12.1 s there are two or more.
        Run("wait 4.8");
        Assert.Equal(1, Count("Bomb"));
        Run("wait 5.2");
        Assert.True(Count("Bomb") >= 2);
    }

    [Fact]
    public void NoGroundBelowMeansNoSignAndNoBomb()
    {
        if (!InFreshStart()) return;
        Play("Level1");
        Find("Ground").SetActive(false);
        Run("wait 14");
        Assert.Equal(1, Count("Bomb"));
        Assert.Equal(0, Find("Gun").transform.childCount);
    }

    [Fact]
    public void SafeAreasStopTheBombingAndLeavingStartsIt()
    {
        if (!InFreshStart()) return;
        Play("Level1");
        Run("enter SafeArea", "wait 25");
        Assert.Equal(1, Count("Bomb"));
        // Fixed 5 s waits: a quick way in and out must end the loop that was waiting.
        Object.FindObjectOfType<Level1Manager>().maxTimeBetweenBombDrops = 5;
        Run("leave SafeArea", "wait 2.1");
        Assert.Equal(2, Count("Bomb"));
        Run("enter SafeArea", "leave SafeArea", "wait 6");
        Assert.Equal(3, Count("Bomb"));
    }

    [Fact]
    public void EnemiesAndWeaponBoxesThrowTheVehicleAndEndTheRun()
    {
        if (!InFreshStart()) return;
        Play("Level1");
        Rigidbody body = Find("Tank").GetComponent<Rigidbody>();
        RTCTankController tank = body.GetComponent<RTCTankController>();
        Run("hit Gate");
        Assert.Equal(0, body.velocity.y);
        Assert.True(tank.canControl);
        Run("hit Enemy");
        Assert.Equal(6000f / 450, body.velocity.y, 3);
        Assert.False(tank.canControl);
        Run("wait 3.9");
        Assert.Null(Find("GameOverPanel"));
        Run("hit WeaponBox");
        // The explosion is placed where the weapon box stands.
        Assert.Equal(Find("WeaponBox").transform.position, Find("Explosion").transform.position);
        Run("wait 0.1");
        Assert.NotNull(Find("GameOverPanel"));
    }

    [Fact]
    public void GatesTurnTheirBarAndCargoAreasLowerTheCamera()
    {
        if (!InFreshStart()) return;
        Play("Level1");
        Transform bar = Find("GateBar").transform;
        RCC_Camera camera = Object.FindObjectOfType<RCC_Camera>();
        Run("enter Gate", "wait 4");
        // Forward (1, 0, 0) is a quarter turn about y from (0, 0, 1).
        AssertNear(new Vector3(1, 0, 0), bar.forward);
        Run("leave Gate", "wait 4");
        AssertNear(new Vector3(0, 0, 1), bar.forward);
        Run("enter Cargo");
        // The camera's TPS height drops to 2 inside a cargo area and returns to 8 on leaving.
        Assert.Equal(2, camera.TPSHeight);
        Run("leave Cargo");
        Assert.Equal(8, camera.TPSHeight);
    }

    [Fact]
    public void AircraftDamageLowersTheHealthBarUntilTheRunIsOver()
    {
        if (!InFreshStart()) return;
        Play("Level5");
        AircraftHealth aircraft = Find("Aircraft").GetComponent<AircraftHealth>();
        // Full health is 25, so 25 - 10 leaves 15, and 15 more reaches 0 and ends the run.
        aircraft.ApplyDamage(10);
        Assert.Equal(15, GameViewManager.Instance.aircraftHealthBar.value);
        Assert.Null(Find("GameOverPanel"));
        aircraft.ApplyDamage(15);
        Assert.NotNull(Find("GameOverPanel"));
    }

    [Fact]
    public void HelicoptersAimFireEachReloadAndFallToThePlayerOrAMissile()
    {
        if (!InFreshStart()) return;
        Play("Level1");
        Transform helicopter = Find("Helicopter").transform, tank = Find("Tank").transform;
        Assert.Equal(1, Count("Bullet"));
        // The first shot leaves at once, at 250 units a second toward the tank.
        AssertNear((tank.position - helicopter.position).normalized * 250, Find("Bullet").GetComponent<Rigidbody>().velocity);
        Assert.Equal(1, Count("FireSmoke"));
        AssertNear(System.Numerics.Vector3.Normalize(tank.position - helicopter.position), helicopter.forward);
        // 3.02 s is 151 frames, and a second shot comes within them.
        Run("wait 3.02");
        Assert.Equal(2, Count("Bullet"));
        // A contact from an object tagged PlayerMizzile destroys the helicopter.
        helicopter.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject("Missile") { tag = "PlayerMizzile" } });
        Assert.Null(Find("Helicopter"));
        // After a restart, the helicopter also falls to a contact with the vehicle.
        Run("click debug_GameOver", "click gp_Restart", "hit Helicopter");
        Assert.Null(Find("Helicopter"));
    }
}
