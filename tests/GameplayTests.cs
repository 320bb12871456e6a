/*
 * Gameplay tests start a level through the menus, then drive the monster through Host: joystick
 * positions, button clicks, animation events, animator state callbacks, and touching or moving
 * objects. Each test reads the outcome from named scene objects: the prey label, animator
 * parameters, tags, parents, button and timer states, camera position, saved settings and the
 * sound names Host recorded. The frame count after an action is a wait long enough for delayed
 * results to appear. A count of 1 or 0 is used where the state right after the action is what is
 * checked.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : GameTest
{
    /// <summary>
    /// Looked up on each use, so it follows the scene now loaded. It gives null when no active
    /// TutorialManager exists.
    /// </summary>
    static TutorialManager Tutorial { get { return Object.FindObjectOfType<TutorialManager>(); } }

    [Fact]
    public void LevelStartSetsUpTheHudTheMonsterAndTheTutorial()
    {
        StartLevel(0);
        Assert.Equal(GameManager.GameState.GAMEPLAY, State);
        Assert.Null(Find("LoadingImage"));
        // Level 0 has a target of three prey. The camera starts at (0, 2, -6), and only the
        // joystick tutorial is shown.
        Assert.Equal("0/3", Prey);
        Assert.Equal("music_Gameplay", Sound.BackgroundSoundSource.clip.name);
        References references = SingletonForScripts<References>.Instance;
        Assert.Equal(Tagged("Player").transform, references.player);
        Assert.Equal(Find("StartPoint1").transform.position, references.player.position);
        Assert.NotNull(references._eventHandlerHUD);
        Assert.Equal(references.player.Find("EmptyBody"), Follow.target);
        Assert.Equal(new Vector3(0, 2, -6), Find("Main Camera").transform.position);
        Assert.Equal(TutorialManager.TutorialState.JOYSTICK_TUTORIAL, Tutorial.currentTutorialState);
        Assert.NotNull(Find("JoystickPopup"));
        Assert.Null(Find("btn_SquashAttack"));
        Assert.Null(Find("ChaseToKill"));
    }

    [Fact]
    public void EffectsStayMutedInTheLevelWhenOnlyMusicIsOn()
    {
        // Set before the level loads, so the sound manager reads it when the level starts.
        UserPrefs.isSound = false;
        StartLevel(1);
        Assert.True(Sound.effectsSoundSource.mute);
        Assert.False(Sound.BackgroundSoundSource.mute);
    }

    [Fact]
    public void TheJoystickMovesTurnsAndEndsTheTutorials()
    {
        StartLevel(0);
        // Forward sets motion to 1 and back sets it to -1. Sideways sets it to 0 and turns the
        // monster instead. The first push also closes the joystick popup and starts the traffic.
        Stick(0, 1);
        Assert.Equal(1f, Monster.GetFloat("motion"));
        Assert.Null(Find("JoystickPopup"));
        Assert.True(Find("TrafficCar").GetComponent<TrafficAI>().enabled);
        Stick(0, -1);
        Assert.Equal(-1f, Monster.GetFloat("motion"));
        Quaternion before = Monster.transform.rotation;
        Stick(1, 0);
        Assert.Equal(0f, Monster.GetFloat("motion"));
        Assert.NotEqual(before.eulerAngles.y, Monster.transform.rotation.eulerAngles.y);

        // Touching the TutorialAttack trigger moves to the attack tutorial and removes the
        // trigger. While that popup is up, the stick no longer sets motion.
        Host.Touch("Monster1", "TutorialAttack");
        Assert.Equal(TutorialManager.TutorialState.SIMPLE_ATTACK_TUTORIAL, Tutorial.currentTutorialState);
        Assert.NotNull(Find("SimpleAttackPopup"));
        Assert.Null(Find("TutorialAttack"));
        Stick(0, 1);
        Assert.Equal(0f, Monster.GetFloat("motion"));
    }

    [Fact]
    public void SimpleAttackKnocksDownAndCountsAHuman()
    {
        StartLevel(0);
        Host.Touch("Monster1", "TutorialAttack");
        // Only one frame passes, so the attack parameter is read right after the click. This
        // attack also ends the tutorials.
        Click("btn_Attack", 1);
        Assert.Equal(3, Monster.GetInteger("attack"));
        Assert.Equal(TutorialManager.TutorialState.NONE, Tutorial.currentTutorialState);
        Assert.Null(Find("SimpleAttackPopup"));

        // The human is placed 3 units ahead before the KillEnemy event. Its tag changes at once,
        // but the prey label reaches 1/3 only after 61 frames.
        Host.Move("Human", new Vector3(0, 0, 3));
        Host.SendEvent("Monster1", "KillEnemy");
        Assert.Equal("Untagged", Find("Human").tag);
        Frames(61);
        Assert.Equal("1/3", Prey);
        Assert.Contains(Host.Sounds, s => s.StartsWith("sfx_MaleDeath"));
        Assert.Contains("sfx_PUNCHSOUND", Host.Sounds);
    }

    [Fact]
    public void GrabEnemyHoldsTheNearestHumanAtTheGrabPosition()
    {
        StartLevel(1);
        // Human2 at distance 2 is nearer than Human at 4, so Human2 is grabbed. Human keeps its
        // Enemy tag.
        Host.Move("Human", new Vector3(0, 0, 4));
        Host.Move("Human2", new Vector3(0, 0, 2));
        Host.SendEvent("Monster1", "GrabEnemy");
        Assert.Equal(Find("GrabPosition").transform, Find("Human2").transform.parent);
        Assert.True(Get<Animator>("Human2").GetBool("Grab"));
        Assert.Equal("Enemy", Find("Human").tag);
        Assert.Equal("1/3", Prey);
    }

    [Fact]
    public void SquashAttackCoolsDownAndComesBack()
    {
        StartLevel(1);
        Click("btn_SquashAttack", 1);
        Assert.Equal(3, Monster.GetInteger("superattack"));
        Assert.False(Get<Button>("btn_SquashAttack").enabled);
        // After 500 frames the timer shows roughly half of the cooldown left. After 1020 frames in
        // total it is empty and the button works again.
        Frames(500);
        Assert.InRange(Get<Image>("btn_SquashAttack_Timer").fillAmount, 0.4f, 0.6f);
        Frames(520);
        Assert.Equal(0f, Get<Image>("btn_SquashAttack_Timer").fillAmount);
        Assert.True(Get<Button>("btn_SquashAttack").enabled);
    }

    [Fact]
    public void StompAttackHitsEveryoneInRangeWithItsEffects()
    {
        StartLevel(1);
        Assert.NotNull(Find("ChaseToKill"));
        Click("btn_StompAttack", 1);
        Assert.Equal(1, Monster.GetInteger("superattack"));
        Assert.Null(Find("ChaseToKill"));
        Assert.False(Get<Button>("btn_StompAttack").enabled);

        // Human at (0, 0, 2) and Human2 at (2, 0, 2) are within the stomp's range. Human3 is not
        // moved, so it stays Enemy.
        Host.Move("Human", new Vector3(0, 0, 2));
        Host.Move("Human2", new Vector3(2, 0, 2));
        Host.SendEvent("Monster1", "SimpleStomp");
        Assert.Equal("Untagged", Find("Human").tag);
        Assert.Equal("Untagged", Find("Human2").tag);
        Assert.Equal("Enemy", Find("Human3").tag);
        Assert.Contains("sfx_STOMPSOUND", Host.Sounds);
        Assert.Contains("sfx_THUNDERSOUND", Host.Sounds);
        // One frame later the camera has left (0, 2, -6), and the cracks effect has been spawned.
        Frames(1);
        Assert.NotEqual(new Vector3(0, 2, -6), Find("Main Camera").transform.position);
        Assert.NotNull(Find("Cracks(Clone)"));

        Host.SendEvent("Monster1", "FaceStomp");
        Host.SendEvent("Monster1", "WinEffect");
        Host.SendEvent("Monster1", "AdvancedStomp");
        Host.SendEvent("Monster1", "PunchJumpStompAttack");
        Assert.NotNull(Find("FaceAttackEffect"));
        Assert.NotNull(Find("WinEffect"));
        Assert.NotNull(Find("PunchJumpStompEffect2"));
        Assert.NotNull(Find("Electric-Crack(Clone)"));
        // FaceAttackEffect is gone after 110 frames. The two stomped humans have been counted by
        // then, giving 2/3.
        Frames(110);
        Assert.Null(Find("FaceAttackEffect"));
        Assert.Equal("2/3", Prey);
    }

    [Fact]
    public void SpellAttackOneAndItsEffects()
    {
        StartLevel(1);
        Click("btn_SpellAttack1", 1);
        // Either 4 or 5 is accepted. The test allows this spell to set either value.
        Assert.Contains(Monster.GetInteger("superattack"), new[] { 4, 5 });
        Assert.False(Get<Button>("btn_SpellAttack1").enabled);
        // The precision of 2 decimal places lets the fill be just under 1 after the single frame.
        Assert.Equal(1f, Get<Image>("btn_SpellAttack1_Timer").fillAmount, 2);
        Host.SendEvent("Monster1", "Spell2AttackEffect");
        Host.SendEvent("Monster1", "JumpStompAnimationEvent1");
        Assert.Equal(Find("Spell2AttackTarget"), Get<EffectSettings>("Spell2Attack(Clone)").Target);
        Assert.Equal(Find("MeteorRainTarget"), Get<EffectSettings>("MeteorRain(Clone)").Target);
    }

    [Fact]
    public void SpellAttackTwoFinishesTheTutorialAndMonkeyAttackRestores()
    {
        StartLevel(1);
        Click("btn_SpellAttack2", 1);
        Assert.Equal(6, Monster.GetInteger("superattack"));
        // This spell moves the camera to (0, 2, 12) and saves the tutorial as finished.
        Assert.Equal(new Vector3(0, 2, 12), Find("Main Camera").transform.position);
        Assert.Equal(1, PlayerPrefs.GetInt("isTutorialFinished"));

        Host.State("Monster1", "MonkeyAttack", "enter");
        Assert.True(Variables.isAttack);
        Assert.True(Tagged("Player").GetComponent<PlayerController>().isBusy);
        // Slowing time just before the exit callback shows that leaving MonkeyAttack sets
        // timeScale back to 1. The exit also restores the follow distance of 6 and a RotationY of
        // 0.
        Time.timeScale = 0.5f;
        Host.State("Monster1", "MonkeyAttack", "exit");
        Assert.Equal(6f, Follow.distance);
        Assert.Equal(0f, Follow.RotationY);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Variables.isAttack);
        Assert.False(Tagged("Player").GetComponent<PlayerController>().isBusy);
        Assert.True(Tagged("Player").GetComponent<CharacterController>().enabled);
    }

    [Fact]
    public void GrabHoldsAHumanAndEatsIt()
    {
        StartLevel(2);
        // No frames pass between the attack and the grab clicks. The human is set just ahead of
        // the monster, at (0.5, 0, 1).
        Host.Move("Human", new Vector3(0.5f, 0, 1));
        Click("btn_Attack", 0);
        Click("btn_Grab", 0);
        Assert.Equal(2, Monster.GetInteger("superattack"));
        Assert.False(Find("Human").GetComponent<BoxCollider>().enabled);
        Assert.True(UserPrefs.isTutorialFinished);
        Assert.Equal(1, PlayerPrefs.GetInt("isTutorialFinished"));

        Host.SendEvent("Monster1", "GrabAttackAnimationEvent");
        Assert.Equal(Find("Mouth").transform, Find("Human").transform.parent);
        // Level 2 has a target of four prey. The eaten human is removed within 130 frames.
        Assert.Equal("1/4", Prey);
        Assert.Contains(Host.Sounds, s => s.StartsWith("sfx_MaleDeath"));
        Frames(130);
        Assert.Null(Find("Human"));
    }

    [Fact]
    public void TwinAttackSendsALionToTheNearestTarget()
    {
        StartLevel(1);
        Host.Move("Human2", new Vector3(5, 0, 12));
        Host.SendEvent("Monster1", "TwinAttackStart");
        // The camera follows the lion clone while it runs to Human2. Within 300 frames the lion is
        // gone, Human2 is down and the camera is back on the monster.
        Assert.Equal(Find("LionClone(Clone)").transform.Find("EmptyBody"), Follow.target);
        Frames(300);
        Assert.Null(Find("LionClone(Clone)"));
        Assert.Equal("Untagged", Find("Human2").tag);
        Assert.Equal(Tagged("Player").transform.Find("EmptyBody"), Follow.target);

        // With Human2 already down, a second start sends no lion and shows the not-in-range popup.
        Host.SendEvent("Monster1", "TwinAttackStart");
        Assert.Null(Find("LionClone(Clone)"));
        Assert.NotNull(Find("NotInRangePopup"));
    }

    [Fact]
    public void PauseAndResumeByButtonAndByEscape()
    {
        StartLevel(1);
        // Pausing stops time and shows the level-exit screen. Escape toggles between pause and
        // gameplay in the same way.
        Click("btn_Pause", 1);
        Assert.NotNull(Tagged("LevelExit"));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(HornAlert.gamePaused);
        Click("btn_Resume", 1);
        Assert.Null(Tagged("LevelExit"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(GameManager.GameState.GAMEPLAY, State);

        Escape(1);
        Assert.Equal(GameManager.GameState.PAUSEMENU, State);
        Escape(1);
        Assert.Equal(GameManager.GameState.GAMEPLAY, State);
        Assert.Null(Tagged("LevelExit"));
    }

    [Fact]
    public void ReachingTheTargetCompletesTheLevel()
    {
        // Only one level is open, so completing level 0 must save the open count as 2. All three
        // humans are placed within the stomp's range.
        StartLevel(0, 1);
        Host.Move("Human", new Vector3(0, 0, 2));
        Host.Move("Human2", new Vector3(1, 0, 2));
        Host.Move("Human3", new Vector3(-1, 0, 2));
        Host.SendEvent("Monster1", "SimpleStomp");
        Frames(61);
        Assert.Equal("3/3", Prey);
        // Right after the target is reached, the HUD is hidden and pause cannot be clicked. The
        // LevelComplete screen appears only after a further 50 frames.
        Assert.Equal(0f, Get<CanvasGroup>("Hud").alpha);
        Assert.False(Host.Click("btn_Pause"));
        Assert.Null(Tagged("Joystick"));
        Assert.False(Find("SuperVillian").GetComponent<NPCSuperVillian>().enabled);
        Assert.Null(Tagged("LevelComplete"));
        Frames(50);
        Assert.NotNull(Tagged("LevelComplete"));
        Assert.Equal(GameManager.GameState.LEVELCOMPLETE, State);
        Assert.Equal(2, PlayerPrefs.GetInt("unlockLevelsArrays0"));

        // Next loads level 1 with its prey count reset. Retry keeps the same level. Home returns
        // to the Menu scene with time running normally.
        Click("btn_Next", 10);
        Assert.Equal(1, UserPrefs.currentLevel);
        Assert.Equal("0/3", Prey);
        Click("btn_Pause", 1);
        Click("btn_Retry", 10);
        Assert.Equal(1, UserPrefs.currentLevel);
        Assert.NotNull(Tagged("Player"));
        Click("btn_Pause", 1);
        Click("btn_Home", 20);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.NotNull(Tagged("MainMenu"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PreyLabelIsCappedAtTheTarget()
    {
        StartLevel(0);
        // 7 points is over the level's target of 3. Updating the label shows 3/3 and caps the
        // points at 3.
        Variables.points = 7;
        Tagged("Hud").GetComponent<EventHandlerHUD>().setPreyCount();
        Assert.Equal("3/3", Prey);
        Assert.Equal(3, Variables.points);
        Variables.points = 9;
        Tagged("Hud").GetComponent<EventHandlerHUD>().setPreyCount();
        Assert.Equal("3/3", Prey);
    }
}
