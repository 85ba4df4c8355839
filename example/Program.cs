// The host's part: builds the menu and game scenes from the real classes, wires their fields as the
// inspector would, and plays them on the stand-in's frames with scripted input.
using System;
using System.Linq;
using System.Reflection;
using FMODUnity;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Builds each scene from code and runs one scripted tour of the game; the tests reuse Build, Find,
/// Walk and Jump through a static import.
/// </summary>
public static class Program
{
    public const int GroundLayer = 8;
    /// <summary>
    /// Indexed by build index: LoadScene(i) clears every object and calls Build[i], so the menu is
    /// scene 0 and the game scene 1.
    /// </summary>
    public static readonly Action[] Build = { Menu, Game };

    public static void Main()
    {
        // Must come before LoadScene, whose default list is empty, so index 0 would be out of
        // range.
        SceneManager.scenesInBuild = Build;
        SceneManager.LoadScene(0);
        Console.WriteLine($"scene {SceneManager.GetActiveScene().buildIndex} loaded: the menu");
        Find<MainMenu>().PlayGame();
        // One frame runs Start on the new scene's behaviours, which is where each emitter creates
        // its EventInstance; Show reads those instances, so it cannot run before a frame.
        Walk(0, 0, 1);
        Show($"Play: scene {SceneManager.GetActiveScene().buildIndex} loaded");
        // Walks along +x into Wall 1: its 1-wide box sits at x 3, and the player's 1-wide box is
        // blocked once its centre passes x 2.
        Walk(1, 0, 30);
        var wall = Find<SwapTextures>();
        Show($"walked into {wall.name}: its texture is now {wall.GetComponent<Renderer>().material.mainTexture.name}");
        Jump(10);
        Jump(10);
        var player = Find<ThirdPersonController>();
        Show($"jumped twice: jump sounds {Names(player.jumpEffect.jumpSound)}, button sounds {Names(Find<JumpSound>().jumpFX)}");
        Walk(0, 0, 120);
        Show("landed");
        // Walks along +z; at the 3 units per 30 frames the tests measure, 110 frames carry the
        // player about 11 units, past the ground's edge at z 10.
        Walk(0, 1, 110);
        Walk(0, 0, 70);
        Show("walked off the ground, fell into the trap and respawned");
        Walk(0, 0, 80);
        Show("the health bar drains towards 75, then refills");
        // Walks along -x; the Dialogue Trigger's 2-wide box at x -5 is entered once the player's
        // centre passes x -3.5, which 40 frames, 4 units, reach.
        Walk(-1, 0, 40);
        var manager = Find<DialogueManager>();
        // Three rounds: the first sentence, the second, then one call past the last, after which
        // the dialogue is expected to close.
        for (int i = 0; i < 3; i++)
        {
            if (i > 0)
            {
                manager.DisplayNextSentence();
            }
            Walk(0, 0, 120);
            Show($"dialogue open {manager.animator.GetBool("IsOpen")}: {manager.nameText.text}: \"{manager.dialogueText.text}\", voices {Names(manager.voiceSource)}");
            manager.voiceSource.played.Clear();
        }
        player.gameObject.SendMessage("Step");
        Show($"step event: played {Names(player.GetComponent<AudioSource>())}");
        // Walks along -z into the Statue Trigger, which spans z -8 to -6; the player's centre
        // enters it past z -5.5, and 60 frames move it 6 units from z 0.
        Walk(0, -1, 60);
        var cameras = Find<CameraSwitch>();
        Show($"at the statue: main camera on {cameras.mainCamera.activeSelf}, statue camera on {cameras.cameraOfStatue.activeSelf}, firework on {cameras.firework.activeSelf}");
        Walk(0, 0, 60);
        Show($"statue camera turned to {cameras.cameraOfStatue.transform.eulerAngles.y:F0} degrees");
        // In this scene Find<MainMenu> reaches the Pause Menu object, the only MainMenu left after
        // the menu scene was cleared.
        Find<MainMenu>().QuitGame();
        Console.WriteLine($"Quit: playing {Application.isPlaying}, the run ends");
    }

