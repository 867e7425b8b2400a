// The start: does the host's part of Unity. It builds the scene, then plays one frame of 1/60 s
// for each line of standard input, handed to Rewired as that frame's input, and prints where the
// player is when the input ends.
using System;
using System.Collections.Generic;
using Rewired;
using UnityEngine;
using UnityEngine.UI;

var scene = new DemoScene();
string line;
while ((line = Console.ReadLine()) != null)
{
    ReInput.players.GetPlayer(0).SetInput(line);
    Host.Frame(1 / 60f);
}
Console.WriteLine("Player at " + scene.player.transform.position);

/// <summary> One small scene as a Unity scene would hold it: the player, its camera, the ground,
/// a module ahead that grants Jump, and a death zone beyond it. </summary>
public class DemoScene
{
    public const int GroundLayer = 8;

    public readonly MovementAbility ability = ScriptableObject.CreateInstance<MovementAbility>();
    public readonly GameObject player = new GameObject("Player") { tag = "Player" };
    public readonly Player2 player2;
    public readonly Respawner respawner;
    public readonly StateMachine stateMachine;
    public readonly ThirdPersonCamera camera;
    public readonly GameObject module = new GameObject("Module");
    public readonly GameObject hint = new GameObject("Hint");

    public DemoScene()
    {
        var ground = new GameObject("Ground") { layer = GroundLayer };
        Box(ground, new Vector3(0, -0.5f, 20), new Vector3(10, 1, 60), false);

        Box(player, new Vector3(0, 1, 0), new Vector3(1, 2, 1), false);
        player.AddComponent<Rigidbody>();
        camera = new GameObject("Camera").AddComponent<ThirdPersonCamera>();
        camera.transform.position = new Vector3(0, 3, -5);
        camera.player = player.transform;
        player2 = player.AddComponent<Player2>();
        player2.movementAbility = ability;
        player2.cam = camera.transform;
        respawner = player.AddComponent<Respawner>();
        respawner.isAlive = true;
        respawner.groundLayerMask = 1 << GroundLayer;
        respawner.playerCamera = camera;
        stateMachine = player.AddComponent<StateMachine>();
        stateMachine.stateList = new List<BaseState> { new IdleState(), new RunState() };
        player.AddComponent<Character>().stateMachine = stateMachine;
        var startSettings = player.AddComponent<MovementAbilityStartSettings>();
        startSettings.movementAbilityWithStartSettings = ScriptableObject.CreateInstance<MovementAbility>();
        startSettings.movementAbilityWithStartSettings.forward = true;
        startSettings.movementAbilityToUse = ability;

        Box(module, new Vector3(0, 1, 5), new Vector3(2, 2, 2), true);
        hint.transform.parent = module.transform;
        hint.AddComponent<Text>().text = "Press 3 to activate";
        module.AddComponent<Interactable>().hint = hint.transform;
        var moduleScript = module.AddComponent<Module>();
        moduleScript.movementAbilityAsset = ability;
        moduleScript.movementAbilityToGain = Abilities.Jump;

        var deathZone = new GameObject("DeathZone");
        Box(deathZone, new Vector3(0, 0, 15), new Vector3(10, 100, 2), true);
        deathZone.AddComponent<DeathZone>();
    }

    static void Box(GameObject gameObject, Vector3 position, Vector3 size, bool isTrigger)
    {
        gameObject.transform.position = position;
        var box = gameObject.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = isTrigger;
    }
}
