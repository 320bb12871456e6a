using System;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

// The "Gameplay" scene and the prefabs that the gameplay scripts spawn or load. The monster starts at the origin
// facing +z on every level; NPCs and props stand far from it, so nothing acts on its own until moved in with `move`.
public static partial class Scenes
{
    public static void RegisterGameplay()
    {
        Host.RegisterScene("Gameplay", GameplayScene);
        for (int i = 1; i <= 3; i++)
        {
            string name = "Monster" + i;
            Host.RegisterPrefab("Players/" + name, () => Monster(name));
        }
        Host.RegisterPrefab("Effects/LionClone", LionClone);
        Host.RegisterPrefab("Effects/Rocket", Rocket);
        Host.RegisterPrefab("Effects/Fireball1", Fireball);
        Host.RegisterPrefab("Effects/MeteorRain", () => Effect("MeteorRain"));
        Host.RegisterPrefab("Effects/Spell2Attack", () => Effect("Spell2Attack"));
    }

    static void GameplayScene()
    {
        GameObject camera = Build.Obj("Main Camera", null, new Vector3(0, 3, -6), "MainCamera");
        camera.AddComponent<Camera>();
        Build.Add<SmoothFollowNew>(camera, ("distance", 6f));
        camera.AddComponent<GameOverManager>();
        camera.AddComponent<ObjectShake>().enabled = false;
        camera.AddComponent<AudioSource>().clip = Build.Clip("sfx_Horn");

        GameObject joystick = Build.Obj("Joystick", null, "Joystick", true);
        EasyMobileJoystick stick = joystick.AddComponent<EasyMobileJoystick>();
        GUITexture bg = Build.Obj("JoystickBG", joystick, "Untagged", true).AddComponent<GUITexture>();
        GUITexture cursor = Build.Obj("JoystickCursor", joystick, "Untagged", true).AddComponent<GUITexture>();

        GameObject manager = Build.Obj("Manager", null, "Manager");
        Build.Add<References>(manager, ("Joystick", stick), ("lightningEffect", Host.Prefab("Effects/Lightning")), ("sparks", Host.Prefab("Effects/Sparks")));
        manager.AddComponent<PointsManager>();

        Hud(bg, cursor);

        GameObject spawn = Build.Obj("PlayerSpawnManager");
        GameObject startPoints = Build.Obj("StartPoints");
        for (int i = 0; i < Constants.LevelTargetPoints.Length; i++) Build.Obj("StartPoint" + (i + 1), startPoints);
        Build.Add<PlayerSpawnManager>(spawn, ("playerPrefab", new[] { Host.Prefab("Players/Monster1"), Host.Prefab("Players/Monster2"), Host.Prefab("Players/Monster3") }));
        Build.Add<PlayerAndLevelsPositionListener>(spawn, ("player_position_parent", startPoints.transform));

        Collider("Road", new Vector3(0, -1, 0), "Road");
        Collider("TutorialAttack", new Vector3(0, 0, 20), "Tutorial", true);
        Collider("TutorialTrigger", new Vector3(0, 0, 45), "Untagged", true).AddComponent<TutorialTrigger>();
        Npcs();
        Props();
        Helpers();
    }

