/*
 * Holds the texts, images and OK button of one election window, which VoteWindowHandle fills in
 * after instantiating it; either button deactivates and destroys the window.
 */
using UnityEngine;
using UnityEngine.UI;


public class VoteWindow : MonoBehaviour {

   

    public Text voteName;
    public Image character;
    public Image rival;
    public Text charInfo;
    public Text rivalInfo;
    public Text cost;
    public Text costPerTouch;
    public Text rewardExp;
    public Button okButton;
    public Text rivalName;

    public void CloseButton()
    {
        this.gameObject.SetActive(false);
        Destroy(this.gameObject);
    }

    public void OkButton()
    {
        this.gameObject.SetActive(false);
        Destroy(this.gameObject);
    }
}
