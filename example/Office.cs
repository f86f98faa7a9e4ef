// The engine's part of the game: the assets, made once, and the office scene, built as the editor's scene
// file would create its objects and set their fields.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Office
{
    /// <summary>
    /// Made once in Start and kept in static fields, so every run of Build (each load of scene 0)
    /// reuses these same instances, and any state set on them carries over from one load to the
    /// next.
    /// </summary>
    static List<MiniTask_SO> tasks;
    static VolumeProfile profile;
    static Material liquidMaterial;
    static List<ItemSpritePair> itemSprites;

    public static void Start()
    {
        // Each npcName must equal the name of an NPC object Build creates, because NPCBase and
        // Henry look their task up by object name; Henry's empty item means only trash pickups can
        // finish his task.
        tasks = new List<MiniTask_SO>
        {
            Task("Simon", "USB", "My computer needs a USB stick.", "It exploded! I'm free!"),
            Task("Henry", "", "Pick up the trash?", "Spotless. Thanks!"),
            Task("Sarah", "Paper", "The printer has no paper.", "It prints! Thanks!"),
            Task("Tom", "Cup", "Where is my coffee cup?", "Coffee! Thanks!"),
        };
        profile = new VolumeProfile();
        profile.components.AddRange(new VolumeComponent[] { new FilmGrain(), new ColorAdjustments(), new PaniniProjection(), new ChromaticAberration(), new LensDistortion() });
        liquidMaterial = new Material();
        itemSprites = new List<ItemSpritePair>();
        // These names match the pickup objects Build places, and PlayerInteraction compares them
        // with the name of the object its ray hits.
        foreach (string item in new[] { "USB", "Paper", "Cup" })
            itemSprites.Add(new ItemSpritePair { itemName = item, itemSprite = new Sprite { name = item } });
        // The builder gets build index 0; LoadScene only marks it pending, and the Frame call
        // builds the scene and runs its first Awake, Start and Update, so the scene exists before
        // Program prints the first screen.
        Host.scenes.Clear();
        Host.scenes.Add(Build);
        SceneManager.LoadScene(0);
        Host.Frame();
    }

    static MiniTask_SO Task(string npcName, string item, string text, string finished)
    {
        // Sprite names carry the NPC and mood, which is how the screen text shows which picture
        // the dialogue uses.
        return new MiniTask_SO { name = npcName, npcName = npcName, requiredItem = item, taskDialogue = text, finishedDialogue = finished,
            happySprite = new Sprite { name = npcName + " happy" }, sadSprite = new Sprite { name = npcName + " sad" } };
    }

    // An object of the office floor: in a row along x, facing +z, with a box for the player's ray.
    static T Thing<T>(string name, float x, float size = 1f) where T : Component
    {
        GameObject thing = new GameObject(name, typeof(BoxCollider), typeof(T));
        // Things are spaced 3 apart along x and their boxes are at most 1 wide, so the boxes never
        // overlap and goto can aim at each one alone.
        thing.transform.localPosition = new Vector3(x, 1, 0);
        thing.GetComponent<BoxCollider>().size = new Vector3(size, size, size);
        T component = thing.GetComponent<T>();
        // Only Interactables get a label name; plain pickups such as the USB are labelled by their
        // object name instead.
        if (component is Interactables interactable)
            interactable.objectName = name;
        return component;
    }

    static T Ui<T>(string name, Component parent = null, bool active = true) where T : Component
    {
        GameObject element = new GameObject(name, typeof(RectTransform), typeof(T));
        // worldPositionStays false keeps the child's local layout rather than converting its world
        // position.
        if (parent != null)
            element.transform.SetParent(parent.transform, false);
        element.SetActive(active);
        return element.GetComponent<T>();
    }

    static List<AudioSource> Sounds(Component owner, int count, float volume)
    {
        List<AudioSource> sounds = new List<AudioSource>();
        // Sources are added to the owner's object and returned in creation order, so callers
        // assign them by index.
        for (int i = 0; i < count; i++)
            sounds.Add(owner.gameObject.AddComponent<AudioSource>());
        sounds.ForEach(sound => sound.volume = volume);
        return sounds;
    }

    static void Build()
    {
        // The camera sits at z 10, turned 180 degrees about y so it looks along -z at the row of
        // things at z 0; the MainCamera tag is what makes Camera.main return it.
        Camera camera = new GameObject("Main Camera", typeof(Camera)).GetComponent<Camera>();
        camera.gameObject.tag = "MainCamera";
        camera.transform.localPosition = new Vector3(0, 1, 10);
        camera.transform.localEulerAngles = new Vector3(0, 180, 0);

        InventoryFolder folder = Ui<InventoryFolder>("Inventory Folder");
        folder.player = camera.gameObject;
        folder.folderSpeed = 400f;
        List<AudioSource> sounds = Sounds(folder, 5, 1f);
        (folder.audioOpen, folder.audioClose, folder.audioSelect, folder.audioDeselect, folder.audioDrop) = (sounds[0], sounds[1], sounds[2], sounds[3], sounds[4]);
        // Each slot holds an item named "Item i"; Program's click command looks items up by these
        // names.
        for (int i = 0; i < 5; i++)
        {
            Image slot = Ui<Image>("Slot " + i, folder);
            slot.color = new Color(1f, 1f, 1f, .2f);
            ItemDragAndDrop item = Ui<ItemDragAndDrop>("Item " + i, slot);
            item.gameObject.AddComponent<Image>();
            item.inventoryManager = folder.gameObject;
            item.mainCamera = camera.transform;
            folder.inventoryItems[i] = item;
        }

        InfoCanvas info = Ui<InfoCanvas>("InfoCanvas", null, false);
        info.itemName = info.gameObject.AddComponent<TextMeshProUGUI>();
        // The ray, label and pickups live on the camera, so moving the camera with goto also moves
        // where the ray looks.
        PlayerInteraction player = camera.gameObject.AddComponent<PlayerInteraction>();
        (player.itemSprites, player.inventoryFolder, player.infoCanvas) = (itemSprites, folder, info);
        camera.gameObject.AddComponent<TempPlayerController>().inventoryFolder = folder;

        DialogueManager dialogue = Ui<DialogueManager>("DialogueManager");
        Image panel = Ui<Image>("Dialogue Panel", dialogue, false);
        dialogue.dialoguePanel = panel.gameObject;
        dialogue.profilePicture = Ui<Image>("Profile Picture", panel);
        dialogue.NPC_name = Ui<TextMeshProUGUI>("NPC Name", panel);
        dialogue.dialogueText = Ui<TextMeshProUGUI>("Dialogue Text", panel);

        AudioManager audio = Ui<AudioManager>("AudioManager");
        audio.npcMusics = Sounds(audio, 4, 0f);

        SceneDistorter distorter = Ui<SceneDistorter>("SceneDistorter");
        distorter.volume = distorter.gameObject.AddComponent<Volume>();
        distorter.volume.profile = profile;
        distorter.bgms = Sounds(distorter, 4, 0f).ToArray();
        distorter.bgms[0].volume = 1f;
        distorter.endIntensityFILMGR = 1f;
        distorter.endSaturationCOLADJ = -100;
        distorter.endDistancePANINI = 1f;
        distorter.endIntensityABER = 1f;
        distorter.endIntensityLENS = -.5f;

        // Two faders share this setup: the plain one starts inactive and goes to the Rewinder,
        // while the start one is active with isStartTransition set.
        TransitionToBlack transition = Ui<TransitionToBlack>("Transition To Black", null, false);
        TransitionToBlack start = Ui<TransitionToBlack>("Start Transition");
        start.isStartTransition = true;
        foreach (TransitionToBlack black in new[] { transition, start })
        {
            black.gameObject.AddComponent<Image>();
            // Host.Set writes by name, reaching non-public fields and the backing field of an
            // auto-property, as loading a scene file would.
            Host.Set(black, "Duration", 1f);
        }

        Rewinder rewinder = Ui<Rewinder>("Rewinder");
        Host.Set(rewinder, "transitionToBlack", transition);
        Host.Set(rewinder, "targetCamera", camera);
        RawImage display = Ui<RawImage>("Rewind Display", rewinder);
        // The display and blinking icon start hidden, and Program reports a rewind only while the
        // icon is active.
        display.enabled = false;
        Host.Set(rewinder, "rewindDisplay", display);
        Host.Set(rewinder, "blinkingIcon", Ui<Image>("Blinking Icon", rewinder, false));

        GameManager game = Ui<GameManager>("GameManager");
        // This is the same task list the NPCs read, whose finished flags GameManager clears when
        // its loop runs out.
        game.tasks = tasks;
        game.winScreen = Ui<Image>("Win Screen", null, false).gameObject;
        game.sceneDistorter = distorter;
        game.rewinder = rewinder;

        NPCBase simon = Thing<NPCBase>("Simon", 0);
        Henry henry = Thing<Henry>("Henry", 3);
        // Two, matching the two Trash objects built below, each pointing at this Henry.
        henry.trashCount = 2;
        NPCBase sarah = Thing<NPCBase>("Sarah", 6);
        // Tom needs no reference: his task finishes when he is talked to while the held item is
        // "Cup".
        Thing<NPCBase>("Tom", 9);
        Thing<ComputerTask>("Computer", 12).targetNPC = simon;
        Thing<SarahStationary>("Printer", 15).targetNPC = sarah;
        LightSwitch lightSwitch = Thing<LightSwitch>("Light Switch", 18);
        lightSwitch.roomLight = Ui<Light>("Room Light");
        lightSwitch.usbObject = Thing<MeshRenderer>("USB", 21, .3f).gameObject;
        Thing<MeshRenderer>("Paper", 24, .3f);
        LiquidSim cup = Thing<LiquidSim>("Cup", 27, .3f);
        Host.Set(cup, "planeCenter", cup.transform);
        Host.Set(cup, "liquidMaterial", liquidMaterial);
        Host.Set(cup, "liquidContainer", cup.gameObject.AddComponent<MeshRenderer>());
        // Doors continue the row at x 30, 33 and 36, between the cup at 27 and the trash at 39.
        string[] doors = { "Door", "Office Door", "Boss Door" };
        for (int i = 0; i < doors.Length; i++)
        {
            OpenableDoor door = Thing<OpenableDoor>(doors[i], 30 + 3 * i);
            door.isOfficeRoom = i == 1;
            door.isBossesDoor = i == 2;
            new GameObject(doors[i] + " Panel").transform.SetParent(door.transform, false);
        }
        Thing<TrashPickup>("Trash 1", 39).henryNpc = henry;
        Thing<TrashPickup>("Trash 2", 42).henryNpc = henry;
    }
}
