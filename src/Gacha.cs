/*
 * Runs a car slot-machine draw. A lever pull spends 50 chips or uses the one free first try, picks
 * a car index by rarity tier, marks that car unlocked, and then spins two reels (car images and
 * car names) before stopping on that index. Update drives an idle scroll of one step per second
 * and a fast spin of one step roughly every 0.05 s. These share counters and three flags:
 * leverPress means the fast spin is running, isleverPressed pauses the idle scroll, and
 * SlotAnimationOn blocks a new draw until gift runs. A draw runs OnLeverPress, SlowSlots,
 * StopSlots and enableGift in that order; gift then shows the result buttons.
 * OnClickTryAgainButton resets the reels, and SetCarId reloads the scene.
 */
using UnityEngine;
using System.Collections;

public class Gacha : MonoBehaviour {
    public Animator leverPull;
    public GameObject carImages;
    public GameObject gachaGift;
    public GameObject slotMachine;
    public GameObject Gift;
    public GameObject gachaPlayButton;
    public GameObject ChipNotification;
    public GameObject printerScoreBoard;
    public GameObject freeTryGachaNotification;
    public GameObject carText;
    public GameObject SlotMachineComponents;
    public GameObject scrollBar;
    public GameObject car1;
    public GameObject lever;
    public GameObject leverPullText;
    public GameObject gachaTryAgainButton;
    public GameObject backButton;
    public GameObject intentShareButton;
    /// <summary>
    /// Shows Global.totalChips; it is refreshed on enable and after each paid pull.
    /// </summary>
    public UILabel printerChipScore;

    /// <summary>
    /// Elapsed-time accumulator shared by the fast-spin and idle-scroll blocks in Update. Only one
    /// block runs at a time, because isleverPressed is set whenever leverPress is set.
    /// </summary>
    float timeCounter;
    public int carImageIndex = 0;
    public int textImageIndex = 0;
    /// <summary>
    /// True only while the fast spin is stepping. SlowSlots and StopSlots clear it.
    /// </summary>
    bool leverPress = false;

    float slotMachineInterval = 0.05f;
    public bool SlotAnimationOn = false;
    /// <summary>
    /// Stays true from the first pull until OnClickTryAgainButton, so the reels hold on the won car
    /// after they stop instead of resuming the idle scroll.
    /// </summary>
    public bool isleverPressed = false;

    public UICenterOnChild wrapContent;
    public UICenterOnChild wrapText;
    public UICenterOnChild GridScript;

    public UIPanel SlotMachinePanel;

    /// <summary>
    /// Counts fast-spin steps. Reaching exactly 35 starts SlowSlots once; the count keeps climbing
    /// during the 2 s wait and returns to 0 only in enableGift.
    /// </summary>
    int IncrementCounter = 0;

    /// <summary>
    /// Child index, used in carImages, carText and Gift alike, of the car won by the current draw.
    /// All three must therefore have at least 23 children, since the tier arrays reach 22.
    /// </summary>
    public int giftIndex = 0;
    /// <summary>
    /// Set by checkUnlocked during the draw; gift reads it to pick between the share button and the
    /// try-again button.
    /// </summary>
    private bool isGiftNew;

    public AudioClip machineScrollTick;
    public AudioClip carHighlight;
    public AudioClip machineTick;
    public AudioClip noCoinsError;

    float tempIndex;
   
    /// <summary>
    /// Tier weights written by SetProbability before each draw. Each row in that table sums to 1.
    /// </summary>
    public float probN;
    public float probR;
    public float probSR;
    public float probSSR;
    public UIWrapContent wrapContentforCar;

    /// <summary>
    /// Car indices per tier. Together the four arrays hold each index from 0 to 22 exactly once: 9
    /// in N, 5 in R, 4 in SR and 5 in SSR.
    /// </summary>
    int[] probArrayN;
    int[] probArrayR;
    int[] probArraySR;
    int[] probArraySSR;

