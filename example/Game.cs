// The host's part, which the engine does in Unity: builds the menu and the table from the game's
// classes, with every field that the scripts use set as the editor would and blank art, runs the
// frames at 60 a second and takes the player's touches, keys and the ball's movements as commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Utility;

/// <summary>
/// Each scene builder fills Objects, and Run finds objects there by name. A command that names an
/// object the current scene did not make throws KeyNotFoundException, which Program catches and
/// prints.
/// </summary>
public static class Game
{
    // The objects of the scene loaded last, by name.
    public static readonly Dictionary<string, GameObject> Objects = new Dictionary<string, GameObject>();
    /// <summary>
    /// Paint builds every material from this shader. Start loads it before the first Engine.Load,
    /// so it is set before any builder runs.
    /// </summary>
    static Shader standard;

    public static void Start()
    {
        // Reset empties the loaded shader table, so it has to come before LoadShader. It also
        // clears objects, routines, scenes and keys, and puts time back to 0 at scale 1.
        Engine.Reset();
        standard = Engine.LoadShader("Standard");
        // Builders are keyed by build index. When a script calls SceneManager.LoadScene, the frame
        // ends by calling the builder registered under that index.
        Engine.Register(0, BuildMenu);
        Engine.Register(1, BuildTable);
        // Load(0) builds the menu and wakes its root objects straight away. No frame has run yet,
        // so the behaviours get Start only on the first wait.
        Engine.Load(0);
    }

