/*
 * Runs the skills panel: f_Start registers the seven shop items' data with the shop price list,
 * and Update drives two repeating timers every frame, one for auto-creating and one for
 * auto-merging characters. Each timer's delay comes from that item's level through f_GetTimeDeley.
 * When the create timer runs out and a free place exists, a character is spawned at a random grade
 * from zero up to m_BearAutoCreategrade. When the merge timer runs out, f_SeachToCollide merges
 * the first matching pair it finds. f_IdeaFast multiplies the static ideas-per-second rate for ten
 * seconds and restores it from a coroutine, and Move slides the panel between two heights.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// A serializable purchase counter with an active flag; s_countBuyItems only reads and writes the
/// private count.
/// </summary>
[Serializable]
public class C_ShopItem 
{
    int countBuyItems = 0;

    public int s_countBuyItems
    {
        get { return countBuyItems; }
        set { countBuyItems = value; }
    }
    public bool isActive = false;
}

public class C_SkillsPanelControl : MonoBehaviour
{

    /// <summary>
    /// Singleton set in Awake, so the most recently awakened panel wins.
    /// </summary>
    public static C_SkillsPanelControl instance;

    public C_CkilsItemShop ButtonCollide = new C_CkilsItemShop();
    public C_CkilsItemShop ButtonCreate = new C_CkilsItemShop();
    public C_CkilsItemShop ButtonCreateGrade = new C_CkilsItemShop();
    public C_CkilsItemShop ButtomIdeaFast = new C_CkilsItemShop();
    public C_CkilsItemShop ButtomIdeaTrucktor = new C_CkilsItemShop();
    public C_CkilsItemShop ButtonPowerUpTime = new C_CkilsItemShop();
    public C_CkilsItemShop ButtonPowerUpTDalay = new C_CkilsItemShop();

    /// <summary>
    /// Filled in f_Start under the keys "fastIdea" and "IdeaTracktor" only.
    /// </summary>
    public Dictionary<string, C_CkilsItemShop> md_PowerSUpItems = new Dictionary<string, C_CkilsItemShop>();
    public RectTransform m_SkillsPanel;
    /// <summary>
    /// Move uses only the y of this value and keeps the panel's current x. Awake overwrites any
    /// inspector value with (62, -122, 0).
    /// </summary>
    public Vector3 m_dest;
    private Vector3 m_PosOnStart;

    /// <summary>
    /// Kept between calls because f_GetFastIdeaCount leaves it unchanged for levels outside 1–5, so
    /// such levels reuse the last multiplier (2 at start).
    /// </summary>
    public long ideaPersecindMultiplier = 2;

    /// <summary>
    /// Inclusive top grade for auto-create. The spawn call passes grade + 1 as the exclusive int
    /// bound, so with 3 it picks 0, 1, 2 or 3, and with 0 it always picks 0.
    /// </summary>
    public int m_BearAutoCreategrade = 0;

    public GameObject m_BearIdeaFast;

    public GameObject m_AllBearCollide;

    public GameObject m_CreateNewBear;
    public DateTime lastTime = new DateTime();
    DateTime curentDate = new DateTime();
    TimeSpan delta = new TimeSpan();
    private float timeIdeaFaster;
    private void Awake()
    {
        instance = this;
        // Captured before any tween moves the panel, so Move can return it to this spot.
        m_PosOnStart = m_SkillsPanel.anchoredPosition;
        m_dest = new Vector3(62f, -122f, 0f);
        curentDate = DateTime.Now;
    }
    public void f_SetStartPriceSkill()
    {
        //цены на покупки
        ButtonCollide.m_data.priceIdea = 200000;
        ButtonCreate.m_data.priceIdea = 500;
        ButtonCreateGrade.m_data.priceIdea = 72000;
        ButtomIdeaFast.m_data.priceIdea = 36000;
        ButtomIdeaTrucktor.m_data.priceIdea = 550;
        ButtonPowerUpTime.m_data.priceIdea = 10000000;
        ButtonPowerUpTDalay.m_data.priceIdea = 1000000;
    }
    /// <summary>
    /// Appends to the shop list without checking, so calling this twice registers every item twice.
    /// Active create and merge timers restart from the current time using their stored delay.
    /// </summary>
    public void f_Start()
    {
        C_ShopControl.insctance.ml_priceSkil.Add(ButtonCollide.m_data);
        C_ShopControl.insctance.ml_priceSkil.Add(ButtonCreate.m_data);
        C_ShopControl.insctance.ml_priceSkil.Add(ButtonCreateGrade.m_data);
        C_ShopControl.insctance.ml_priceSkil.Add(ButtomIdeaFast.m_data);
        C_ShopControl.insctance.ml_priceSkil.Add(ButtomIdeaTrucktor.m_data);
        C_ShopControl.insctance.ml_priceSkil.Add(ButtonPowerUpTime.m_data);
        C_ShopControl.insctance.ml_priceSkil.Add(ButtonPowerUpTDalay.m_data);

        md_PowerSUpItems["fastIdea"] = ButtomIdeaFast;
        md_PowerSUpItems["IdeaTracktor"] = ButtomIdeaTrucktor;

        if (ButtonCreate.m_data.m_IsActive)
            ButtonCreate.m_data.m_TimeToRepeat = Time.time;
        else
            ButtonCreate.Timer.text = "X";
        if (ButtonCollide.m_data.m_IsActive)
            ButtonCollide.m_data.m_TimeToRepeat = Time.time;
        else
            ButtonCollide.Timer.text = "X";
        ButtomIdeaFast.Timer.text = "X";


    }

    /// <summary>
    /// The level must equal the maximum exactly. At that point the plus icons are hidden and both
    /// price buttons and their colliders are disabled. Nothing here turns them back on.
    /// </summary>
    void CheckMaxLevel(C_CkilsItemShop item)
    {
        if (item.m_data.m_lvlPUp == item.m_data.m_maxLvl)
        {

            item.priceCry._plus.gameObject.SetActive(false);
            item.priceIdea._plus.gameObject.SetActive(false);
            item.priceIdea.GetComponent<Button>().interactable = false;
            item.priceCry.GetComponent<Button>().interactable = false;
            item.priceIdea.GetComponent<BoxCollider>().enabled = false;
            item.priceCry.GetComponent<BoxCollider>().enabled = false;
        }
    }

    public void CheckMaxLvlAll()
    {
        CheckMaxLevel(ButtonCollide);
        CheckMaxLevel(ButtonCreate);
        CheckMaxLevel(ButtonCreateGrade);
        CheckMaxLevel(ButtomIdeaFast);
        CheckMaxLevel(ButtomIdeaTrucktor);
        CheckMaxLevel(ButtonPowerUpTime);
        CheckMaxLevel(ButtonPowerUpTDalay);

    }
   
    void Update()
    {
        // Create runs before merge in each frame.
        f_BearAutoCreate();
        f_BearCollide();

        if (ButtomIdeaFast.m_data.m_IsActive && ButtomIdeaFast.m_data.m_IsActive)
        {
            // The int cast truncates the remaining time, so 7.9 seconds shows as 00:07.
            ButtomIdeaFast.Timer.text = f_TimeFormat((int)(ButtomIdeaFast.m_data.m_TimeToRepeat + ButtomIdeaFast.m_data.m_TimeDalay - Time.time));
            m_BearIdeaFast.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
        }
    }
    #region Покупка-----------

    public void f_BearAutoCreate()
    {

        if (ButtonCreate.m_data.m_IsActive)
        {
            // Display check. At zero or below it shows X and reloads the delay for the current
            // level, so a level bought meanwhile takes effect on the next cycle.
            if (ButtonCreate.m_data.m_TimeToRepeat + ButtonCreate.m_data.m_TimeDalay - Time.time <= 0)
            {
                ButtonCreate.Timer.text = "X";
                ButtonCreate.m_data.m_TimeDalay = f_GetTimeDeley(ButtonCreate.m_data.m_lvlPUp);
                m_CreateNewBear.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            }
            else
            {

                ButtonCreate.Timer.text = f_TimeFormat(Mathf.RoundToInt(ButtonCreate.m_data.m_TimeToRepeat + ButtonCreate.m_data.m_TimeDalay - Time.time));
                m_CreateNewBear.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
            }
            // Spawn check, strictly less than. If no free place exists, TimeToRepeat is not reset,
            // so the spawn is retried every frame and the timer keeps showing X until a place
            // opens.
            if (ButtonCreate.m_data.m_TimeToRepeat + ButtonCreate.m_data.m_TimeDalay < Time.time)
            {

                if (C_GameData.Instance.HaveFreePlace(ButtonCreate.m_data.typeOfBear))
                {
                    ButtonCreate.m_data.m_TimeToRepeat = Time.time;
                    ButtonCreate.m_data.m_TimeDalay = f_GetTimeDeley(ButtonCreate.m_data.m_lvlPUp);
                    // The grade is drawn from [0, m_BearAutoCreategrade] and the position comes
                    // from f_SetPosBear.
                    C_InitGame.Instance.f_InitNewBear(UnityEngine.Random.Range(0, m_BearAutoCreategrade + 1), C_InitGame.Instance.f_SetPosBear(), null, true);
                }


            }
        }
    }

    public void Move()
    {
        // ActivateButton runs now and again when the tween completes. The two flips disable the
        // panel button for the 0.5 s slide and then restore its previous state.
        ActivateButton();
        // side starts true, so the first call flips it to false and sends the panel to m_dest. The
        // next call brings it back to m_PosOnStart.
        side = !side ? true : false;
        Vector3 dest = side ? m_PosOnStart : m_dest;
        m_SkillsPanel.DOAnchorPos(new Vector2(m_SkillsPanel.anchoredPosition.x, dest.y), 0.5f, false).SetEase(Ease.Linear).OnComplete(ActivateButton);
    }

    private void ActivateButton()
    {
        // The toggle button is taken to be the panel's child at index 1.
        Button btn = m_SkillsPanel.GetChild(1).GetComponent<Button>();
        btn.interactable = !btn.interactable;
    }

    /// <summary>
    /// Level 1 gives 10 seconds and each level takes one second off, down to 1 second at level 10
    /// (that is, 11 − level). Any other level returns -1.
    /// </summary>
    public int f_GetTimeDeley(int arg)
    {
        switch (arg)
        {
            case 1:
                return 10;
            case 2:
                return 9;
            case 3:
                return 8;
            case 4:
                return 7;
            case 5:
                return 6;
            case 6:
                return 5;
            case 7:
                return 4;
            case 8:
                return 3;
            case 9:
                return 2;
            case 10:
                return 1;
            default:
                return -1;
                
        }
    }

    /// <summary>
    /// Same two-check timer scheme as auto-create. Here the timer restarts on expiry whether or not
    /// f_SeachToCollide finds a pair.
    /// </summary>
    public void f_BearCollide()
    {
        if (ButtonCollide.m_data.m_IsActive)
        {
            if (ButtonCollide.m_data.m_TimeToRepeat + ButtonCollide.m_data.m_TimeDalay - Time.time <= 0)
            {
                ButtonCollide.Timer.text = "X";
                ButtonCollide.m_data.m_TimeDalay = f_GetTimeDeley(ButtonCollide.m_data.m_lvlPUp);

                m_AllBearCollide.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            }
            else
            {
                ButtonCollide.Timer.text = f_TimeFormat(Mathf.RoundToInt(ButtonCollide.m_data.m_TimeToRepeat + ButtonCollide.m_data.m_TimeDalay - Time.time));

                m_AllBearCollide.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
            }
            if (ButtonCollide.m_data.m_TimeToRepeat + ButtonCollide.m_data.m_TimeDalay < Time.time)
            {
                ButtonCollide.m_data.m_TimeToRepeat = Time.time;
                ButtonCollide.m_data.m_TimeDalay = f_GetTimeDeley(ButtonCollide.m_data.m_lvlPUp);
                f_SeachToCollide();
            }
        }

    }

    /// <summary>
    /// Only indexes 1–5 change the grade. Any other value leaves the current grade as it was.
    /// </summary>
    public void f_SetNewGradeAutoCreate(int index)
    {
        switch (index)
        {
            case 1:
                m_BearAutoCreategrade = 1;
                break;
            case 2:
                m_BearAutoCreategrade = 2;
                break;
            case 3:
                m_BearAutoCreategrade = 3;
                break;
            case 4:
                m_BearAutoCreategrade = 4;
                break;
            case 5:
                m_BearAutoCreategrade = 5;
                break;
        }
    }

    /// <summary>
    /// For each bear i, its isChoiseToCollide flag is set and the previous bear's flag is cleared.
    /// Because the inner test requires j's flag to be false, j can never be i. Both bears must be
    /// standing, not chosen, not busy and of the same type. The era of i's type must not exceed the
    /// merge item's level. The first merge stops both loops, so at most one pair merges per call.
    /// </summary>
    private void f_SeachToCollide()
    {
        bool stop = false;
        for (int i = 0; i < C_GameData.Instance.ml_Bear.Count; i++)
        {
            C_GameData.Instance.ml_Bear[i].m_data.isChoiseToCollide = true;
            if (i != 0)
                C_GameData.Instance.ml_Bear[i - 1].m_data.isChoiseToCollide = false;

            if (C_InitGame.Instance.f_GetToEpoha(C_GameData.Instance.ml_Bear[i].m_data.m_BearType) <= ButtonCollide.m_data.m_lvlPUp)
            {
                for (int j = 0; j < C_GameData.Instance.ml_Bear.Count; j++)
                {
                    if (C_GameData.Instance.ml_Bear[i].isStand && C_GameData.Instance.ml_Bear[j].isStand
                        && !C_GameData.Instance.ml_Bear[j].isChoise && !C_GameData.Instance.ml_Bear[i].isChoise
                        && C_GameData.Instance.ml_Bear[i].m_data.m_BearType == C_GameData.Instance.ml_Bear[j].m_data.m_BearType
                        && !C_GameData.Instance.ml_Bear[j].m_data.isChoiseToCollide && !C_GameData.Instance.ml_Bear[j].m_data.isBusy && !C_GameData.Instance.ml_Bear[i].m_data.isBusy)
                    {
                        C_Distance.instance.f_AutoCollide(C_GameData.Instance.ml_Bear[i], C_GameData.Instance.ml_Bear[j]);
                        stop = true;
                        C_EpohaCwitch.Instance.f_EnableorDisableButtons();

                        break;
                    }
                }
            }
            if (stop)
                break;
        }
    }

    /// <summary>
    /// Minutes are always 00. Seconds below 10 get a leading zero, so 5 gives 00:05 and 42 gives
    /// 00:42.
    /// </summary>
    public string f_TimeFormat(int second)
    {
        if (second >= 10)
            return "00:" + second;
        else
            return "00:0" + second;
    }


    /// <summary>
    /// Passing true enables the button and brightens both the shop icon and the panel icon. Passing
    /// false only disables the button and leaves the colours as they are.
    /// </summary>
    public void f_OpenIdeaFast(bool stance)
    {
        m_BearIdeaFast.GetComponent<Button>().interactable = stance;
        if (stance)
        {
            
            C_ShopControl.insctance.IdeaFast.color = new Color(1f, 1f, 1f, 1f);
            m_BearIdeaFast.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        }
    }

    public void f_OpenBearColllide(bool stance)
    {
        m_AllBearCollide.GetComponent<Button>().interactable = stance;
        if (stance)
        {
            C_ShopControl.insctance.BearCollide.color = new Color(1f, 1f, 1f, 1f);

            m_AllBearCollide.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        }
    }

    public void f_OpenBearAutoCreate(bool stance)
    {
        m_CreateNewBear.GetComponent<Button>().interactable = stance;
        if (stance)
        {
            C_ShopControl.insctance.NewBear.color = new Color(1f, 1f, 1f, 1f);

            m_CreateNewBear.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        }
    }

    /// <summary>
    /// This and the following shop-icon openers act only on true.
    /// </summary>
    public void f_OpenBearAutoCreateGrade(bool stance)
    {
        if (stance)
        {
            C_ShopControl.insctance.m_BearAutoGradeImage.color = new Color(1f, 1f, 1f, 1f);
        }
    }

    public void f_OpenTractorInShop(bool stance)
    {
        if (stance)
        {
            C_ShopControl.insctance.TractorCollect.color = new Color(1f, 1f, 1f, 1f);
        }
    }

    public void f_OpenTimePowernShop(bool stance)
    {
        if (stance)
        {
            C_ShopControl.insctance.PowerUpTime.color = new Color(1f, 1f, 1f, 1f);
        }
    }
    public void f_OpenTimePowerDalayShop(bool stance)
    {
        if (stance)
        {
            C_ShopControl.insctance.PowerUpDalay.color = new Color(1f, 1f, 1f, 1f);
        }
    }
    public void f_IdeaFast()
    {
        // Ignored while a boost is running, so boosts never stack.
        if (!ButtomIdeaFast.m_data.m_IsActive)
        {
            ButtomIdeaFast.m_data.m_TimeToRepeat = Time.time;
            ButtomIdeaFast.m_data.m_TimeDalay = 10f;
            ButtomIdeaFast.m_data.m_IsActive = true;
            StartCoroutine(c_IdeaFast());
        }
    }

    IEnumerator c_IdeaFast()
    {
        // The rate is saved before multiplying, and after ten seconds the saved value is written
        // back. Any change made to the rate during the boost is overwritten.
        decimal tmp = C_GameData.m_BearIdeaPerSecond;
        // For example, at level 3 the multiplier is 4, so 50 ideas per second become 200.
        C_GameData.m_BearIdeaPerSecond *= f_GetFastIdeaCount();
        yield return new WaitForSeconds(10);
        m_BearIdeaFast.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        ButtomIdeaFast.Timer.text = "X";
        C_GameData.m_BearIdeaPerSecond = tmp;
        ButtomIdeaFast.m_data.m_IsActive = false;

    }

    /// <summary>
    /// Levels 1–5 map to multipliers 2–6 (level + 1).
    /// </summary>
    public long f_GetFastIdeaCount()
    {
        switch (ButtomIdeaFast.m_data.m_lvlPUp)
        {
            case 1:
                ideaPersecindMultiplier = 2;
                break;
            case 2:
                ideaPersecindMultiplier = 3;
                break;
            case 3:
                ideaPersecindMultiplier = 4;
                break;
            case 4:
                ideaPersecindMultiplier = 5;
                break;
            case 5:
                ideaPersecindMultiplier = 6;
                break;
            default:
                break;
        }
        return ideaPersecindMultiplier;
    }

    #endregion
    /// <summary>
    /// Static, so the panel's direction is shared by all instances and kept for the whole session.
    /// </summary>
    static public bool side = true;
}