    /// <summary>
    /// Car that was selected before the current draw. OnClickTryAgainButton puts it back into
    /// Global.playerCarID.
    /// </summary>
    public int tempPlayerCarID;
    public AchievementScript achievement;
    public UILabel currencyLabel;
    public UILabel unlockedCarsLabel;
    public CarSelectState carSelectScript;
	void Start () {
        probArrayN = new int[]{0, 2, 4, 6,7,10,12,13,17};
        probArrayR = new int[] { 1, 8, 14, 15, 18 };
        probArraySR = new int[] { 3, 5, 16,21 };
        probArraySSR = new int[] { 9,11,19,20,22 };
        // Positions the image reel on giftIndex at startup; this is child 0 unless the inspector
        // sets another value.
        wrapContent.CenterOn(carImages.transform.GetChild(giftIndex).gameObject.transform);
	}
    void OnEnable()
    {
        // Refreshes the chip label each time the object is enabled, since other screens may change
        // Global.totalChips.
        printerChipScore.text = Global.totalChips.ToString();
    }
	void Update () {
        if(Input.GetKeyDown(KeyCode.C))
        {
            Global.totalChips = 1000;
        }
        // The lever and notification logic below runs only while GridScript.index is -1.
        if (GridScript.index == -1)
        {
            if (gachaGift.activeSelf)
            {
                // Hides the chip scoreboard while the gift panel is open.
                printerScoreBoard.SetActive(false);
            }
            else
            {
                printerScoreBoard.SetActive(true);
            }

            // Free first try: the lever is enabled whatever the chip count. The note still tells
            // the player about the 50-chip price or the shortfall.
            if (Global.isGachaFirstTime)
            {
                if (!SlotAnimationOn)
                {
                    lever.GetComponent<BoxCollider>().enabled = true;
                    lever.GetComponent<leverDrag>().enabled = true;
                }
                if (!leverPress)
                {
                    if (!gachaGift.activeSelf)
                    {
                        leverPullText.SetActive(true);
                        freeTryGachaNotification.SetActive(true);
                        if (Global.totalChips >= 50)
                        {
                            freeTryGachaNotification.transform.GetChild(0).GetComponent<UILabel>().text = "Usually this costs 50 chips.";
                        }
                        else
                        {
                            freeTryGachaNotification.transform.GetChild(0).GetComponent<UILabel>().text = "You need atleast 50 chips!";
                        }
                    }
                }
            }
            else
            {
                freeTryGachaNotification.SetActive(false);
                // Paid tries: 50 chips enables the lever; fewer shows the chip notification,
                // unless a result is on screen or a spin is running.
                if (Global.totalChips >= 50)
                {
                    if (!SlotAnimationOn)
                    {
                        lever.GetComponent<BoxCollider>().enabled = true;
                        lever.GetComponent<leverDrag>().enabled = true;
                    }
                    ChipNotification.SetActive(false);
                    if (!leverPress)
                    {
                        if (!gachaGift.activeSelf)
                        {
                            if (!SlotAnimationOn)
                            {
                                leverPullText.SetActive(true);
                            }
                        }
                    }
                }
                else
                {
                    leverPullText.SetActive(false);
                    if (!gachaGift.activeSelf)
                    {
                        if (!SlotAnimationOn)
                        {
                            ChipNotification.SetActive(true);
                        }
                    }
                }
            }
        }
        if (leverPress)
        {
            timeCounter += Time.deltaTime;
            // Each fast step advances both reels by one child and wraps each at its own child
            // count. For example, with 23 images the index goes 22 → 0.
            if (timeCounter > slotMachineInterval)
            {
                IncrementCounter++;
                carImageIndex += 1;
                textImageIndex += 1;
                if (carImageIndex >= carImages.transform.childCount)
                {
                    carImageIndex = 0;
                }
                if (textImageIndex >= carText.transform.childCount)
                {
                    textImageIndex = 0;
                }
                // A fast spin lasts at least 35 steps of more than 0.05 s each, about 1.75 s,
                // before SlowSlots adds its 2 s wait.
                if (IncrementCounter == 35)
                {
                    StartCoroutine("SlowSlots");
                }
                wrapText.CenterOn(carText.transform.GetChild(textImageIndex).gameObject.transform);
                wrapContent.CenterOn(carImages.transform.GetChild(carImageIndex).gameObject.transform);
                timeCounter = 0;
            }
        }
        if (!isleverPressed)
        {
            // Idle scroll: one step per second, with a tick sound only while GridScript.index is
            // -1.
            timeCounter += Time.deltaTime;
            if (timeCounter > 1)
            {
                carImageIndex += 1;
                textImageIndex += 1;
                if (carImageIndex >= carImages.transform.childCount)
                {
                    carImageIndex = 0;
                }
                if (textImageIndex >= carText.transform.childCount)
                {
                    textImageIndex = 0;
                }
                if (GridScript.index == -1)
                {
                    GetComponent<AudioSource>().PlayOneShot(machineScrollTick);
                }
                wrapContent.CenterOn(carImages.transform.GetChild(carImageIndex).gameObject.transform);
                wrapText.CenterOn(carText.transform.GetChild(textImageIndex).gameObject.transform);
                timeCounter = 0;

            }
        }
    }