    public static void Run(string line)
    {
        // RemoveEmptyEntries makes runs of spaces count as one separator. A blank or all-space
        // line gives no words and is skipped.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        // The invariant culture makes "0.5" read the same on every machine. A missing word throws
        // IndexOutOfRangeException and a malformed one throws FormatException.
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        // Reads three numbers starting at word i. With "move Pinball 1 2 3" and i = 2 it gives (1,
        // 2, 3).
        Vector3 Vector(int i) => new Vector3(Number(i), Number(i + 1), Number(i + 2));
        switch (words[0])
        {
            case "wait":
                // Seconds become whole 60 Hz frames: "wait 0.5" runs 30 frames, "wait 0.01" rounds
                // 0.6 up to 1, and "wait 0.005" rounds 0.3 down to 0 and runs none. The loop stops
                // early once a script has called Application.Quit.
                for (int frames = (int)Math.Round(Number(1) * 60); frames > 0 && !Engine.Quit; frames--)
                    Engine.Frame(1 / 60f);
                break;
            case "press":
            case "release":
                // Only the word "left" means the left side. Any other second word means right, and
                // no second word throws.
                Touch(words[0] == "press", words[1] == "left");
                break;
            case "down":
            case "up":
                // The key name must match a KeyCode member exactly, case included: "down R" works
                // and "down r" throws. Engine.Key counts a down only once until the matching up,
                // so GetKeyDown is true for one frame per press.
                Engine.Key(Enum.Parse<KeyCode>(words[1]), words[0] == "down");
                break;
            case "enter":
            case "exit":
                var trigger = Objects[words[1]];
                // With no third word the ball is Pinball: "enter Drain" sends Pinball's collider,
                // and "enter Drain Pinball2" sends a spare ball's.
                var ball = Objects[words.Length > 2 ? words[2] : "Pinball"];
                // As in the engine, a trigger that is off or whose collider is disabled gets nothing.
                if (trigger.activeInHierarchy && trigger.GetComponent<Collider>().enabled)
                    trigger.SendMessage(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", ball.GetComponent<Collider>());
                break;
            case "move":
                // The position comes from words 2 to 4. Velocity is set only when more words
                // follow, and it needs words 5 to 7. With six or seven words the position is set
                // first and then the read of the missing number throws.
                Objects[words[1]].transform.position = Vector(2);
                if (words.Length > 5)
                    Objects[words[1]].GetComponent<Rigidbody>().velocity = Vector(5);
                break;
            case "spin":
                // The object needs a Rigidbody. In these scenes only the balls, the horse parts,
                // Spinner and Wheel have one.
                Objects[words[1]].GetComponent<Rigidbody>().angularVelocity = Vector(2);
                break;
            case "show":
                Show(Objects[words[1]]);
                break;
            case "scene":
                // This loads at once, while SceneManager.LoadScene waits for the end of a frame.
                // An index with no registered builder throws KeyNotFoundException.
                Engine.Load(int.Parse(words[1]));
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    // A touch on one side of the input overlay, as its buttons call.
    static void Touch(bool press, bool left)
    {
        // The active scene decides where a touch goes. In the menu both sides go to the Menu on
        // Rig, which is told the side on press but not on release. On the table each side goes to
        // its own flipper's Flippers.
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            var menu = Objects["Rig"].GetComponent<Menu>();
            if (press)
                menu.onPress(left);
            else
                menu.onRelease();
            return;
        }
        // These names must match the ones given in BuildTable's flipper loop.
        var flipper = Objects[left ? "LeftFlipper" : "RightFlipper"].GetComponent<Flippers>();
        if (press)
            flipper.onPress();
        else
            flipper.onRelease();
    }

    static void Show(GameObject o)
    {
        var t = o.transform;
        // activeSelf is the object's own flag, so a child of an inactive parent still prints "on".
        // The time scale printed is the global one.
        Console.WriteLine($"[{Time.time:0.00}] {o.name} {(o.activeSelf ? "on" : "off")} at {t.position} scale {t.localScale} euler {t.localEulerAngles} layer {o.layer}, time scale {Time.timeScale:0.###}");
        // Every component gets its own line except the Transform.
        foreach (var c in o.GetComponents<Component>())
        {
            // Cases are tried in order, so each specific type sits above the general type it
            // derives from: Animation and AudioSource come before Behaviour. A type no case names
            // falls to the catch-all.
            var state = c switch
            {
                Transform => null,
                Rigidbody r => $"velocity {r.velocity} angular {r.angularVelocity} kinematic {r.isKinematic}",
                SpringJoint s => $"spring {s.spring}",
                HingeJoint h => $"target {h.spring.targetPosition} spring {h.useSpring}",
                AudioSource a => $"clip {a.clip} volume {a.volume:0.###} pitch {a.pitch:0.###} playing {a.isPlaying}",
                SpriteRenderer s => $"color {s.color} enabled {s.enabled}",
                Renderer r => $"material {r.sharedMaterial} enabled {r.enabled}",
                TextMesh m => $"color {m.color}",
                Animation a => $"playing {a.isPlaying} enabled {a.enabled}",
                Behaviour b => $"enabled {b.enabled}",
                _ => ""
            };
            // Only Transform gives null and is skipped. The catch-all's empty text still prints
            // the type name.
            if (state != null)
                Console.WriteLine($"  {c.GetType().Name} {state}");
        }
    }

    /// <summary>
    /// Every built object is filed in Objects under its name. A later object with the same name
    /// replaces the earlier entry.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var o = new GameObject(name);
        // The parent is set before localPosition, so x, y and z are relative to the parent.
        // Engine.Load wakes only objects with no parent.
        o.transform.parent = parent?.transform;
        o.transform.localPosition = new Vector3(x, y, z);
        // The object is built whole even when inactive. The engine gives it no Start, Update or
        // sound until it is active in the hierarchy.
        o.SetActive(active);
        return Objects[name] = o;
    }

    /// <summary>
    /// Makes blank mono clips at 44100 samples a second, so the length in seconds survives. For
    /// example, 0.2 gives (int)(0.2 * 44100) = 8820 samples, which is 0.2 s.
    /// </summary>
    static AudioClip Clip(string name, float length) => AudioClip.Create(name, (int)(length * 44100), 1, 44100, false);

    static AudioSource Sound(GameObject o, string clip, float length = 1, bool loop = false, bool awake = false, float volume = 1)
    {
        var source = o.AddComponent<AudioSource>();
        // A null name leaves the source without a clip. Play on such a source does nothing until a
        // clip is assigned.
        source.clip = clip == null ? null : Clip(clip, length);
        source.loop = loop;
        // This turns off the source's default of playing on awake unless the caller asks for it.
        source.playOnAwake = awake;
        // The volume setter clamps to 0..1. Ambient and EngineHum start silent at 0.
        source.volume = volume;
        return source;
    }

    // Every animation clip is blank and one second long.
    static Animation Anim(GameObject o, params string[] clips)
    {
        var animation = o.AddComponent<Animation>();
        foreach (var clip in clips)
            animation.AddClip(new AnimationClip { name = clip, length = 1 }, clip);
        return animation;
    }

    /// <summary>
    /// T must be a Renderer type with a public parameterless constructor. Paint&lt;Renderer&gt;
    /// adds the base Renderer itself.
    /// </summary>
    static T Paint<T>(GameObject o) where T : Renderer, new()
    {
        var renderer = o.AddComponent<T>();
        // Each object gets a fresh material named after it, so no two renderers share one.
        renderer.sharedMaterial = new Material(standard) { name = o.name };
        return renderer;
    }

    static GameObject Trigger(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
    {
        var o = Make(name, parent, x, y, z);
        // Run's enter and exit read this Collider's enabled flag. A trigger without a collider
        // would throw there.
        o.AddComponent<BoxCollider>();
        return o;
    }

    static GameObject Ball(string name, float x, float y, float z, bool active = true)
    {
        var o = Make(name, null, x, y, z, active);
        // Balls carry the Pinball tag, a Rigidbody for move and spin, and a collider that enter
        // and exit pass on.
        o.tag = "Pinball";
        o.AddComponent<Rigidbody>();
        o.AddComponent<BoxCollider>();
        return o;
    }

    // Scene 0: the rig turns to a table, its first child the camera that zooms in.
    static void BuildMenu()
    {
        // Engine.Load has already dropped the previous scene's objects. Clearing here keeps their
        // names from still resolving.
        Objects.Clear();
        var rig = Make("Rig");
        Make("MenuCamera", rig, 0, .5f, -7.5f).AddComponent<Camera>();
        // The 10-second looping clip starts at volume 0 and does not play on awake.
        Sound(rig, "Ambient", 10, loop: true, volume: 0);
        var menu = rig.AddComponent<Menu>();
        // Left comes first, so controls[0] is LeftControl. Both start grey.
        menu.controls = new[] { "LeftControl", "RightControl" }.Select(name =>
        {
            var sprite = Paint<SpriteRenderer>(Make(name));
            sprite.color = Color.grey;
            return sprite;
        }).ToArray();
    }

    // Scene 1: the table.
    static void BuildTable()
    {
        Objects.Clear();
        var ball = Ball("Pinball", -1.129f, 0.9551983f, -1.722406f);
        // Pinball2 to Pinball4 start inactive at x = i - 3, which gives -1, 0 and 1, and at z = 2.
        var extraBalls = new[] { 2, 3, 4 }.Select(i => Ball("Pinball" + i, i - 3, 0, 2, active: false)).ToArray();

        // The dolly follows the main ball. MainCamera is its child, placed 10 units behind it.
        var dolly = Make("Dolly").AddComponent<Dolly>();
        dolly.target = ball.transform;
        var mainCamera = Make("MainCamera", dolly.gameObject, 0, 0, -10);
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        // The end camera starts off. EndGameTrig gets it together with the main camera.
        var endCamera = Make("EndCamera", active: false);
        endCamera.AddComponent<Camera>();

        // Both flippers share this one inactive overlay.
        var overlay = Make("InputOverlay", active: false);
        // The two flippers share the same press and release clip arrays, with the left clip first
        // in each.
        var pressClips = new[] { Clip("LeftPress", .3f), Clip("RightPress", .3f) };
        var releaseClips = new[] { Clip("LeftRelease", .3f), Clip("RightRelease", .3f) };
        foreach (var left in new[] { true, false })
        {
            // Left is built first: LeftFlipper sits at x = -0.5 and RightFlipper at x = 0.5, both
            // at z = -3.
            var o = Make(left ? "LeftFlipper" : "RightFlipper", null, left ? -.5f : .5f, 0, -3);
            o.AddComponent<HingeJoint>();
            // Flipper sources get no clip of their own. The clip arrays set below are the only
            // clips the flippers get.
            Sound(o, null);
            var flipper = o.AddComponent<Flippers>();
            flipper.leftFlipper = left;
            flipper.restPos = -30;
            flipper.flipperClips = pressClips;
            flipper.flipoutClips = releaseClips;
            flipper.inputOverlay = overlay;
        }

        // The long plunger body sits at (2.5, 0, 4.5) with spring 70. Its trigger is a child at
        // the body's origin.
        var plungerBody = Make("PlungerBody", null, 2.5f, 0, 4.5f);
        plungerBody.AddComponent<SpringJoint>().spring = 70;
        var plungerTrigger = Trigger("PlungerTrigger", parent: plungerBody);
        var plunger = plungerTrigger.AddComponent<Plunger>();
        // Source order is Rushed (1 s), Plunge (0.5 s), then Whisper (2 s).
        plunger.sources = new[] { Sound(plungerTrigger, "Rushed"), Sound(plungerTrigger, "Plunge", .5f), Sound(plungerTrigger, "Whisper", 2) };
        // Five objects with one blank clip each. The camera's transition clip sits on MainCamera,
        // under the dolly.
        plunger.miscAnims = new[]
        {
            Anim(mainCamera, "MainCamTransition2"), Anim(Make("FlyMan"), "FlyManFly"), Anim(Make("Monk1"), "Monk1"),
            Anim(Make("Monk2"), "Monk2"), Anim(Make("BumperR"), "BumperRLower")
        };
        plunger.myDolly = dolly;

        // The short plunger is built the same way at (-2.5, 0, -1.5), with the first two sources
        // only.
        var shortBody = Make("ShortPlungerBody", null, -2.5f, 0, -1.5f);
        shortBody.AddComponent<SpringJoint>().spring = 70;
        var shortTrigger = Trigger("ShortPlungerTrigger", parent: shortBody);
        var shortPlunger = shortTrigger.AddComponent<PlungerIHardlyEvenKnowHer>();
        shortPlunger.sources = new[] { Sound(shortTrigger, "Rushed"), Sound(shortTrigger, "Plunge", .5f) };
        shortPlunger.lBumperAnim = Anim(Make("BumperL"), "BumperLLower");

        var listenerObj = Make("BumperListener", null, .077f, -.32f, .2f);
        Paint<Renderer>(listenerObj);
        Sound(listenerObj, null);
        var listener = listenerObj.AddComponent<BumperListener>();
        // Nine textures, Phase0 to Phase8, and then four 0.3-second clips, Meter0 to Meter3.
        listener.phases = Enumerable.Range(0, 9).Select(i => new Texture { name = "Phase" + i }).ToArray();
        listener.Clips = Enumerable.Range(0, 4).Select(i => Clip("Meter" + i, .3f)).ToArray();
        listener.propellers = new[] { Make("Propeller1").transform, Make("Propeller2").transform };
        // The looping engine hum starts at volume 0 on its own Engine object.
        listener.planeSource = Sound(Make("Engine"), "EngineHum", 2, loop: true, volume: 0);
        var plane = Make("Plane");
        Anim(plane, "PlaneTakeoff");
        // Plane starts active with its PlaneTakeoff clip, and Blimp starts inactive.
        listener.planes = new[] { plane, Make("Blimp", active: false) };
        listener.dollyScript = dolly;
        // Vinyl is inactive, but its looping source is set to play on awake. Music2's source is
        // too.
        var vinyl = Make("Vinyl", active: false);
        listener.musicSources = new[]
        {
            Sound(Make("Music1"), "Theme1", 30, loop: true), Sound(Make("Music2"), "Theme2", 30, loop: true, awake: true),
            Sound(Make("EndMusic"), "EndTheme", 60), Sound(vinyl, "VinylTrack", 120, loop: true, awake: true)
        };
        // Both arrows start inactive.
        listener.arrowObj = new[] { Make("Arrow1", active: false), Make("Arrow2", active: false) };

        foreach (var type1 in new[] { true, false })
        {
            // Bumper1 (type1) comes first at x = -1, then Bumper2 at x = 1, both at z = 1. Each
            // feeds the one listener.
            var o = Trigger(type1 ? "Bumper1" : "Bumper2", type1 ? -1 : 1, 0, 1);
            Sound(o, null);
            var bumper = o.AddComponent<Bumper>();
            bumper.type1 = type1;
            // The scale child is named after its bumper, giving Bumper1Scale and Bumper2Scale.
            bumper.scaleObj = Make(o.name + "Scale", o);
            // Each bumper gets its own 0.2-second Bump clip.
            bumper.bumpClip = Clip("Bump", .2f);
            bumper.desiredVec = new Vector3(0, 0, 1);
            bumper.bumpListen = listener;
        }

        // The vignette's animation is also the last entry of the end trigger's endBlimpAnim.
        var vignette = Make("Vignette");
        var vignetteAnim = Anim(vignette, "VignetteOut", "VignetteOut2");
        // The drain, HumListener and HotAir all share this one TempBumpers animation.
        var tempBumpers = Anim(Make("TempBumpers"), "TempBumpersRaise");
        var hand = Make("Hand", active: false);
        Anim(hand, "HandDrop");
        var slowmo = Trigger("SlowmoZone", 0, 0, 2).AddComponent<SlowmoZone>();
        slowmo.pinballObj = ball;
        // The drain sits at z = -4. It receives the listener's GameObject here, not the
        // BumperListener component.
        var drain = Trigger("Drain", 0, 0, -4).AddComponent<RestartTrig>();
        drain.dollyScript = dolly;
        drain.vigAnim = vignetteAnim;
        drain.vigSource = Sound(vignette, "VignetteSound");
        drain.pinballObj = ball;
        drain.handObj = hand;
        drain.slowMoScript = slowmo;
        drain.tempBumpersAnim = tempBumpers;
        drain.bumperListener = listenerObj;

        // The overlay follows the main ball and its rotation, and gets a Ripple object.
        var ballOverlay = Make("BallOverlay");
        Paint<Renderer>(ballOverlay);
        var follow = ballOverlay.AddComponent<FollowBall>();
        follow.pinballObj = ball;
        follow.followRot = true;
        follow.rippleObj = Make("Ripple");

        var end = Trigger("EndTrigger", 0, 0, 6).AddComponent<EndGameTrig>();
        end.endBlimpAnim = new[] { Anim(Make("EndBlimp"), "HindenburgExplode"), vignetteAnim };
        // Prepend puts the main ball first, followed by Pinball2 to Pinball4.
        end.pinballs = extraBalls.Prepend(ball).ToArray();
        end.cams = new[] { mainCamera, endCamera };

        // The horse sits far off at x = 40. AnimHorse and the inactive Ragdoll are its children.
        var horse = Make("Horse", null, 40, 0, 0).AddComponent<HorseStart>();
        horse.animHorse = Make("AnimHorse", horse.gameObject);
        horse.ragdollObj = Make("Ragdoll", horse.gameObject, active: false);
        // The three parts, at x = 1, 0 and -1 and y = 1, have bodies and colliders. They stay
        // inactive in the hierarchy while Ragdoll is off.
        foreach (var (part, x) in new[] { ("HorseHead", 1f), ("HorseBody", 0f), ("HorseTail", -1f) })
        {
            var o = Make(part, horse.ragdollObj, x, 1, 0);
            o.AddComponent<Rigidbody>();
            o.AddComponent<BoxCollider>();
        }

        var spinner = Make("Spinner", null, 1.5f, 0, 3);
        spinner.AddComponent<Rigidbody>();
        Sound(spinner, "Whirr");
        spinner.AddComponent<SpinnyThing>();

        var lane = Trigger("LaneTrigger", -2, 0, 3).AddComponent<ChangeBallLayer>();
        // The lane changes layers: 8 on enter, 3 on exit. Player is put on layer 3, the exit
        // layer.
        lane.LayerOnEnter = 8;
        lane.LayerOnExit = 3;
        var player = Make("Player");
        player.tag = "Player";
        player.layer = 3;
        player.AddComponent<BoxCollider>();

        var wheel = Make("Wheel", null, 3, 0, 0);
        wheel.AddComponent<Rigidbody>();
        var wheelController = wheel.AddComponent<ExampleWheelController>();
        wheelController.acceleration = 200;
        wheelController.motionVectorRenderer = Paint<Renderer>(wheel);

        // HumListener is a trigger at z = -2.
        var hum = Trigger("HumListener", 0, 0, -2).AddComponent<HumListener>();
        var notes = Make("NotesPrompt", active: false);
        // HighNote and OriginalMusic are each one source shared by HumListener's and HotAir's
        // music arrays.
        var highNote = Sound(Make("HighNote"), "HighNote", 5, loop: true);
        var originalMusic = Sound(Make("OriginalMusic"), "OriginalTheme", 30);
        hum.rendNotes = Enumerable.Range(0, 5).Select(i => Paint<Renderer>(Make("Note" + i))).ToArray();
        hum.musicSources = new[] { highNote, originalMusic, Sound(Make("DavinciMusic"), "DavinciTheme", 20) };
        var davinci = Make("Davinci");
        hum.instance4Anim = Anim(davinci, "DavinciEnter");
        // The turn is 90 degrees a second about y. It starts disabled, so the engine calls its
        // Update only after a script enables it.
        var turning = davinci.AddComponent<AutoMoveAndRotate>();
        turning.degreesPerSecond = new Vector3(0, 90, 0);
        turning.enabled = false;
        hum.autoMoveNRotate = turning;
        hum.dollyScript = dolly;
        hum.otherBalls = extraBalls;
        hum.notesAnim = Anim(notes, "ProgAirExit");
        hum.slowScript = slowmo;
        hum.tempBumpersAnim = tempBumpers;

        // The HotAir crate trigger sits at x = 2 with a 0.5-second CrateHit source.
        var crate = Trigger("HotAir", 2, 0, 0);
        Sound(crate, "CrateHit", .5f);
        var hotAir = crate.AddComponent<HotAir>();
        hotAir.animals = new[] { Make("Sheep"), Make("Duck"), Make("Rooster") };
        hotAir.hotAirAnim = Anim(Make("Balloon"), "SheepEnter", "DuckEnter", "RoosterEnter", "HotAirTakeOff");
        hotAir.cageAnim = Anim(Make("Crate"), "CrateShake");
        // Labels starts inactive, and the three TextMesh labels are its children, so they stay
        // hidden until it turns on.
        var labels = Make("Labels", active: false);
        hotAir.labelAnim = Anim(labels, "ProgAirEnter");
        hotAir.progLabel = new[] { "SheepLabel", "DuckLabel", "RoosterLabel" }.Select(name =>
        {
            var label = Make(name, labels).AddComponent<TextMesh>();
            label.color = Color.grey;
            return label;
        }).ToArray();
        // Drone1 to Drone3 are 20-second loops. BackMusic is set to play on awake.
        hotAir.droneSources = Enumerable.Range(1, 3).Select(i => Sound(Make("Drone" + i), "Drone" + i, 20, loop: true)).ToArray();
        hotAir.backMusicSource = new[] { Sound(Make("BackMusic"), "BackingTrack", 60, loop: true, awake: true), highNote, originalMusic };
        hotAir.myNotes = notes;
        hotAir.myHum = hum;
        hotAir.vinylMusic = vinyl;
        hotAir.tempBumpers = tempBumpers;

        for (int i = 1; i <= 4; i++)
        {
            // The hum triggers sit at x = i - 2.5, giving -1.5, -0.5, 0.5 and 1.5, all at z =
            // -2.5.
            var note = SoundTrigger("HumTrigger" + i, i - 2.5f, -2.5f, "Hum" + i);
            note.sendsHum = true;
            note.myHumNum = i;
            note.myHumListen = hum;
        }
        // SoundTrigger sets bottomTrig to false, so the single bottom trigger switches it back on.
        SoundTrigger("BottomTrigger", 0, -3.5f, "SlideUp", "SlideDown").bottomTrig = true;
        SoundTrigger("WaterPlane", 0, 0, "Splash1", "Splash2", "Splash3").waterPlane = true;
    }

    /// <summary>
    /// Builds a trigger with a clipless source and one 0.5-second clip per name. Callers then set
    /// the flags that pick its role.
    /// </summary>
    static SoundTrig SoundTrigger(string name, float x, float z, params string[] clips)
    {
        var trigger = Trigger(name, x, 0, z).AddComponent<SoundTrig>();
        trigger.source = Sound(trigger.gameObject, null);
        trigger.slideClips = clips.Select(clip => Clip(clip, .5f)).ToArray();
        trigger.bottomTrig = false;
        return trigger;
    }
}
