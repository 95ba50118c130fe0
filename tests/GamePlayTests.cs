/*
 * Tests for the GamePlay scene that reach it the way a player would: Mission walks the menus, and
 * Run sends text commands (enter, exit, click, wait, set, key, axis, hit, touch) that move
 * simulated time and fire triggers and buttons. Assertions then read scene objects, GlobalConstant
 * fields, the saved Data and the captured Output. Within a test the order of commands matters,
 * because most checks depend on how much simulated time has passed. Tests share nothing: each
 * starts with cleared GlobalConstant fields and its own prefs file.
 */
using System.Linq;
using HWRWeaponSystem;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : GameTest
{
    /// <summary>
    /// Scene objects are looked up by name, so the player is found under its instance name with
    /// Unity's "(Clone)" suffix.
    /// </summary>
    const string Player = "Player1(Clone)";

    [Fact]
    public void GameControllerSetsUpTheChosenMissionReachedThroughTheMenus()
    {
        // The 1000 coins set before the mission become 1500 in GamePlay, so the first entry adds
        // 500.
        Data.SetCoins(1000);
        Mission(0);
        Assert.Equal(Scenes.MissionKills[0], GlobalConstant.targetKill);
        Assert.Equal(1500, Data.GetCoins());
        // Level 0 uses the objects numbered 1 (MissionSpawn1, MissionPoint1, Enemy1_1), and the
        // objects of other levels stay inactive.
        Assert.Equal(Find("MissionSpawn1").transform.position, Find(Player).transform.position);
        Assert.True(Active("MissionPoint1") && Active("Enemy1_1"));
        Assert.False(Active("MissionPoint2") || Active("Enemy2_1"));
        Assert.Equal(Find("MissionPoint1").transform, Get<ArrowManager>(Player).target);
        Assert.True(Active("FirstPoint") && Active("FlyingCarCasual") && Active("Canvas") && Active("Main Camera"));
        Assert.False(Active("TimerPanel"));
        Assert.NotNull(Find("City(Clone)"));
        Assert.Equal(Find("CarSpawn1").transform.position, Find("Car1(Clone)").transform.position);

        // A dot product above 0.99 between unit vectors means the arrow points within about 8
        // degrees of the mission point.
        Vector3 toPoint = Find("MissionPoint1").transform.position - Find("Arrow").transform.position;
        Assert.True(Vector3.Dot(Find("Arrow").transform.forward, toPoint.normalized) > 0.99f);
    }

    [Fact]
    public void TheStartingCoinsAreGivenOnlyOnce()
    {
        // The first load grants the starting coins. The second load leaves the 120 untouched, so
        // the grant is not repeated.
        Load("GamePlay");
        Data.SetCoins(120);
        Load("GamePlay");
        Assert.Equal(120, Data.GetCoins());
    }

    /// <summary>
    /// Levels 3, 5 and 6 get 120 seconds and level 7 gets 180.
    /// </summary>
    [Theory]
    [InlineData(3, 120)]
    [InlineData(5, 120)]
    [InlineData(6, 120)]
    [InlineData(7, 180)]
    public void TimedMissionsShowTheTimer(int level, float seconds)
    {
        Mission(level);
        Assert.Equal(seconds, GlobalConstant.timelevel);
        Assert.True(Active("TimerPanel"));
        // The casual flying car is present in every timed level except 5, and TrafficCar1 starts
        // destroyed only in level 7.
        Assert.Equal(level != 5, Active("FlyingCarCasual"));
        Assert.Equal(level == 7, Get<StatusInGame>("TrafficCar1").hp == 0);
    }

    [Theory]
    [InlineData("DrivingMode", "DrivingSpawn")]
    [InlineData("ShootingMode", "ShootingSpawn1")]
    public void DrivingAndShootingSpawnAtTheirPointWithoutAMission(string mode, string spawn)
    {
        // Outside the challenge mode, Mission skips the level selection, so no mission point,
        // guide point or success point may be active.
        Mission(0, mode);
        Run("wait 0.1");
        Assert.Equal(Find(spawn).transform.position, Find(Player).transform.position);
        Assert.False(Active("MissionPoint1") || Active("FirstPoint") || Find("SuccessPoint1").activeSelf);
        Assert.NotNull(Find("Car1(Clone)"));
        Assert.DoesNotContain("Exception", Output);
    }

    [Fact]
    public void TimeCountDownShowsMinutesAndSecondsAndEndsTheGame()
    {
        Mission(7);
        Run("wait 1");
        // Level 7 starts at 180 seconds, so 1 second later the timer reads 02:59.
        Assert.Equal("02:59", Get<Text>("TimerText").text);

        var timer = Get<TimeCountDown>("TimerPanel");
        // The seconds are rounded to the nearest whole number: 59.6 becomes 60, shown as 01:00,
        // and 61.4 becomes 61, shown as 01:01.
        timer.UpdateLevelTimer(59.6f);
        Assert.Equal("01:00", Get<Text>("TimerText").text);
        timer.UpdateLevelTimer(61.4f);
        Assert.Equal("01:01", Get<Text>("TimerText").text);

        // After 1 + 178.9 = 179.9 seconds the game must not be over yet. After 0.2 more seconds it
        // is past 180 and must be.
        Run("wait 178.9");
        Assert.False(GlobalConstant.isGameOver || Active("GameOverText"));
        Run("wait 0.2");
        Assert.True(GlobalConstant.isGameOver);
        Run("wait 0.5");
        Assert.Equal("GAME", Get<Text>("GameOverText").text);
        // The GamePlay scene is reloaded between 3.5 and 4 seconds after game over, which raises
        // the count of load lines from the one left by Mission to two. The reload also clears
        // isGameOver.
        Run("wait 3");
        Assert.Single(Output.Split('\n'), l => l == "Scene loaded: GamePlay");
        Run("wait 0.5");
        Assert.Equal(2, Output.Split('\n').Count(l => l == "Scene loaded: GamePlay"));
        Assert.False(GlobalConstant.isGameOver);
    }

    [Fact]
    public void ReachingTheMissionPointActivatesEnemiesAndEachKillCountsOnceUntilSuccess()
    {
        // Level 1 uses MissionPoint2. Reaching it hides the arrow, activates both enemies and
        // disables the trigger collider.
        Mission(1);
        Run("enter MissionPoint2 " + Player);
        Assert.False(Active("Arrow"));
        Assert.True(Get<AICharacterControl>("Enemy2_1").activeEnemy && Get<AICharacterControl>("Enemy2_2").activeEnemy);
        Assert.False(Get<SphereCollider>("MissionPoint2").enabled);

        // After the first enemy's death, entering the point again does not add a second kill, so
        // the count stays at 1.
        Run("set Enemy2_1 StatusInGame hp 0", "wait 0.5", "enter MissionPoint2 " + Player);
        Assert.Equal(1, GlobalConstant.totalKill);
        Assert.False(Find("Enemy2_1").transform.GetChild(0).gameObject.activeSelf);
        Assert.False(Active("SuccessPoint2"));

        // A negative hp counts as a death too. The second kill completes the level, so the success
        // point appears and the arrow guides to it.
        Run("set Enemy2_2 StatusInGame hp -5", "wait 0.1");
        Assert.Equal(2, GlobalConstant.totalKill);
        Assert.True(Active("SuccessPoint2") && Active("Arrow"));
        Assert.Equal(Find("SuccessPoint2").transform, Get<ArrowManager>(Player).target);
    }

    [Fact]
    public void OnlyThePlayersVehicleActivatesTheEnemies()
    {
        // The same car entering the point only activates the enemies once its status is Player,
        // not while it is AI.
        Mission(0);
        GameObject car = Find("Car1(Clone)");
        car.GetComponent<AIVehicle>().vehicleStatus = VehicleStatus.AI;
        Run("enter MissionPoint1 Car1(Clone)");
        Assert.False(Get<AICharacterControl>("Enemy1_1").activeEnemy);
        car.GetComponent<AIVehicle>().vehicleStatus = VehicleStatus.Player;
        Run("enter MissionPoint1 Car1(Clone)");
        Assert.True(Get<AICharacterControl>("Enemy1_1").activeEnemy);
        Assert.False(Active("Arrow"));
    }

    [Fact]
    public void WeaponShopSellsGunsOnceAndAmmoPacksAgain()
    {
        Mission(0);
        // The shop opens on item 0, which is owned from the start, so no Buy button is shown for
        // it.
        Run("click Store GunsResetPostion");
        Assert.True(Active("WeaponCamera") && Active("WeaponMenu"));
        Assert.False(Active("StoreBuy"));
        Run("click Store nextButton");
        // Item 1 costs 800. With the 500 starting coins the Buy shows the error panel and spends
        // nothing.
        Assert.Equal("800", Get<Text>("StorePriceText").text);
        Run("click Store Buy");
        Assert.True(Active("StoreError"));
        Assert.Equal(500, Data.GetCoins());
        Run("click Store CancelBtn");

        // With exactly 800 coins the purchase succeeds and leaves 0. The gun is saved, given to
        // the weapon controller without switching away from weapon 0, and enables the third touch
        // zone's button.
        Data.SetCoins(800);
        Run("click Store Buy", "wait 0.02");
        Assert.Equal(0, Data.GetCoins());
        Assert.Equal(new[] { 0, 1 }, Data.GetPurchaseItemList());
        Assert.Equal(150, GlobalConstant.ammoCount);
        Assert.Equal("150", Get<Text>("AmmoText").text);
        Assert.Equal("0", Get<Text>("MoneyText").text);
        var weapons = Get<WeaponController>("WeaponController");
        Assert.Equal(new[] { 0, 1 }, weapons.purchaseWeaponList);
        Assert.Equal(0, weapons.CurrentWeapon);
        Assert.True(Get<TouchController>("TouchControls").touchZones[2].enableGetButton);
        Assert.False(Active("StoreBuy"));

        Data.SetCoins(1000);
        // After four more steps the shown item is an ammo pack. Two buys cost 200 of the 1000
        // coins and add 200 ammo (150 to 350), and the saved item list does not grow, so packs can
        // be bought again.
        foreach (int i in Enumerable.Range(0, 4)) Run("click Store nextButton");
        Run("click Store Buy", "click Store Buy");
        Assert.Equal(800, Data.GetCoins());
        Assert.Equal(350, GlobalConstant.ammoCount);
        Assert.Equal(new[] { 0, 1 }, Data.GetPurchaseItemList());
        // Restart resets only GlobalConstant's public static fields to their defaults. The ammo
        // still reads 350, so the count is kept outside those fields.
        Restart();
        Assert.Equal(350, GlobalConstant.ammoCount);

        Run("click Store Close");
        Assert.False(Active("WeaponCamera") || Active("WeaponMenu"));
        Assert.True(Active("Main Camera") && Active("MainControl"));
    }

    [Fact]
    public void CarShopSellsTheCarAtItsPriceAndParkedCarsComeAfterFourSeconds()
    {
        Mission(0);
        // At start only car 1 has its trigger. Car 2 still shows its stand and particle effect as
        // something to buy.
        Assert.True(Active("CarTrigger1"));
        Assert.False(Active("CarStand1") || Active("CarTrigger2"));
        Assert.True(Active("CarStand2") && Active("BuyParticle2"));

        // The short wait lets the store trigger open its buy panel before its price text is read.
        Run("enter CarStore2 " + Player, "wait 0.04");
        Assert.True(Active("CarBuy2"));
        Assert.Equal("1500", Get<Text>("CarPriceText2").text);
        // The 500 starting coins are below the price of 1500, so the first Buy changes nothing and
        // the store stays open.
        Run("click CarStore2 Buy");
        Assert.Equal(500, Data.GetCoins());
        Assert.True(Active("CarStore2") && Active("BuyParticle2"));

        // Buying with exactly 1500 coins leaves 0. Car 2 becomes usable, and its stand, store and
        // particle effect are removed.
        Data.SetCoins(1500);
        Run("click CarStore2 Buy");
        Assert.Equal(0, Data.GetCoins());
        Assert.Equal(new[] { 0, 1 }, Data.GetPurchaseCarList());
        Assert.True(Active("CarTrigger2"));
        Assert.False(Active("CarStand2") || Active("CarStore2") || Active("BuyParticle2"));
        Assert.Equal("0", Get<Text>("MoneyText").text);

        // Parked cars appear only after 4 seconds.
        Assert.False(Active("ParkedCar1"));
        Run("wait 4");
        Assert.True(Active("ParkedCar1") && Active("ParkedCar3"));

        // After the second mission start, car 2's store stays hidden, because the purchase is read
        // back from the saved car list.
        Mission(0);
        Assert.False(Active("CarStand2") || Active("CarStore2"));
        Data.SetCoins(3500);
        Run("enter CarStore3 " + Player, "wait 0.04", "click CarStore3 Buy");
        Assert.Equal(new[] { 0, 1, 2 }, Data.GetPurchaseCarList());
        Assert.False(Active("CarStand3") || Active("BuyParticle3"));
    }

    [Fact]
    public void DrivingModeOffersEveryCar()
    {
        // Driving mode offers every car without buying, so car 3 has its trigger and no stand or
        // particle effect.
        Mission(0, "DrivingMode");
        Assert.True(Active("CarTrigger2") && Active("CarTrigger3"));
        Assert.False(Active("CarStand3") || Active("BuyParticle3"));
    }

    [Fact]
    public void SoundMangerCyclesTheCarMusicAndWraps()
    {
        Mission(0);
        Run("click SoundManger InCarSound");
        Assert.True(Active("MusicOn"));
        Assert.False(Active("MusicOff"));
        // After one direct InCarSound call with soundCount set to 2, the GameUI temp value is back
        // at 0.
        Run("click SoundManger MusicChange", "click SoundManger MusicChange", "click SoundManger MusicChange");
        var sound = Get<SoundManger>("SoundManger");
        sound.soundCount = 2;
        sound.InCarSound();
        Assert.Equal(0, Get<GameUI>("GameUI").temp);
        // The names are taken from every output line after the first GamePlay load that ends in "
        // on Music". The second word is kept, so "Sound: CarMusic2 on Music" gives CarMusic2. The
        // expected list fixes both the cycling order and the wrap back to CarMusic1.
        Assert.Equal(new[] { "CarMusic2", "CarMusic3", "GameplayMusic", "CarMusic1", "CarMusic1" },
            Output.Substring(Output.IndexOf("Scene loaded: GamePlay")).Split('\n').Where(l => l.EndsWith(" on Music")).Select(l => l.Split(' ')[1]).ToArray());

        // The breathing sound plays until game over and stops within a short wait once isGameOver
        // is set.
        sound.BreathingSoundPlay();
        Run("wait 0.04");
        Assert.True(sound.BreathingSource.isPlaying);
        GlobalConstant.isGameOver = true;
        Run("wait 0.04");
        Assert.False(sound.BreathingSource.isPlaying);
    }

    [Fact]
    public void FightControllerPunchesAndKicksOnceAtATime()
    {
        Mission(0);
        var animator = Get<Animator>(Player);
        // The punch sets both the animator flag and the shared isAttack flag.
        Run("key X", "wait 0.1");
        Assert.True(animator.GetBool("isPunch") && GlobalConstant.isAttack);
        // After the second X and 1.4 seconds both flags are clear, and the output holds two punch
        // sound lines.
        Run("key X", "wait 1.4");
        Assert.False(animator.GetBool("isPunch") || GlobalConstant.isAttack);
        Assert.Equal(2, Output.Split('\n').Count(l => l.StartsWith("Sound: Punch")));

        // A kick sets one of two animator flags, isKick or isKick2, so the check accepts either
        // one.
        Run("key Z", "wait 0.1");
        Assert.True(animator.GetBool("isKick") || animator.GetBool("isKick2"));
        Run("wait 1");
        Assert.False(animator.GetBool("isKick") || animator.GetBool("isKick2") || GlobalConstant.isAttack);

        // In touch mode the punch is triggered by the touch zone instead of the key.
        GameControl.manager.controlMode = ControlMode.touch;
        Run("touch punch", "wait 0.1");
        Assert.True(animator.GetBool("isPunch"));
    }

    [Fact]
    public void SwimmingHoldsThePlayerUpAndTheFeetFeelWater()
    {
        Mission(0);
        // Entering the pool fixes the player at height 18 and turns off gravity and head look.
        Run("enter Pool " + Player, "wait 0.04");
        Transform player = Find(Player).transform;
        Assert.Equal(18, player.position.y);
        Assert.True(GlobalConstant.isSwmming && Get<Animator>(Player).GetBool("isSwimming"));
        Assert.False(Get<HeadLookController>(Player).enabled || Get<Rigidbody>(Player).useGravity);
        float z = player.position.z;
        // Holding Vertical for 0.1 seconds must move the player forward by exactly 1 unit (written
        // as 5 × 0.2), checked to three decimal places.
        Run("axis Vertical 1", "wait 0.1");
        Assert.Equal(z + 5 * 0.2f, player.position.z, 3);

        Run("exit Pool " + Player);
        Assert.False(GlobalConstant.isSwmming);
        Assert.True(Get<Rigidbody>(Player).useGravity && Get<HeadLookController>(Player).enabled);

        // The Water trigger reacts to the Foot object, setting isWalkOnWater on enter and clearing
        // it on exit.
        Run("enter Water Foot");
        Assert.True(GlobalConstant.isWalkOnWater);
        Run("exit Water Foot");
        Assert.False(GlobalConstant.isWalkOnWater);
    }

    [Fact]
    public void PeopleReactToAttacksFireAndTheFinder()
    {
        Mission(0);
        // A fist touching a pedestrian does nothing unless an attack is in progress.
        Run("enter Pedestrian Fist");
        Assert.False(Get<Animator>("Pedestrian").GetBool("isAttack"));
        Run("key Z", "wait 0.1", "enter Pedestrian Fist");
        Assert.DoesNotContain("Error", Output);
        Assert.True(Get<Animator>("Pedestrian").GetBool("isAttack"));
        Vector3 kicker = Find(Player).transform.position;
        // After a hit, the pedestrian heads for the kicker's position with its height set to 0.
        Assert.Equal(new Vector3(kicker.x, 0, kicker.z), Get<NavMeshAgent>("Pedestrian").destination);

        // Both people start running, and runOnFire is cleared again within 0.3 seconds.
        Run("set GlobalConstant runOnFire true", "wait 0.3");
        Assert.True(Get<Animator>("Person1").GetBool("isRun") && Get<Animator>("Person2").GetBool("isRun"));
        Assert.False(GlobalConstant.runOnFire);

        // With a 200 radius the finder collects two people and selects Person2.
        Run("set EnemyFinder EnemyFinder radius 200", "wait 0.04");
        Assert.Equal(Find("Person2").transform, Get<EnemyFinder>("EnemyFinder").SelectedTarget);
        Assert.Equal(2, Get<EnemyFinder>("EnemyFinder").Enemies.Count);
    }

    [Fact]
    public void CamerasFollowAndLookAtTheirTargets()
    {
        Mission(0);
        Run("wait 0.1");
        Transform camera = Find("Main Camera").transform, target = Find("FlyingCarCasual").transform;
        // Right after start the main camera sits between heights 4 and 20.
        Assert.InRange(camera.position.y, 4, 20);
        // After the target turns to 90 degrees of yaw, 4 seconds are enough for the camera to
        // settle within 0.1 of (-5, 21, 30) and face the target.
        target.rotation = Quaternion.Euler(0, 90, 0);
        Run("wait 4");
        Assert.True(Vector3.Distance(new Vector3(-5, 21, 30), camera.position) < 0.1f);
        Assert.True(Vector3.Dot(camera.forward, (target.position - camera.position).normalized) > 0.99f);
        // The helicopter boost flag turns on the camera's motion blur.
        Run("set GlobalConstant isHeliBoostOn true", "wait 0.04");
        Assert.True(Get<UnityStandardAssets.ImageEffects.MotionBlur>("Main Camera").enabled);

        Vector3 person = Find("Person1").transform.position;
        // The head look faces Person1 at once, and the turret faces it after 2 seconds.
        Transform head = Find("HeadLook").transform, turret = Find("Turret").transform;
        Assert.True(Vector3.Dot(head.forward, (person - head.position).normalized) > 0.99f);
        Run("wait 2");
        Assert.True(Vector3.Dot(turret.forward, (person - turret.position).normalized) > 0.99f);

        Load("MainMenu");
        Transform menuCamera = Find("MenuCamera").transform;
        Run("wait 1");
        // After 1 second the menu camera must be closer than 9.9 units to its target position.
        Assert.True(Vector3.Distance(menuCamera.position, Find("MenuCameraPos").transform.position) < 10 * 0.99f);
    }

    [Fact]
    public void CullingShowsTheWorldInRangeAfterThreeSeconds()
    {
        Mission(0);
        // Culling first runs at about 3 seconds. Buildings 1 and 2 are then in range and rendered,
        // and building 3 is not.
        Run("wait 3.1");
        Assert.True(Get<MeshRenderer>("Building1").enabled && Get<MeshRenderer>("Building2").enabled);
        Assert.False(Get<MeshRenderer>("Building3").enabled);
    }

    [Fact]
    public void ExplosionsStatusAndDestroyers()
    {
        Mission(0);
        Assert.Equal(100, GlobalConstant.enemyHealth);
        Assert.True(Get<Rigidbody>("Barrel").velocity.x > 0);
        // A crash does no damage while FlyinControlOn is off. With it on, the same hit takes hp
        // from 100 to -1.
        Run("hit FlyingCar Building1");
        Assert.Equal(100, Get<StatusInGame>("FlyingCar").hp);
        Run("set GameControl FlyinControlOn true", "hit FlyingCar Building1");
        Assert.Equal(-1, Get<StatusInGame>("FlyingCar").hp);


        // The explosion object is destroyed within 3 seconds, and the debris within 2 more.
        Run("wait 3");
        Assert.Null(Find("Explosion"));
        Assert.NotNull(Find("Debris"));
        Run("wait 2");
        Assert.Null(Find("Debris"));
    }

    [Fact]
    public void EffectsDoorsAndCheckpoints()
    {
        Mission(0);
        Run("wait 0.2");
        Assert.False(Active("Muzzle"));
        // The fire effects appear between 1.9 and 2.1 seconds after flying control is turned on
        // and go away again within a short wait once it is off.
        Run("set GameControl FlyinControlOn true", "wait 1.9");
        Assert.False(Active("FireLeft"));
        Run("wait 0.2");
        Assert.True(Active("FireLeft") && Active("FireRight"));
        Run("set GameControl FlyinControlOn false", "wait 0.04");
        Assert.False(Active("FireLeft"));

        Run("enter Door " + Player);
        Assert.True(Get<Animation>("Door").IsPlaying("door_cell_open"));
        bool reached = false;
        // The checkpoint reports itself through its CheckpointActivated callback and also prints a
        // line containing "Activate".
        Get<Checkpoint>("Checkpoint").CheckpointActivated = () => reached = true;
        Run("enter Checkpoint Car1(Clone)");
        Assert.True(reached);
        Assert.Contains("Activate", Output);
    }
}
