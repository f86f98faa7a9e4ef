/*
 * Drives the game through text commands such as goto, press, click and wait, and checks the screen
 * text that each command returns together with the states of objects, tasks and audio.
 * Office.Start runs before each test to build the scene. Parallel runs are turned off because the
 * tests share static state, such as Host.objects, GameManager.Instance and PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    public JobTests()
    {
        Office.Start();
    }

    /// <summary>
    /// ToList makes every command run in order, since Last over a Select on an array can evaluate
    /// only the final element; only the last command's output is returned, and passing no commands
    /// makes Last throw.
    /// </summary>
    static string Do(params string[] lines) => lines.Select(Program.Do).ToList().Last();
    static GameObject Find(string name) => Program.Find(name);
    static GameManager Game => GameManager.Instance;

    [Fact]
    public void LabelShowsWhatThePlayerLooksAtFacingTheCamera()
    {
        Assert.Contains("label: locked", Do("goto Office Door"));
        Assert.Contains("label: Paper", Do("goto Paper"));
        Assert.Equal(Camera.main.transform.forward.ToString(), Find("InfoCanvas").transform.forward.ToString());
    }

    [Fact]
    public void PickingUpFillsTheFirstFreeSlotAndAFullFolderRefuses()
    {
        Assert.Contains("inventory closed: [Paper] []", Do("goto Paper", "press E"));
        Assert.False(Find("Paper").activeSelf);
        // Paper already holds the first of the five slots, so four stones fill the rest and the
        // Cup pickup must be refused, leaving the Cup active.
        for (int i = 0; i < 4; i++)
            Find("Inventory Folder").GetComponent<InventoryFolder>().TryAddItem("Stone", null, null);
        Do("goto Cup", "press E");
        Assert.True(Find("Cup").activeSelf);
    }

    [Fact]
    public void TabSlidesTheFolderOpenAndShut()
    {
        InventoryFolder folder = Find("Inventory Folder").GetComponent<InventoryFolder>();
        Assert.Contains("inventory open", Do("press Tab", "press Tab", "wait 0.3"));
        Assert.True(folder.audioOpen.isPlaying);
        Assert.Contains("inventory closed", Do("press Tab", "wait 0.3"));
        Assert.True(folder.audioClose.isPlaying);
    }

    [Fact]
    public void LeftClickEquipsAndUnequips()
    {
        // The asterisk marks the equipped slot: clicking the empty slot 3 equips nothing, then
        // clicking slot 0 equips the Paper.
        Assert.Contains("[Paper*] [Cup] [] [] []\nheld: Paper", Do("goto Paper", "press E", "goto Cup", "press E", "click 3 left", "click 0 left"));
        Assert.Contains("[Paper] [Cup*]", Do("click 1 left"));
        // Clicking the equipped slot again unequips it, so held is left blank and the Cup is
        // hidden again.
        Assert.Contains("[Paper] [Cup] [] [] []\nheld:  ", Do("click 1 left"));
        Assert.False(Find("Cup").activeSelf);
    }

    [Fact]
    public void RightClickDropsTheItemAndTheSlotTakesItAgain()
    {
        Assert.Contains("[] [] [] [] []\nheld:  ", Do("goto Paper", "press E", "click 0 left", "click 0 right"));
        Assert.NotNull(Find("Paper").GetComponent<Rigidbody>());
        // The dropped item must keep its world position while the player walks away, and picking
        // it up puts it back into the first slot.
        Vector3 dropped = Find("Paper").transform.position;
        Do("goto Simon");
        Assert.Equal(dropped.ToString(), Find("Paper").transform.position.ToString());
        Assert.Contains("[Paper*] []", Do("goto Paper", "press E", "click 0 left"));
    }

    [Fact]
    public void TalkingShowsTheDialogueForFiveSeconds()
    {
        Assert.Contains("dialogue: Simon [Simon sad] My computer needs a USB stick.", Do("goto Simon", "press E"));
        // At 5.1 seconds the five-second display has already ended.
        Assert.DoesNotContain("dialogue", Do("wait 5.1"));
    }

    [Fact]
    public void TheRightItemFreesTheNpcAndTheWrongOneOnlyTalks()
    {
        // The Cup is the wrong item for Simon, so he only talks and stays sad, while the same Cup
        // frees Tom.
        Assert.Contains("[Simon sad]", Do("goto Cup", "press E", "click 0 left", "goto Simon", "press E"));
        Assert.Contains("NPCs freed: 1", Do("goto Tom", "press E", "wait 1"));
        Assert.Contains("[Tom happy] Coffee! Thanks!", Program.Screen());
        Assert.Equal(1f, AudioManager.Instance.npcMusics[0].volume);
        Assert.Equal(0f, AudioManager.Instance.npcMusics[1].volume);
    }

    [Fact]
    public void TheLightSwitchTurnsTheLightOnAndShowsTheUsbOnce()
    {
        Do("goto Light Switch", "press E");
        Assert.True(Find("Room Light").GetComponent<Light>().enabled);
        // The USB is hidden by hand, so a second switch press leaving it hidden shows that it
        // appears only once.
        Find("USB").SetActive(false);
        Do("press E");
        Assert.False(Find("USB").activeSelf);
    }

    [Fact]
    public void TheComputerExplodesOnceSimonIsFreed()
    {
        Do("goto Computer", "press E");
        Assert.Null(Find("Computer").GetComponent<ParticleSystem>());
        // The second press hands over the USB; the count of 50 and the stopped state match
        // VFXExplosion's Start with its default count.
        Do("goto Light Switch", "press E", "goto USB", "press E", "click 0 left", "goto Computer", "press E", "press E");
        Assert.True(Game.GetTask("Simon").isTaskFinished);
        Assert.Equal(50, Find("Computer").GetComponent<ParticleSystem>().particleCount);
        Assert.False(Find("Computer").GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void DoorsOpenOnlyWhenAllowed()
    {
        // Only the plain Door may open, since Simon's task is unfinished and no NPCs are freed;
        // its panel turns to -90 degrees within one second, checked to 3 decimal places.
        Do("goto Office Door", "press E", "goto Boss Door", "press E", "goto Door", "press E", "wait 1");
        Assert.Equal(-90f, Find("Door Panel").transform.localEulerAngles.y, 3);
        Assert.False(Find("Door").GetComponent<BoxCollider>().enabled);
        Assert.Equal(0f, Find("Office Door Panel").transform.localEulerAngles.y);
        Game.GetTask("Simon").isTaskFinished = true;
        // The short wait lets the label refresh after the task flag was set directly.
        Assert.Contains("label: open door", Do("goto Office Door", "wait 0.1"));
        Do("press E", "wait 1");
        Assert.Equal(-90f, Find("Office Door Panel").transform.localEulerAngles.y, 3);
    }

    [Fact]
    public void CollectingAllTheTrashFreesHenry()
    {
        // Henry is freed only when both pieces of trash are collected, so one piece still leaves
        // the count at 0.
        Assert.Contains("NPCs freed: 0", Do("goto Henry", "press E", "goto Trash 1", "press E"));
        Assert.False(Find("Trash 1").activeSelf);
        Assert.False(Game.GetTask("Henry").isTaskFinished);
        Assert.Contains("NPCs freed: 1", Do("goto Trash 2", "press E"));
    }

    [Fact]
    public void SarahsStationaryHandsTheItemToSarah()
    {
        Assert.Contains("dialogue: Sarah [Sarah happy]", Do("goto Paper", "press E", "click 0 left", "goto Printer", "press E"));
        Assert.Null(SarahStationary.lastInteracted);
    }

    [Fact]
    public void CarriedLiquidTiltsAndSettles()
    {
        Material liquid = Find("Cup").GetComponent<MeshRenderer>().material;
        Do("goto Cup", "press E", "click 0 left", "wait 5", "goto Simon");
        // Carrying the cup while moving tilts the liquid plane's y below .99, and ten idle seconds
        // bring it back above .999.
        Assert.True(liquid.GetVector("_ABCD_Plane").y < .99f);
        Do("wait 10");
        Assert.True(liquid.GetVector("_ABCD_Plane").y > .999f);
    }

    [Fact]
    public void ThePictureDegradesLevelByLevel()
    {
        Game.loopDuration = 8f;
        Game.sceneDistorter.fadeDuration = .99f;
        Assert.Contains("picture: level 1, film grain 0.33", Do("wait 3.1"));
        Game.sceneDistorter.volume.profile.TryGet(out LensDistortion lens);
        Assert.Equal(-.5f / 3, lens.intensity.value, 4);
        Assert.Equal(1f, Game.sceneDistorter.bgms[1].volume);
    }

    [Fact]
    public void TheLoopRewindsAndReloadsTheScene()
    {
        Game.loopDuration = 4f;
        // A capture interval of 10 frames is set before the shortened four-second loop, so the
        // rewind starts exactly when the wait reaches 4 seconds.
        Host.Set(Game.rewinder, "captureFrameInterval", 10);
        Do("goto Trash 1", "press E", "goto Trash 2", "press E");
        Assert.Contains("screen: rewinding", Do("wait 4"));
        Assert.False(Game.GetTask("Henry").isTaskFinished);
        // After the rewind, the reloaded scene shows no freed NPCs, level 0 and a black screen,
        // and the trash is back.
        Assert.Contains("NPCs freed: 0\npicture: level 0, film grain 0\nscreen: black", Do("wait 2"));
        Assert.True(Find("Trash 1").activeSelf);
    }

    [Fact]
    public void TheSceneStartsBehindBlackThatFadesOut()
    {
        Assert.Contains("screen: black 0.98", Program.Screen());
        // The black cover is gone after 1.1 seconds and its canvas is destroyed.
        Assert.DoesNotContain("screen", Do("wait 1.1"));
        Assert.False(Host.objects.Exists(o => o.name == "TransitionCanvas"));
    }

    [Fact]
    public void MasterVolumeComesFromTheSavedSettingClamped()
    {
        PlayerPrefs.SetFloat("mainVolume", 3f);
        Office.Start();
        // The saved 3 must come out as a volume of 1; the setting is reset because PlayerPrefs
        // persists between tests.
        PlayerPrefs.SetFloat("mainVolume", 1f);
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void TheBossDoorWinsWithFourFreed()
    {
        // Setting the count directly skips freeing the four NPCs one by one.
        Game.npcsFreed = 4;
        Assert.Contains("screen: YOU WIN", Do("goto Boss Door", "press E"));
        Assert.False(Game.enabled);
    }
}
