using System;
using System.Linq;
using FMOD.Studio;
using FMODUnity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Program;

// Each test plays the example's game scene on the stand-in's frames.
public class JobTests
{
    readonly ThirdPersonController player;

    public JobTests()
    {
        SceneManager.scenesInBuild = Build;
        SceneManager.LoadScene(1);
        player = Find<ThirdPersonController>();
        Walk(0, 0, 0);
    }

    [Fact]
    public void StatueCameraSpinsAtItsSpeed()
    {
        var camera = Find<CameraSwitch>().cameraOfStatue;
        camera.SetActive(true);
        Walk(0, 0, 60);
        // Speed 30 over 60 frames of 1/60 s gives 30 degrees, checked to one decimal place.
        Assert.Equal(30, camera.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void WalksAsSeenFromTheCameraAndRaisesDustWhenStill()
    {
        player.cam.rotation = Quaternion.Euler(0, -90, 0);
        // With the camera turned -90 about y, forward input moves along -x: 30 frames, half a
        // second at speed 6, give x -3, and the facing of -90 reads as 270.
        Walk(0, 1, 30);
        Assert.Equal("(-3.00, 1.00, 0.00)", player.transform.position.ToString());
        Assert.Equal(270, player.transform.eulerAngles.y, 0);
        Assert.True(player.anim.GetBool("IsWalking") && player.anim.GetBool("IsGrounded"));
        Assert.False(player.dust.isPlaying);
        Walk(0, 0, 1);
        Assert.True(player.dust.isPlaying);
    }

    [Fact]
    public void JumpReachesTwiceItsHeightAndLands()
    {
        Jump(1);
        Assert.Single(player.jumpEffect.jumpSound.played);
        float highest = 0;
        for (int i = 0; i < 120; i++)
        {
            Engine.Frame();
            highest = Math.Max(highest, player.transform.position.y - 1);
        }
        Assert.InRange(highest, 2.8f, 3.2f);
        Assert.True(player.IsGrounded);
        player.groundDistance = 2;
        Jump(30);
        Assert.True(player.transform.position.y > 3);
    }

    [Fact]
    public void JumpButtonSoundsEvenWhenTheThirdJumpIsRefused()
    {
        Jump(1);
        Jump(1);
        Jump(1);
        // Three presses each click, but only two jumps sound, so the third is refused.
        Assert.Equal(3, Find<JumpSound>().jumpFX.played.Count);
        Assert.Equal(2, player.jumpEffect.jumpSound.played.Count);
    }

    [Fact]
    public void TouchingAWallGivesOneJumpBack()
    {
        Jump(1);
        Jump(1);
        // 25 frames along +x push the player against Wall 1, blocked past x 2.
        Walk(1, 0, 25);
        Jump(1);
        Jump(1);
        // Two jumps, then one regained from the wall; the fourth press is refused.
        Assert.Equal(3, player.jumpEffect.jumpSound.played.Count);
    }

    [Fact]
    public void WallSwapsItsTextureOnFirstTouchAndRaisesProgress()
    {
        var wall = Find<SwapTextures>();
        Walk(1, 0, 30);
        Assert.Same(wall.textures[1], wall.GetComponent<Renderer>().material.mainTexture);
        Assert.True(Find<ProgressBar>().GetComponent<Slider>().value > 0);
    }

    [Fact]
    public void WallWrapsItsTextureAndSwapsOnlyOnce()
    {
        var wall = Find<SwapTextures>();
        // Starting on the last texture, the first touch wraps to index 0; backing off and touching
        // again must not swap a second time.
        wall.currentTexture = 1;
        Walk(1, 0, 30);
        Walk(-1, 0, 10);
        Walk(1, 0, 20);
        Assert.Equal(0, wall.currentTexture);
        Assert.Same(wall.textures[0], wall.GetComponent<Renderer>().material.mainTexture);
    }

    [Fact]
    public void ProgressBarFillsAtItsSpeedAndFeedsTheMusic()
    {
        var bar = Find<ProgressBar>();
        var slider = bar.GetComponent<Slider>();
        bar.IncrementProgress(0.1f);
        Walk(0, 0, 1);
        // One frame moves 0.5/60, about 0.0083, towards the 0.1 target.
        Assert.Equal(0.5f / 60, slider.value, 5);
        Walk(0, 0, 30);
        Assert.InRange(slider.value, 0.1f, 0.1f + 0.5f / 60);
        bar.studioEventEmitter.EventInstance.getParameterByName("Progress", out float progress);
        Assert.Equal(slider.value, progress);
        bar.IncrementProgress(0.1f);
        // 60 frames are far more than the 12 steps of 0.5/60 that the next 0.1 needs.
        Walk(0, 0, 60);
        Assert.InRange(slider.value, 0.2f, 0.2f + 0.5f / 60);
    }

    [Fact]
    public void HealthBarDrainsToTheTargetThenRefillsToFullAndFeedsTheMusic()
    {
        var bar = Find<HealthBar>();
        var slider = bar.GetComponent<Slider>();
        bar.DecreaseProgress(25);
        Walk(0, 0, 1);
        // One frame drains 20/60 from 100, removeSpeed per second.
        Assert.Equal(100 - 20f / 60, slider.value, 3);
        bar.studioEventEmitter.EventInstance.getParameterByName("Health", out float music);
        Assert.Equal(slider.value, music);
        float lowest = 100;
        for (int i = 0; i < 600; i++)
        {
            Engine.Frame();
            lowest = Math.Min(lowest, slider.value);
        }
        // The lowest reading may sit up to one 20/60 step below 75.
        Assert.InRange(lowest, 75 - 20f / 60, 75);
        Assert.Equal(100, slider.value);
    }

    [Fact]
    public void FallingIntoTheTrapRespawnsAndCostsHealth()
    {
        // z 12 is beyond the ground's edge at z 10, so nothing holds the player; free fall at 9.81
        // from y 1 to y -4, where its box meets the trap, takes about 61 frames.
        player.transform.position = new Vector3(0, 1, 12);
        Walk(0, 0, 90);
        Assert.Equal("(0.00, 1.00, 0.00)", player.transform.position.ToString());
        Assert.True(Find<HealthBar>().GetComponent<Slider>().value < 100);
    }

    [Fact]
    public void DialogueTypesEachSentenceWithItsVoicesThenCloses()
    {
        var manager = Find<DialogueManager>();
        // Steps one frame at a time so walking stops as soon as the trigger has opened the
        // dialogue.
        for (int i = 0; i < 60 && !manager.animator.GetBool("IsOpen"); i++)
        {
            Walk(-1, 0, 1);
        }
        Walk(0, 0, 5);
        Assert.Equal("Keeper", manager.nameText.text);
        Assert.Equal("H", manager.dialogueText.text);
        Walk(0, 0, 61);
        Assert.Equal("Hello there.", manager.dialogueText.text);
        // The voices expected while typing "Hello there.", as indices into manager.voices.
        Assert.Equal(new[] { 10, 4, 4, 13, 3, 10, 2, 10 }, manager.voiceSource.played.Select(c => Array.IndexOf(manager.voices, c)));
        manager.DisplayNextSentence();
        Walk(0, 0, 90);
        Assert.Equal("Find the statue.", manager.dialogueText.text);
        manager.DisplayNextSentence();
        Assert.False(manager.animator.GetBool("IsOpen"));
    }

    [Fact]
    public void DialogueRestartsCleanlyAndAnEmptyOneCloses()
    {
        var manager = Find<DialogueManager>();
        var dialogue = Find<DialogueTrigger>().dialogue;
        Walk(0, 0, 1);
        manager.StartDialogue(dialogue);
        Walk(0, 0, 30);
        // Starting again in mid-typing begins the sentence anew: 6 frames later only two letters
        // show.
        manager.StartDialogue(dialogue);
        Walk(0, 0, 6);
        Assert.Equal("He", manager.dialogueText.text);
        manager.DisplayNextSentence();
        manager.DisplayNextSentence();
        Assert.False(manager.animator.GetBool("IsOpen"));
        // A dialogue with no sentences still sets the name but leaves the panel closed.
        manager.StartDialogue(new Dialogue { name = "Nobody", sentences = new string[0] });
        Assert.Equal("Nobody", manager.nameText.text);
        Assert.False(manager.animator.GetBool("IsOpen"));
    }

    [Fact]
    public void StatueTriggerSwitchesToTheStatueCameraAndFirework()
    {
        // Walking -z for 60 frames, 6 units from z 0, takes the player's centre past z -5.5 into
        // the Statue Trigger's band.
        Walk(0, -1, 60);
        var cameras = Find<CameraSwitch>();
        Assert.False(cameras.mainCamera.activeSelf);
        Assert.True(cameras.cameraOfStatue.activeSelf && cameras.firework.activeSelf);
    }

    [Fact]
    public void StepEventPlaysOneOfItsClips()
    {
        for (int i = 0; i < 50; i++)
        {
            player.gameObject.SendMessage("Step");
        }
        var played = player.GetComponent<AudioSource>().played;
        Assert.Equal(50, played.Count);
        Assert.All(played, clip => Assert.StartsWith("step", clip.name));
    }

    [Fact]
    public void MusicPlaysAndItsParametersAreSetEveryFrame()
    {
        Walk(0, 0, 1);
        // RuntimeManager's events are static, so this list also holds instances from earlier
        // tests' scenes; after Health is zeroed on all of them, one frame leaves 30 on exactly
        // one, set again by the live scene.
        RuntimeManager.GetEventDescription("event:/MusicVida").getInstanceList(out var instances);
        Array.ForEach(instances, instance => instance.setParameterByName("Health", 0));
        Walk(0, 0, 1);
        var music = Assert.Single(instances, instance => instance.getParameterByName("Health", out float health) == 0 && health == 30);
        music.getParameterByName("Progress", out float progress);
        music.getPlaybackState(out var state);
        Assert.Equal((1f, PLAYBACK_STATE.PLAYING), (progress, state));
    }

    [Fact]
    public void MenuPlayLoadsTheNextSceneAndQuitEndsTheRun()
    {
        SceneManager.LoadScene(0);
        Find<MainMenu>().PlayGame();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(Find<ThirdPersonController>());
        Find<MainMenu>().QuitGame();
        Assert.False(Application.isPlaying);
    }
}