    /// <summary>
    /// Lever handler, which the leverDrag component enabled in Update may be what triggers.
    /// SlotAnimationOn blocks a second pull until gift clears it.
    /// </summary>
    public void OnLeverPress()
    {
        if (Global.totalChips >= 50 || Global.isGachaFirstTime)
        {
            if (!SlotAnimationOn)
            {
                // The car is chosen, unlocked and saved here, before any animation runs; the reels
                // only later stop on it.
                CalculateGiftIndex();
                if (backButton.activeSelf)
                {
                    backButton.SetActive(false);
                }
                // Only paid tries spend chips. A free try leaves Global.isGachaFirstTime set until
                // enableGift clears it.
                if (!Global.isGachaFirstTime)
                {
                    Global.totalChips -= 50;
                    printerChipScore.text = Global.totalChips.ToString();
                    achievement.CheckTotalChipsAchievementComplete();
                    Global.inGameChips = 50;
                    //flurry event
                    if(Global.flurryEventList != null)
                    {
                        // Queues a comma-joined spend record, but only when the event list exists.
                        Global.flurryEventList.Add(EventName.Spend_GC_Chip_Gacha + "," + ProductDetail_1.GATCHA + "," + ProductDetail_2.GATCHA_TRY_COUNTER + "," + ProductDetail_3.PAID + "," + ProductDetail_4.CAR_NAME + "," + ProductDetail_5.AWESOME_METER +"," + CurrencyDelta.AMOUNT+ "," + CurrencyBalance.BALANCE_CURRENCY);
                    }                                    
                }
                else
                {
                    //flurry event
                    Global.inGameChips = 0;
                    if(Global.flurryEventList != null)
                    {
                        Global.flurryEventList.Add(EventName.Spend_GC_Chip_Gacha + "," + ProductDetail_1.GATCHA + "," + ProductDetail_2.GATCHA_TRY_COUNTER + "," + ProductDetail_3.FREE + "," + ProductDetail_4.CAR_NAME + "," + ProductDetail_5.AWESOME_METER+ "," + CurrencyDelta.AMOUNT+ "," + CurrencyBalance.BALANCE_CURRENCY);
                    }
                }
                leverPull.SetBool("IsLeverPulled", true);
                // Resets the lever animator bools 0.2 s later, so the pull animation plays once.
                Invoke("stopLeverAnimation", 0.2f);
                leverPullText.SetActive(false);

                // Disables the machine's collider for the whole spin; OnClickTryAgainButton turns
                // it back on.
                slotMachine.GetComponent<BoxCollider>().enabled = false;
                SlotAnimationOn = true;
                slotMachineInterval = 0.05f;
                // Spring strength 8 lets the reels move while spinning; enableGift sets it to 0.
                wrapContent.springStrength = 8;
                wrapText.springStrength = 8;
                leverPress = true;
                if (!isleverPressed)
                {
                    isleverPressed = true;
                }

                
                GetComponent<AudioSource>().Play();
            }
        }
        else
        {
            // Not enough chips and no free try: plays the error sound and the no-coin lever
            // animation, then resets both after 0.2 s.
            GetComponent<AudioSource>().PlayOneShot(noCoinsError);
            leverPull.SetBool("isNoCoinLeverPulled", true);
            Invoke("stopLeverAnimation", 0.2f);
        }
    }
    void stopLeverAnimation()
    {
        leverPull.SetBool("IsLeverPulled", false);
        leverPull.SetBool("isNoCoinLeverPulled", false);
    }
    IEnumerator SlowSlots()
    {

        // Keeps the fast spin running for 2 more seconds, then stops it and settles the reels.
        yield return new WaitForSeconds(2);
        leverPress = false;
        StopSlots();

    }

