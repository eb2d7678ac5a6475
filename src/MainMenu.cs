/*
 * Handles the home menu buttons, most of them playing the click sound on the main camera's
 * AudioSource before opening a page, quitting, or loading the "Selection" scene, and counts menu
 * visits in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class MainMenu : MonoBehaviour
{
    public AudioClip clickSound;
    public GameObject playButton, moreappsButton, exitDialog, exitDialogYesButton, exitDialogNoButton, loading;

    void OnApplicationQuit()
    {

    }

    void Awake()
    {
        // A missing key reads as 0, so the first load stores 1 and each later load of this scene
        // adds one, saved right away.
        PlayerPrefs.SetInt("ISAdShown", PlayerPrefs.GetInt("ISAdShown") + 1);
        PlayerPrefs.Save();
    }


    void Start()
    {




    }

    public void PlayButton_OnClickListener()
    {
        // The loading object is optional; this check skips it when the field is unassigned or
        // destroyed.
        if (loading)
        {
            loading.SetActive(true);
        }
        Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
        AdNetwork.Chartboost_Interstitial_Show();
        Application.LoadLevel("Selection");
    }

    public void MoreButton_OnClickListener()
    {
        Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
        Application.OpenURL(AdNetwork.moreAppsLink());
    }

    public void FeedbackButton_OnClickListener()
    {
        Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
        SendFeedbackMail();
    }


    public void Exit_YesButton_OnClickListener()
    {
        Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
        Application.Quit();
    }

    public void Exit_NoButton_OnClickListener()
    {
        Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
        exitDialog.SetActive(false);
    }

    public void SendFeedbackMail()
    {
        // Opens the device's mail handler with only a subject filled in and no recipient.
        Application.OpenURL("mailto:?subject=Game%20Feedback");
    }

    public void Privacy_()
    {
        Application.OpenURL("http://level9gamestudio.com/privacy.html");
    }


    public void ReloadLevel()
    {
        Application.LoadLevel("Home");
    }
}
