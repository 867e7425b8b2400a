using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : SceneTest
{
    readonly DemoScene scene = new DemoScene();

    Transform player => scene.player.transform;

    [Fact]
    public void StartSettingsAreCopiedIntoTheAbilityInUse()
    {
        scene.ability.jump = true;
        Play(1);
        Assert.True(scene.ability.forward);
        Assert.False(scene.ability.jump);
    }

    [Fact]
    public void PlayerWalksForwardAndJumpsOnceGranted()
    {
        Play(12, "1=1");
        Assert.True(player.position.z > 0.5f);
        scene.ability.jump = true;
        Play(1, "2");
        Play(1);
        Assert.True(player.position.y > 1);
    }

    [Fact]
    public void PlayerMovesOnlyAsItsAbilitiesAndCameraAllow()
    {
        Play(1);
        scene.ability.forward = false;
        Play(5, "0=1 1=1 2");
        Play(5, "1=-1");
        Assert.Equal(new Vector3(0, 1, 0), player.position);
        Assert.Equal(Quaternion.identity, player.rotation);

        scene.ability.backward = scene.ability.rotate = true;
        scene.player2.cam = null;
        Play(5, "0=1 1=-1");
        Assert.Equal(new Vector3(0, 1, 0), player.position);
        scene.player2.cam = scene.camera.transform;
        Play(5, "0=1 1=-1");
        Assert.True(player.position.z < 0);
        Assert.NotEqual(Quaternion.identity, player.rotation);

        var body = scene.player.GetComponent<Rigidbody>();
        scene.ability.jump = true;
        Play(1, "2");
        Play(1);
        Play(1, "2");
        Assert.Equal(5, body.velocity.y);
        scene.ability.doubleJump = true;
        Play(1, "2");
        Play(1, "2");
        Assert.Equal(10, body.velocity.y);
    }

    [Fact]
    public void ActivatingAModuleGrantsItsAbilityAndChangesTheWorld()
    {
        bool changed = false;
        scene.module.GetComponent<Module>().onActivation.AddListener(() => changed = true);
        Play(50, "1=1");
        Assert.True(scene.hint.activeSelf);
        Play(1, "3");
        Assert.True(scene.ability.jump);
        Assert.Equal("", scene.hint.GetComponent<Text>().text);
        Assert.True(scene.module.GetComponent<AudioSource>().isPlaying);
        Assert.True(changed);
        Play(60, "1=1");
        Assert.False(scene.hint.activeSelf);
    }

    [Fact]
    public void ModuleNeedsTheButtonWithThePlayerInside()
    {
        Play(1, "3");
        Play(50, "1=1");
        Play(1);
        Assert.False(scene.ability.jump);
    }

    [Fact]
    public void WalkingIntoACollectableModuleGrantsItAndRemovesIt()
    {
        scene.module.AddComponent<ModuleCollectingTester>();
        Play(50, "1=1");
        Assert.True(scene.ability.jump);
        Assert.False(scene.module);
    }

    [Fact]
    public void PlayerDiesInADeathZoneAndRespawnsAboveTheLastGround()
    {
        bool respawned = false;
        Respawner.respawnEvent.AddListener(() => respawned = true);
        for (int i = 0; i < 300 && scene.respawner.isAlive; i++)
        {
            Play(1, "1=1");
        }
        Assert.False(scene.camera.followPlayer);
        Assert.Null(scene.player2.cam);
        var cameraPosition = scene.camera.transform.position;
        Play(170, "1=1");
        Assert.Equal(cameraPosition, scene.camera.transform.position);
        Assert.False(respawned);

        Play(20);
        Assert.True(respawned);
        Assert.Equal(2, player.position.y);
        Assert.Equal(scene.respawner.viablePositions.Max(p => p.position.z), player.position.z);
        Assert.True(scene.camera.followPlayer);
        Assert.Equal(scene.camera.transform, scene.player2.cam);
    }
}
