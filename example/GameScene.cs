// The host's part: builds the scene that the editor would load for a mode, then runs its frames,
// turns each command into input and tells what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Owns the whole scene for its lifetime: the constructor resets Engine's statics, so building a
/// second GameScene empties the first one's scene.
/// </summary>
public class GameScene
{
    public readonly GameController controller;
    public readonly ModeController modeController;
    public readonly GameObject player;
    readonly bool device;

    public GameScene(string mode, bool device)
    {
        // Must come before any GameObject is built, since each GameObject adds itself to
        // Engine.scene as it is made and Reset would drop it.
        Engine.Reset();
        // A new process starts with the game's statics clear; so does each scene built here.
        GameController.showReplyCams = GameController.isreplay = false;
        HowBouncy.isplus_ten = HowBouncy.istarget = HowBouncy.isclok = HowBouncy.miss = false;
        this.device = device;
        Application.isEditor = !device;
        // GUI.Clicked flips the mouse y against this height, so a click at y 700 lands on GUI row
        // 100.
        Screen.width = 1280;
        Screen.height = 800;
        Constants.CURRENT_MODE = mode;
        // Reset has just cleared PlayerPrefs, so both settings are set on again here.
        PlayerPrefs.SetString(Constants.MUSIC, "ON");
        PlayerPrefs.SetString(Constants.SOUND, "ON");

        // Camera.main finds this object by its tag, and HowBouncy reaches GameController through
        // Camera.main, so the tag and GameController must stay on the same object.
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 2.860605f, 16.5f);
        controller = camera.AddComponent<GameController>();
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        controller.smoothFollow = camera.AddComponent<SmoothFollow>();
        new GameObject("BgMusic").AddComponent<AudioSource>();

        controller.modeController = new GameObject("ModeController") { tag = "ModeController" };
        modeController = controller.modeController.AddComponent<ModeController>();
        modeController.GameOverPanel = new GameObject("GameOverPanel");
        modeController.GameOverPanel.SetActive(false);

        // Seven spawn points facing the goal, from 18 to 30 in front of it.
        controller.spawnPoints = new Transform[7];
        // Point i sits at x = -9 + 3i, and z cycles through 18, 24 and 30: i = 0 gives (-9, 18), i
        // = 1 gives (-6, 24) and i = 5 gives (6, 30).
        for (int i = 0; i < 7; i++)
        {
            controller.spawnPoints[i] = new GameObject("spawn" + i).transform;
            controller.spawnPoints[i].position = new Vector3(-9 + 3 * i, 0.11f, 24 + 6 * (i % 3 - 1));
        }
        // The ball is a prefab, not a part of the scene; it starts at the middle spawn point.
        controller.ball = new GameObject("ball");
        // The GameObject constructor put the ball in the scene; taking it out keeps its behaviours
        // out of Engine's frames, while a copy made by Instantiate joins the scene through that
        // constructor.
        Engine.scene.Remove(controller.ball);
        controller.ball.transform.position = new Vector3(0, 0.11f, 24);
        controller.ball.AddComponent<Rigidbody>();
        controller.ball.AddComponent<HowBouncy>();
        // RotateAround stays off until the kick, and HowBouncy counts a contact as a miss only
        // while RotateAround is on.
        controller.ball.AddComponent<RotateAround>().enabled = false;
        player = controller.player = new GameObject("player");
        player.transform.position = new Vector3(-1, 0.11f, 20);
        player.AddComponent<PlayerAnimation>();
        controller.dirArrow = controller.directrionIndication = new GameObject("arrow");

        // The goal line is z = 54.5; each mode's scene shows its own targets.
        controller.clok = Target("clok", 2, 2, mode == "TimeAttackMode");
        controller.target = Target("target", 0, 1.5f, mode != "TimeAttackMode");
        controller.med_target = Target("med_target", -2.5f, 2, mode == "TargetMode");
        controller.small_target = Target("small_target", 3, 2.5f, mode == "TargetMode");
        controller.plus_ten = Target("plus_ten", 1, 2, mode == "RandomMode");
        // A surface that is no target: a hit on it takes HowBouncy's miss branch.
        new GameObject("ground");

