/*
 * Runs the game's scenes end to end, starting each test on a fresh engine with the scenes
 * registered. GameTest gives lookups by object name or component type, Open to load a scene and
 * run its first frame, and Play to enter a level with the tutorial skipped and the objective
 * dismissed. The tests then send UI messages, move the stick or objects, and run frames or
 * seconds. They assert on the scene name, printed output, prefs and which objects are active.
 * Prefs persist across Opens within a test, so later steps rely on what earlier scenes stored.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh run on the scenes as example/ builds them.</summary>
public abstract class GameTest
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this reset and registration run before every
    /// test. Parallel runs are turned off for the assembly because the engine and PlayerPrefs are
    /// static and shared.
    /// </summary>
    protected GameTest()
    {
        Engine.Reset();
        Scenes.Register();
    }

    /// <summary>
    /// First throws when no object has that name, so a wrong name fails at the lookup; with
    /// duplicate names, the first object listed is returned.
    /// </summary>
    protected static GameObject Get(string name) => Engine.Objects.First(g => g.name == name);

    /// <summary>
    /// Returns the first component of type T, going through the objects in their listed order, and
    /// throws when none has one.
    /// </summary>
    protected static T Get<T>() => Engine.Objects.Select(g => g.GetComponent<T>()).First(c => c != null);

    protected static string TextOf(string name) => Get(name).GetComponent<Text>().text;

    /// <summary>The scene as its first frame leaves it.</summary>
    protected static void Open(string scene)
    {
        Engine.Load(scene);
        Engine.Frame();
    }

    /// <summary>A level past its tutorial, with the objective dismissed.</summary>
    protected static void Play(int level)
    {
        // Setting Tutorial to 1 skips the tutorial, which GamePlay shows when it is unset. The OK
        // message dismisses the objective dialogue and enables the player, as the walking test
        // checks.
        PlayerPrefs.SetInt("Tutorial", 1);
        PlayerPrefs.SetInt("Level", level);
        Open("GamePlay");
        Engine.Send("Objective_Dialog_okBtn_ClickListener");
    }
}

public class SceneTests : GameTest
{
    [Fact]
    public void HomeCountsVisitsOpensLinksAndDialogPlaysAndQuits()
    {
        // Each opening of Home adds one to ISAdShown, so two openings read 2.
        Open("Home");
        Open("Home");
        Assert.Equal(2, PlayerPrefs.GetInt("ISAdShown"));
        Engine.Send("MoreButton_OnClickListener");
        Engine.Send("Privacy_");
        Engine.Send("FeedbackButton_OnClickListener");
        Assert.Contains("url opened: http://level9gamestudio.com", Engine.Output);
        Assert.Contains("url opened: http://level9gamestudio.com/privacy.html", Engine.Output);
        Assert.Contains(Engine.Output, line => line.StartsWith("url opened: mailto:?subject=") && line.Contains("Feedback"));
        Engine.Send("Play_Purchase_Dialogue_Anim");
        Assert.True(Get("Purhase_Dialogue").activeSelf);
        Assert.True(Get("Purchase_Dialogue_Anim").GetComponent<Animation>().IsPlaying("default"));
        // Play shows an interstitial and loads Selection. Home is then reopened so that Exit's yes
        // button can set Quitted.
        Engine.Send("PlayButton_OnClickListener");
        Assert.Contains("ad: Chartboost interstitial shows", Engine.Output);
        Assert.Equal("Selection", Engine.Scene);
        Open("Home");
        Engine.Send("Exit_YesButton_OnClickListener");
        Assert.True(Engine.Quitted);
    }

    [Fact]
    public void SelectionStepsThroughMonkeysAndPlaysOrChangesMode()
    {
        Open("Selection");
        GameObject[] monkeys = { Get("monkey1"), Get("monkey2"), Get("monkey3") };
        bool[] Shown() => monkeys.Select(m => m.activeSelf).ToArray();
        // Previous on the first monkey does not wrap, so monkey1 stays shown. Next does wrap, from
        // monkey3 back to monkey1.
        Engine.Send("Previous_SwitchCar");
        Assert.Equal(new[] { true, false, false }, Shown());
        Engine.Send("Next_SwitchCar");
        Engine.Send("Next_SwitchCar");
        Assert.Equal(new[] { false, false, true }, Shown());
        Engine.Send("Next_SwitchCar");
        Assert.Equal(new[] { true, false, false }, Shown());
        Engine.Send("Next_SwitchCar");
        Engine.Send("Play_Btn_Selection");
        Assert.Equal("monkey2", PlayerPrefs.GetString("SelectedCArs"));
        // The scene change is delayed: the scene is still Selection after 0.3 s and Levels, with
        // an interstitial printed, by 0.5 s.
        Engine.Run(0.3f);
        Assert.Equal("Selection", Engine.Scene);
        Engine.Run(0.2f);
        Assert.Contains("ad: IronSource/AdMob interstitial shows", Engine.Output);
        Assert.Equal("Levels", Engine.Scene);
        Open("Selection");
        Engine.Send("Goes_Free_Mode");
        Assert.Equal("FreeMode", Engine.Scene);
        Open("Selection");
        Engine.Send("Goes_Career_Mode");
        Assert.Equal("SceneChooseScreen", Engine.Scene);
    }

    [Fact]
    public void LevelsOpenOnlyUnlockedLevelsAndAFinishedLevelOpensTheNext()
    {
        // On fresh prefs level 1 is open and level 2 is locked, and clicking the locked level 2
        // leaves the scene unchanged.
        Open("Levels");
        Assert.False(Get("Level1_Lock").activeSelf);
        Assert.True(Get("Level2_Lock").activeSelf);
        Engine.Send("LevelButton_OnClickListener", 2);
        Assert.Equal("Levels", Engine.Scene);
        Engine.Send("LevelButton_OnClickListener", 1);
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Equal("GamePlay", Engine.Scene);
        // A complete end state, read when the end scene opens, unlocks level 2 but not level 3.
        PlayerPrefs.SetString("LevelEnd", "complete");
        Open("LEvelEnd");
        Open("Levels");
        Assert.False(Get("Level2_Lock").activeSelf);
        Assert.True(Get("Level3_Lock").activeSelf);
    }

    [Fact]
    public void GamePlayStartsWithTheChosenMonkeyTheTutorialOnceAndNoMeshCollider()
    {
        // monkey2 is chosen before the first opening, so its material is on the body. Tutorial is
        // unset, so the tutorial shows instead of the objective dialogue, and it no longer shows
        // on the second opening.
        PlayerPrefs.SetString("SelectedCArs", "monkey2");
        PlayerPrefs.SetInt("Level", 1);
        Open("GamePlay");
        Assert.Equal("monkey2_Mat", Get("Monkey_Body").GetComponent<Renderer>().material.name);
        Assert.True(Get("Tutorial").activeSelf);
        Assert.False(Get("ObjectiveDialogue").activeSelf);
        Assert.Null(Get("Ground").GetComponent<MeshCollider>());
        Open("GamePlay");
        Assert.False(Get("Tutorial").activeSelf);
        Assert.True(Get("ObjectiveDialogue").activeSelf);
    }

    [Fact]
    public void WalkingToLevelOnesFruitsCompletesItWithTheirScore()
    {
        PlayerPrefs.SetInt("Tutorial", 1);
        PlayerPrefs.SetInt("Level", 1);
        Open("GamePlay");
        // The player stays disabled until the objective's OK is sent, and that message also shows
        // the HUD and the controls.
        Assert.False(Get<PlayerScript>().enabled);
        Engine.Send("Objective_Dialog_okBtn_ClickListener");
        Assert.True(Get<PlayerScript>().enabled);
        Assert.False(Get("ObjectiveDialogue").activeSelf);
        Assert.All(new[] { "Time_", "ScoreBar", "PAuseBtn", "CamButton", "JoyStick", "Target", "Map", "JumpButton" }, n => Assert.True(Get(n).activeSelf));
        // Pushing the stick straight forward for two seconds brings up the completion dialogue
        // with a score of 70. PineApple, which is not one of level 1's goals, is left active.
        Engine.Stick(0, 1);
        Engine.Run(2);
        Assert.True(Get("LevelCompletionDialogue").activeSelf);
        Assert.True(Get("PineApple").activeSelf);
        Assert.Equal("70", TextOf("Score_Text"));
        Engine.Run(1.6f);
        Assert.Equal("LEvelEnd", Engine.Scene);
        Assert.Equal("70", TextOf("Score"));
        Assert.True(Get("CompleteText").activeSelf);
    }

    [Fact]
    public void PauseResumeViewSwitchRestartAndHome()
    {
        Play(1);
        // Pausing shows the dialogue, disables the player, hides the joystick and prints an
        // interstitial line; resuming reverses everything but the ad.
        Engine.Send("PauseBtnOnClickListener");
        Assert.True(Get("PauseDialog").activeSelf);
        Assert.False(Get<PlayerScript>().enabled);
        Assert.False(Get("JoyStick").activeSelf);
        Assert.Contains("ad: game over/pause interstitial shows", Engine.Output);
        Engine.Send("ResumeBtnOnClickListener");
        Assert.False(Get("PauseDialog").activeSelf);
        Assert.True(Get<PlayerScript>().enabled);
        Assert.True(Get("JoyStick").activeSelf);
        Transform rig = Get("CamsSmoothFollow").transform;
        // One switch turns the camera rig to face +x, and four switches in all bring it back to
        // +z.
        Engine.Send("switchView");
        Assert.Equal(1, rig.forward.x, 3);
        for (int i = 0; i < 3; i++) Engine.Send("switchView");
        Assert.Equal(1, rig.forward.z, 3);
        Engine.Send("RestartBtnOnClickListener");
        // Restart reloads GamePlay, so the load line appears twice: once from Play and once from
        // the restart.
        Assert.Equal(2, Engine.Output.Count(line => line == "scene loaded: GamePlay"));
        Engine.Send("HomeBtnOnClickListener");
        Assert.Equal("Home", Engine.Scene);
    }

    [Fact]
    public void AnimalsRunWithin20KeepTheirStateTo30AndIdleBeyond()
    {
        Play(1);
        GameObject stag = Get("STAG"), zebra = Get("ZEBRA"), player = Get("Player");
        // Half a second in, the stag has moved and plays its run clip while the zebra's path stays
        // off.
        Vector3 start = stag.transform.position;
        Engine.Run(0.5f);
        Assert.True(stag.GetComponent<Animation>().IsPlaying("run"));
        Assert.NotEqual(start, stag.transform.position);
        Assert.False(zebra.GetComponent<WayPath>().enabled);
        // With the player 100 units away, both animals play their own idle clips and their paths
        // stop. At 25 units the stag, already idle, stays idle with its path off.
        player.transform.position = new Vector3(-100, 0, 0);
        Engine.Frame();
        Assert.True(stag.GetComponent<Animation>().IsPlaying("idle1"));
        Assert.True(zebra.GetComponent<Animation>().IsPlaying("idleLookAround"));
        Assert.False(stag.GetComponent<WayPath>().enabled);
        player.transform.position = stag.transform.position - new Vector3(25, 0, 0);
        Engine.Frame();
        Assert.True(stag.GetComponent<Animation>().IsPlaying("idle1"));
        Assert.False(stag.GetComponent<WayPath>().enabled);
    }

    [Fact]
    public void TheAttackerStopsAndAttacksWhileTouchingThenRunsOn()
    {
        Play(1);
        GameObject wolf = Get("STANDARD_WOLF"), player = Get("Player");
        // The wolf's path is switched on and the player is set 0.5 behind it in z. After two
        // frames the wolf has stopped, plays getHit and faces −z towards the player. Moving the
        // player far away lets it run its path again.
        wolf.GetComponent<WayPath>().enabled = true;
        player.transform.position = wolf.transform.position - new Vector3(0, 0, 0.5f);
        Engine.Frame();
        Engine.Frame();
        Assert.False(wolf.GetComponent<WayPath>().enabled);
        Assert.True(wolf.GetComponent<Animation>().IsPlaying("getHit"));
        Assert.Equal(-1, wolf.transform.forward.z, 1);
        player.transform.position = new Vector3(0, 0, 80);
        Engine.Frame();
        Assert.True(wolf.GetComponent<WayPath>().enabled);
        Assert.True(wolf.GetComponent<Animation>().IsPlaying("run"));
    }

    [Fact]
    public void LevelEndRatePromptAndButtons()
    {
        // The rate prompt shows on the first end scene, and No hides it and shows the end
        // dialogue. Yes opens the store page, and after that answer the prompt does not show
        // again.
        Open("LEvelEnd");
        Assert.True(Get("RateDialog").activeSelf);
        Engine.Send("RateDialogNoButton_NoButton_OnClickListener");
        Assert.False(Get("RateDialog").activeSelf);
        Assert.True(Get("Dialogue").activeSelf);
        Open("LEvelEnd");
        Engine.Send("RateDialogYesButton_YesButton_OnClickListener");
        Assert.Contains("url opened: https://play.google.com/store/apps/details?id=com.monkey.simulator", Engine.Output);
        Open("LEvelEnd");
        Assert.False(Get("RateDialog").activeSelf);
        // Each end button is tried on a freshly opened end scene and must load its own scene.
        foreach (var (button, scene) in new[] { ("homeButton_OnClickListener", "Home"), ("RefreshButton_OnClickListener", "GamePlay"), ("NextButton_OnClickListener", "Selection") })
        {
            Open("LEvelEnd");
            Engine.Send(button);
            Assert.Equal(scene, Engine.Scene);
        }
    }

    [Fact]
    public void AFailedLevelAfterAWinEndsOnGameOverAndUnlocksNothing()
    {
        // The pref still holds complete from an earlier win. Failing must replace it, so the end
        // scene shows game over with no complete text and no Next button, and the unlocked count
        // stays at 1.
        PlayerPrefs.SetString("LevelEnd", "complete");
        PlayerPrefs.SetInt("unlocking_no_pref", 1);
        Play(1);
        Engine.Send("LevelFailed");
        Assert.True(Get("LevelFailDialogue").activeSelf);
        Engine.Run(2.1f);
        Assert.Equal("LEvelEnd", Engine.Scene);
        Assert.True(Get("GameOverText").activeSelf);
        Assert.False(Get("CompleteText").activeSelf);
        Assert.False(Get("NextButton").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("unlocking_no_pref"));
    }

    [Fact]
    public void HideCamsPlaysTheCutSceneThenGivesControlBack()
    {
        Play(1);
        Renderer stick = Get("JoyStick").GetComponent<Renderer>();
        // The cut scene disables the player, the stick renderer and the score bar, and slows time
        // to 0.2. It enables SecondCam and leaves no enabled camera tagged as the main one.
        Engine.Send("HideCams");
        Assert.False(Get<PlayerScript>().enabled);
        Assert.False(stick.enabled);
        Assert.False(Get("ScoreBar").activeSelf);
        Assert.Equal(0.2f, Time.timeScale);
        Assert.Null(Camera.main);
        Assert.True(Get("SecondCam").GetComponent<Camera>().enabled);
        // Control comes back between 6.4 and 6.6 s of run time: the main camera is enabled again,
        // SecondCam is off, and the player, stick and score bar are restored.
        Engine.Run(6.4f);
        Assert.Null(Camera.main);
        Engine.Run(0.2f);
        Assert.NotNull(Camera.main);
        Assert.False(Get("SecondCam").GetComponent<Camera>().enabled);
        Assert.True(Get<PlayerScript>().enabled);
        Assert.True(stick.enabled);
        Assert.True(Get("ScoreBar").activeSelf);
    }
}
