// The start: does the engine's part (the scene, the frame loop, typed lines as key presses and clicks)
// and prints what the player sees after each line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Office.Start();
        Console.WriteLine(Screen());
        // Reads commands until end of input; a failing command, such as an unknown name or key,
        // prints its exception message after "? " and the loop goes on.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            try
            {
                Console.WriteLine(Do(line));
            }
            catch (Exception e)
            {
                Console.WriteLine("? " + e.Message);
            }
        }
    }

    public static GameObject Find(string name)
    {
        // Matches on name alone with no check of activity; the first match wins, and no match
        // gives null.
        return Host.objects.Find(o => o.name == name);
    }

    public static string Do(string line)
    {
        // Splits only at the first space, so an argument keeps its spaces, as in "goto Office
        // Door".
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "goto":
                Transform eye = Camera.main.transform;
                // "goto Printer" puts the camera at (15, 1, 1.5) facing -z toward the printer at
                // (15, 1, 0), well inside the 3-unit interaction ray.
                eye.position = Find(argument).transform.position + new Vector3(0, 0, 1.5f);
                eye.eulerAngles = new Vector3(0, 180, 0);
                break;
            case "press":
                // Parsing ignores case, so "press tab" gives KeyCode.Tab; the key counts only
                // during the one Frame run after the switch.
                Host.Press(Enum.Parse<KeyCode>(argument, true));
                break;
            case "click":
                // "click 2 right" right-clicks Item 2, and any argument not ending in right is a
                // left click.
                PointerEventData.InputButton button = argument.EndsWith("right") ? PointerEventData.InputButton.Right : PointerEventData.InputButton.Left;
                Host.Click(Find("Item " + argument.Split(' ')[0]), button);
                break;
            case "wait":
                // Runs frames 1 up to below seconds × 60, and the Frame after the switch adds one,
                // so "wait 1" gives 59 + 1 = 60 frames, one second at 1/60 s each.
                for (int frame = 1; frame < float.Parse(argument, CultureInfo.InvariantCulture) * 60; frame++)
                    Host.Frame();
                break;
            case "inspect":
                // Lists every public field and property of each component with its value, joining
                // lists with commas, and returns without running a frame.
                return string.Join("\n", Find(argument).components.SelectMany(c =>
                    c.GetType().GetFields().Select(f => (f.Name, Value: f.GetValue(c)))
                    .Concat(c.GetType().GetProperties().Select(p => (p.Name, Value: p.GetValue(c))))
                    .Select(m => c.GetType().Name + "." + m.Name + " = " + (m.Value is IList list ? string.Join(", ", list.Cast<object>()) : m.Value))));
            default:
                return "commands: goto NAME, press KEY, click N left|right, wait SECONDS, inspect NAME";
        }
        // Every command except inspect and the help text advances exactly one more frame before
        // the screen is read.
        Host.Frame();
        return Screen();
    }

    // What the player sees.
    public static string Screen()
    {
        List<string> lines = new List<string>();
        InfoCanvas info = Find("InfoCanvas").GetComponent<InfoCanvas>();
        if (info.gameObject.activeSelf)
            lines.Add("label: " + info.itemName.text);
        DialogueManager dialogue = DialogueManager.Instance;
        if (dialogue.dialoguePanel.activeSelf)
            lines.Add("dialogue: " + dialogue.NPC_name.text + " [" + dialogue.profilePicture.sprite.name + "] " + dialogue.dialogueText.text);
        InventoryFolder folder = Find("Inventory Folder").GetComponent<InventoryFolder>();
        float x = folder.GetComponent<RectTransform>().anchoredPosition.x;
        // By folder x: at or below minChange it is open, at or above maxChange closed, and in
        // between sliding; each slot shows its item name, with * when equipped.
        lines.Add("inventory " + (x <= folder.minChange ? "open" : x >= folder.maxChange ? "closed" : "sliding") + ":"
            + string.Concat(folder.inventoryItems.Select(item => " [" + item.ItemName + (item.equipped ? "*" : "") + "]")));
        lines.Add("held: " + Camera.main.GetComponent<PlayerInteraction>().GetCurItem() + "   NPCs freed: " + GameManager.Instance.npcsFreed);
        SceneDistorter distorter = GameManager.Instance.sceneDistorter;
        distorter.volume.profile.TryGet(out FilmGrain grain);
        lines.Add($"picture: level {distorter.currentDistortion}, film grain {grain.intensity.value:0.##}");
        // One line per active fader, giving its Image alpha.
        foreach (GameObject black in Host.objects.Where(o => o.activeInHierarchy && o.GetComponent<TransitionToBlack>() != null))
            lines.Add($"screen: black {black.GetComponent<Image>().color.a:0.##}");
        if (Find("Blinking Icon").activeSelf)
            lines.Add("screen: rewinding, frame " + (Find("Rewind Display").GetComponent<RawImage>().texture as RenderTexture).renderedFrame);
        if (GameManager.Instance.winScreen.activeSelf)
            lines.Add("screen: YOU WIN");
        return string.Join("\n", lines);
    }
}