    void StopSlots()
    {
        // Centers both reels on giftIndex, so whatever index the spin reached, the reels show the
        // drawn car.
        if (wrapContent.centeredObject != carImages.transform.GetChild(giftIndex))
        {
            wrapContent.CenterOn(carImages.transform.GetChild(giftIndex).gameObject.transform);
        }
        if (wrapText.centeredObject != carText.transform.GetChild(giftIndex))
        {
            wrapText.CenterOn(carText.transform.GetChild(giftIndex).gameObject.transform);
        }
        GetComponent<AudioSource>().Stop();
        GetComponent<AudioSource>().PlayOneShot(machineTick);
        // Only paid spins are counted. The count that SetProbability reads therefore covers paid
        // spins finished before the current one, because the increment happens after the draw.
        if(!Global.isGachaFirstTime)
        {
            Global.NumberOfSpins += 1;
        }
        // Starts the machine's scale tween. OnClickTryAgainButton later restores a scale of 1.
        slotMachine.GetComponent<TweenScale>().enabled = true;
        leverPress = false;
        // Reveals the gift 1 s after the reels stop.
        Invoke("enableGift", 1);
    }

    /// <summary>
    /// Returns to the idle machine after a result. Clearing isleverPressed restarts the idle scroll
    /// from the won car's index.
    /// </summary>
    public void OnClickTryAgainButton()
    {
       
        slotMachine.transform.localScale = new Vector3(1,1,1);
        slotMachine.GetComponent<BoxCollider>().enabled = true;
        SlotMachineComponents.SetActive(true);
        leverPullText.SetActive(true);
        Gift.transform.GetChild(giftIndex).gameObject.SetActive(false);
        gachaGift.SetActive(false);
        gachaPlayButton.SetActive(false);
        gachaTryAgainButton.SetActive(false);
        intentShareButton.SetActive(false);
        isleverPressed = false;
        wrapContent.springStrength = 8;
        wrapText.springStrength = 8;
        carImageIndex = giftIndex;
        textImageIndex = giftIndex;
        scrollBar.SetActive(true);
        // Restores the car that was selected before the draw, undoing the selection made in
        // CalculateGiftIndex and enableGift.
        Global.playerCarID = tempPlayerCarID;
    }

