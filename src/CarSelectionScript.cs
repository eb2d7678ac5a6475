/*
 * Drives a selection screen where each entry in CarSelectionCamra is a camera object for one
 * choice, and CurrentcarIndex marks the one shown. Next_SwitchCar and Previous_SwitchCar move that
 * index, toggle the matching objects, and play the click sound on the main camera's AudioSource
 * when they switch. Play_Btn_Selection saves the shown object's name under the "SelectedCArs"
 * PlayerPrefs key, which the gameplay scene later reads to pick a material. It then starts a short
 * coroutine that calls the AdNetwork interstitial and loads the "Levels" scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CarSelectionScript : MonoBehaviour
{

    public AudioClip clickSound;
    public GameObject[] CarSelectionCamra;
    /// <summary>
    /// Starts at 0, the int default, and indexes CarSelectionCamra, so the array needs at least one
    /// element before any button is used.
    /// </summary>
    int CurrentcarIndex;
    public GameObject Loading_image, MainCameraa, MainCanves;
    public GameObject guns;
    void Awake()
    {



    }
    void Start()
    {
        // Sets normal speed so the WaitForSeconds in AdsDelay, which uses scaled time, runs for
        // its stated length.
        Time.timeScale = 1;
    }
    public void Next_SwitchCar()
    {
        CurrentcarIndex++;
        // With 3 entries, a press at index 1 makes it 2, shows entry 2 and hides entry 1; the next
        // press makes it 3, which fails this test and wraps.
        if (CurrentcarIndex < CarSelectionCamra.Length)
        {

            CarSelectionCamra[CurrentcarIndex].gameObject.SetActive(true);
            CarSelectionCamra[CurrentcarIndex - 1].gameObject.SetActive(false);
            Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
        }
        else
        {
            // On wrap every entry is hidden, not only the last, before entry 0 is shown again.
            for (int i = 0; i < CarSelectionCamra.Length; i++)
            {

                CarSelectionCamra[i].gameObject.SetActive(false);

            }
            CurrentcarIndex = 0;
            CarSelectionCamra[CurrentcarIndex].gameObject.SetActive(true);
            Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);


        }
        Debug.Log("naaaaaa" + CarSelectionCamra[CurrentcarIndex].gameObject.name);
    }

    public void Previous_SwitchCar()
    {

        // Going back does not wrap: at index 0 the press does nothing, not even the click sound.
        if (CurrentcarIndex > 0)
        {
            CurrentcarIndex--;
            CarSelectionCamra[CurrentcarIndex].gameObject.SetActive(true);
            CarSelectionCamra[CurrentcarIndex + 1].gameObject.SetActive(false);
            Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);

        }



    }
    public void Play_Btn_Selection()
    {
        // The stored name must match a case in GameControllerScript.Awake, such as "monkey1", or
        // the body material there stays unchanged.
        PlayerPrefs.SetString("SelectedCArs", CarSelectionCamra[CurrentcarIndex].gameObject.name);
        PlayerPrefs.Save();

        Debug.Log("naaaaaa" + CarSelectionCamra[CurrentcarIndex].gameObject.name);

        Loading_image.SetActive(true);
        Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
        guns.SetActive(false);

        Loading_image.SetActive(true);

        StartCoroutine(AdsDelay());
    }



    IEnumerator AdsDelay()
    {

        // Keeps the loading image on screen for 0.4 s before the ad call and the scene load.
        yield return new WaitForSeconds(0.4f);
        AdNetwork.Show_Interstitials_Iron_nd_AdMob();
        Application.LoadLevel("Levels");
    }
    IEnumerator AdsDelayLoadLevel()
    {

        yield return new WaitForSeconds(2.5f);
        Application.LoadLevel("Levels");
    }

    public void Goes_Free_Mode()
    {
        Application.LoadLevel("FreeMode");
        Loading_image.SetActive(true);
    }
    public void Goes_Career_Mode()
    {

        Application.LoadLevel("SceneChooseScreen");
        Loading_image.SetActive(true);

    }

    public void LockDialogue_Btn()
    {

        if (CurrentcarIndex == 1)
        {
            if (PlayerPrefs.GetString("Comp_Lock").Equals("Comp_Azad"))
            {

            }
        }
        else if (CurrentcarIndex == 2)
        {
            if (PlayerPrefs.GetString("Carotourus_Lock").Equals("carotourus_azad"))
            {

            }

        }



    }


    public void Cancel_Btn(){
    }
}