    static void Hud(GUITexture bg, GUITexture cursor)
    {
        GameObject hud = Build.Obj("Hud", null, "Hud", true);
        hud.AddComponent<Canvas>();
        hud.AddComponent<CanvasGroup>();
        EventHandlerHUD handler = hud.AddComponent<EventHandlerHUD>();
        GameObject enemyBar = Build.Obj("EnemyHealthBar", hud, "Untagged", true);
        GameObject grabCallOut = Build.Text("GrabCallOut", hud, "Untagged", "Grab!").gameObject;
        grabCallOut.SetActive(false);
        Build.Set(handler, "preyCountLabel", Build.Text("PreyCount", hud));
        Build.Set(handler, "playerHealthBar", Build.Image("bar_PlayerHealthFill", hud, "Untagged", true));
        Build.Set(handler, "enemyHealthBar", Build.Image("bar_EnemyHealthFill", enemyBar, "Untagged", true));
        Build.Set(handler, "enemy_health_bar", enemyBar);
        Build.Set(handler, "LoadingImage", Build.Image("LoadingImage", hud).gameObject);
        Build.Set(handler, "GrabCallOut", grabCallOut);
        Build.Set(handler, "BG", bg);
        Build.Set(handler, "Cursor", cursor);

        Build.Button<EventHandlerHUD>("btn_Attack", hud, handler, h => h.SimpleAttack());
        Build.Button<EventHandlerHUD>("btn_Grab", hud, handler, h => h.GrabButton());
        Build.Button<EventHandlerHUD>("btn_Pause", hud, handler, h => h.OnPauseClick());
        GameObject squash = AttackButton("btn_SquashAttack", hud, handler, "squash_attack_timer", h => h.SquashAttack());
        GameObject stomp = AttackButton("btn_StompAttack", hud, handler, "stomp_attack_timer", h => h.StompAttack());
        GameObject spell1 = AttackButton("btn_SpellAttack1", hud, handler, "spell1_attack_timer", h => h.SpellAttack1());
        GameObject spell2 = AttackButton("btn_SpellAttack2", hud, handler, "spell2_attack_timer", h => h.SpellAttack2());

        Build.Add<TutorialManager>(Build.Obj("TutorialManager", hud, "Untagged", true),
            ("SquashAttackButton", squash), ("StompAttackButton", stomp), ("SpellAttack1Button", spell1), ("SpellAttack2Button", spell2),
            ("joystickHint", Popup("JoystickPopup", hud, "Push the stick to move", true)),
            ("simpleAttackHint", Popup("SimpleAttackPopup", hud, "Tap attack", false)),
            ("chaseHint", Popup("ChaseToKill", hud, "Chase To Kill", true)),
            ("notInRangeHint", Popup("NotInRangePopup", hud, "Nothing in range", false)));
    }

    static GameObject AttackButton(string name, GameObject hud, EventHandlerHUD handler, string timerField, Action<EventHandlerHUD> call)
    {
        GameObject button = Build.Button<EventHandlerHUD>(name, hud, handler, call).gameObject;
        Image timer = Build.Image(name + "_Timer", button, "Untagged", true);
        timer.fillAmount = 0f;
        Build.Set(handler, timerField, timer);
        return button;
    }

    static GameObject Popup(string name, GameObject parent, string text, bool active)
    {
        GameObject popup = Build.Image(name, parent).gameObject;
        Build.Text(name + "_Text", popup, "Untagged", text);
        popup.SetActive(active);
        return popup;
    }

    static GameObject Collider(string name, Vector3 position, string tag = "Untagged", bool trigger = false, GameObject parent = null)
    {
        GameObject go = Build.Obj(name, parent, position, tag);
        go.AddComponent<BoxCollider>().isTrigger = trigger;
        return go;
    }

    static GameObject Body(string name, Vector3 position, string tag = "Untagged", GameObject parent = null)
    {
        GameObject go = Collider(name, position, tag, false, parent);
        go.AddComponent<Rigidbody>().isKinematic = true;
        return go;
    }

    static GameObject Npc(string name, Vector3 position, string tag)
    {
        GameObject go = Body(name, position, tag);
        go.AddComponent<Animator>();
        go.AddComponent<NavMeshAgent>();
        return go;
    }