    /// <summary>
    /// Shows the won car and the back button. Setting spring strength to 0 holds the reels in
    /// place.
    /// </summary>
    void enableGift()
    {
        IncrementCounter = 0;
        Gift.transform.GetChild(giftIndex).gameObject.SetActive(true);
        GetComponent<AudioSource>().PlayOneShot(carHighlight);
        SlotMachineComponents.SetActive(false);
        leverPullText.SetActive(false);
        wrapContent.springStrength = 0;
        wrapText.springStrength = 0;
        if(!backButton.activeSelf)
        {
            backButton.SetActive(true);
        }
        Global.playerCarID = giftIndex;
        // The free try is used up only here, once the result is shown, so a spin broken off
        // earlier leaves it available.
        if(Global.isGachaFirstTime)
        {
            Global.isGachaFirstTime = false;
            if(Global.flurryEventList != null)
            {
                Global.flurryEventList.Add(EventName.Gatcha_Reward_Car_Unlock + "," + ProductDetail_1.CAR_NAME + "," + ProductDetail_2.GATCHA_TRY_COUNTER + "," + ProductDetail_3.FREE + "," + ProductDetail_4.AWESOME_METER + "," + ProductDetail_5.EMPTY + "," + CurrencyDelta.EMPTY + "," + CurrencyBalance.EMPTY);
            }            
        }
        else
        {
            if(Global.flurryEventList != null)
            {
                Global.flurryEventList.Add(EventName.Gatcha_Reward_Car_Unlock + "," + ProductDetail_1.CAR_NAME + "," + ProductDetail_2.GATCHA_TRY_COUNTER + "," + ProductDetail_3.PAID + "," + ProductDetail_4.AWESOME_METER + "," + ProductDetail_5.EMPTY + "," + CurrencyDelta.EMPTY +"," + CurrencyBalance.EMPTY);
            }            
        }
    }

    /// <summary>
    /// Shows the result panel and clears SlotAnimationOn; only after this can Update and
    /// OnLeverPress accept a new pull.
    /// </summary>
    public void gift()
    {
        gachaGift.SetActive(true);

        scrollBar.SetActive(false);
        gachaPlayButton.SetActive(true);
        SlotAnimationOn = false;
        // A newly unlocked car gets the share button and a repeat gets the try-again button; both
        // branches move the play button to x = 150.
        if(isGiftNew)
        {
            gachaPlayButton.transform.localPosition = new Vector3(150,gachaPlayButton.transform.localPosition.y,gachaPlayButton.transform.localPosition.z);
            intentShareButton.SetActive(true);
        }
        else
        {
            gachaTryAgainButton.SetActive(true);
            gachaPlayButton.transform.localPosition = new Vector3(150, gachaPlayButton.transform.localPosition.y, gachaPlayButton.transform.localPosition.z);
        }
    }

