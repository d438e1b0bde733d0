/*
 * Builds the election window for race index a, which is set from outside, as VoteMenu.StartVote
 * does, before DrawWindow runs. DrawWindow copies the character's stage from charHandle, computes
 * both sides' pre-election supporters in Voter and picks an appearance index in SelectChar. It
 * passes these values and the race's costs to MiniGameHandle, then instantiates the window prefab
 * and fills its texts. The OK button is wired to start the mini game and charge the race's entry
 * cost.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class VoteWindowHandle : MonoBehaviour {
    [System.Serializable]
    public class VoteWindows
    {
        public string voteName;
        public Sprite character;
        public RuntimeAnimatorController charAni;
        public Sprite rival;
        public RuntimeAnimatorController rivalAni;
        public double cost;
        public double costPerTouch;
        public double rewardExp;
    }

    public Level level;
    public Number number;
    public VoteItem[] voteItem;
    public double[] standardExp = new double[11];
    public double[] sumVoter = new double[11];
    public double sumEffect;


    
    public MiniGameHandle mgh;
    public TouchGold touchGold;
    public GameObject image;
    public CharHandle charHandle;

    public VoteWindows[] voteWindows;
    public double rivalVoter;
    public double rivalApprovalRating;
    public double voter;
    public double approvalRating;
    public string[] rivalName;
    public int charHandle_a;
    public int charHandle_b;
    public int a; // 정치 선거 규모
    public int i; //최종 캐릭터 구분 변수
    public int[] rivalLevel = new int[11];
    public double[] rivalSumExp = new double[11];
    public double[] rivalItemEffect = new double[11];
   

    public void DrawWindow()
    {
        // These copies come first because SelectChar reads only charHandle_a and charHandle_b.
        charHandle_a = charHandle.a; 
        charHandle_b = charHandle.b;
        Voter();
        SelectChar();//캐릭터 모습 구분
        mgh.voter = voter;
        mgh.rivalVoter = rivalVoter;
        mgh.a = a;
        mgh.i = i;
        



        mgh.costPerTouch = voteWindows[a].costPerTouch;
        mgh.cost = voteWindows[a].cost;

        

        GameObject instance = Instantiate(image); // 창 열기
        VoteWindow vw = instance.GetComponent<VoteWindow>(); //창 제어
        // SetParent keeps the world transform by default, which can change the local scale, so the
        // scale is reset to 1 afterwards.
        instance.transform.SetParent(transform);
        instance.transform.localScale = new Vector2(1, 1);
        SumEffect();
        //txt 바꾸기
        vw.voteName.text = voteWindows[a].voteName;
        // The portrait comes from entry i chosen by SelectChar, while every other field uses the
        // race entry a.
        vw.character.sprite = voteWindows[i].character;//캐릭터 이미지 바꾸기
        vw.rival.sprite = voteWindows[a].rival;
        vw.cost.text = "출마 비용 " + number.NumberChange(voteWindows[a].cost) + "원";
        vw.costPerTouch.text = "유세 비용 " + number.NumberChange(voteWindows[a].costPerTouch) + "원";
        vw.rewardExp.text = "보상 경험치 " + number.NumberChange(voteWindows[a].rewardExp);
        vw.rivalName.text = rivalName[a];
        vw.rivalInfo.text = "LV." + rivalLevel[a] + "\n 사전 지지자 " + number.NumberChange(rivalVoter) + "명\n선거지원 "+ number.NumberChange(rivalItemEffect[a]) + "명";
        vw.charInfo.text = "LV." + level.level + "\n사전 지지자 " + number.NumberChange(voter) + "명\n선거지원 " + number.NumberChange(sumEffect) + "명";

        vw.okButton.GetComponent<Button>().onClick.AddListener(() => mgh.DrawMiniGame()); //게임시작 버튼에 드로우 미니 게임 융합
        // The lambda reads a and voteWindows when clicked, not when added, so the charge follows
        // whatever a holds at that moment.
        vw.okButton.GetComponent<Button>().onClick.AddListener(() => touchGold.gold -= voteWindows[a].cost);
    }

    /// <summary>
    /// Maps charHandle_a, and from 5 upward charHandle_b, to a voteWindows index. Values up to 1
    /// give 0, 2 or 3 give 1, and 4 gives 5. From 5 to 7, b of 0, 1 or 2 gives 2, 3 or 4, and any
    /// other b gives 5; above 7 the same b values give 6 to 9. For example a = 6 and b = 1 yields
    /// 3.
    /// </summary>
    public void SelectChar()
    {
        if (charHandle_a <= 1)
        {
            i = 0;
        }
        else if (charHandle_a >= 2 && charHandle_a <= 3)
        {
            i = 1;
        }
        else if (charHandle_a == 4)
        {
            i = 5;
        }
        else if (charHandle_a >= 5 && charHandle_a <= 7)
        {
            if (charHandle_b == 0)
            {
                i = 2;
            }
            else if (charHandle_b == 1)
            {
                i = 3;
            }
            else if (charHandle_b == 2)
            {
                i = 4;
            }
            else
            {
                i = 5;
            }
        }
        else 
        {
            if (charHandle_b == 0)
            {
                i = 6;
            }
            else if (charHandle_b == 1)
            {
                i = 7;
            }
            else if(charHandle_b == 2)
            {
                i = 8;
            }
            else
            {
                i = 9;
            }
        }
    }

    public void SumEffect()
    {
        sumEffect = 0;
        // The loop reads exactly ten items, so voteItem needs at least ten entries; the local i
        // shadows the field i.
        for (int i = 0; i < 10; i++)
        {
            sumEffect += voteItem[i].increaseEffect;
        }
    }
    /// <summary>
    /// The player's supporters grow linearly with level.sumExp up to half of sumVoter[a], reached
    /// once sumExp exceeds standardExp[a]. With sumVoter 1000, standardExp 200 and sumExp 100 that
    /// gives 250 and an approvalRating of 25. The rival uses rivalSumExp[a] in the same formula
    /// without the cap.
    /// </summary>
    public void Voter()
    {
        if (level.sumExp > standardExp[a])
        {
            voter = sumVoter[a] * 0.5;
        }
        else
        {
            voter = sumVoter[a] * level.sumExp * 0.5 / standardExp[a];
        }

        rivalVoter = sumVoter[a] * rivalSumExp[a] * 0.5 / standardExp[a];



        approvalRating = voter / sumVoter[a] * 100;
        rivalApprovalRating = rivalVoter / sumVoter[a] * 100;
    }
}