    static void Npcs()
    {
        foreach (var (name, x) in new[] { ("Human", 0), ("Human2", 10), ("Human3", -10) })
        {
            GameObject human = Npc(name, new Vector3(x, 0, 50), "Enemy");
            human.AddComponent<RagdollObjectRefrence>();
            human.AddComponent<NPCAnimationController>();
            human.AddComponent<WanderingAI>();
        }

        GameObject female = Npc("Human_Female", new Vector3(20, 0, 50), "Enemy");
        GameObject ragdoll = Build.Obj("Ragdoll", female);
        GameObject pelvis = Body("Pelvis", Vector3.zero, "Untagged", ragdoll);
        ragdoll.SetActive(false);
        Build.Add<RagdollSetter>(female, ("nonRagdollObjects", new[] { Build.Obj("Body", female) }), ("ragdollObject", ragdoll),
            ("pelvisRagdoll", pelvis.GetComponent<Rigidbody>()));

        GameObject villain = Npc("SuperVillian", new Vector3(0, 0, 300), "SuperVillian");
        Build.Obj("hit_effect_transform", villain, new Vector3(0, 2, 1));
        villain.AddComponent<RagdollObjectRefrence>();
        Build.Add<NPCSuperVillian>(villain, ("hit_effects", new[] { Host.Prefab("Effects/HitEffect") }));

        GameObject robot = Npc("Robot", new Vector3(0, 0, -400), "Robot");
        robot.AddComponent<RagdollObjectRefrence>();
        robot.AddComponent<EnemyHealthController>();
        robot.AddComponent<NPCRobotMovement>();

        GameObject traffic = Body("TrafficCar", new Vector3(-30, 0, 0), "TrafficCar");
        Build.Obj("Door", traffic);
        Build.Obj("Hood", traffic);
        traffic.AddComponent<TrafficAI>().enabled = false;

        GameObject waypoints = Build.Obj("Waypoints");
        Collider("Waypoint1", new Vector3(-60, 0, 40), "Waypoint", true, waypoints);
        Collider("Waypoint2", new Vector3(-60, 0, 60), "Waypoint", true, waypoints);
        Collider("Waypoint3", new Vector3(-40, 0, 60), "Waypoint", true, waypoints);
        GameObject car = Build.Obj("Car", null, new Vector3(-60, 0, 20), "Car");
        car.AddComponent<Rigidbody>();
        car.AddComponent<BoxCollider>();
        Build.Add<CarMove>(car, ("PointsParent", waypoints));
        Build.Obj("CarWheel1", car, new Vector3(1, 0, 1)).AddComponent<WheelRotate>();
        Build.Obj("CarWheel2", car, new Vector3(-1, 0, 1)).AddComponent<WheelRotate>();
        Collider("HornTrigger", new Vector3(-60, 0, 50), "Untagged", true).AddComponent<HornAlert>();

        GameObject tank = Npc("Tank", new Vector3(60, 0, 60), "Untagged");
        GameObject turret = Build.Obj("Turret", tank, new Vector3(0, 2, 0));
        Build.Add<NPCTank>(tank, ("bulletEffect", Host.Prefab("Effects/Rocket")), ("tankTurret", turret.transform),
            ("firingTransform", new[] { Build.Obj("TankFirePoint", turret, new Vector3(0, 0, 3)).transform }),
            ("wheels", new[] { Build.Obj("TankWheel1", tank).transform, Build.Obj("TankWheel2", tank).transform }));
        Collider("Bench", new Vector3(60, 0, 70), "Bench");
        Collider("Tree", new Vector3(62, 0, 70), "Tree");
    }

    static void Props()
    {
        Collider("Fence", new Vector3(-20, 0, 20), "Fences").AddComponent<FenceController>();
        Collider("Explosive", new Vector3(-20, 0, 25)).AddComponent<ExplosionEffectController>();
        Collider("Boat", new Vector3(-20, 0, 30)).AddComponent<PlayerTriggersWithBoat>();
        Collider("Building", new Vector3(30, 0, 0), "Building", true).AddComponent<ObjectShake>();

        Collider("NPCRange", new Vector3(40, 0, -40), "Untagged", true).AddComponent<NPCDisableEnableInSpecificRange>();
        GameObject rangeNpc = Body("RangeNPC", new Vector3(0, 0, 2), "Untagged", Build.Obj("NPCGroup", null, new Vector3(40, 0, -40)));
        rangeNpc.AddComponent<Animation>();
        rangeNpc.AddComponent<Animator>().enabled = false;
        rangeNpc.AddComponent<DeAttachParent>().enabled = false;
    }

    static void Helpers()
    {
        Build.Obj("HintArrow", null, new Vector3(0, 4, 0)).AddComponent<ArrowController>();
        Build.Add<destroyAfter>(Build.Obj("TimedEffect"), ("secondsToDestroy", 2f));
        GameObject particles = Build.Obj("ParticleEffect");
        particles.AddComponent<ParticleSystem>();
        particles.AddComponent<StopParticles>();
        particles.AddComponent<DestroyParticles>();
        GameObject childParticles = Build.Obj("ChildParticles", Build.Obj("ParticleParent"));
        childParticles.AddComponent<ParticleSystem>();
        childParticles.AddComponent<StopParticles>();
        childParticles.AddComponent<DestroyChildParticles>();
        Build.Obj("RotatingEffect").AddComponent<RotateEffect>();
        Build.Obj("HudHider").AddComponent<HideHud>();
        Build.Text("FPS", null).gameObject.AddComponent<CSharpFPS>();
        GameObject scorePanel = Build.Obj("ScoreEventPanel", null, "Untagged", true);
        Build.Add<ScoreEventManager>(scorePanel, ("eventCanvasGroup", scorePanel.AddComponent<CanvasGroup>()),
            ("eventText", Build.Text("ScoreEventText", scorePanel, "Untagged", "Score!")));
        Build.Obj("Movie").AddComponent<PlayMovie>();
        GameObject ik = Body("IKNPC", new Vector3(-40, 0, -40));
        ik.AddComponent<Animator>();
        Build.Add<IKCtrl>(ik, ("ikActive", true), ("rightHandObj", Build.Obj("IKTarget", ik, new Vector3(1, 1, 1)).transform));
        GameObject skin = Build.Obj("PlayerSkin");
        Build.Add<PlayerTextureChanger>(skin,
            ("body_materials", new[] { Build.Material("body1"), Build.Material("body2"), Build.Material("body3") }),
            ("hair_materials", new[] { Build.Material("hair1"), Build.Material("hair2"), Build.Material("hair3") }),
            ("menu_player_renderer", new[] { skin.AddComponent<SkinnedMeshRenderer>() }));
        GameObject toy = Body("ToyMonster", new Vector3(-100, 0, -100));
        toy.AddComponent<Animator>();
        toy.AddComponent<MonsterController>();
        GameObject ragdollTest = Build.Obj("RagdollTestNPC", null, new Vector3(-40, 0, -60));
        ragdollTest.AddComponent<Animator>();
        Body("Limb", Vector3.zero, "Untagged", ragdollTest);
        ragdollTest.AddComponent<RagdollTest>();
    }

