/*
 * Holds scene references for a mini-game screen: images, labels, animators, audio clips and story
 * panels. Its own methods only record a screen press, close the screen or open the store review
 * page.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniGame : MonoBehaviour
{

    public Image character;
    public Image rival;
    public Slider slider;
    public Text charRating;
    public Text rivalRating;
    public Text voteName;
    public Text count;
    public Text touchCount;
    public Text costGold;
    public Text countDown;
    public Text supporter;
    public Image background;
    public bool screenPressed = false;
    public Image resultRibbon;
    public Image result;
    public Image resultChar;
    public Text reward;
    public Text cost;
    public Text resultText;
    public Animator characterAnimation;
    public Animator rivalAnimation;

    public GameObject firstWin;
    public GameObject vote_1;
    public GameObject vote_2;
    public GameObject ending;

    public AudioClip Vote_Sound;
    public AudioClip Vote_before_Sound;
    public AudioClip Win_Sound;
    public Text story2Text;
    public GameObject story2;
    public GameObject review;
    public string[] story2String;

    /// <summary>
    /// Only sets the flag; MiniGameHandle reads it and clears it after a touch.
    /// </summary>
    public void CheckFinger()
    {
        screenPressed = true;
    }

    public void CloseButton()
    {
        // Hiding the object first removes the screen at once, since Destroy only takes effect at
        // the end of the frame.
        gameObject.SetActive(false);
        Destroy(gameObject);
    }

    public void Review(){
        // Uses a market scheme URL, so the store page opens only on devices that handle that
        // scheme.
        Application.OpenURL("market://details?id=com.Minono.PresidentMaker");
    }
}
