// The example does the engine's part: it loads the game's scene (build index 0), runs the frames at
// 60 a second and takes the engine's input, its event system and its animation events from standard
// input, one command a line, until the end of input or Application.Quit.
using System;
using System.Globalization;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Registers the scene, loads build index 0, then turns each line of standard input into one
// command for Run and prints a status line after each command that succeeds. A line whose command
// throws, such as a bad number, an unknown key name or an object Named cannot find, is reported
// and skipped with no status line. The loop stops at the end of input or once Engine.QuitRequested
// is set.
GameScene.Register();
SceneManager.LoadScene(0);
Console.WriteLine("Commands: N [KEY ...] | click NAME | press NAME | release NAME | stick X | mouse X Y | send NAME METHOD [ARG] | play NAME");
string line;
// QuitRequested is tested before ReadLine, so once a quit is asked for, no further line is read.
while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
{
    // Runs of spaces count as one separator, so a blank or all-space line gives no words and is
    // skipped.
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    try
    {
        Run(words);
    }
    catch (Exception e)
    {
        // The continue skips Status, so a failed command prints only this message.
        Console.WriteLine($"Not a command: '{line}' ({e.Message})");
        continue;
    }

    Status();
}

// Invariant culture makes "0.5" parse the same in every locale; text that is not a number throws,
// and the loop reports it.
static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

// Scene objects are searched first, so a prefab is reached only while no live object has its name.
static GameObject Named(string name) =>
    GameObject.Find(name) ?? (GameScene.Prefabs.TryGetValue(name, out var p) ? p : throw new ArgumentException("no object " + name));

static void Run(string[] w)
{
    switch (w[0])
    {
        // A leading integer is a frame count and each further word is a KeyCode name, matched
        // case-insensitively and held for all those frames: "30 D Space" runs 30 frames holding D
        // and Space.
        case var n when int.TryParse(n, out var frames):
            Engine.Frames(frames, w.Skip(1).Select(k => Enum.Parse<KeyCode>(k, true)).ToArray());
            break;
        case "click":
            // Only the Button's onClick listeners run; the touch buttons Left, Right, Jump and
            // Dash are driven by press and release.
            Named(w[1]).GetComponent<Button>().onClick.Invoke();
            break;
        case "press":
            // The first component with the handler interface gets an empty PointerEventData; on a
            // touch button this is ButttonE, whose isDown stays true until release.
            Named(w[1]).GetComponent<IPointerDownHandler>().OnPointerDown(new PointerEventData());
            break;
        case "release":
            Named(w[1]).GetComponent<IPointerUpHandler>().OnPointerUp(new PointerEventData());
            break;
        case "stick":
            // The value stays set across later frames until the next stick command.
            Named("Joystick").GetComponent<Joystick>().Horizontal = Number(w[1]);
            break;
        case "mouse":
            Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0);
            break;
        // Three words send with no argument; otherwise the fourth word is the argument and any
        // further words are ignored.
        case "send" when w.Length == 3:
            Named(w[1]).SendMessage(w[2]);
            break;
        case "send":
            var target = Named(w[1]);
            // The parameter type decides the conversion: "send 延乔 JiaHuan 0.25" finds
            // back.JiaHuan(float) and passes 0.25f, while a GameObject or Transform parameter
            // takes an object name.
            var type = Engine.ParameterType(target, w[2]) ?? throw new ArgumentException("no method " + w[2]);
            target.SendMessage(w[2], type == typeof(GameObject) ? Named(w[3])
                : type == typeof(Transform) ? Named(w[3]).transform
                : Convert.ChangeType(w[3], type, CultureInfo.InvariantCulture));
            break;
        case "play":
            var director = Named(w[1]).GetComponent<PlayableDirector>();
            director.Play(director.playableAsset);
            break;
        default:
            throw new ArgumentException("unknown command");
    }
}

static void Status()
{
    // A missing Enemy converts to false and prints "gone".
    var player = GameObject.Find("Player");
    var health = player.GetComponent<HealthController>();
    var enemy = GameObject.Find("Enemy");
    Console.WriteLine($"t={Time.time:0.00}s player={player.transform.position} hp={health.Health}/{health.HealthSlider.maxValue} " +
                      $"coins={player.GetComponent<PlayerMovement>().coin} timer='{GameObject.Find("Timer").GetComponent<Text>().text}' " +
                      $"task='{GameObject.Find("Task").GetComponent<Text>().text}' enemy={(enemy ? enemy.GetComponent<HealthController>().Health.ToString() : "gone")}");
}