    static GameObject Monster(string name)
    {
        GameObject go = Build.Obj(name, null, "Player");
        Build.Obj("EmptyBody", go, new Vector3(0, 2, 0));
        go.AddComponent<Animator>();
        go.AddComponent<Rigidbody>().isKinematic = true;
        go.AddComponent<BoxCollider>();
        go.AddComponent<CharacterController>();
        go.AddComponent<PlayerController>();
        go.AddComponent<NPCDetectionManager>();
        go.AddComponent<HealthController>();
        go.AddComponent<PlayerCollisionController>();
        Build.Add<PlayerAttackController>(go,
            ("Mouth", Build.Obj("Mouth", go, new Vector3(0, 3, 1))),
            ("GrabPosition", Build.Obj("GrabPosition", go, new Vector3(0, 2, 1))),
            ("Hand", Build.Obj("Hand", go, new Vector3(1, 2, 1))),
            ("Head", Build.Obj("Head", go, new Vector3(0, 3, 0)).transform),
            ("WinEffectObj", Inactive("WinEffect", go)),
            ("AtEffect", Host.Prefab("Effects/AtEffect")),
            ("FaceAttackEffect", Inactive("FaceAttackEffect", go)),
            ("cracks", Host.Prefab("Effects/Cracks")),
            ("meteorRainMobileEffect", Host.Prefab("Effects/MeteorRain")),
            ("meteorRainMobileEffectTarget", Build.Obj("MeteorRainTarget", go, new Vector3(0, 0, 6))),
            ("effectForSpell2Attack", Host.Prefab("Effects/Spell2Attack")),
            ("Spell2AttackTarget", Build.Obj("Spell2AttackTarget", go, new Vector3(0, 0, 6))),
            ("punchJumpStompEffect", Inactive("PunchJumpStompEffect", go)),
            ("punchJumpStompEffect2", Inactive("PunchJumpStompEffect2", go)),
            ("TrailEffect", Inactive("TrailEffect", go)),
            ("hit_effects", new[] { Host.Prefab("Effects/HitEffect1"), Host.Prefab("Effects/HitEffect2") }),
            ("player_hit_Effect_position", Build.Obj("HitEffectPosition", go, new Vector3(0, 2, 2)).transform),
            ("attackPoint", Build.Obj("AttackPoint", go, new Vector3(0, 0, 3))),
            ("FirePoint", Build.Obj("FirePoint", go, new Vector3(0, 3, 1))));
        return go;
    }

    static GameObject Inactive(string name, GameObject parent)
    {
        GameObject go = Build.Obj(name, parent);
        go.SetActive(false);
        return go;
    }

    static GameObject Effect(string name)
    {
        GameObject go = Build.Obj(name);
        go.AddComponent<EffectSettings>();
        return go;
    }

    static GameObject LionClone()
    {
        GameObject go = Build.Obj("LionClone");
        Build.Obj("EmptyBody", go, new Vector3(0, 2, 0));
        go.AddComponent<Animator>();
        go.AddComponent<TwinLionAttack>();
        return go;
    }

    static GameObject Rocket()
    {
        GameObject go = Collider("Rocket", Vector3.zero, "Untagged", true);
        Build.Add<RocketController>(go, ("rocketExplosionEffect", Host.Prefab("Effects/RocketExplosion")));
        return go;
    }

    static GameObject Fireball()
    {
        GameObject go = Collider("Fireball1", Vector3.zero);
        go.AddComponent<Rigidbody>();
        go.AddComponent<Bullet_Player>();
        return go;
    }
}
