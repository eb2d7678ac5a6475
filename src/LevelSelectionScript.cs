using UnityEngine;
using System.Collections;

/// <summary>
/// Level picker. PlayerPrefs "unlocking_no_pref" is the highest unlocked level, which
/// LevelCompleteScript moves on; level 1 is always open. Level_Locks[0] is level 1's lock.
/// </summary>
public class LevelSelectionScript : MonoBehaviour
{

    public AudioClip clickSound;
    public GameObject[] Level_Locks;
    public GameObject Loading;

    void Start()
    {
        if (PlayerPrefs.GetInt("unlocking_no_pref") < 1)
        {
            PlayerPrefs.SetInt("unlocking_no_pref", 1);
            PlayerPrefs.Save();
        }
        for (int i = 0; i < Level_Locks.Length; i++)
        {
            Level_Locks[i].SetActive(i + 1 > PlayerPrefs.GetInt("unlocking_no_pref"));
        }
    }

    public void LevelButton_OnClickListener(int level)
    {
        // A locked level does nothing.
        if (level <= PlayerPrefs.GetInt("unlocking_no_pref"))
        {
            Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
            PlayerPrefs.SetInt("Level", level);
            PlayerPrefs.Save();
            Loading.SetActive(true);
            Application.LoadLevel("GamePlay");
        }
    }
}
