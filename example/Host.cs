// The start: opens StartMenu, then runs the frames and takes a player's input as typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Turns text commands into game input and reports back. Each command runs frames or delivers one
/// input, then returns the text to print. A success returns an empty string, and a failure returns
/// a line ending in a newline.
/// </summary>
public static class Host
{
    /// <summary>
    /// Reads commands until standard input ends or something sets Engine.quit. Replies are written
    /// without an added line break, since each non-empty reply already ends in its own newline.
    /// </summary>
    public static void Main()
    {
        Boot();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Console.Write(Run(line));
        }
    }

    // The first scene is built at the end of one frame, and its scripts start in the next.
    public static void Boot()
    {
        // Scenes must be registered before any load, since the frame that loads a scene looks up
        // its builder by name in Engine.scenes.
        Scenes.Register();
        SceneManager.LoadScene("StartMenu");
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>
    /// The pieces, split on spaces with empty ones dropped, are matched as a list pattern. Extra or
    /// missing words, or numbers that fail to parse in the invariant culture, fall through to the
    /// unknown-command reply.
    /// </summary>
    public static string Run(string line)
    {
        switch (line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            case ["wait", string seconds] when float.TryParse(seconds, CultureInfo.InvariantCulture, out float s):
                // Seconds become a count of fixed steps. For example, wait 1 at a step of 0.02
                // runs 50 frames, while wait 0.005 rounds to 0 and runs none.
                for (int frame = (int)Math.Round(s / Engine.deltaTime); frame > 0; frame--)
                {
                    Engine.Frame();
                }
                return "";
            case ["click", string name]:
                // Takes the first shown object of that name that has a Button, so a same-named
                // object without one does not hide a later button. A non-interactable button is
                // reported as missing.
                Button button = Engine.Shown.Where(g => g.name == name).Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null);
                if (button == null || !button.interactable)
                {
                    return "no button " + name + " to press\n";
                }
                // Call prints an exception from the handler to standard error, and the command
                // loop goes on.
                Engine.Call(button.onClick);
                return "";
            // A pad word such as Left or RightUp names the object Move plus the pad. If no shown
            // object has that name, the command falls to unknown.
            case [string verb and ("press" or "release"), string pad] when GameObject.Find("Move" + pad) is GameObject padObject:
                Engine.Call(() =>
                {
                    if (verb == "press")
                    {
                        padObject.GetComponent<IPointerDownHandler>().OnPointerDown(new PointerEventData());
                    }
                    else
                    {
                        padObject.GetComponent<IPointerUpHandler>().OnPointerUp(new PointerEventData());
                    }
                });
                return "";
            // The point is in world units and is turned into pixels by the camera. For example,
            // with the camera at 0,0, world 1,0 becomes 528,270. Tap then runs one frame with the
            // touch down.
            case ["tap", string x, string y] when Camera.main != null
                && float.TryParse(x, CultureInfo.InvariantCulture, out float worldX) && float.TryParse(y, CultureInfo.InvariantCulture, out float worldY):
                Engine.Tap(Camera.main.WorldToScreenPoint(new Vector3(worldX, worldY, 0)));
                return "";
            case ["look"]:
                return Look();
            default:
                return "unknown command: " + line + "\n";
        }
    }

    // The screen as text: what is in the scene, every text shown, the bars and the buttons.
    static string Look()
    {
        StringBuilder screen = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
        string buttons = "";
        foreach (GameObject shown in Engine.Shown)
        {
            HPControl hp = shown.GetComponent<HPControl>();
            if (hp != null)
            {
                // The object tagged Player is printed as hero, and every other object by its name.
                screen.Append((shown.tag == "Player" ? "hero" : shown.name) + " at " + At(shown) + " HP " + hp.hp + "/" + hp.maxHP + "\n");
            }
            if (shown.GetComponent<AttackUp>() != null || shown.GetComponent<SpeedUp>() != null)
            {
                screen.Append(shown.name + " at " + At(shown) + "\n");
            }
            if (shown.GetComponent<Text>() is Text text && text.text != "")
            {
                // Markup tags in angle brackets are stripped, so only the shown words are printed.
                screen.Append(shown.name + ": " + Regex.Replace(text.text, "<[^>]*>", "") + "\n");
            }
            // Every Image except the marker's is read as a bar, and its fill is printed with two
            // decimals.
            if (shown.GetComponent<Image>() is Image bar && shown.GetComponent<MarkerShow>() == null)
            {
                screen.Append(shown.name + " fill " + bar.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + "\n");
            }
            if (shown.GetComponent<Button>() is Button button)
            {
                // Buttons are gathered here and printed last on one line, with (off) after any
                // button that is not interactable.
                buttons += " " + shown.name + (button.interactable ? "" : " (off)");
            }
            if (shown.name == "UnatkableBuff")
            {
                screen.Append("UnatkableBuff shown\n");
            }
        }
        if (MarkerShow.markerActor != null)
        {
            screen.Append("marker under " + MarkerShow.markerActor.name + " at " + At(MarkerShow.markerActor) + "\n");
        }
        return screen.Append("buttons:" + buttons + "\n").ToString();
    }

    /// <summary>
    /// Prints two decimals with a dot, whatever the culture, for example 1.50,-2.00.
    /// </summary>
    static string At(GameObject shown) => string.Format(CultureInfo.InvariantCulture, "{0:0.00},{1:0.00}", shown.transform.position.x, shown.transform.position.y);
}
