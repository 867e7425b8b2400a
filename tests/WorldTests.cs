/*
 * Builds small scenes from bare GameObjects and checks how falling ground, world changes, lights,
 * a post-process fade and a cutscene trigger respond to frames, touches and direct calls. Each
 * test wires the components it needs by hand and plays at least one frame so their start logic
 * runs. It then asserts positions, rigidbody state, audio, activity, colours and weights. Static
 * flags and events are set or invoked explicitly, because they outlive a single test's scene.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using Xunit;

public class WorldTests : SceneTest
{
    /// <summary>
    /// Both objects are fresh per test. BrokenGroundScene uses them as ground piece and player, and
    /// the cutscene test reuses them as a child and its root.
    /// </summary>
    readonly GameObject piece = new GameObject("Piece");
    readonly GameObject player = new GameObject("Player");

    /// <summary> Broken ground at the origin with one loose piece, and a player away from it. </summary>
    BrokenGround BrokenGroundScene()
    {
        // A unit BoxCollider at the origin spans ±0.5, so its top face is at y 0.5, where Touch
        // puts the player. At y 5 the player is clear of it.
        var ground = new GameObject("Broken Ground");
        ground.AddComponent<BoxCollider>();
        piece.transform.parent = ground.transform;
        piece.transform.position = new Vector3(0, 0, 0.25f);
        piece.AddComponent<Rigidbody>().isKinematic = true;
        var broken = ground.AddComponent<BrokenGround>();
        // The explosion point is the ground's own origin, so the piece at z 0.25 lies on its +z
        // side.
        broken.explosionPositionTransform = ground.transform;
        broken.rattleSource = ground.AddComponent<AudioSource>();
        broken.fallAudioSource = ground.AddComponent<AudioSource>();
        player.AddComponent<BoxCollider>();
        player.AddComponent<Rigidbody>();
        player.transform.position = new Vector3(0, 5, 0);
        return broken;
    }

    void Touch()
    {
        player.transform.position = new Vector3(0, 0.5f, 0);
        Play(10);
        player.transform.position = new Vector3(0, 5, 0);
        Play(1);
    }

    [Fact]
    public void BrokenGroundFallsWhenTouchedAndIsPutBackOnRespawn()
    {
        // fallingUnlocked is static and survives the previous test, so each test sets it first.
        BrokenGround.fallingUnlocked = false;
        var broken = BrokenGroundScene();
        Play(1);
        Assert.False(broken.rattleSource.isPlaying);
        broken.UnlockFalling();
        Assert.True(broken.rattleSource.isPlaying);
        Touch();
        var body = piece.GetComponent<Rigidbody>();
        Assert.True(broken.fallAudioSource.isPlaying);
        // The piece has moved from 0.25 past 0.5, away from the explosion point.
        Assert.True(piece.transform.position.z > 0.5f);

        // respawnEvent is static as well. Invoking it must put the piece back, kinematic and at
        // rest, and leave the ground without a Rigidbody.
        Respawner.respawnEvent.Invoke();
        Assert.Equal(new Vector3(0, 0, 0.25f), piece.transform.position);
        Assert.True(body.isKinematic);
        Assert.Equal(Vector3.zero, body.velocity);
        Assert.False(broken.GetComponent<Rigidbody>());
    }

    [Fact]
    public void BrokenGroundStaysWhileLockedOrNotFallingOnTouch()
    {
        BrokenGround.fallingUnlocked = false;
        var broken = BrokenGroundScene();
        Play(1);
        // The first touch happens while falling is locked. The second comes after unlocking, with
        // willFallOnTouch off. Neither touch may free the piece.
        Touch();
        broken.willFallOnTouch = false;
        BrokenGround.fallingUnlocked = true;
        Touch();
        Assert.True(piece.GetComponent<Rigidbody>().isKinematic);
        Assert.False(broken.fallAudioSource.isPlaying);
    }

    [Fact]
    public void WorldChangerShowsItsObjectsOnTheMatchingChange()
    {
        var shown = new GameObject("Shown");
        var changer = new GameObject("World").AddComponent<WorldChanger>();
        changer.currentPostProcessVolume = changer.gameObject.AddComponent<PostProcessVolume>();
        changer.onJumpEnabled.objectsToEnable = new[] { shown };
        changer.onJumpEnabled.postProcessProfile = ScriptableObject.CreateInstance<PostProcessProfile>();
        Play(1);
        // A new GameObject starts active, so its being hidden after one frame shows that the
        // changer hides its objects at start.
        Assert.False(shown.activeSelf);
        // A rotate change must leave the jump objects hidden.
        changer.OnRotateEnabled();
        Assert.False(shown.activeSelf);
        changer.OnJumpEnabled();
        Assert.True(shown.activeSelf);
        Assert.Equal(changer.onJumpEnabled.postProcessProfile, changer.currentPostProcessVolume.profile);
    }

    [Fact]
    public void LightsAreDarkAtStartAndLitAgain()
    {
        var red = new Color(1, 0, 0);
        var material = new Material();
        material.SetColor("_EmissionColor", red);
        var lamp = new GameObject("Lamp").AddComponent<Light>();
        lamp.enabled = false;
        var enabler = lamp.gameObject.AddComponent<LightEnabler>();
        enabler.emissionMaterialsToEnable.Add(material);
        enabler.lightsToEnable.Add(lamp);
        var bulb = new GameObject("Bulb").AddComponent<Light>();
        bulb.intensity = 2;
        var bulbSwitch = bulb.gameObject.AddComponent<SwitchableLightSource>();
        var glowing = new Material();
        glowing.SetColor("_EmissionColor", red);
        var screen = new GameObject("Screen").AddComponent<Renderer>();
        screen.materials = new[] { new Material(), glowing };
        var screenSwitch = screen.gameObject.AddComponent<SwitchableLightSource>();
        // Index 1 selects the second, glowing material rather than the plain first one.
        screenSwitch.materialIndex = 1;
        // One frame darkens all three: both emissions turn black and the bulb's intensity drops
        // from 2 to 0. The enable calls must bring back red and 2.
        Play(1);
        Assert.Equal(Color.black, material.GetColor("_EmissionColor"));
        Assert.Equal(0, bulb.intensity);
        Assert.Equal(Color.black, glowing.GetColor("_EmissionColor"));

        enabler.EnableLights();
        bulbSwitch.EnableLight();
        screenSwitch.EnableLight();
        Assert.True(lamp.enabled);
        Assert.Equal(red, material.GetColor("_EmissionColor"));
        Assert.Equal(2, bulb.intensity);
        Assert.Equal(red, glowing.GetColor("_EmissionColor"));
    }

    [Fact]
    public void PostProcessAnimatorFadesTheWeightToItsGoal()
    {
        var fade = new GameObject("Fade").AddComponent<PostProcessAnimator>();
        fade.ppVolume = fade.gameObject.AddComponent<PostProcessVolume>();
        fade.ppVolume.weight = 0;
        fade.LerpToOne();
        Play(10);
        // After 10 frames, about 0.17 s, the weight is only partway up. After 25 frames in all,
        // about 0.42 s, it must be exactly 1.
        Assert.InRange(fade.ppVolume.weight, 0.3f, 0.7f);
        Play(15);
        Assert.Equal(1, fade.ppVolume.weight);
    }

    [Fact]
    public void CutsceneDeactivatesWhatEntersAtItsRoot()
    {
        var trigger = new GameObject("Cutscene");
        trigger.AddComponent<BoxCollider>().isTrigger = true;
        trigger.AddComponent<CutsceneTrigger>().cutsceneAnimator = trigger.AddComponent<Animator>();
        // The piece becomes a child of the player, both at the origin inside the trigger. The
        // piece's collider and rigidbody make the contact, and the root player is the one expected
        // to be deactivated.
        piece.transform.parent = player.transform;
        piece.AddComponent<BoxCollider>();
        piece.AddComponent<Rigidbody>();
        Play(1);
        Assert.False(player.activeSelf);
        Assert.Contains("trigger cutscene", output.ToString());
    }
}
