/*
 * Sets up the result screen from values the gameplay scene stored in PlayerPrefs: the score, and
 * whether "LevelEnd" reads "GameOver" or anything else, which counts as a win. A win shows the
 * Next button and may raise the saved unlock progress by one. The rate dialog appears until its
 * Yes button stores "rate" as 1. The home, refresh and next buttons play a click, show the loading
 * object and load a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelCompleteScript : MonoBehaviour
{
    public AudioClip clickSound;
    public GameObject homeButton, RefreshButton, NextButton, RateDialog, RateDialogYesButton, RateDialogNoButton;
    public Text score;
    public GameObject overText, CompleteText, dialogue, Loading;

    void Awake()
    {

    }




    // Use this for initialization
    void Start()
    {

        // Declining hides the dialog only for this visit, since only the Yes button saves the
        // flag.
        if (PlayerPrefs.GetInt("rate") == 1)
        {
            RateDialog.SetActive(false);
            dialogue.SetActive(true);
        }
        else
        {
            RateDialog.SetActive(true);
            dialogue.SetActive(false);
        }



        score.text = PlayerPrefs.GetInt("ScoreValue").ToString();
        if (PlayerPrefs.GetString("LevelEnd").Equals("GameOver"))
        {
            overText.SetActive(true);
            CompleteText.SetActive(false);
            NextButton.SetActive(false);
            Debug.Log("LevelEnd" + PlayerPrefs.GetString("LevelEnd"));

        }
        else
        {
            overText.SetActive(false);
            CompleteText.SetActive(true);
            NextButton.SetActive(true);
            // Progress rises only when the level just won is the highest unlocked one, so
            // replaying an earlier level changes nothing; for example progress 3 on level 3
            // becomes 4 and is saved, while a value above 9 is set to 10.
            if ((PlayerPrefs.GetInt("unlocking_no_pref") == PlayerPrefs.GetInt("Level")))
            {
                if (PlayerPrefs.GetInt("unlocking_no_pref") <= 9)
                {
                    PlayerPrefs.SetInt("unlocking_no_pref", PlayerPrefs.GetInt("unlocking_no_pref") + 1);
                    PlayerPrefs.Save();
                    Debug.Log("insideeeeeee");
                }
                else {
                    PlayerPrefs.SetInt("unlocking_no_pref", 10);
                }
            }
        }

    }

    public void homeButton_OnClickListener()
    {
        Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
        Loading.SetActive(true);
        Application.LoadLevel("Home");
    }

    public void RefreshButton_OnClickListener()
    {
        Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
        Loading.SetActive(true);
        Application.LoadLevel("GamePlay");
    }

    public void NextButton_OnClickListener()
    {
        Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
        Debug.Log("im");
        Loading.SetActive(true);

        AdNetwork.Chartboost_Interstitial_Show();
        Application.LoadLevel("Selection");
    }

    public void RateDialogYesButton_YesButton_OnClickListener()
    {
        Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
        // The flag is saved right after opening the store link, so Start skips the rate dialog on
        // every later visit.
        Application.OpenURL(AdNetwork.rateUsLink());
        PlayerPrefs.SetInt("rate", 1);
        PlayerPrefs.Save();
        dialogue.SetActive(true);
        RateDialog.SetActive(false);
    }

    public void RateDialogNoButton_NoButton_OnClickListener()
    {
        Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
        RateDialog.SetActive(false);
        dialogue.SetActive(true);
    }


    public void PopUpButton()
    {

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.nortemex.driving.school.mania");
    }


}