        controller.timeGoTex = Enumerable.Range(0, 4).Select(i => new Texture("timeGoTex" + i, 256, 256)).ToArray();
        controller.wind_left = new Texture("wind_left", 128, 64);
        controller.wind_rite = new Texture("wind_rite", 128, 64);
        controller.replay_btn = new Texture("replay_btn", 96, 96);
        controller.replay_small = new Texture("replay_small", 96, 96);
        controller.replay_large = new Texture("replay_large", 400, 200);
        controller.left_cam = new Texture("left_cam", 120, 80);
        controller.top_cam = new Texture("top_cam", 120, 80);
        controller.rite_cam = new Texture("rite_cam", 120, 80);
        controller.guiSkin = new GUISkin { customStyles = Enumerable.Range(0, 13).Select(i => new GUIStyle()).ToArray() };
        controller.contentStyle = controller.contentCenterStyle = controller.labelStyle = new GUIStyle();
        controller.gpause = new AudioClip { name = "gpause" };
        controller.startCroudSound = new AudioClip { name = "startCroudSound" };
        controller.shortWhistle = new AudioClip { name = "shortWhistle" };
        controller.longWhistle = new AudioClip { name = "longWhistle" };
        controller.kick = new AudioClip { name = "kick" };
        controller.uiText = new GameObject("uiText").AddComponent<Text>();
    }

    GameObject Target(string name, float x, float y, bool shown)
    {
        GameObject target = new GameObject(name);
        target.transform.position = new Vector3(x, y, 54.5f);
        target.SetActive(shown);
        return target;
    }

    // Runs one command and returns what the screen shows after it, or a one-line complaint.
    public string Do(string line)
    {
        // The command key is the first word, a slash and the count of words after it: "swipe 100
        // 200 600 500 0.3" gives "swipe/5", so a wrong count falls to the default case.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
        string command = words.Length == 0 ? "" : words[0] + "/" + numbers.Length;
        // Array Contains compares with float.Equals, which does find NaN; key and hit take a name,
        // so their word may be something other than a number.
        if (numbers.Contains(float.NaN) && !command.StartsWith("key") && !command.StartsWith("hit"))
            return "not a number in: " + line;
        AudioSource.played.Clear();
        switch (command)
        {
            case "wait/1":
                // Run rounds to whole frames: 1 second at 0.02 is 50 frames.
                Engine.Run(numbers[0]);
                break;
            case "swipe/5":
                Vector3 from = new Vector3(numbers[0], numbers[1], 0), to = new Vector3(numbers[2], numbers[3], 0);
                // For 0.3 seconds at 0.02 this gives 15: one Began frame, 14 Moved frames at i/15
                // of the way, then an Ended frame at the end point; a length that rounds to 0
                // still gives 1, so the swipe is a Began and an Ended with no move.
                int frames = Math.Max(1, Mathf.FloorToInt(numbers[4] / Time.deltaTime + 0.5f));
                Press(TouchPhase.Began, from);
                for (int i = 1; i < frames; i++)
                    Press(TouchPhase.Moved, Vector3.Lerp(from, to, (float)i / frames));
                Press(TouchPhase.Ended, to);
                break;
            case "click/2":
                Press(TouchPhase.Began, new Vector3(numbers[0], numbers[1], 0));
                Press(TouchPhase.Ended, new Vector3(numbers[0], numbers[1], 0));
                break;
            case "key/1" when words[1] == "escape":
                Input.keyDown = KeyCode.Escape;
                Engine.Frame();
                break;
            case "hit/1":
                // Engine.scene.Find ignores whether an object is active and takes the first object
                // with that name.
                GameObject touched = Engine.scene.Find(o => o.name == words[1]);
                if (touched == null || controller.soccerBall == null)
                    return touched == null ? "no object named " + words[1] : "no ball yet";
                // The contact goes to every behaviour on the ball; the frame after it lets
                // ModeController.Update and the other behaviours read HowBouncy's flags.
                controller.soccerBall.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = touched });
                Engine.Frame();
                break;
            default:
                return "unknown command: " + line + " (wait S, swipe X1 Y1 X2 Y2 S, click X Y, key escape, hit NAME)";
        }
        return Show();
    }

    // One frame of a finger on a device, or of the mouse in the editor.
    void Press(TouchPhase phase, Vector3 position)
    {
        if (device)
            Input.SetTouch(phase, position);
        else
        {
            Input.mousePosition = position;
            Input.mouseButtonDown = phase == TouchPhase.Began;
            Input.mouseButtonUp = phase == TouchPhase.Ended;
        }
        // Engine clears this input after the frame, so each press lasts exactly one frame.
        Engine.Frame();
    }

    string Show()
    {
        string ball = controller.soccerBall == null ? "none yet" : controller.soccerBall.position + " velocity " + controller.soccerBall.GetComponent<Rigidbody>().velocity;
        // GUI.drawn holds only what the last frame's OnGUI calls drew, because Engine clears it
        // each frame.
        return "screen: " + string.Join("; ", GUI.drawn) + (modeController.GameOverPanel.activeSelf ? "; GameOverPanel" : "")
            + "\nsounds: " + string.Join(", ", AudioSource.played)
            + $"\nscore {GameController.score}, time left {modeController.timeLeft:F2}"
            + "\nball " + ball;
    }
}