    private void SetProbability()
    {
        // Weights shift by 0.005 per paid spin: N and R fall, SR and SSR rise. For example, 2
        // gives 0.7/0.2/0.08/0.02, and 30 gives 0.56/0.06/0.22/0.16. A count of 1 uses its own row
        // with no SSR. Counts of 0 or below and counts above 30 use the default, which matches 30.
        switch(Global.NumberOfSpins)
        {
            case 1:
                probN = 0.25f;
                probR = 0.6f;
                probSR = 0.15f;
                probSSR = 0f;
                break;
            case 2:
                probN = 0.7f;
                probR = 0.2f;
                probSR = 0.08f;
                probSSR = 0.02f;
                break;
            case 3:
                probN = 0.695f;
                probR = 0.195f;
                probSR = 0.085f;
                probSSR = 0.025f;
                break;
            case 4:
                probN = 0.69f;
                probR = 0.19f;
                probSR = 0.09f;
                probSSR = 0.03f;
                break;
            case 5:
                probN = 0.685f;
                probR = 0.185f;
                probSR = 0.095f;
                probSSR = 0.035f;
                break;
            case 6:
                probN = 0.68f;
                probR = 0.18f;
                probSR = 0.1f;
                probSSR = 0.04f;
                break;
            case 7:
                probN = 0.675f;
                probR = 0.175f;
                probSR = 0.105f;
                probSSR = 0.045f;
                break;
            case 8:
                probN = 0.67f;
                probR = 0.17f;
                probSR = 0.11f;
                probSSR = 0.05f;
                break;
            case 9:
                probN = 0.665f;
                probR = 0.165f;
                probSR = 0.115f;
                probSSR = 0.055f;
                break;
            case 10:
                probN = 0.66f;
                probR = 0.16f;
                probSR = 0.12f;
                probSSR = 0.06f;
                break;
            case 11:
                probN = 0.655f;
                probR = 0.155f;
                probSR = 0.125f;
                probSSR = 0.065f;
                break;
            case 12:
                probN = 0.65f;
                probR = 0.15f;
                probSR = 0.13f;
                probSSR = 0.07f;
                break;
            case 13:
                probN = 0.645f;
                probR = 0.145f;
                probSR = 0.135f;
                probSSR = 0.075f;
                break;
            case 14:
                probN = 0.64f;
                probR = 0.14f;
                probSR = 0.14f;
                probSSR = 0.08f;
                break;
            case 15:
                probN = 0.635f;
                probR = 0.135f;
                probSR = 0.145f;
                probSSR = 0.085f;
                break;
            case 16:
                probN = 0.63f;
                probR = 0.13f;
                probSR = 0.15f;
                probSSR = 0.09f;
                break;
            case 17:
                probN = 0.625f;
                probR = 0.125f;
                probSR = 0.155f;
                probSSR = 0.095f;
                break;
            case 18:
                probN = 0.62f;
                probR = 0.12f;
                probSR = 0.16f;
                probSSR = 0.1f;
                break;
            case 19:
                probN = 0.615f;
                probR = 0.115f;
                probSR = 0.165f;
                probSSR = 0.105f;
                break;
            case 20:
                probN = 0.61f;
                probR = 0.11f;
                probSR = 0.17f;
                probSSR = 0.11f;
                break;
            case 21:
                probN = 0.605f;
                probR = 0.105f;
                probSR = 0.175f;
                probSSR = 0.115f;
                break;
            case 22:
                probN = 0.6f;
                probR = 0.1f;
                probSR = 0.18f;
                probSSR = 0.12f;
                break;
            case 23:
                probN = 0.595f;
                probR = 0.095f;
                probSR = 0.185f;
                probSSR = 0.125f;
                break;
            case 24:
                probN = 0.59f;
                probR = 0.09f;
                probSR = 0.19f;
                probSSR = 0.13f;
                break;
            case 25:
                probN = 0.585f;
                probR = 0.085f;
                probSR = 0.195f;
                probSSR = 0.135f;
                break;
            case 26:
                probN = 0.58f;
                probR = 0.08f;
                probSR = 0.2f;
                probSSR = 0.14f;
                break;
            case 27:
                probN = 0.575f;
                probR = 0.075f;
                probSR = 0.205f;
                probSSR = 0.145f;
                break;
            case 28:
                probN = 0.57f;
                probR = 0.07f;
                probSR = 0.21f;
                probSSR = 0.15f;
                break;
            case 29:
                probN = 0.565f;
                probR = 0.065f;
                probSR = 0.215f;
                probSSR = 0.155f;
                break;
            case 30:
                probN = 0.56f;
                probR = 0.06f;
                probSR = 0.22f;
                probSSR = 0.16f;
                break;
            default:
                probN = 0.56f;
                probR = 0.06f;
                probSR = 0.22f;
                probSSR = 0.16f;
                break;
        }
    }