    public static T Find<T>() => Object.FindObjectOfType<T>();

    /// <summary>
    /// The axes stay set after it returns, until the next Walk; zero frames only sets them.
    /// </summary>
    public static void Walk(float horizontal, float vertical, int frames)
    {
        Input.SetAxis("Horizontal", horizontal);
        Input.SetAxis("Vertical", vertical);
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// The press lasts one frame, since Engine.Frame clears pressed buttons at its end; the axes go
    /// back to 0.
    /// </summary>
    public static void Jump(int frames)
    {
        Input.PressButton("Jump");
        Walk(0, 0, frames);
    }

    static string Names(AudioSource source) => "[" + string.Join(" ", source.played.Select(c => c.name)) + "]";

    /// <summary>
    /// Reads each bar's music value from that bar's own emitter instance, which exists only after a
    /// frame has run its Start.
    /// </summary>
    static void Show(string step)
    {
        var player = Find<ThirdPersonController>().transform;
        var progress = Find<ProgressBar>();
        var health = Find<HealthBar>();
        progress.studioEventEmitter.EventInstance.getParameterByName("Progress", out float musicProgress);
        health.studioEventEmitter.EventInstance.getParameterByName("Health", out float musicHealth);
        Console.WriteLine($"{step}\n    player at {player.position} facing {player.eulerAngles.y:F0};"
            + $" progress {progress.GetComponent<Slider>().value:F4}, health {health.GetComponent<Slider>().value:F1};"
            + $" music Progress {musicProgress:F4}, Health {musicHealth:F1}");
    }

    public static void Menu()
    {
        new GameObject("Main Menu").AddComponent<MainMenu>();
    }

    /// <summary>
    /// The ground's top face is at y 0 and the player's 2-high box centred at y 1 rests on it;
    /// Overlaps compares with a strict &lt;, so a touching box does not block a move, and a ground
    /// ray of 1.05 from the centre meets the ground at distance 1.
    /// </summary>
    public static void Game()
    {
        Box<Collider>("Ground", 0, -0.5f, 0, 20, 1, 20).gameObject.layer = GroundLayer;
        var mainCamera = new GameObject("Main Camera");
        var statueCamera = new GameObject("Statue Camera");
        statueCamera.AddComponent<CameraRotate>().speed = 30;
        statueCamera.SetActive(false);
        var firework = new GameObject("Firework");
        firework.SetActive(false);

        var controller = Box<CharacterController>("Player", 0, 1, 0, 1, 2, 1);
        var player = controller.gameObject;
        player.tag = "Player";
        // Added before the other sources, so GetComponent<AudioSource>() on the player returns
        // this one, where the step test and Main look for footsteps.
        player.AddComponent<AudioSource>();
        Serialize(player.AddComponent<FootSteps>(), "clips", Clips("step", 3));
        var jumpSound = player.AddComponent<JumpSound>();
        jumpSound.jumpFX = player.AddComponent<AudioSource>();
        jumpSound.jumpFX.clip = new AudioClip { name = "click" };
        var jumpEffect = player.AddComponent<JumpingEffect>();
        jumpEffect.jumpSound = player.AddComponent<AudioSource>();
        jumpEffect.jumpSound.clip = new AudioClip { name = "jump" };
        var person = player.AddComponent<ThirdPersonController>();
        person.controller = controller;
        person.cam = mainCamera.transform;
        person.speed = 6;
        person.gravity = -9.81f;
        person.groundDistance = 1.05f;
        person.groundMask = 1 << GroundLayer;
        person.jumpHeight = 1.5f;
        person.anim = player.AddComponent<Animator>();
        person.dust = player.AddComponent<ParticleSystem>();
        person.jumpEffect = jumpEffect;

        var progress = new GameObject("Progress Bar");
        progress.AddComponent<Slider>();
        var progressBar = progress.AddComponent<ProgressBar>();
        progressBar.studioEventEmitter = Music(progress);
        var health = new GameObject("Health Bar");
        var healthSlider = health.AddComponent<Slider>();
        healthSlider.maxValue = 100;
        healthSlider.value = 100;
        var healthBar = health.AddComponent<HealthBar>();
        healthBar.fillSpeed = 5;
        healthBar.removeSpeed = 20;
        healthBar.studioEventEmitter = Music(health);
        new GameObject("Music").AddComponent<ParameterChange>();

        var textures = new[] { new Texture { name = "blank A" }, new Texture { name = "blank B" } };
        for (int i = 0; i < 2; i++)
        {
            var wall = Box<Collider>("Wall " + (i + 1), 3, 3, -4 * i, 1, 6, 1).gameObject;
            wall.tag = "Wall";
            wall.AddComponent<Renderer>().material.mainTexture = textures[0];
            var swap = wall.AddComponent<SwapTextures>();
            swap.textures = textures;
            swap.progressBar = progressBar;
        }

        // A 200-wide trigger spanning y -7 to -5, well below the ground, to catch any fall off its
        // edge.
        var respawn = Box<Collider>("Fall Trap", 0, -6, 0, 200, 2, 200, true).gameObject.AddComponent<Respawn>();
        var respawnPoint = new GameObject("Respawn Point").transform;
        respawnPoint.position = new Vector3(0, 1, 0);
        Serialize(respawn, "player", player.transform);
        Serialize(respawn, "respawnPoint", respawnPoint);
        respawn.healthBar = healthBar;

        var panel = new GameObject("Dialogue Panel");
        var manager = panel.AddComponent<DialogueManager>();
        manager.nameText = new GameObject("Name").AddComponent<TextMeshProUGUI>();
        manager.dialogueText = new GameObject("Sentence").AddComponent<TextMeshProUGUI>();
        manager.animator = panel.AddComponent<Animator>();
        manager.voices = Clips("voice", 14);
        manager.voiceSource = panel.AddComponent<AudioSource>();
        Box<Collider>("Dialogue Trigger", -5, 1, 0, 2, 2, 2, true).gameObject.AddComponent<DialogueTrigger>().dialogue
            = new Dialogue { name = "Keeper", sentences = new[] { "Hello there.", "Find the statue." } };

        var cameraSwitch = Box<Collider>("Statue Trigger", 0, 1, -7, 20, 2, 2, true).gameObject.AddComponent<CameraSwitch>();
        cameraSwitch.mainCamera = mainCamera;
        cameraSwitch.cameraOfStatue = statueCamera;
        cameraSwitch.firework = firework;
        new GameObject("Pause Menu").AddComponent<MainMenu>();
    }

    static T Box<T>(string name, float x, float y, float z, float width, float height, float depth, bool isTrigger = false) where T : Collider, new()
    {
        var box = new GameObject(name).AddComponent<T>();
        box.transform.position = new Vector3(x, y, z);
        box.size = new Vector3(width, height, depth);
        box.isTrigger = isTrigger;
        return box;
    }

    /// <summary>
    /// Both bars use this one path, and RuntimeManager keeps one description per path, so both
    /// bars' instances are listed under it.
    /// </summary>
    static StudioEventEmitter Music(GameObject bar)
    {
        var emitter = bar.AddComponent<StudioEventEmitter>();
        emitter.Event = "event:/MusicVida";
        return emitter;
    }

    static AudioClip[] Clips(string name, int count)
    {
        return Enumerable.Range(0, count).Select(i => new AudioClip { name = name + i }).ToArray();
    }

    /// <summary>
    /// Sets a private [SerializeField] as the inspector does.
    /// </summary>
    static void Serialize(object target, string field, object value)
    {
        // A wrong name or a public field makes GetField return null, and the call throws
        // NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
