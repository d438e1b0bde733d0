/*
 * Runs a ten-second tapping mini-game for one district: DrawMiniGame builds the window from the
 * VoteWindowHandle data selected by a and i, then starts the PlayMiniGame coroutine. During play,
 * Update turns each new touch into a paid vote. Every half second the coroutine folds those votes
 * into an angle (index) that sets the approval rating. After twenty ticks it shows a summary and
 * calls Win or Lose. Both read and reset the shared sumVote and update level, gold and character
 * state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MiniGameHandle : MonoBehaviour 
{
    public Level level;
    public VoteWindowHandle vwh;
    public Number number;
    public CharHandle charHandle;
    public TouchGold touchGold;
    AudioSource source;

    public double myTouchEffect; //유세(터치) 효과
    public int a; //선거구를 지정하는 변수
    public int i; //캐릭터 지정 변수
    /// <summary>
    /// Counts only the touches since the last half-second tick, because PlayMiniGame zeroes it
    /// after each tick.
    /// </summary>
    public double vote; //내 득표수
    public double sumVote;  //유세를 함으로써 추가되는 득표수
    public double approvalRating;   //주인공의 지지율
    public double rivalApprovalRating;  //상대방의 지지율
    public double costPerTouch; //터치 비용
    public double cost; //터치비용 총 합
    public int count;   //카운트
    public int vote_count; //득표 이펙트 카운트
    public double voter;    //주인공의 유권자수
    public double rivalVoter;   //라이벌의 유권자수
    public float countDown = 10f;   //카운트 다운
    public double realItemEffect;   //아이템 최종 효과
    /// <summary>
    /// Angle kept in the range 0 to π, from which approvalRating = (1 + cos index) / 2 is derived,
    /// so 0 means full approval and π means none.
    /// </summary>
    public double index;    //인덱스 지수

    /// <summary>
    /// True only during the timed phase; Update ignores touches while it is false, including during
    /// the 3-2-1 countdown.
    /// </summary>
    bool start;

    public Color standard;  //배경의 기준이 되는 색

    public Sprite[] winOrLose;  //주인공과 라이벌의 승리 패배 이미지 모음

    public Sprite[] ribbon; //승패 표시 리본 이미지 모음

    public GameObject image_2;  //미니게임 창의 이미지 가져오기
    private GameObject miniGameWindow;   //미니게임 창

    MiniGame miniGame;

    void Start()
    {
        source = GetComponent<AudioSource>();
    }

    void Update()
    {
        // Nothing runs until DrawMiniGame has created the window.
        if(miniGame != null)
        {
            if(miniGame.screenPressed == true && start == true)
            {
                // screenPressed is cleared inside the loop, but the loop still handles every touch
                // already in this frame's Input.touches.
                foreach(Touch touch in Input.touches)
                {
                    if(touch.phase==TouchPhase.Began)
                    {
                        // A touch counts only if the player can pay costPerTouch; otherwise no
                        // vote is added and a shortage message is shown.
                        if(touchGold.gold >= costPerTouch)
                        {
                            vote_count++;
                            vote++;
                            sumVote++;
                            touchGold.gold -= costPerTouch;
                            miniGame.touchCount.text = "touch: " + number.NumberChange_2(sumVote);
                            miniGame.costGold.text = "유세 비용:- " + number.NumberChange_2(sumVote*costPerTouch);

                            // Touches 20 and 40 of each 40-touch cycle play a vote effect and
                            // sound; resetting at 40 restarts the cycle.
                            if(vote_count == 20)
                            {
                                StartCoroutine(this.VoteSetActive_1());
                                source.clip = miniGame.Vote_Sound;
                                source.Play();
                            }
                            else if(vote_count == 40)
                            {
                                StartCoroutine(this.VoteSetActive_2());
                                source.clip = miniGame.Vote_Sound;
                                source.Play();
                                vote_count = 0;
                            }
                        }
                        else
                        {
                            miniGame.touchCount.text = "touch: " + sumVote + "\n" + "자금이 부족합니다";
                        }
                    }
                    miniGame.screenPressed = false;
                }
            }
            // Labels are rewritten every frame, so they follow the ratings PlayMiniGame changes
            // each tick.
            miniGame.charRating.text = (approvalRating * 100).ToString("F1") + "%";
            miniGame.rivalRating.text = (rivalApprovalRating * 100).ToString("F1") + "%";
            // After a tick the two ratings sum to 1, so this equals approvalRating × 100.
            miniGame.slider.value = (float)(approvalRating / (approvalRating + rivalApprovalRating)) * 100;
            miniGame.countDown.text = countDown.ToString("F0") + "초";
        }        
    }
    public void DrawMiniGame()//미니게임 창 생성
    {
        // Item advantage over the rival, scaled by the district's voter total; each tick subtracts
        // half of it from index.
        realItemEffect = (vwh.sumEffect - vwh.rivalItemEffect[a]) / (10 * vwh.sumVoter[a]);
        approvalRating = voter / (voter + rivalVoter);
        rivalApprovalRating = rivalVoter / (voter + rivalVoter);
        // Inverts the tick formula in PlayMiniGame so play starts at the current approval: 0.5
        // gives acos(0) = π/2, and 0.75 gives acos(0.5) ≈ 1.047, which maps back to 0.75.
        index = System.Math.Acos((2 * approvalRating) - 1);

        miniGameWindow = Instantiate(image_2);
        miniGame = miniGameWindow.GetComponent<MiniGame>();

        // Parenting must come before the slider lookup, because GetComponentInChildren searches
        // under this object.
        miniGameWindow.transform.SetParent(transform);
        miniGameWindow.transform.localScale = new Vector2(1f, 1f);

        miniGame.voteName.text = vwh.voteWindows[a].voteName;
        // The player character comes from entry i, while the district name and rival come from
        // entry a.
        miniGame.character.sprite = vwh.voteWindows[i].character;
        miniGame.characterAnimation.runtimeAnimatorController = vwh.voteWindows[i].charAni;
        miniGame.rival.sprite = vwh.voteWindows[a].rival;
        miniGame.rivalAnimation.runtimeAnimatorController = vwh.voteWindows[a].rivalAni;
        
        miniGame.charRating.text = approvalRating.ToString("F1") + "%";
        miniGame.rivalRating.text = rivalApprovalRating.ToString("F1") + "%";
        miniGame.slider = GetComponentInChildren<Slider>();
        miniGame.slider.value = (float)(approvalRating / (approvalRating + rivalApprovalRating)) * 100;
        
        miniGame.story2Text.text = miniGame.story2String[a];
        miniGame.story2.gameObject.SetActive(true);
        miniGame.firstWin.gameObject.SetActive(false);
        StartCoroutine(this.PlayMiniGame());
    }
    IEnumerator PlayMiniGame()
    {
        // start is false on every new call because the loop below clears it, so each game replays
        // the 3-2-1 countdown, which takes four seconds.
        if(start == false)
        {
            countDown = 10;
            source.clip = miniGame.Vote_before_Sound;
            source.Play();
            miniGame.count.text = "3";
            yield return new WaitForSeconds(1f);
            miniGame.count.text = "2";
            yield return new WaitForSeconds(1f);
            miniGame.count.text = "1";
            yield return new WaitForSeconds(1f);
            miniGame.count.text = "Start";
            yield return new WaitForSeconds(1f);
            miniGame.count.gameObject.SetActive(false);
            start = true;
        }
        while(start == true)
        {
            miniGame.costGold.gameObject.SetActive(true);
            miniGame.touchCount.gameObject.SetActive(true);
            miniGame.countDown.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);

            // Twenty half-second ticks use up the 10 seconds set above.
            countDown -= 0.5f;

            // Twelve touches per tick is neutral. For example, 20 touches with no item effect
            // lower index by 8 × 0.009813 ≈ 0.078, which raises approval. Fewer than 12 touches
            // raise index.
            index = index - (realItemEffect * 0.5) - ((vote - 12) * 0.009813); //터치 효과; 12(평균득표수)
            // Clamping keeps cos in range, so approval stays between 0 and 1.
            if (index > 3.141592)
            {
                 index = 3.141592;
            }
            else if(index < 0)
            {
                 index = 0;
            }

            approvalRating = (1.00 + System.Math.Cos(index)) * 0.5;
            rivalApprovalRating = 1.00 - approvalRating;
            vote = 0;

            count++;

            // Ticks 1 to 18 tint the background: yellow for approval from 0.45 to 0.65, red below
            // 0.45, and the standard colour above 0.65. Each flash coroutine lasts ten steps of
            // 0.05 s, the same as one tick.
            if(count < 19)
            {
                if(approvalRating >= 0.45 && approvalRating <= 0.65)
                {
                    StartCoroutine(this.ColorYellow());//노란색
                }
                else if(approvalRating < 0.45)
                {
                    StartCoroutine(this.ColorRed());//빨간색
                }
                else
                {
                    miniGame.background.GetComponent<Image>().color = standard;
                }
            }

            // Tick 20 ends the loop and restores the background colour.
            if(count == 20)
            {
                start = false;
                miniGame.background.GetComponent<Image>().color = standard;
            } 
        }
        yield return new WaitForSeconds(1f);
        count = 0;
        // Computes the touch contribution shown in the summary from the final approval, the voter
        // counts and the item effects of both sides.
        myTouchEffect = (vwh.sumVoter[a] * approvalRating) + rivalVoter + vwh.rivalItemEffect[a] + vwh.sumVoter[a] - voter - vwh.sumEffect;

        // With no touches, the touch-effect line shows 0 instead of the computed value.
        if(sumVote == 0)
        {
            // The summary has five lines: item effect, touch effect, touches, the supporter
            // estimate sumVoter[a] × approval, and approval as a percentage.
            miniGame.supporter.text = vwh.sumEffect.ToString("F0") + "\n" + "0" + "\n" + sumVote + "\n" + (vwh.sumVoter[a] * approvalRating).ToString("F0") + "\n" + (approvalRating * 100).ToString("F1") + "%";
        }
        else
        {
            miniGame.supporter.text = vwh.sumEffect.ToString("F0") + "\n" + myTouchEffect.ToString("F0") + "\n" + sumVote + "\n" + (vwh.sumVoter[a] * approvalRating).ToString("F0") + "\n" + (approvalRating * 100).ToString("F1") + "%";
        }

        // A tie counts as a win.
        if(approvalRating >= rivalApprovalRating)
        {
            Win();
        }
        else if(approvalRating < rivalApprovalRating)
        {
            Lose();
        }
        
        miniGame.countDown.gameObject.SetActive(false);
        miniGame.story2.gameObject.SetActive(false);
    }

    IEnumerator ColorYellow()//노란색
    {
        miniGame.background.GetComponent<Image>().color = new Color(1f, 1f, 0.5f, 1f);
        yield return new WaitForSeconds(0.05f);

        miniGame.background.GetComponent<Image>().color = new Color(1f, 1f, 0.6f, 1f);
        yield return new WaitForSeconds(0.05f);
       
        miniGame.background.GetComponent<Image>().color = new Color(1f, 1f, 0.7f, 1f);
        yield return new WaitForSeconds(0.05f);
        
        miniGame.background.GetComponent<Image>().color = new Color(1f, 1f, 0.8f, 1f);
        yield return new WaitForSeconds(0.05f);
        
        miniGame.background.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        yield return new WaitForSeconds(0.05f);
        
        miniGame.background.GetComponent<Image>().color = new Color(1f, 1f, 0.9f, 1f);
        yield return new WaitForSeconds(0.05f);
        
        miniGame.background.GetComponent<Image>().color = new Color(1f, 1f, 0.8f, 1f);
        yield return new WaitForSeconds(0.05f);
        
        miniGame.background.GetComponent<Image>().color = new Color(1f, 1f, 0.7f, 1f);
        yield return new WaitForSeconds(0.05f);
        
        miniGame.background.GetComponent<Image>().color = new Color(1f, 1f, 0.6f, 1f);
        yield return new WaitForSeconds(0.05f);
        
        miniGame.background.GetComponent<Image>().color = new Color(1f, 1f, 0.5f, 1f);
        yield return new WaitForSeconds(0.05f);
    }
    IEnumerator ColorRed()//빨간색
    {
        miniGame.background.GetComponent<Image>().color = new Color(1f, 0.5f, 0.5f, 1f);
        yield return new WaitForSeconds(0.05f);

        miniGame.background.GetComponent<Image>().color = new Color(1f, 0.6f, 0.6f, 1f);
        yield return new WaitForSeconds(0.05f);
       
        miniGame.background.GetComponent<Image>().color = new Color(1f, 0.7f, 0.7f, 1f);
        yield return new WaitForSeconds(0.05f);
       
        miniGame.background.GetComponent<Image>().color = new Color(1f, 0.8f, 0.8f, 1f);
        yield return new WaitForSeconds(0.05f);
       
        miniGame.background.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        yield return new WaitForSeconds(0.05f);
       
        miniGame.background.GetComponent<Image>().color = new Color(1f, 0.9f, 0.9f, 1f);
        yield return new WaitForSeconds(0.05f);
        
        miniGame.background.GetComponent<Image>().color = new Color(1f, 0.8f, 0.8f, 1f);
        yield return new WaitForSeconds(0.05f);
        
        miniGame.background.GetComponent<Image>().color = new Color(1f, 0.7f, 0.7f, 1f);
        yield return new WaitForSeconds(0.05f);
        
        miniGame.background.GetComponent<Image>().color = new Color(1f, 0.6f, 0.6f, 1f);
        yield return new WaitForSeconds(0.05f);
        
        miniGame.background.GetComponent<Image>().color = new Color(1f, 0.5f, 0.5f, 1f);
        yield return new WaitForSeconds(0.05f);
    }
    
    public void Win() //승리 시  창 띄우기
    {
        source.clip = miniGame.Win_Sound;
        source.Play();
        // Three cost lines: the district's entry cost, its per-touch cost, and the total of entry
        // cost plus sumVote × per-touch cost. sumVote must still hold this game's touches here,
        // because it is cleared further down.
        miniGame.cost.text = "-" + number.NumberChange(vwh.voteWindows[a].cost) + "\n" + "-" + number.NumberChange(vwh.voteWindows[a].costPerTouch) + "\n" + "-" + number.NumberChange((sumVote * vwh.voteWindows[a].costPerTouch) + vwh.voteWindows[a].cost);
        miniGame.reward.text = number.NumberChange(vwh.voteWindows[a].rewardExp);
        miniGame.resultText.text = "승리";
        miniGame.resultRibbon.sprite = ribbon[1];
        // Win portraits sit ten entries after the lose portraits that Lose reads at winOrLose[i].
        miniGame.resultChar.sprite = winOrLose[i+10];
        miniGame.result.gameObject.SetActive(true);
        // Experience is added to both the running total and the current level's progress.
        level.sumExp += vwh.voteWindows[a].rewardExp;
        level.currentExp += vwh.voteWindows[a].rewardExp;
        sumVote = 0;
        // Only when charHandle.a equals this district's a does the win advance it by one and grant
        // a diamond. When the new value is 3, a second diamond is granted and the review panel is
        // shown. When it is 11, the ending panel is shown.
        if(charHandle.a == a)
        {
            charHandle.a = a + 1;
            miniGame.firstWin.gameObject.SetActive(true);
            touchGold.diamond++;
            if(charHandle.a == 11)
            {
                miniGame.ending.gameObject.SetActive(true);
            }
            else if(charHandle.a == 3)
            {
                miniGame.review.gameObject.SetActive(true);
                touchGold.diamond++;
            }
        }
        // Called after every win, whether or not charHandle.a changed.
        charHandle.changeChar();
    }

    public void Lose() //패배 시 창 띄우기
    {
        // Unlike Win, no sound plays and no experience or diamonds are given; only the cost
        // summary and the result panel appear.
        miniGame.cost.text = "-" + number.NumberChange(vwh.voteWindows[a].cost) + "\n" + "-" + number.NumberChange(vwh.voteWindows[a].costPerTouch) + "\n" + "-" + number.NumberChange((sumVote * vwh.voteWindows[a].costPerTouch) + vwh.voteWindows[a].cost); //사용한 비용 띄우기
        miniGame.reward.text = "0"; //보상
        miniGame.resultText.text = "패배"; //결과 띄우기
        miniGame.resultRibbon.sprite = ribbon[0]; //승패 띄우기
        miniGame.resultChar.sprite = winOrLose[i]; //캐릭터 얼굴 명암 설정
        miniGame.result.gameObject.SetActive(true); // 결과창 띄우기
        sumVote = 0;    //비용 리셋
    }

    IEnumerator VoteSetActive_1()
    {
        // Shows the first vote effect for 0.6 s; started at touch 20 of each cycle.
        miniGame.vote_1.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.6f);
        miniGame.vote_1.gameObject.SetActive(false);
    }

    IEnumerator VoteSetActive_2()
    {
        // Same as the first effect, but for touch 40, just before Update resets vote_count.
        miniGame.vote_2.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.6f);
        miniGame.vote_2.gameObject.SetActive(false);
    }
}
