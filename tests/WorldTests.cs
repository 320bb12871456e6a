/*
 * Exercises gameplay, mostly in level 3, through the GameTest helpers. Host.Move places objects,
 * Host.Touch and Host.Leave fake collisions, Host.State runs animator state behaviour phases, and
 * Event calls a named method with Host.SendEvent and fails if the send returns false. Checks read
 * back health fill, Animator parameters, the GameManager state, the Prey counter and the recorded
 * Sounds. The frame counts between steps set the timing each effect is held to; a change to a
 * delay or range must move the matching numbers.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : GameTest
{
    /// <summary>
    /// These look up the Player tag on every read, so they follow whatever player object the level
    /// holds. Me is its name, which is Monster3 when playerID is 2.
    /// </summary>
    static string Me { get { return Tagged("Player").name; } }
    static PlayerController Player { get { return Tagged("Player").GetComponent<PlayerController>(); } }
    /// <summary>
    /// EnemyBar is the HUD's enemy bar object, and EnemyFill is its fill amount: 1 when full and a
    /// quarter less per hit in the tests below.
    /// </summary>
    static GameObject EnemyBar { get { return Get<EventHandlerHUD>("Hud").enemy_health_bar; } }
    static float EnemyFill { get { return Find("bar_EnemyHealthFill").GetComponent<Image>().fillAmount; } }
    /// <summary>
    /// The method name is passed as the assertion message, so a failed send names the handler it
    /// could not reach.
    /// </summary>
    static void Event(string obj, string method) { Assert.True(Host.SendEvent(obj, method), method); }

    [Fact]
    public void TheVillainHitsEveryThreeSecondsUntilTheLevelFails()
    {
        // At 3 units, inside the attack range of 4 checked later, the villain hits at once for
        // 0.1.
        StartLevel(3);
        Host.Move("SuperVillian", new Vector3(0, 0, 3));
        Frames(1);
        Assert.Equal(0.9f, PlayerHealth, 3);
        // No second hit lands in the next 145 frames and one does within 10 more, so hits come
        // between 146 and 156 frames apart. regenerateHealth adds straight back onto the bar.
        Frames(145);
        Assert.Equal(0.9f, PlayerHealth, 3);
        Frames(10);
        Assert.Equal(0.8f, PlayerHealth, 3);
        Player.regenerateHealth(0.1f);
        Assert.Equal(0.9f, PlayerHealth, 3);

        // Left alone for 1700 frames, the hits drain the bar to 0. That sets the death bool,
        // switches to LEVELFAIL and spawns exactly one fail panel.
        Frames(1700);
        Assert.Equal(0f, PlayerHealth);
        Assert.True(Monster.GetBool("death"));
        Assert.Equal(GameManager.GameState.LEVELFAIL, State);
        Assert.Single(GameObject.FindGameObjectsWithTag("LevelFail"));
    }

    [Fact]
    public void HealthBarHitsStaggerEveryFifthAndFailAtPointTwo()
    {
        StartLevel(3);
        PlayerController player = Player;
        // Four hits of 0.1 take the bar from 1 to 0.6 without the hit bool; the fifth hit sets it.
        // While hit plays, the stick gives zero motion for 44 frames, and by frame 54 motion is 1
        // and hit is cleared.
        for (int i = 0; i < 4; i++) player.setHealth(0.1f);
        Assert.Equal(0.6f, PlayerHealth, 3);
        Assert.False(Monster.GetBool("hit"));
        player.setHealth(0.1f);
        Assert.True(Monster.GetBool("hit"));
        Stick(0, 1);
        Frames(44);
        Assert.Equal(0f, Monster.GetFloat("motion"));
        Frames(10);
        Assert.Equal(1f, Monster.GetFloat("motion"));
        Assert.False(Monster.GetBool("hit"));

        // The fail check uses the fill before the hit. At 0.21 a 0.1 hit just subtracts, leaving
        // 0.11 and play going on. At 0.2 even a 0.01 hit zeroes the bar and fails the level.
        Find("bar_PlayerHealthFill").GetComponent<Image>().fillAmount = 0.21f;
        player.setHealth(0.1f);
        Assert.Equal(0.11f, PlayerHealth, 3);
        Assert.Equal(GameManager.GameState.GAMEPLAY, State);
        Find("bar_PlayerHealthFill").GetComponent<Image>().fillAmount = 0.2f;
        player.setHealth(0.01f);
        Assert.Equal(0f, PlayerHealth);
        Assert.True(Monster.GetBool("death"));
        Assert.Equal(GameManager.GameState.LEVELFAIL, State);
    }

    [Fact]
    public void TheVillainFightsWithItsBarShownAndDiesAtZero()
    {
        StartLevel(3);
        // At 1.5 units the enemy bar shows full. Attack sets the attack integer to 3, and each
        // KillEnemy takes a quarter off, from 1 to 0.75.
        Host.Move("SuperVillian", new Vector3(0, 0, 1.5f));
        Frames(1);
        Assert.True(EnemyBar.activeSelf);
        Assert.Equal(1f, EnemyFill);
        Click("btn_Attack", 1);
        Assert.Equal(3, Monster.GetInteger("attack"));
        Event(Me, "KillEnemy");
        Frames(1);
        Assert.Equal(0.75f, EnemyFill);

        // Three more hits reach zero. The bar hides, Prey reads 1/4, and the villain is untagged
        // with a non-kinematic Rigidbody.
        for (int i = 0; i < 3; i++) Event(Me, "KillEnemy");
        Frames(1);
        Assert.False(EnemyBar.activeSelf);
        Assert.Equal("1/4", Prey);
        Assert.Equal("Untagged", Find("SuperVillian").tag);
        Assert.False(Get<Rigidbody>("SuperVillian").isKinematic);
    }

    [Fact]
    public void VillainChasesOnlyBetweenFourAndAHundredAndAttacksInsideFour()
    {
        StartLevel(3);
        Animator villain = Get<Animator>("SuperVillian");
        // At 101 units the villain stays put with isRun off. At 99 it runs toward the player, so z
        // drops, but it neither attacks, hurts the player nor shows the bar.
        Host.Move("SuperVillian", new Vector3(0, 0, 101));
        Frames(10);
        Assert.False(villain.GetBool("isRun"));
        Assert.Equal(101f, villain.transform.position.z);
        Host.Move("SuperVillian", new Vector3(0, 0, 99));
        Frames(10);
        Assert.True(villain.GetBool("isRun"));
        Assert.True(villain.transform.position.z < 99);
        Assert.False(villain.GetBool("isAttack"));
        Assert.Equal(1f, PlayerHealth);
        Assert.False(EnemyBar.activeSelf);

        // At 3.9 units, just inside 4, it attacks in one frame for 0.1 and the bar appears; moved
        // out to 10, the bar hides a frame later.
        Host.Move("SuperVillian", new Vector3(0, 0, 3.9f));
        Frames(1);
        Assert.True(villain.GetBool("isAttack"));
        Assert.Equal(0.9f, PlayerHealth, 3);
        Assert.True(EnemyBar.activeSelf);
        Host.Move("SuperVillian", new Vector3(0, 0, 10));
        Frames(1);
        Assert.False(EnemyBar.activeSelf);
    }

    [Fact]
    public void TheRobotDiesOfAttacksAndABulletKillsAHuman()
    {
        StartLevel(3);
        // For the robot, the bar is read right after each event with no frame stepped. Four
        // quarter hits kill it and disable its NPCRobotMovement.
        Host.Move("Robot", new Vector3(0, 0, 1.5f));
        Click("btn_Attack", 1);
        Event(Me, "KillEnemy");
        Assert.True(EnemyBar.activeSelf);
        Assert.Equal(0.75f, EnemyFill);
        for (int i = 0; i < 3; i++) Event(Me, "KillEnemy");
        Assert.False(EnemyBar.activeSelf);
        Assert.False(Get<NPCRobotMovement>("Robot").enabled);

        // A thrown fireball touching Human is destroyed by the next frame. The human gets IsDeath,
        // its WanderingAI is disabled and Prey becomes 2/4. The second ball on Human_Female turns
        // on Ragdoll and makes 3/4.
        Event(Me, "ThrowBall");
        Assert.True(Host.Touch("Fireball1(Clone)", "Human"));
        Frames(1);
        Assert.Null(Find("Fireball1(Clone)"));
        Assert.True(Get<Animator>("Human").GetBool("IsDeath"));
        Assert.False(Get<WanderingAI>("Human").enabled);
        Assert.Equal("2/4", Prey);
        Event(Me, "ThrowBall");
        Assert.True(Host.Touch("Fireball1(Clone)", "Human_Female"));
        Assert.True(Find("Ragdoll").activeSelf);
        Assert.Equal("3/4", Prey);
        // The dead humans are still there after 290 frames and gone 20 frames later.
        Frames(290);
        Assert.NotNull(Find("Human"));
        Frames(20);
        Assert.Null(Find("Human"));
        Assert.Null(Find("Human_Female"));
    }

    [Fact]
    public void TheTankChasesAndFiresRocketsThatHitThePlayer()
    {
        StartLevel(3);
        Transform turret = Find("Turret").transform, wheel = Find("TankWheel1").transform;
        // At 19 units the tank drives closer and turns its wheels but fires nothing. At (5,0,10)
        // it turns its turret and fires one rocket in a frame, then a second rocket with
        // sfx_Other7 within 152 frames.
        Host.Move("Tank", new Vector3(0, 0, 19));
        Frames(2);
        Assert.True(Find("Tank").transform.position.z < 19);
        Assert.NotEqual(Quaternion.identity, wheel.rotation);
        Assert.Null(Find("Rocket(Clone)"));

        Host.Move("Tank", new Vector3(5, 0, 10));
        Frames(1);
        Assert.Single(GameObject.FindObjectsOfType<RocketController>());
        Assert.NotEqual(Quaternion.identity, turret.rotation);
        Frames(152);
        Assert.Contains("sfx_Other7", Host.Sounds);
        Assert.Equal(2, GameObject.FindObjectsOfType<RocketController>().Length);

        Host.Sounds.Clear();
        // A rocket touching the player is destroyed, spawns an explosion, plays sfx_Other6 and
        // sets getHit. With the tank moved 100 units away, the other rocket is gone within 500
        // frames.
        Assert.True(Host.Touch("Rocket(Clone)", Me));
        Frames(1);
        Assert.Single(GameObject.FindObjectsOfType<RocketController>());
        Assert.NotNull(Find("RocketExplosion(Clone)"));
        Assert.Contains("sfx_Other6", Host.Sounds);
        Assert.True(Monster.GetBool("getHit"));
        Host.Move("Tank", new Vector3(0, 0, 100));
        Frames(500);
        Assert.Empty(GameObject.FindObjectsOfType<RocketController>());

        // The tank driving into the Bench untags it and sets it moving.
        Host.Move("Tank", new Vector3(60, 0, 65));
        Assert.True(Host.Touch("Tank", "Bench"));
        Assert.Equal("Untagged", Find("Bench").tag);
        Assert.True(Get<Rigidbody>("Bench").velocity.magnitude > 0);
    }

    [Fact]
    public void CarsDriveHonkCatchFireAndBreakUp()
    {
        StartLevel(3);
        Transform car = Find("Car").transform;
        Quaternion wheel = Find("CarWheel1").transform.rotation;
        // After 100 frames the car is still at its start but its wheel has turned. Touching the
        // three waypoints in turn, with 150 frames each, leaves it at (-40,0,60) with StopCar set.
        Frames(100);
        Assert.Equal(new Vector3(-60, 0, 40), car.position);
        Assert.NotEqual(wheel, Find("CarWheel1").transform.rotation);
        foreach (string point in new[] { "Waypoint1", "Waypoint2", "Waypoint3" })
        {
            Host.Touch("Car", point);
            Frames(150);
        }
        Assert.Equal(new Vector3(-40, 0, 60), car.position);
        Assert.True(Get<CarMove>("Car").StopCar);

        Host.Touch("Car", "HornTrigger");
        Assert.Contains("sfx_Horn", Host.Sounds);
        // The player touching the car adds a Fire2 effect parented to the car and throws the car
        // upward.
        Host.Touch(Me, "Car");
        Assert.NotNull(Find("Fire2(Clone)"));
        Assert.Equal(car, Find("Fire2(Clone)").transform.parent);
        Assert.True(Get<Rigidbody>("Car").velocity.y > 0);

        Host.Sounds.Clear();
        Frames(60);
        // While paused, the horn trigger plays nothing. The test sets timeScale back to 1 itself
        // before going on.
        Click("btn_Pause", 0);
        Host.Touch("Car", "HornTrigger");
        Assert.DoesNotContain("sfx_Horn", Host.Sounds);

        Time.timeScale = 1;
        // Enabled, the traffic car reaches about z 8 in 50 frames. HitEnemy at 3 units stops its
        // AI and sends it moving. Within 205 frames it explodes and its Door gains a Rigidbody,
        // and 400 frames later it is removed.
        Get<TrafficAI>("TrafficCar").enabled = true;
        Frames(50);
        Assert.Equal(8f, Find("TrafficCar").transform.position.z, 1);
        Host.Move("TrafficCar", new Vector3(0, 0, 3));
        Event(Me, "HitEnemy");
        Assert.False(Get<TrafficAI>("TrafficCar").active);
        Assert.True(Get<Rigidbody>("TrafficCar").velocity.magnitude > 0);
        Frames(205);
        Assert.NotNull(Find("Explosion(Clone)"));
        Assert.NotNull(Find("Door").GetComponent<Rigidbody>());
        Frames(400);
        Assert.Null(Find("TrafficCar"));
    }

    [Fact]
    public void PropsAndBuildingsBreak()
    {
        StartLevel(3);
        // Touching the fence plays sfx_Other3 and spawns sparks.
        Host.Touch(Me, "Fence");
        Assert.Contains("sfx_Other3", Host.Sounds);
        Assert.NotNull(Find("Sparks(Clone)"));

        // Copies of Explosive give three touched objects. The sounds must include exactly two
        // sfx_Other5 and at least one sfx_Breakable0.
        Object.Instantiate(Find("Explosive")).name = "Explosive2";
        Frames(1);
        Host.Touch(Me, "Explosive");
        Host.Touch(Me, "Explosive2");
        Object.Instantiate(Find("Explosive")).name = "Explosive3";
        Frames(1);
        Host.Touch(Me, "Explosive3");
        Assert.Equal(2, Host.Sounds.Count(s => s == "sfx_Other5"));
        Assert.Contains("sfx_Breakable0", Host.Sounds);

        // The boat is replaced by its wood pieces by the next frame.
        Host.Touch(Me, "Boat");
        Frames(1);
        Assert.Null(Find("Boat"));
        Assert.NotNull(Find("wood_animation_for_boat_ 1(Clone)"));

        // A touched building moves at once, has not exploded 42 frames in, has exploded by frame
        // 44, and is removed within 10 more frames.
        Host.Touch(Me, "Building");
        Frames(1);
        Assert.NotEqual(new Vector3(30, 0, 0), Find("Building").transform.position);
        Frames(41);
        Assert.Null(Find("Explosion(Clone)"));
        Frames(2);
        Assert.NotNull(Find("Explosion(Clone)"));
        Assert.NotNull(Find("Building"));
        Frames(10);
        Assert.Null(Find("Building"));

        Collider bench = Get<Collider>("Bench");
        // Called directly, the prop effect marks the player busy and untags the bench. After 61
        // frames the player is free, sfx_Other4 has played, the bench moves at speed 20 and Prey
        // reads 1/4.
        SingletonForScripts<References>.Instance.ApplyCollisionEffectProps(bench, "bench", 4, 10, Tagged("Player").transform, "Effects/Sparks", true);
        Assert.True(Player.isBusy);
        Assert.Equal("Untagged", bench.tag);
        Frames(61);
        Assert.False(Player.isBusy);
        Assert.Contains("sfx_Other4", Host.Sounds);
        Assert.Equal(20f, bench.GetComponent<Rigidbody>().velocity.magnitude, 2);
        Assert.Equal("1/4", Prey);
    }

    [Fact]
    public void RagdollsGoLimpOnce()
    {
        StartLevel(3);
        // With points preset to 2, Kill launches the pelvis upward at 40 or more, disables the
        // collider, hides Body and leaves Prey at 2/4. A second Kill leaves the velocity
        // unchanged.
        Variables.points = 2;
        Event("Human_Female", "Kill");
        Rigidbody pelvis = Get<Rigidbody>("Pelvis");
        Vector3 thrown = pelvis.velocity;
        Assert.True(thrown.y >= 40);
        Assert.False(Get<Collider>("Human_Female").enabled);
        Assert.False(Host.Find("Body").activeSelf);
        Assert.Equal("2/4", Prey);
        Event("Human_Female", "Kill");
        Assert.Equal(thrown, pelvis.velocity);

        // This NPC's Kill disables its Animator and throws a Limb upward at 399 or more. After
        // that, a touch between the limb and the player no longer registers.
        Event("RagdollTestNPC", "Kill");
        Assert.False(Get<Animator>("RagdollTestNPC").enabled);
        Assert.True(Get<Rigidbody>("Limb").velocity.y >= 399);
        Assert.False(Host.Touch("Limb", Me));
    }

    [Fact]
    public void NpcsWakeInsideTheRangeAndSleepOutside()
    {
        StartLevel(3);
        GameObject npc = Find("RangeNPC");
        // Entering the range turns off the legacy Animation, turns on the Animator and
        // DeAttachParent, and unparents the NPC. Leaving turns both off and makes its Rigidbody
        // kinematic again.
        Host.Touch("RangeNPC", "NPCRange");
        Frames(1);
        Assert.False(npc.GetComponent<Animation>().enabled);
        Assert.True(npc.GetComponent<Animator>().enabled);
        Assert.True(npc.GetComponent<DeAttachParent>().enabled);
        Assert.Null(npc.transform.parent);
        npc.GetComponent<Rigidbody>().isKinematic = false;
        Host.Leave("RangeNPC", "NPCRange");
        Assert.False(npc.GetComponent<Animator>().enabled);
        Assert.False(npc.GetComponent<DeAttachParent>().enabled);
        Assert.True(npc.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void TheHintArrowFacesTheNearestHudObject()
    {
        StartLevel(3);
        // The HUD object is moved 2000 units out so only the two built marks are near. The arrow
        // faces NearMark along +x; after NearMark moves to -z, the arrow faces -z.
        Host.Move("Hud", new Vector3(0, 0, 2000));
        GameObject near = Build.Obj("NearMark", null, new Vector3(10, 4, 0), "Hud");
        Build.Obj("FarMark", null, new Vector3(0, 4, 50), "Hud");
        Get<ArrowController>("HintArrow").EnableHintArrow(new List<int>());
        Frames(1);
        Assert.Equal(1f, Find("HintArrow").transform.forward.x, 3);
        near.transform.position = new Vector3(0, 4, -10);
        Frames(1);
        Assert.Equal(-1f, Find("HintArrow").transform.forward.z, 3);
    }

    /// <summary>
    /// Sets each bool true, runs the given behaviour phase, and asserts that each bool came back
    /// false. The behaviour and bool are named in the failure message.
    /// </summary>
    static void Clears(string obj, string behaviour, string phase, params string[] bools)
    {
        Animator animator = Get<Animator>(obj);
        foreach (string b in bools) animator.SetBool(b, true);
        Host.State(obj, behaviour, phase);
        foreach (string b in bools) Assert.False(animator.GetBool(b), behaviour + " " + b);
    }

    [Fact]
    public void StateBehavioursSetTheirParametersAndBusyFlags()
    {
        StartLevel(3);
        // Attack enter sets isAttack and busy; exit clears both and resets the attack integer to
        // 0.
        Host.State(Me, "Attack", "enter");
        Assert.True(Variables.isAttack && Player.isBusy);
        Monster.SetInteger("attack", 3);
        Host.State(Me, "Attack", "exit");
        Assert.False(Variables.isAttack || Player.isBusy);
        Assert.Equal(0, Monster.GetInteger("attack"));

        // EmptyBody is detached first, so Idle enter must reparent it to the player as well as
        // clearing busy and the idle integer.
        Find("EmptyBody").transform.parent = null;
        Player.isBusy = true;
        Monster.SetInteger("idle", 2);
        Host.State(Me, "Idle", "enter");
        Assert.False(Player.isBusy);
        Assert.Equal(0, Monster.GetInteger("idle"));
        Assert.Equal(Tagged("Player").transform, Find("EmptyBody").transform.parent);

        // Here update keeps the player busy and only exit frees it. This differs from the
        // pushed-stick case in TheStickPushedEitherWayFreesTheMonsterFromAGrabHit.
        Clears(Me, "RandomGrab", "enter", "GotHit");
        Assert.True(Player.isBusy);
        Host.State(Me, "RandomGrab", "update");
        Assert.True(Player.isBusy);
        Host.State(Me, "RandomGrab", "exit");
        Assert.False(Player.isBusy);

        Host.State(Me, "MonkeyAttack", "enter");
        Assert.True(Variables.isAttack && Player.isBusy);
        Assert.False(Get<CharacterController>(Me).enabled);
        // Time scale, follow distance, rotation and superattack are changed first, so the exit's
        // resets to 1, 6, 0 and 0 show.
        Time.timeScale = 0.3f;
        Follow.distance = 12;
        Follow.RotationY = -180;
        Monster.SetInteger("superattack", 6);
        Host.State(Me, "MonkeyAttack", "exit");
        Assert.False(Variables.isAttack || Player.isBusy);
        Assert.True(Get<CharacterController>(Me).enabled);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(6f, Follow.distance);
        Assert.Equal(0f, Follow.RotationY);
        Assert.Equal(0, Monster.GetInteger("superattack"));

        Clears(Me, "JumpAttack", "exit", "JumpAttack", "isRun", "isIdle");
        Clears(Me, "NormalAttack", "exit", "NormalAttack");
        Clears(Me, "Walk", "enter", "Run");
        Clears("Human", "WalkForNPC", "enter", "Run");
        Clears("Human", "RunForNPC", "enter", "isIdle", "isAttack");
        Clears("Human", "Death", "enter", "Death");
        Clears(Me, "setRunTrue", "enter", "BiteLow", "BiteHigh", "Walk", "Swim", "GetHit");
    }

    [Fact]
    public void HelpersDoTheirSmallJobs()
    {
        // Twenty-four saved unlocks let level 4 open. Loading reads 0%, then 30% with bar fill 0.3
        // a frame later, and Gameplay is loaded one frame after that.
        UserPrefs.unlockLevelsArrays[0] = 24;
        UserPrefs.Save();
        Click("btn_PlayMM");
        Click("btn_Play");
        Click("btn_Level4", 51);
        Assert.Equal("0%", Get<Text>("lbl_Loading").text);
        Frames(1);
        Assert.Equal("30%", Get<Text>("lbl_Loading").text);
        Assert.Equal(0.3f, Get<Image>("LoadingBar").fillAmount, 3);
        Frames(1);
        Assert.Equal("Gameplay", Application.loadedLevelName);
        Assert.NotNull(Find("TimedEffect"));
        float spin = Find("RotatingEffect").transform.eulerAngles.z;
        Frames(50);
        // The angle is compared the short way round, so wrapping past 360 still measures 60
        // degrees over 50 frames.
        float turned = System.Math.Abs(Find("RotatingEffect").transform.eulerAngles.z - spin);
        Assert.Equal(60f, System.Math.Min(turned, 360 - turned), 1);
        Assert.Equal("FPS = 50.00", Get<Text>("FPS").text);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Contains("Movie TestVideo.mp4", Host.Log);
        Assert.Equal(0f, Get<CanvasGroup>("ScoreEventPanel").alpha);
        // TimedEffect is gone 110 frames after the load. ParticleEffect, its children and
        // ParticleParent go within 50 more.
        Frames(60);
        Assert.Null(Find("TimedEffect"));
        Assert.NotNull(Find("ParticleEffect"));
        Assert.NotNull(Find("ChildParticles"));
        Frames(50);
        Assert.Null(Find("ParticleEffect"));
        Assert.Null(Find("ParticleParent"));

        ScoreEventManager score = Get<ScoreEventManager>("ScoreEventPanel");
        // ShowScore sets the panel alpha to 1 at once; HideScore brings it back to 0 within 101
        // frames.
        score.ShowScore();
        Assert.Equal(1f, Get<CanvasGroup>("ScoreEventPanel").alpha);
        score.HideScore();
        Frames(101);
        Assert.Equal(0f, Get<CanvasGroup>("ScoreEventPanel").alpha);

        Event("HudHider", "hidehud");
        Assert.Null(Tagged("Hud"));
    }

    [Fact]
    public void MonsterControllerMovesForwardAndTurns()
    {
        StartLevel(3);
        Transform toy = Find("ToyMonster").transform;
        // Half forward stick for 9 frames leaves ToyMonster at z -95. Full sideways turns it to 10
        // degrees yaw without moving it, and while paused even full forward leaves z unchanged.
        Stick(0, 0.5f);
        Frames(9);
        Assert.Equal(-95f, toy.position.z, 3);
        Stick(1, 0);
        Frames(9);
        Assert.Equal(10f, toy.eulerAngles.y, 3);
        Assert.Equal(-95f, toy.position.z, 3);
        Click("btn_Pause", 0);
        Stick(0, 1);
        Frames(9);
        Assert.Equal(-95f, toy.position.z, 3);
    }

    [Fact]
    public void HealthAndAnimationBookkeepingThroughTheirCallers()
    {
        StartLevel(3);
        // The hit animation clears isRun, and the NPC death animation clears IsIdle.
        Monster.SetBool("isRun", true);
        Event(Me, "playHitAnimation");
        Assert.False(Monster.GetBool("isRun"));

        Animator human = Get<Animator>("Human2");
        human.SetBool("IsIdle", true);
        Get<NPCAnimationController>("Human2").playDeathAnimation();
        Assert.False(human.GetBool("IsIdle"));
    }

    [Fact]
    public void AfterACarHitTheMonsterMovesAgainAfterPointThreeSeconds()
    {
        StartLevel(3);
        // After CarHit the stick gives no motion for 9 frames, and motion is back to 1 by frame
        // 19.
        Event(Me, "CarHit");
        Stick(0, 1);
        Frames(9);
        Assert.Equal(0f, Monster.GetFloat("motion"));
        Frames(10);
        Assert.Equal(1f, Monster.GetFloat("motion"));
    }

    [Fact]
    public void TheStickPushedEitherWayFreesTheMonsterFromAGrabHit()
    {
        StartLevel(3);
        // With the stick pushed either forward or back, the first RandomGrab update frees the
        // player.
        foreach (float y in new[] { 1f, -1f })
        {
            Stick(0, y);
            Host.State(Me, "RandomGrab", "enter");
            Assert.True(Player.isBusy);
            Host.State(Me, "RandomGrab", "update");
            Assert.False(Player.isBusy);
        }
    }

    [Fact]
    public void AHitBeforeTheVillainsFirstAttackLowersTheBar()
    {
        StartLevel(3);
        // The villain's hit handler works before its first attack: 0.1 comes off, hit is set and
        // the punch sound plays.
        Event("SuperVillian", "PlayerGotHitAnimAndDecreaseHealth");
        Assert.Equal(0.9f, PlayerHealth, 3);
        Assert.True(Monster.GetBool("hit"));
        Assert.Contains("sfx_PUNCHSOUND", Host.Sounds);
    }

    [Fact]
    public void TheSkinTakesTheSelectedMonstersMaterials()
    {
        // Unlocking and selecting monster 2 before the level names the player Monster3 and gives
        // the skin the body3 and hair3 materials.
        UserPrefs.playerUnlockArray[2] = true;
        UserPrefs.playerID = 2;
        StartLevel(3);
        Assert.Equal("Monster3", Me);
        Assert.Equal(new[] { "body3", "hair3" }, Get<SkinnedMeshRenderer>("PlayerSkin").materials.Select(m => m.name));
    }
}
