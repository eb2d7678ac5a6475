/*
 * Runs one gameplay session's UI flow: Awake skins the player body from the choice saved by the
 * selection screen, and Start shows the tutorial while the "Tutorial" key is not 1, otherwise the
 * objective dialogue. The objective's OK button turns on the controls and PlayerScript. Pause and
 * resume toggle PlayerScript and the on-screen controls without touching Time.timeScale.
 * Completion and failure hide the controls, show a dialogue, and after two seconds write the
 * result under "LevelEnd" and load the "LEvelEnd" scene, whose LevelCompleteScript reads that key.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;

public class GameControllerScript : MonoBehaviour
{

    public AudioClip clickSound;
    public GameObject ObjectiveDialogue, PAuseBtn, PauseDialog, Time_, ScoreBar, Player;
    public GameObject JoyStick_obj, Map, Target, MAinCanvas, LevelCompletionDialogue, LevelFailDialogue, JumpButton, CamsSmoothFollow, CamButton, Tutorial;
    public GameObject Monkey_Body;
    public Material[] monkey_Mats;


    void Awake()
    {
        // Any name not listed falls through with no case and leaves the body's current material;
        // monkey_Mats needs at least three entries for the listed cases.
        switch (PlayerPrefs.GetString("SelectedCArs"))
        {
            case "monkey1":
                Monkey_Body.GetComponent<Renderer>().material = monkey_Mats[0];
                break;
            case "monkey2":
                Monkey_Body.GetComponent<Renderer>().material = monkey_Mats[1];
                break;
            case "monkey3":
                Monkey_Body.GetComponent<Renderer>().material = monkey_Mats[2];
                break;

        }
    }

    void Start()
    {
        

        Time.timeScale = 1;
        Time_.SetActive(false);
        PAuseBtn.SetActive(false);
        // The flag is set and saved the first time the tutorial is shown, so later sessions go
        // straight to the objective dialogue, which the tutorial's OK button also leads to.
        if (PlayerPrefs.GetInt("Tutorial") == 1)
        {
            ObjectiveDialogue.SetActive(true);
            Tutorial.SetActive(false);
        }
        else
        {
            ObjectiveDialogue.SetActive(false);
            Tutorial.SetActive(true);
            PlayerPrefs.SetInt("Tutorial", 1);
            PlayerPrefs.Save();
        }
    }

    public void Tutorial_Dialog_okBtn_ClickListener()
    {
        Tutorial.SetActive(false);
        ObjectiveDialogue.SetActive(true);
    }
    public void Objective_Dialog_okBtn_ClickListener()
    {
        // The gameplay controls stay hidden until this button, and PlayerScript is enabled only
        // here.
        Time_.SetActive(true);
        ScoreBar.SetActive(true);
        PAuseBtn.SetActive(true);
        CamButton.SetActive(true);
        Player.GetComponent<PlayerScript>().enabled = true;
        JoyStick_obj.SetActive(true);
        Target.SetActive(true);
        Map.SetActive(true);
        JumpButton.SetActive(true);
        Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
        ObjectiveDialogue.SetActive(false);
    }
    public void PauseBtnOnClickListener()
    {
        Player.GetComponent<PlayerScript>().enabled = false;
        PauseDialog.SetActive(true);
        Time_.SetActive(false);

        JoyStick_obj.SetActive(false);
        Target.SetActive(false);
        Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
        AdNetwork.Game_Over_Pause_Ads();


    }
    public void RestartBtnOnClickListener()
    {

        Application.LoadLevel("GamePlay");
    }
    public void ResumeBtnOnClickListener()
    {

        Player.GetComponent<PlayerScript>().enabled = true;
        PauseDialog.SetActive(false);
        Time_.SetActive(true);


        JoyStick_obj.SetActive(true);
        // Levels 8, 9 and 10 keep the target hidden on resume; every other level shows it again.
        if ((PlayerPrefs.GetInt("Level") == 8) || (PlayerPrefs.GetInt("Level") == 9) || (PlayerPrefs.GetInt("Level") == 10))
        {
            Target.SetActive(false);
        }
        else
        {
            Target.SetActive(true);
        }

    }
    public void HomeBtnOnClickListener()
    {
        Application.LoadLevel("Home");
    }
    public void HideControls()
    {
        // Only the renderers of the joystick and its first child are turned off, so the joystick
        // object stays active; it needs at least one child.
        JoyStick_obj.GetComponent<Renderer>().enabled = false;
        JoyStick_obj.transform.GetChild(0).GetComponent<Renderer>().enabled = false;
        ScoreBar.SetActive(false);
        Time_.SetActive(false);
        Target.SetActive(false);
        PAuseBtn.SetActive(false);

    }
    public void ResetControls()
    {
        JoyStick_obj.GetComponent<Renderer>().enabled = true;
        JoyStick_obj.transform.GetChild(0).GetComponent<Renderer>().enabled = true;
        ScoreBar.SetActive(true);
        Time_.SetActive(true);
        Target.SetActive(true);
        PAuseBtn.SetActive(true);

    }

    public void LevelCompletion()
    {
        JoyStick_obj.SetActive(false);
        Player.GetComponent<PlayerScript>().enabled = false;
        Map.SetActive(false);
        MAinCanvas.SetActive(false);

        LevelCompletionDialogue.SetActive(true);
        StartCoroutine(LevelComplete());
    }

    IEnumerator LevelComplete()
    {
        yield return new WaitForSeconds(2f);
        // The result is saved before the scene change so LevelCompleteScript can read it in its
        // Start.
        Time.timeScale = 1;
        PlayerPrefs.SetString("LevelEnd", "complete");
        PlayerPrefs.Save();
        Application.LoadLevel("LEvelEnd");

    }
    IEnumerator LevelFail_Delay()
    {
        yield return new WaitForSeconds(2f);
        Time.timeScale = 1;
        PlayerPrefs.SetString("LevelEnd", "GameOver");
        PlayerPrefs.Save();
        Application.LoadLevel("LEvelEnd");

    }
    public void LevelFailed()
    {

        JoyStick_obj.SetActive(false);
        Player.GetComponent<PlayerScript>().enabled = false;
        Map.SetActive(false);
        MAinCanvas.SetActive(false);
        LevelFailDialogue.SetActive(true);
        StartCoroutine(LevelFail_Delay());

    }
    public void switchView()
    {
        // Each call turns the follow rig 90 degrees around its local Y axis, so four calls bring
        // it back to its starting view.
        CamsSmoothFollow.transform.localEulerAngles += new Vector3(0, 90, 0);
    }
}
