/*
 * Handles completed in-app purchases by product id and shows the purchase dialogue with its
 * animation. Fulfill switches on the product id; the ad-removal id stores a removeAds flag in
 * PlayerPrefs and calls AdNetwork.hideAdmob.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;


public class PurchaseResults : MonoBehaviour 
{
    public GameObject Purhase_Dialogue,Success_Dialogue;
    public RectTransform Purchase_Dialogue_Anim;
    // Use this for initialization
    void Start () 
    {
    }
    // Consumables
    public void Fulfill(Product product) 
    {
        // A null product is ignored with nothing logged.
        if (product != null) 
        {
            switch (product.definition.id) 
            {
            case "com.melnovia.setone":
                    Debug.Log ("You Got Money1!");
                    break;
            case "com.melnovia.settwo":
                    Debug.Log ("You Got Money1!");
                    break;
            case "com.melnovia.setthree":
                    Debug.Log ("You Got Money1!");
                    break;
            case "com.melnovia.setfour":
                    Debug.Log ("You Got Money1!");
                    break;
            case "com.monkey.simulator.removeads":
                    Debug.Log("No ads!!!!");
                    PlayerPrefs.SetInt ("removeAds", 1);
                    // Save writes the flag to disk at once instead of waiting for the application
                    // to quit.
                    PlayerPrefs.Save();
                    AdNetwork.hideAdmob();
                    break;
            default:
                // Unknown ids are only logged, with no other effect.
                Debug.Log(string.Format("Unrecognized productId \"{0}\"", product.definition.id));
                break;
            }
        }
    }
    public void Play_Purchase_Dialogue_Anim()
    {
        Purhase_Dialogue.SetActive(true);
        // Needs an Animation component on Purchase_Dialogue_Anim; otherwise GetComponent returns
        // null and Play throws.
        Purchase_Dialogue_Anim.GetComponent<Animation>().Play();
    }
}