    private void CalculateGiftIndex()
    {
        SetProbability();
        // Random.value is in [0, 1]. The checks use cumulative thresholds in the order SSR, SR, R,
        // and N takes the rest. For example, at spin count 2, a value of 0.05 is not below 0.02
        // but is below 0.02 + 0.08, so an SR car is picked.
        tempIndex = Random.value;
        if(tempIndex < probSSR)
        {
            // Random.Range with ints excludes the upper bound, so every index in the tier is
            // equally likely.
            int randIndex = Random.Range(0,probArraySSR.Length);
            giftIndex = probArraySSR[randIndex];
        }else if(tempIndex < probSSR + probSR)
        {
            int randIndex = Random.Range(0,probArraySR.Length);
            giftIndex = probArraySR[randIndex];
        }else if(tempIndex < probSSR + probSR + probR)
        {
            int randIndex = Random.Range(0,probArrayR.Length);
            giftIndex = probArrayR[randIndex];
        }else
        {
            int randIndex = Random.Range(0,probArrayN.Length);
            giftIndex = probArrayN[randIndex];
        }
        // Unlocks and saves the car now, and keeps the previous selection so a retry can restore
        // it.
        isGiftNew = checkUnlocked();
        tempPlayerCarID = Global.playerCarID;
        Global.playerCarID = giftIndex;
        // Sets Global.awesomenessMeter for the drawn index.
        GetRating(giftIndex);
    }

    /// <summary>
    /// Writes Global.awesomenessMeter for the chosen index, for every index in the tier arrays.
    /// Indices above 22 hit default and leave the previous value in place.
    /// </summary>
    private void GetRating(int index)
    {
        switch(index)
        {
            case 0:
                Global.awesomenessMeter = 1;
                break;
            case 1:
                Global.awesomenessMeter = 2;
                break;
            case 2:
                Global.awesomenessMeter = 1;
                break;
            case 3:
                Global.awesomenessMeter = 2;
                break;
            case 4:
                Global.awesomenessMeter = 1;
                break;
            case 5:
                Global.awesomenessMeter = 2;
                break;
            case 6:
                Global.awesomenessMeter = 2;
                break;
            case 7:
                Global.awesomenessMeter = 1;
                break;
            case 8:
                Global.awesomenessMeter = 2;
                break;
            case 9:
                Global.awesomenessMeter = 2;
                break;
            case 10:
                Global.awesomenessMeter = 1;
                break;
            case 11:
                Global.awesomenessMeter = 3;
                break;
            case 12:
                Global.awesomenessMeter = 1;
                break;
            case 13:
                Global.awesomenessMeter = 2;
                break;
            case 14:
                Global.awesomenessMeter = 1;
                break;
            case 15:
                Global.awesomenessMeter = 2;
                break;
            case 16:
                Global.awesomenessMeter = 3;
                break;
            case 17:
                Global.awesomenessMeter = 1;
                break;
            case 18:
                Global.awesomenessMeter = 2;
                break;
            case 19:
                Global.awesomenessMeter = 2;
                break;
            case 20:
                Global.awesomenessMeter = 2;
                break;
            case 21:
                Global.awesomenessMeter = 2;
                break;
            case 22:
                Global.awesomenessMeter = 2;
                break;
            default:
                break;
        }
    }

    private bool checkUnlocked()
    {
        bool isNewCar;

        // Returns true only the first time an index is drawn. In that case it marks the car
        // unlocked, checks achievements, saves the list and refreshes the car-select screen.
        if(Global.unlockedCars[giftIndex])
        {
            isNewCar = false;
        }else
        {
            Global.unlockedCars[giftIndex] = true;
            achievement.CheckForCarUnlocked();
            Global.saveCars();
            carSelectScript.setCarStatus();
            isNewCar = true;
        }
        return isNewCar;
    }

    

    public void SetCarId()
    {
        // Disables the play button's collider so repeated taps cannot start the reload twice.
        gachaPlayButton.GetComponent<BoxCollider>().enabled = false;
        if(Global.flurryEventList != null)
        {
            Global.playerCarID = giftIndex;
        }
        

        Global.isGamePlayState = true;
        StartCoroutine(LoadLevelWithAsync());
    }

    IEnumerator LoadLevelWithAsync()
    {
        // Reloads the currently loaded scene asynchronously, yielding until it finishes.
        // Global.isGamePlayState has already been set, and Global.playerCarID already holds the
        // won car.
        AsyncOperation async = Application.LoadLevelAsync(Application.loadedLevel);

        while (!async.isDone)
        {
            yield return async;
        }
    }
}
