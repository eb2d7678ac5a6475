/*
 * Checks the game's rules on the fresh run GameTest sets up. Each test opens a scene or a level,
 * then drives it by sending messages, setting prefs, moving objects or calling components
 * directly. It then asserts on printed output, PlayerPrefs, texts and which objects are active.
 * Steps within a test build on each other, because prefs and the loaded scene carry over from one
 * step to the next.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void PurchasesFulfilRemoveAdsConsumablesAndNothingElse()
    {
        Open("Home");
        PurchaseResults shop = Get<PurchaseResults>();
        int before = Engine.Output.Count;
        shop.Fulfill(null);
        Assert.Equal(before, Engine.Output.Count);
        shop.Fulfill(new Product("com.melnovia.settwo"));
        Assert.Equal("log: You Got Money1!", Engine.Output.Last());
        shop.Fulfill(new Product("com.other.coins"));
        Assert.Equal("log: Unrecognized productId \"com.other.coins\"", Engine.Output.Last());
        Assert.Equal(0, PlayerPrefs.GetInt("removeAds"));
        shop.Fulfill(new Product("com.monkey.simulator.removeads"));
        Assert.Equal(1, PlayerPrefs.GetInt("removeAds"));
        Assert.Equal("ad: AdMob banner hidden", Engine.Output.Last());
        // With ads removed, Play and then Pause must print no interstitial line; SceneTests' pause
        // test shows that line is printed otherwise.
        Engine.Send("PlayButton_OnClickListener");
        Play(1);
        Engine.Send("PauseBtnOnClickListener");
        Assert.DoesNotContain(Engine.Output, line => line.Contains("interstitial"));
    }

    /// <summary>
    /// Each row gives a level, its goal icon names as the scene spells them, the target count and
    /// the objective text. Level 1 asks for one of each goal, the other rows ask for five, and
    /// level 11 has no goals.
    /// </summary>
    [Theory]
    [InlineData(1, "Apple Bnanna Mango", "1", "Eat 1 Apple, 1 Banana and\n1 Mango by following the map!")]
    [InlineData(9, "Apple Bnanna Mango", "5", "Eat 5 Apples, 5 Bananas and\n5 Mangoes by following the map!")]
    [InlineData(6, "PineApple Bnanna Apple", "5", "Eat 5 Apples, 5 Bananas and\n5 PineApples by following the map!")]
    [InlineData(3, "Apple Carrot Mango", "5", "Eat 5 Apples, 5 Carrots and\n5 Mangoes by following the map!")]
    [InlineData(8, "Coin Bnanna PineApple", "5", "Get 5 Coins, 5 Bananas and\n5 PineApples by following the map!")]
    [InlineData(11, "", "", "")]
    public void EachLevelGroupShowsItsGoalsAtThePlacements(int level, string goals, string target, string objective)
    {
        PlayerPrefs.SetInt("Level", level);
        Open("GamePlay");
        // RemoveEmptyEntries turns level 11's empty goal string into no icons rather than one
        // empty name.
        string[] icons = goals.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var shown = Engine.Objects.Where(g => g.name.EndsWith("_Icon_Target") && g.activeSelf).Select(g => g.name.Replace("_Icon_Target", ""));
        Assert.Equal(icons.OrderBy(n => n), shown.OrderBy(n => n));
        for (int i = 0; i < icons.Length; i++)
        {
            Transform icon = Get(icons[i] + "_Icon_Target").transform;
            // The i-th goal's icon must sit at Icon_Placement i, so the order of goals in a row
            // matters; child 1 of the icon holds its target count.
            Assert.Equal(Get("Icon_Placement" + i).transform.position, icon.position);
            Assert.Equal(target, icon.GetChild(1).GetComponent<Text>().text);
        }
        Assert.Equal(objective, TextOf("Start_Objective_Text"));
    }

    [Fact]
    public void PickupsCountUpToTheTargetScoreByCategoryAndCompleteOnlyWhenAllGoalsAreMet()
    {
        Play(3);
        SetGameObjectives goals = Get<SetGameObjectives>();
        // Level 3's goals are Apple, Carrot and Mango, so picking up a Banana scores nothing and
        // the score stays 0.
        goals.ObjectiveStatus("Banana");
        Assert.Equal("0", TextOf("Score_Text"));
        goals.ObjectiveStatus("Apple");
        Assert.Equal("Apple+30", TextOf("Flash_Text"));
        goals.ObjectiveStatus("Carrot");
        goals.ObjectiveStatus("Mango");
        // Apple gives 30 and Mango 20, which leaves 10 for the Carrot in this 60.
        Assert.Equal("60", TextOf("Score_Text"));
        // The flash text is still shown after 1.9 s and cleared by 2.1 s.
        Engine.Run(1.9f);
        Assert.Equal("Mango+20", TextOf("Flash_Text"));
        Engine.Run(0.2f);
        Assert.Equal("", TextOf("Flash_Text"));
        // This makes six apples in all. The count on child 0 stops at the target of 5, yet every
        // apple scores: 60 + 5 × 30 = 210.
        for (int i = 0; i < 5; i++) goals.ObjectiveStatus("Apple");
        Assert.Equal("5", Get("Apple_Icon_Target").transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal("210", TextOf("Score_Text"));
        for (int i = 0; i < 4; i++) goals.ObjectiveStatus("Carrot");
        for (int i = 0; i < 3; i++) goals.ObjectiveStatus("Mango");
        // Carrots stand at 5 and Mangoes at 4, so the level is not done. The fifth Mango completes
        // it and saves 210 + 4 × 10 + 4 × 20 = 330.
        Assert.False(Get("LevelCompletionDialogue").activeSelf);
        goals.ObjectiveStatus("Mango");
        Assert.True(Get("LevelCompletionDialogue").activeSelf);
        Assert.Equal(330, PlayerPrefs.GetInt("ScoreValue"));
    }

    [Fact]
    public void FinishingUnlocksOnlyFromTheHighestLevelUpToTenAndNotOnGameOver()
    {
        int Finish(int level, int unlocked, string end)
        {
            PlayerPrefs.SetInt("Level", level);
            PlayerPrefs.SetInt("unlocking_no_pref", unlocked);
            PlayerPrefs.SetString("LevelEnd", end);
            Open("LEvelEnd");
            return PlayerPrefs.GetInt("unlocking_no_pref");
        }
        // Only finishing the highest unlocked level raises the count. Level 4 of 4 gives 5, level
        // 2 of 4 keeps 4, level 10 of 10 stays at 10, and a game over at level 4 keeps 4.
        Assert.Equal(5, Finish(4, 4, "complete"));
        Assert.Equal(4, Finish(2, 4, "complete"));
        Assert.Equal(10, Finish(10, 10, "complete"));
        Assert.Equal(4, Finish(4, 4, "GameOver"));
    }

    [Fact]
    public void ControllerResumesTargetKeepsSceneMaterialAndHidesOnlyJoystickRenderers()
    {
        foreach (int level in new[] { 7, 8 })
        {
            Play(level);
            Engine.Send("PauseBtnOnClickListener");
            Engine.Send("ResumeBtnOnClickListener");
            Assert.Equal(level == 7, Get("Target").activeSelf);
        }
        PlayerPrefs.SetString("SelectedCArs", "monkey4");
        Play(1);
        Assert.Equal("scene_Mat", Get("Monkey_Body").GetComponent<Renderer>().material.name);
        Renderer[] renderers = { Get("JoyStick").GetComponent<Renderer>(), Get("Knob").GetComponent<Renderer>() };
        // HideControls disables the joystick and knob renderers but leaves the JoyStick object
        // itself active, and it hides the HUD objects; ResetControls turns both back on.
        Engine.Send("HideControls");
        Assert.True(Get("JoyStick").activeSelf);
        Assert.All(renderers, r => Assert.False(r.enabled));
        Assert.All(new[] { "ScoreBar", "Time_", "Target", "PAuseBtn" }, n => Assert.False(Get(n).activeSelf));
        Engine.Send("ResetControls");
        Assert.All(renderers, r => Assert.True(r.enabled));
        Assert.All(new[] { "ScoreBar", "Time_", "Target", "PAuseBtn" }, n => Assert.True(Get(n).activeSelf));
    }

    [Fact]
    public void PlayerMovesByTheLargerAxisJumpsOnlyWithTheJoystickAndCastsForHurdlesAndWater()
    {
        Play(1);
        PlayerScript player = Get<PlayerScript>();
        Transform body = player.transform;
        // The y value, −0.8, is the larger axis, and one second of frames moves the body about 4
        // units towards negative z.
        Engine.Stick(0.3f, -0.8f);
        Engine.Run(1);
        Assert.InRange(body.position.magnitude, 3.95f, 4.0f);
        Assert.True(body.position.z < 0);
        Engine.Stick(0, 0);
        body.position = Vector3.zero;
        Get<JoyStick>().joystickEnabled = false;
        Engine.Send("JumbButton_OnClick");
        Assert.Equal(0, body.position.y);
        Get<JoyStick>().joystickEnabled = true;
        Engine.Send("JumbButton_OnClick");
        Assert.True(body.position.y > 0);

        body.rotation = Quaternion.identity;
        body.position = new Vector3(-10, 0, 15);
        // Facing +z from (−10, 0, 15), the forward cast finds a hurdle, plays attack and puts the
        // 0.5 time scale back to 1. From (−30, 0, 15) it finds nothing.
        Time.timeScale = 0.5f;
        Assert.True(player.CheckRaycasting());
        Assert.True(Get("Monkey").GetComponent<Animation>().IsPlaying("attack"));
        Assert.Equal(1, Time.timeScale);
        body.position = new Vector3(-30, 0, 15);
        Assert.False(player.CheckRaycasting());

        body.position = new Vector3(10, 0, 20);
        // Hitting water sets the time scale to 0.9. It is still below 1 after three frames and
        // exactly 1 after the fourth.
        Assert.True(player.RayCastWater_Colision());
        Assert.Equal(0.9f, Time.timeScale);
        for (int i = 0; i < 3; i++) Engine.Frame();
        Assert.True(Time.timeScale < 1);
        Engine.Frame();
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AFruitPickupSparksAndHidesItAndAnUnknownAttackerKeepsItsClip()
    {
        Play(1);
        GameObject apple = Get("Apple"), player = Get("Player");
        player.transform.position = apple.transform.position;
        // One frame with the player on the apple hides the apple and its first child, plays the
        // spark sound and spawns a spark at the apple, which is gone within 1.4 s.
        Engine.Frame();
        Assert.False(apple.activeSelf);
        Assert.False(apple.transform.GetChild(0).gameObject.activeSelf);
        Assert.Contains("sound: spark", Engine.Output);
        Assert.Equal(apple.transform.position, Get("Spark(Clone)").transform.position);
        Engine.Run(1.4f);
        Assert.DoesNotContain(Engine.Objects, g => g.name == "Spark(Clone)");

        GameObject bear = Get("STANDARD_WOLF");
        // Under another name the attacker still stops its path and turns to face the player at +x.
        // It keeps its run clip instead of the getHit clip the wolf plays in SceneTests.
        bear.name = "BEAR";
        bear.GetComponent<WayPath>().enabled = true;
        bear.GetComponent<Animation>().Play("run");
        player.transform.position = bear.transform.position + new Vector3(0.5f, 0, 0);
        Engine.Frame();
        Engine.Frame();
        Assert.False(bear.GetComponent<WayPath>().enabled);
        Assert.Equal(1, bear.transform.forward.x, 1);
        Assert.True(bear.GetComponent<Animation>().IsPlaying("run"));
    }
}
