/*
 * Sets up a level's collection goals from the saved Level number, counts pickups against them,
 * keeps a running score, and tells the game controller when every goal is met. Start resets the
 * score and calls SetLevelObjectives, which fills the target counts, icon labels, icon positions
 * and the objective sentence. Each pickup then arrives by name through ObjectiveStatus. That
 * method updates the count and score, saves the score to PlayerPrefs, runs Check_All_Killed, and
 * restarts the timer that clears the flash text. A target of -1 marks an item that is not part of
 * the current level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SetGameObjectives : MonoBehaviour
{
    /// <summary>
    /// Which item kinds the current level asks for. Pickups of other kinds score nothing and change
    /// no count.
    /// </summary>
    private bool Is_Target_Apple, Is_Target_Carrot, Is_Target_PineApple, Is_Target_Mango, Is_Target_Banana, Is_Target_Coin;
    /// <summary>
    /// Collected counts. They never go past the matching target, so Check_All_Killed can test for
    /// equality.
    /// </summary>
    private int Total_Killed_Apple, Total_Killed_Carrot, Total_Killed_PineApple, Total_Killed_Mango, Total_Killed_Banana, Total_Killed_Coin;
    /// <summary>
    /// -1 means the item is not in this level, and Check_All_Killed treats such items as already
    /// met.
    /// </summary>
    private int Target_Apple = -1, Target_Carrot = -1, Target_PineApple = -1, Target_Mango = -1, Target_Banana = -1, Target_Coin = -1;
    public Text Start_Objective_Text, Flash_Text, Score_Text;
    private int totalScoreValue;
    /// <summary>
    /// Handle of the pending flash clear, kept so a new pickup can stop it before starting another.
    /// </summary>
    private Coroutine clearFlash;
    public GameObject TArget_parent, Apple_Icon_Target, Carrot_Icon_Target, PineApple_Icon_Target, Mango_Icon_Target, Coin_Icon_Target, Bnanna_Icon_Target;
    /// <summary>
    /// Screen slots for the three goal icons. SetLevelObjectives reads entries 0 to 2, so at least
    /// three are needed.
    /// </summary>
    public GameObject[] Icon_Placements;
    /// <summary>
    /// Points per pickup: A for apples, C for carrots and B for every other kind.
    /// </summary>
    public int Catagory_A_Score, Catagory_B_Score, Catagory_C_Score;
    public Color TextColor = Color.blue;

    void Start()
    {
        // The score starts from zero on each load, and the saved ScoreValue is overwritten at the
        // first pickup.
        totalScoreValue = 0;
        SetLevelObjectives();
    }

    public void SetLevelObjectives()
    {
        // GetInt returns 0 when Level was never saved. Levels 1 to 10 each pick three goals. Any
        // other value sets no flag, leaves every target at -1 and shows no icon, so the first
        // ObjectiveStatus call reports the level complete.
        switch (PlayerPrefs.GetInt("Level"))
        {
            case 1:
                Is_Target_Apple = true;
                Is_Target_Banana = true;
                Is_Target_Mango = true;
                Target_Apple = 1;
                Target_Banana = 1;
                Target_Mango = 1;
                // Each icon's child 1 shows the target and child 0 the collected count, which
                // ObjectiveStatus updates.
                Apple_Icon_Target.transform.GetChild(1).GetComponent<Text>().text = Target_Apple.ToString();
                Bnanna_Icon_Target.transform.GetChild(1).GetComponent<Text>().text = Target_Banana.ToString();
                Mango_Icon_Target.transform.GetChild(1).GetComponent<Text>().text = Target_Mango.ToString();
                // Level 1 asks for one of each, hence the singular names; the other cases ask for
                // five.
                Start_Objective_Text.text = "Eat " + Target_Apple.ToString() + " Apple, " + Target_Banana.ToString() + " Banana and" + "\n" + Target_Mango.ToString() + " Mango" + " by following the map!";
                Apple_Icon_Target.transform.position = Icon_Placements[0].transform.position;
                Bnanna_Icon_Target.transform.position = Icon_Placements[1].transform.position;
                Mango_Icon_Target.transform.position = Icon_Placements[2].transform.position;
                break;

            case 5:
            case 9:
                Is_Target_Apple = true;
                Is_Target_Banana = true;
                Is_Target_Mango = true;
                Target_Apple = 5;
                Target_Banana = 5;
                Target_Mango = 5;
                Apple_Icon_Target.transform.GetChild(1).GetComponent<Text>().text = Target_Apple.ToString();
                Bnanna_Icon_Target.transform.GetChild(1).GetComponent<Text>().text = Target_Banana.ToString();
                Mango_Icon_Target.transform.GetChild(1).GetComponent<Text>().text = Target_Mango.ToString();
                Start_Objective_Text.text = "Eat " + Target_Apple.ToString() + " Apples, " + Target_Banana.ToString() + " Bananas and" + "\n" +Target_Mango.ToString() + " Mangoes" + " by following the map!";
                Apple_Icon_Target.transform.position = Icon_Placements[0].transform.position;
                Bnanna_Icon_Target.transform.position = Icon_Placements[1].transform.position;
                Mango_Icon_Target.transform.position = Icon_Placements[2].transform.position;

                break;

            case 2:
            case 6:
            case 10:
                Is_Target_Apple = true;
                Is_Target_Banana = true;
                Is_Target_PineApple = true;
                Target_Apple = 5;
                Target_Banana = 5;
                Target_PineApple = 5;
                Apple_Icon_Target.transform.GetChild(1).GetComponent<Text>().text = Target_Apple.ToString();
                Bnanna_Icon_Target.transform.GetChild(1).GetComponent<Text>().text = Target_Banana.ToString();
                PineApple_Icon_Target.transform.GetChild(1).GetComponent<Text>().text = Target_PineApple.ToString();
                Start_Objective_Text.text = "Eat " + Target_Apple.ToString() + " Apples, " + Target_Banana.ToString() + " Bananas and" + "\n" + Target_PineApple.ToString() + " PineApples" + " by following the map!";
                // Slot order differs per case: here the pineapple takes slot 0 and the apple slot
                // 2.
                PineApple_Icon_Target.transform.position = Icon_Placements[0].transform.position;
                Bnanna_Icon_Target.transform.position = Icon_Placements[1].transform.position;
                Apple_Icon_Target.transform.position = Icon_Placements[2].transform.position;

                break;

            case 3:
            case 7:
                Is_Target_Apple = true;
                Is_Target_Carrot = true;
                Is_Target_Mango = true;
                Target_Apple = 5;
                Target_Carrot = 5;
                Target_Mango = 5;
                Apple_Icon_Target.transform.GetChild(1).GetComponent<Text>().text = Target_Apple.ToString();
                Carrot_Icon_Target.transform.GetChild(1).GetComponent<Text>().text = Target_Carrot.ToString();
                Mango_Icon_Target.transform.GetChild(1).GetComponent<Text>().text = Target_Mango.ToString();
                Start_Objective_Text.text = "Eat " + Target_Apple.ToString() + " Apples, " + Target_Carrot.ToString() + " Carrots and" + "\n" + Target_Mango.ToString() + " Mangoes" + " by following the map!";
                Apple_Icon_Target.transform.position = Icon_Placements[0].transform.position;
                Carrot_Icon_Target.transform.position = Icon_Placements[1].transform.position;
                Mango_Icon_Target.transform.position = Icon_Placements[2].transform.position;

                break;

            case 4:
            case 8:
                Is_Target_Coin = true;
                Is_Target_Banana = true;
                Is_Target_PineApple = true;
                Target_Coin = 5;
                Target_Banana = 5;
                Target_PineApple = 5;
                Coin_Icon_Target.transform.GetChild(1).GetComponent<Text>().text = Target_Coin.ToString();
                Bnanna_Icon_Target.transform.GetChild(1).GetComponent<Text>().text = Target_Banana.ToString();
                PineApple_Icon_Target.transform.GetChild(1).GetComponent<Text>().text = Target_PineApple.ToString();
                Start_Objective_Text.text = "Get " + Target_Coin.ToString() + " Coins, " + Target_Banana.ToString() + " Bananas and" + "\n" + Target_PineApple.ToString() + " PineApples" + " by following the map!";
                Coin_Icon_Target.transform.position = Icon_Placements[0].transform.position;
                Bnanna_Icon_Target.transform.position = Icon_Placements[1].transform.position;
                PineApple_Icon_Target.transform.position = Icon_Placements[2].transform.position;

                break;
        }

        // Icons are only switched on here, never off, so an icon this level does not need keeps
        // the state the scene gave it.
        if (Is_Target_Apple)
        {
            Apple_Icon_Target.SetActive(true);
        }
        if (Is_Target_Carrot)
        {
            Carrot_Icon_Target.SetActive(true);
        }
        if (Is_Target_Mango)
        {
            Mango_Icon_Target.SetActive(true);
        }
        if (Is_Target_Banana)
        {
            Bnanna_Icon_Target.SetActive(true);
        }
        if (Is_Target_Coin)
        {
            Coin_Icon_Target.SetActive(true);
        }
        if (Is_Target_PineApple)
        {
            PineApple_Icon_Target.SetActive(true);
        }
    }

    public void ObjectiveStatus(string Collided_Name)
    {
        Debug.Log("Colssss----" + Collided_Name);

        switch (Collided_Name)
        {
            case "Apple":
                if (Is_Target_Apple)
                {
                    // Counting stops at the target, but the score is still added for every pickup
                    // of a wanted kind. With Catagory_A_Score at 10 and a target of 5, a sixth
                    // apple leaves the count at 5 and raises the score by 10.
                    if (Total_Killed_Apple < Target_Apple)
                    {
                        Total_Killed_Apple += 1;
                        Apple_Icon_Target.transform.GetChild(0).GetComponent<Text>().text = Total_Killed_Apple.ToString();
                    }

                    // The flash reads as name plus points, for example Apple+10, until
                    // ClearFlashText empties it.
                    Flash_Text.text = Collided_Name + "+" + Catagory_A_Score.ToString();
                    totalScoreValue += Catagory_A_Score;
                    Score_Text.text = totalScoreValue.ToString();
                }
                break;
            case "Carrot":
                if (Is_Target_Carrot)
                {
                    if (Total_Killed_Carrot < Target_Carrot)
                    {
                        Total_Killed_Carrot += 1;
                        Carrot_Icon_Target.transform.GetChild(0).GetComponent<Text>().text = Total_Killed_Carrot.ToString();
                    }

                    // Carrots are the only kind worth Catagory_C_Score.
                    Flash_Text.text = Collided_Name + "+" + Catagory_C_Score.ToString();
                    totalScoreValue += Catagory_C_Score;
                    Score_Text.text = totalScoreValue.ToString();
                }
                break;
            case "Mango":
                if (Is_Target_Mango)
                {
                    if (Total_Killed_Mango < Target_Mango)
                    {
                        Total_Killed_Mango += 1;
                        Mango_Icon_Target.transform.GetChild(0).GetComponent<Text>().text = Total_Killed_Mango.ToString();
                    }

                    Flash_Text.text = Collided_Name + "+" + Catagory_B_Score.ToString();
                    totalScoreValue += Catagory_B_Score;
                    Score_Text.text = totalScoreValue.ToString();
                }
                break;
            case "PineApple":
                if (Is_Target_PineApple)
                {
                    if (Total_Killed_PineApple < Target_PineApple)
                    {
                        Total_Killed_PineApple += 1;
                        PineApple_Icon_Target.transform.GetChild(0).GetComponent<Text>().text = Total_Killed_PineApple.ToString();
                    }

                    Flash_Text.text = Collided_Name + "+" + Catagory_B_Score.ToString();
                    totalScoreValue += Catagory_B_Score;
                    Score_Text.text = totalScoreValue.ToString();
                }
                break;
            case "Coin":
                if (Is_Target_Coin)
                {
                    if (Total_Killed_Coin < Target_Coin)
                    {
                        Total_Killed_Coin += 1;
                        Coin_Icon_Target.transform.GetChild(0).GetComponent<Text>().text = Total_Killed_Coin.ToString();
                    }

                    Flash_Text.text = Collided_Name + "+" + Catagory_B_Score.ToString();
                    totalScoreValue += Catagory_B_Score;
                    Score_Text.text = totalScoreValue.ToString();
                }
                break;
            case "Banana":
                if (Is_Target_Banana)
                {
                    if (Total_Killed_Banana < Target_Banana)
                    {
                        Total_Killed_Banana += 1;
                        Bnanna_Icon_Target.transform.GetChild(0).GetComponent<Text>().text = Total_Killed_Banana.ToString();
                    }

                    Flash_Text.text = Collided_Name + "+" + Catagory_B_Score.ToString();
                    totalScoreValue += Catagory_B_Score;
                    Score_Text.text = totalScoreValue.ToString();
                }
                break;
        }
        // Saved on every call, even for a name that matched nothing, so after each call the stored
        // ScoreValue matches the running total.
        PlayerPrefs.SetInt("ScoreValue", totalScoreValue);
        PlayerPrefs.Save();

        // Checked on every call, so once all goals are met, each later call sends LevelCompletion
        // again, whether its name matches or not.
        Check_All_Killed();

        // Each call restarts the two-second clear, so the newest flash shows its full two seconds.
        if (clearFlash != null) StopCoroutine(clearFlash);
        clearFlash = StartCoroutine(ClearFlashText());
    }

    /// <summary>
    /// WaitForSeconds runs on scaled time, so at a steady timeScale of 0.9 the clear would take
    /// about 2.2 real seconds.
    /// </summary>
    IEnumerator ClearFlashText()
    {
        yield return new WaitForSeconds(2);
        Flash_Text.text = string.Empty;
    }

    /// <summary>
    /// The nested tests pass only when every kind has either reached its target or has a target of
    /// -1. For example, level 3 sets apple, carrot and mango to 5 and leaves the other three at -1.
    /// Once the counts read 5, 5 and 5, all tests pass. GameControllerScript must sit on the same
    /// GameObject, and SendMessage delivers LevelCompletion to that object's components.
    /// </summary>
    public void Check_All_Killed()
    {
        if (Total_Killed_Apple == Target_Apple || Target_Apple == -1)
        {
            if (Total_Killed_Carrot == Target_Carrot || Target_Carrot == -1)
            {
                if (Total_Killed_PineApple == Target_PineApple || Target_PineApple == -1)
                {
                    if (Total_Killed_Banana == Target_Banana || Target_Banana == -1)
                    {
                        if (Total_Killed_Coin == Target_Coin || Target_Coin == -1)
                        {
                            if (Total_Killed_Mango == Target_Mango || Target_Mango == -1)
                            {
                                Debug.Log("Completed");
                                GetComponent<GameControllerScript>().SendMessage("LevelCompletion");
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears the opening objective sentence three scaled seconds after the coroutine starts.
    /// </summary>
    IEnumerator Empty_Start_Objective_Text()
    {
        yield return new WaitForSeconds(3);
        Start_Objective_Text.text = string.Empty;
    }

    /// <summary>
    /// Waits two scaled seconds, then records and saves LevelEnd as complete before loading the
    /// LEvelEnd scene, so that scene can read the result.
    /// </summary>
    IEnumerator LevelComplete()
    {
        yield return new WaitForSeconds(2);
        PlayerPrefs.SetString("LevelEnd", "complete");
        PlayerPrefs.Save();
        Application.LoadLevel("LEvelEnd");
    }
}
