/*
 * Drives the button for one election size a, comparing it every frame with the character's current
 * stage charHandle.a. The button can be pressed only for the race equal to that stage, and only
 * while gold covers cost. StartVote hands a to VoteWindowHandle, whose DrawWindow indexes its
 * per-race tables by it.
 */
using UnityEngine;
using UnityEngine.UI;

public class VoteMenu : MonoBehaviour {
    public Level level;
    public TouchGold touchGold;
    public VoteWindowHandle vwh;
    public CharHandle charHandle;
    public Button myButton;
    public Text beforeText;
    public Text buttonText;
    public double cost;
    public int a; // 정치 선거 규모



    // Update is called once per frame
    void Update () {
        ButtonInteractable();
        ButtonText();
    }

    public void StartVote()
    {
        vwh.a = a; //정치 선거 규모 구분
    }

    public void ButtonInteractable()
    {
        if (a >= charHandle.a + 1)
        {
            myButton.interactable = false;
        }

        else if (a == charHandle.a)
        {
            if (touchGold.gold >= cost)
            {
                myButton.interactable = true;
            }
            else
            {
                myButton.interactable = false;
            }
            
        }
        else
        {
            myButton.interactable = false;
        }

        // Races at or above the current stage show beforeText; races below it hide it and, in
        // ButtonText, get the other label.
        if(a >= charHandle.a)
        {
            beforeText.gameObject.SetActive(true);
        }
        else
        {
            beforeText.gameObject.SetActive(false);
        }

    }

    private void ButtonText(){
        if(a < charHandle.a)
        {
            buttonText.text = "완료";
        }
        else
        {
            buttonText.text = "출마";
        }
    }





}
