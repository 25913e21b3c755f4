/*
 * Runs the in-game shop for bears and skills. It writes prices into the Text labels and into the
 * C_Price component on each buy button. It enables buttons by comparing those prices with the
 * balances C_GameData.m_BearIdea and C_GameData.m_BearCry, and it reorders bear items in the
 * scroll view. f_BuyItem and f_BuyItemIdea change the skill data held by C_SkillsPanelControl and
 * then refresh skill prices. A bear index stored before a rewarded ad is spawned when
 * ManagerGoogle reports the ad finished. Label lists and button lists are matched by index, so
 * they must be filled in the same order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using OBTAVEL;
using DG.Tweening;

public class C_ShopControl : MonoBehaviour 
{
	/// <summary>
	/// Static handle assigned in Awake; if several shops exist, the last one to wake replaces it.
	/// </summary>
	public static C_ShopControl insctance;

	/// <summary>
	/// Idea price labels for bears; f_Start pairs entry i with ml_bearShopButtonsCoin[i] and with
	/// f_CalculatePrice(i).
	/// </summary>
	public List<Text> ml_PriceText = new List<Text>();
	/// <summary>
	/// Cry price labels for bears; f_Start pairs entry i with ml_bearShopButtonsCry[i] and
	/// ml_BearPriceStartCry[i].
	/// </summary>
	public List<Text> ml_PriceCryText = new List<Text>();
	/// <summary>
	/// Shop items whose panel active state sets the range of bears f_checkRewarded may offer;
	/// f_InitShopElementOnStart pairs entry i with C_GameData.Instance.ml_ShopItem[i].
	/// </summary>
	public List<ShopElement> ml_ShopElement = new List<ShopElement>();

	/// <summary>
	/// Idea price labels for skills, indexed like ml_priceSkil and ml_skillsShopButtonsCoin.
	/// </summary>
	public List<Text> ml_SkilsPriseText = new List<Text> ();
	public List<Text> ml_SkilsCryPriseText = new List<Text> ();
	/// <summary>
	/// Per-skill price data. Entry i feeds label i and button i, and its m_lvlPUp decides whether
	/// f_SetSkilPrice or f_SetStart writes the Idea price.
	/// </summary>
	public List<SkillsItemShopSerial> ml_priceSkil = new List<SkillsItemShopSerial>();

	/// <summary>
	/// Idea-priced bear buttons. f_SortingItemsBear3 reverses this list in place, so any code that
	/// indexes it after Start sees the opposite order from the Inspector.
	/// </summary>
	public List<Button> ml_bearShopButtonsCoin = new List<Button>();
	/// <summary>
	/// Cry-priced bear buttons; their enable check reads the price from the first child's Text, not
	/// from C_Price.
	/// </summary>
	public List<Button> ml_bearShopButtonsCry = new List<Button>();

	public List<Button> ml_skillsShopButtonsCoin = new List<Button>();
	public List<Button> ml_skillsShopButtonsCry = new List<Button>();
    
    /// <summary>
    /// Level labels below are overwritten with the new m_lvlPUp after each skill purchase in either
    /// currency.
    /// </summary>
    public Text m_BearAutoGrade;
    public Text m_BearAutoCreate;
    public Text m_BearCollide;
    public Text m_IdeaFastLvlText;
    public Text m_tractorCollectText;
    public Text PowerUpTimeText;
    public Text PowerUpDalayText;

    public Image m_BearAutoGradeImage;

    public Image IdeaFast;
    public Image NewBear;
    public Image BearCollide;
    public Image TractorCollect;
    public Image PowerUpTime;
    public Image PowerUpDalay;
    public Scrollbar _scrollContent;

    /// <summary>
    /// Set by ShowRewardedAdAmob and read by RewardedComplete; it keeps its value until the next ad
    /// request.
    /// </summary>
    public int rewarded_indexBear = 0;

    void Awake()
    {
    	// Runs before Start, so other scripts can use the instance from their own Start onward.
    	insctance = this;
    }

    public void OnEnable()
    {
        // Paired with the removal in OnDisable so a disabled shop gets no ad callbacks and the
        // static event does not keep calling it.
        ManagerGoogle.OnRewardedComplete += RewardedComplete;
    }

    public void OnDisable()
    {
        ManagerGoogle.OnRewardedComplete -= RewardedComplete;
    }

    public void RewardedComplete()
    {
        // Called on every completed rewarded ad while enabled; it spawns the bear stored in
        // rewarded_indexBear at the position returned by f_SetPosBear.
        C_InitGame.Instance.f_InitNewBear(rewarded_indexBear, C_InitGame.Instance.f_SetPosBear(), null, false);
    }

    public void ShowRewardedAdAmob(int ind)
    {
        // The index must be stored before the ad starts, because completion arrives later through
        // the event and reads only this field.
        rewarded_indexBear = ind;
        ManagerGoogle.ShowRewardedVideoAd();
    }

	void Start()
	{
        // Copies each bear's income into its coin button by list position, before the reversal
        // below; the sort methods later order by this IPS. ml_IPSF needs at least as many entries
        // as there are buttons.
        for (int i = 0; i < ml_bearShopButtonsCoin.Count; i++)
        {
            // The (int) cast drops any fraction, e.g. 2.9 becomes 2.
            ml_bearShopButtonsCoin[i].gameObject.GetComponent<C_Price>().IPS = (int)C_GameData.Instance.ml_IPSF[i];
        }

        // Runs once here; reversing again would restore the first order.
        f_SortingItemsBear3();
    }

    /// <summary>
    /// The two calls split the skills by level: f_SetSkilPrice writes Idea prices for skills with a
    /// nonzero level, f_SetStart for those at level zero, so between them each skill gets an Idea
    /// price.
    /// </summary>
    public void Init()
    {
    	f_SetSkilPrice();
    	f_SetStart();
	}

	 //Проверяем какие кнопки покупки Актвные
	public void f_SetEnabledButtonsInBearShop()
	{
		// Enables each Idea bear button, and its "Plus" child, only when the bear is affordable
		// and a place is free.
		foreach(Button button in ml_bearShopButtonsCoin)
		{
			// Price is compared with the Idea balance: price 500 with balance 400 disables the
			// button, and a free place cannot change that.
			bool activ = button.gameObject.GetComponent<C_Price>()._value <= C_GameData.m_BearIdea;
            if(!C_GameData.Instance.HaveFreePlace(button.gameObject.GetComponent<C_Price>().bearId))
            {
                activ = false;
            }
			button.interactable = activ;
			// The child found under the name "Plus" gets the same interactable state as its
			// button.
			C_GameController.Search(button.transform, "Plus").GetComponent<Button>().interactable = activ;
            
        }

		foreach(Button button in ml_bearShopButtonsCry)
		{
			// The Cry price is parsed from the first child's label, so that text must be a plain
			// integer; int.Parse throws on text such as "1.5" or "1,000".
			bool activ = int.Parse(button.gameObject.transform.GetChild(0).GetComponent<Text>().text) <= C_GameData.m_BearCry;
            if (!C_GameData.Instance.HaveFreePlace(button.gameObject.GetComponent<C_Price>().bearId))
            {
                activ = false;
            }
            button.interactable = activ;
			C_GameController.Search(button.transform, "Plus").GetComponent<Button>().interactable = activ;
		}

        // Ends each refresh by letting the skills panel recheck max levels.
        C_SkillsPanelControl.instance.CheckMaxLvlAll();
    }

	public void f_SetEnabledButtonsInSkillsShop()
	{
		// Skill buttons ignore free places; only the balance decides.
		foreach(Button button in ml_skillsShopButtonsCoin)
		{
			bool activ = button.gameObject.GetComponent<C_Price>()._value <= C_GameData.m_BearIdea;
			button.interactable = activ;
			C_GameController.Search(button.transform, "Plus").GetComponent<Button>().interactable = activ;
		}

		foreach(Button button in ml_skillsShopButtonsCry)
		{
			// Same text parsing as the Cry bear buttons, with the same need for a plain integer
			// label.
			bool activ = int.Parse(button.gameObject.transform.GetChild(0).GetComponent<Text>().text) <= C_GameData.m_BearCry;
			button.interactable = activ;
			C_GameController.Search(button.transform, "Plus").GetComponent<Button>().interactable = activ;
		}

        C_SkillsPanelControl.instance.CheckMaxLvlAll();
    }

	public void f_SortingItemsBear()
	{

        // Scrolls the list back to value 1 before the items are reordered.
        _scrollContent.value = 1;

        //сначала «доступные» элементы
        IEnumerable<Button> companiesWhereHaveMoney = ml_bearShopButtonsCoin.Where(i => i.interactable == true);

        //«недоступные» элементы
        IEnumerable<Button> companiesWhereDontHaveMoney = ml_bearShopButtonsCoin.Where(i => i.interactable == false);

        //сортируем их по убыванию дохода
        var descCompaniesWhereHaveMoneys = companiesWhereHaveMoney.OrderByDescending(i => i.gameObject.GetComponent<C_Price>().IPS);

        //получаем элементы с тем же доходом, что у 1-го
        var newlistwithcompaniesWhereHaveMoney = descCompaniesWhereHaveMoneys.Where(i => i.gameObject.GetComponent<C_Price>().IPS == descCompaniesWhereHaveMoneys.First().gameObject.GetComponent<C_Price>().IPS).OrderByDescending(i => i.gameObject.GetComponent<C_Price>().IPS);

        //элементы с ценой, отличной от цены 1-го, по убыванию дохода
        var secondNewlistwithcompaniesWhereHaveMoney = descCompaniesWhereHaveMoneys.Where(i => i.gameObject.GetComponent<C_Price>()._value != descCompaniesWhereHaveMoneys.First().gameObject.GetComponent<C_Price>()._value).OrderByDescending(i => i.gameObject.GetComponent<C_Price>().IPS);

        //преобразуем 1-й список в список (тип перечислений приходится конвертировать в список)
        List<Button> newlistwithcompaniesWhereHaveMoneyList = newlistwithcompaniesWhereHaveMoney.ToList<Button>();

        // Order built here: first every affordable button with the top IPS, then affordable
        // buttons whose price differs from the top one's, then unaffordable ones. E.g. affordable
        // A(IPS 10, price 100), B(10, 80), C(5, 50) give A, B, B, C, since B has the top IPS and a
        // different price.
        newlistwithcompaniesWhereHaveMoneyList.AddRange(secondNewlistwithcompaniesWhereHaveMoney);

        //cобираем все вместе в один список:
        newlistwithcompaniesWhereHaveMoneyList.AddRange(companiesWhereDontHaveMoney);

        //расставляем элементы в иерархии по порядку списка
        foreach (var element in newlistwithcompaniesWhereHaveMoneyList)
        {
            // Each parent moves to the end in list order, so the final sibling order follows the
            // list. A button listed twice ends at its later position, so A, B, B, C ends as A, B,
            // C.
            element.gameObject.transform.parent.SetAsLastSibling();
        }

    }

    public void f_checkRewarded()
    {
        int shopItemActiveIndex = 0;

        // Keeps the last active index, so the result is the highest active shop item, or 0 when
        // none is active.
        for (int i = 0; i < ml_ShopElement.Count; i++)
        {
            if (ml_ShopElement[i].panel.activeSelf == true)
            {
                shopItemActiveIndex = i;
            }
        }

        int minBearIndex = 0; 

        // Offers reach back at most two items below the highest active one, never below 0.
        if(shopItemActiveIndex - 2 < 0)
        {
            minBearIndex = 0;
        }
        else
        {
            minBearIndex = shopItemActiveIndex - 2;
        }

        // The int Random.Range excludes its maximum, so the +1 makes the highest item selectable.
        // Active index 5 picks 3, 4 or 5, and index 1 picks 0 or 1.
        int randomBearIndex = UnityEngine.Random.Range(minBearIndex, shopItemActiveIndex+1);

        // Hides every offer first, so at most one stays visible after this call.
        foreach (var button in ml_bearShopButtonsCoin)
        {
            button.gameObject.GetComponent<C_Price>()._rewardedButton.SetActive(false);
        }
        


        // No offer is shown while an ad is not ready, but the hiding above still applies.
        if (ManagerGoogle.IsRewardedReady())
        {
            // Counts from the end of the list: with 10 buttons, index 3 selects button 6 and index
            // 0 selects the last one.
            ml_bearShopButtonsCoin[ml_bearShopButtonsCoin.Count - 1 - randomBearIndex].gameObject.GetComponent<C_Price>()._rewardedButton.SetActive(true);
        }
    }


    public void f_SortingItemsBear2()
    {
        _scrollContent.value = 1;

        //сначала «доступные» элементы
        IEnumerable<Button> companiesWhereHaveMoney = ml_bearShopButtonsCoin.Where(i => i.interactable == true);

        //«недоступные» элементы
        IEnumerable<Button> companiesWhereDontHaveMoney = ml_bearShopButtonsCoin.Where(i => i.interactable == false);


        // After the descending sort the first button has the highest IPS; none when no coin
        // button is interactable, and then the loop below does not run.
        var descCompanies = companiesWhereHaveMoney.OrderByDescending(i => i.gameObject.GetComponent<C_Price>().IPS);
        
        Button topIpsButton = descCompanies.FirstOrDefault();
        
        // Gives each affordable button a price weighted by income. ToList rebuilds the filtered
        // list on each use, and the order stays the same while interactable is unchanged.
        for (int i = 0; i < companiesWhereHaveMoney.ToList<Button>().Count; i++)
        {
            // Reset to 0 before the += below, so repeated sorts do not add up old values.
            companiesWhereHaveMoney.ToList<Button>()[i].gameObject.GetComponent<C_Price>()._priceRealwithIPS = 0;
            
            // Integer division: top IPS 100 and own IPS 30 give ratio 3, and price 200 then weighs
            // 600. Every affordable button needs a nonzero IPS.
            int ipsRatio = topIpsButton.gameObject.GetComponent<C_Price>().IPS / companiesWhereHaveMoney.ToList<Button>()[i].gameObject.GetComponent<C_Price>().IPS;

            companiesWhereHaveMoney.ToList<Button>()[i].gameObject.GetComponent<C_Price>()._priceRealwithIPS += companiesWhereHaveMoney.ToList<Button>()[i].gameObject.GetComponent<C_Price>()._value * ipsRatio;
        }
        

        // Ascending by weighted price; OrderBy is stable, so ties keep list order.
        var sortedAffordable = companiesWhereHaveMoney.OrderBy(i => i.gameObject.GetComponent<C_Price>()._priceRealwithIPS);

        List<Button> list = sortedAffordable.ToList<Button>();

        // Unaffordable buttons follow in their list order, unsorted.
        list.AddRange(companiesWhereDontHaveMoney);

        foreach (var element in list)
        {
            // Same reordering as in f_SortingItemsBear: the parent moves to the end, so siblings
            // follow the list.
            element.gameObject.transform.parent.SetAsLastSibling();
        }
    }

    public void f_SortingItemsBear3()
    {
        // Reverses the shared list in place, then gives each parent the sibling index equal to its
        // new list position, so the hierarchy matches the list.
        ml_bearShopButtonsCoin.Reverse();

        for (int i = 0; i < ml_bearShopButtonsCoin.Count; i++)
        {
            ml_bearShopButtonsCoin[i].gameObject.transform.parent.SetSiblingIndex(i);
        }
    }

    //Запускается в Start. Узнает все цены со старта игры.
    public void f_Start()
    {
    	// Writes each Idea price both to the button's C_Price, where the enable checks read it,
    	// and to the label with format "F0".
    	for (int i = 0; i < ml_PriceText.Count; i++) 
		{
			// Price i is computed from index i, so ml_bearShopButtonsCoin must be at least as long
			// as ml_PriceText.
			decimal priceText = C_GameData.Instance.f_CalculatePrice (i);
			ml_bearShopButtonsCoin [i].gameObject.GetComponent<C_Price> ()._value = priceText;
			ml_PriceText [i].text = C_GameController.Instance.f_Format(priceText, "F0");
		}

		for (int i = 0; i < ml_PriceCryText.Count; i++) 
		{
			// Cry prices come straight from the starting table; the (int) cast drops any fraction.
			int priceCryText = (int)C_GameData.Instance.ml_BearPriceStartCry [i];
			ml_bearShopButtonsCry [i].gameObject.GetComponent<C_Price> ()._value = priceCryText;
			ml_PriceCryText [i].text = priceCryText.ToString();
		}

        // Item panels are enabled first, and button states are computed only after every price
        // above is in place.
        f_InitShopElementOnStart();

        f_SetEnabledButtonsInBearShop();
    }

    //запускается один раз на начало игры. Расставляет цены на Idea
    public void f_SetSkilPrice()
	{
		// Handles only skills with a nonzero level; f_SetStart covers level zero.
		for (int i = 0; i < ml_SkilsPriseText.Count; i++) 
		{
			if(ml_priceSkil[i].m_lvlPUp != 0)
			{
				ml_SkilsPriseText [i].text = C_GameController.Instance.f_Format(ml_priceSkil[i].priceIdea, "F0");
				ml_skillsShopButtonsCoin [i].gameObject.GetComponent<C_Price> ()._value = ml_priceSkil [i].priceIdea;
				// Button states are recomputed after each write; the last call in the loop sees
				// every price written in this pass.
				f_SetEnabledButtonsInSkillsShop ();
			}
		}

		//запускается один раз на начало игры. Раставляет цены на Cry
		for (int i = 0; i < ml_SkilsCryPriseText.Count; i++) 
		{
			// This loop also indexes ml_priceSkil and ml_skillsShopButtonsCry by i, so neither may
			// be shorter than ml_SkilsCryPriseText.
			if(ml_priceSkil[i].m_lvlPUp != 0)
			{	
				// The label shows the Cry price cut to an int, while C_Price gets the full value
				// as a decimal.
				ml_SkilsCryPriseText [i].text = ((int)ml_priceSkil [i].price).ToString ();
				ml_skillsShopButtonsCry [i].gameObject.GetComponent<C_Price> ()._value = (decimal)ml_priceSkil [i].price;
				f_SetEnabledButtonsInSkillsShop();
			}
		}
	}

	public void f_SetStart()
	{
        
        // Writes only Idea prices and only for level-zero skills; Cry labels are set only by
        // f_SetSkilPrice.
        for (int i = 0; i < ml_SkilsPriseText.Count; i++) 
		{
			if(ml_priceSkil[i].m_lvlPUp == 0)
			{
				ml_SkilsPriseText [i].text = C_GameController.Instance.f_Format(ml_priceSkil[i].priceIdea, "F0");
				ml_skillsShopButtonsCoin [i].gameObject.GetComponent<C_Price> ()._value = ml_priceSkil [i].priceIdea;
				f_SetEnabledButtonsInSkillsShop ();
			}
		}
	}
    //запускается после покупки предмета у любого магазина (Idea).
    public void f_SetNewPrice(int count)
	{
		// Completes and removes any tween still on this label, so a quick second purchase starts
		// from the finished scale.
		ml_PriceText [count].transform.DOKill (true);

		decimal priceTextNew = C_GameData.Instance.f_CalculatePrice (count);

		// Runs before the new price is stored on C_Price below, so this check compares the balance
		// with the price stored before this call.
		f_SetEnabledButtonsInBearShop();

		ml_PriceText [count].text = C_GameController.Instance.f_Format(priceTextNew, "F0");

		// Stores the new price in the C_Price on the label's parent transform, where later enable
		// checks read it.
		ml_PriceText [count].transform.parent.GetComponent<C_Price> ()._value = priceTextNew;

        Sequence sequence = DOTween.Sequence();

        // Pulse: scales the label to 1.3 times its current scale over 0.2 seconds, then back.
        sequence
        .Insert(0, ml_PriceText[count].transform.DOScale(ml_PriceText[count].transform.localScale * 1.3f, 0.2f))
        .OnComplete(() =>
        {
            // The return goes to a uniform scale of 1, not to the scale held before the pulse.
            ml_PriceText [count].transform.DOScale(1, 0.2f);
        });
    }

    //запускается после покупки предмета у магазина (Cry).
    public void f_SetNewCryPrice(int count)
	{
		// Same tween reset as f_SetNewPrice, applied to the Cry label.
		ml_PriceCryText [count].transform.DOKill (true);

		// The Cry price arrives as a float.
		float priceTextNew = C_GameData.Instance.f_CalculatePriceForCry (count);

		f_SetEnabledButtonsInBearShop();

		// Unlike the Idea label, the float is written without a format string, so a fractional
		// price shows its decimals.
		ml_PriceCryText [count].text = priceTextNew.ToString();

		// The same float, cast to decimal, goes to the C_Price on the label's parent.
		ml_PriceCryText [count].transform.parent.GetComponent<C_Price> ()._value = (decimal)priceTextNew;

        Sequence sequence = DOTween.Sequence();

        sequence
       .Insert(0, ml_PriceCryText[count].transform.DOScale(ml_PriceCryText[count].transform.localScale * 1.3f, 0.2f))
       .OnComplete(() =>
       {
           ml_PriceCryText[count].transform.DOScale(1, 0.2f);
       });
    }

    public void f_InitShopElementOnStart()
    {
    	// Entry i follows ml_ShopItem[i]; only active items get f_OnEnebled, and the rest are left
    	// as they are.
    	for (int i = 0; i < ml_ShopElement.Count; i++) 
		{
			if (C_GameData.Instance.ml_ShopItem [i].isActive == true) 
			{
				ml_ShopElement [i].f_OnEnebled();
			}
		}
    }

    //Запускается когда нажимали кнопку покупки элемента в магазине за деньги
    
    public void f_BuyItem(int arg)
	{
		// The tutorial step and the sound happen on every click, even when the purchase is
		// refused.
		C_TutorialController.Instance.f_NextStep();
        AudioController.PlaySound("Menus_sound_01");
        // arg selects the skill: 0 ButtonCreate, 1 ButtomIdeaFast, 2 ButtonCollide, 3
        // ButtomIdeaTrucktor, 4 ButtonPowerUpTime, 5 ButtonPowerUpTDalay, 6 ButtonCreateGrade.
        // Other values buy nothing, but prices and buttons still refresh after the switch.
        switch (arg) 
		{
			//кнопка покупки AutoCreate
			case 0:
			{
                    // Each case buys only when the Cry balance covers m_data.price and the level
                    // is below m_maxLvl. Level 4 with max 5 allows one more purchase; level 5
                    // allows none.
                    if (C_GameData.m_BearCry >= C_SkillsPanelControl.instance.ButtonCreate.m_data.price && C_SkillsPanelControl.instance.ButtonCreate.m_data.m_lvlPUp < C_SkillsPanelControl.instance.ButtonCreate.m_data.m_maxLvl)
                    {
                        C_SkillsPanelControl.instance.ButtonCreate.m_data.m_IsActive = true;
                        C_SkillsPanelControl.instance.ButtonCreate.m_data.m_lvlPUp++;
                        m_BearAutoCreate.text = C_SkillsPanelControl.instance.ButtonCreate.m_data.m_lvlPUp.ToString();
                        C_SkillsPanelControl.instance.ButtonCreate.m_data.m_IsBuy = true;
                        C_SkillsPanelControl.instance.f_OpenBearAutoCreate(true);
                        // The price is cast to int before it is subtracted, dropping any fraction.
                        C_GameData.m_BearCry -= (int)C_SkillsPanelControl.instance.ButtonCreate.m_data.price;
                        C_SkillsPanelControl.instance.CheckMaxLvlAll();
                    }
                    break;
			}
			//урчит кнопки уровня скилла на кнопке покупки
			case 1:
			{
                    if (C_GameData.m_BearCry >= C_SkillsPanelControl.instance.ButtomIdeaFast.m_data.price && C_SkillsPanelControl.instance.ButtomIdeaFast.m_data.m_lvlPUp < C_SkillsPanelControl.instance.ButtomIdeaFast.m_data.m_maxLvl)
                    {
                        C_SkillsPanelControl.instance.ButtomIdeaFast.m_data.m_lvlPUp++;
                        m_IdeaFastLvlText.text = C_SkillsPanelControl.instance.ButtomIdeaFast.m_data.m_lvlPUp.ToString();
                        C_SkillsPanelControl.instance.ButtomIdeaFast.m_data.m_IsBuy = true;
                        C_SkillsPanelControl.instance.f_OpenIdeaFast(true);
                        C_GameData.m_BearCry -= (int)C_SkillsPanelControl.instance.ButtomIdeaFast.m_data.price;
                        // Calls f_AutoButClick only on the purchase that raises the level from 0
                        // to 1; later levels skip it.
                        if (C_SkillsPanelControl.instance.ButtomIdeaFast.m_data.m_lvlPUp == 1)
                        {
                            C_GameController.Instance.f_AutoButClick(ButtonType.eBearIdeaFast);
                        }
                        C_SkillsPanelControl.instance.CheckMaxLvlAll();
                    }
                    break;
			}
            case 2:
            {
                    if (C_GameData.m_BearCry >= C_SkillsPanelControl.instance.ButtonCollide.m_data.price && C_SkillsPanelControl.instance.ButtonCollide.m_data.m_lvlPUp < C_SkillsPanelControl.instance.ButtonCollide.m_data.m_maxLvl)
                    {
                        C_SkillsPanelControl.instance.ButtonCollide.m_data.m_lvlPUp++;
                        m_BearCollide.text = C_SkillsPanelControl.instance.ButtonCollide.m_data.m_lvlPUp.ToString();
                        C_GameData.m_BearCry -= (int)C_SkillsPanelControl.instance.ButtonCollide.m_data.price;
                        C_SkillsPanelControl.instance.ButtonCollide.m_data.m_IsBuy = true;
                        C_SkillsPanelControl.instance.f_OpenBearColllide(true);
                        if (C_SkillsPanelControl.instance.ButtonCollide.m_data.m_lvlPUp == 1)
                        {
                            C_GameController.Instance.f_AutoButClick(ButtonType.eBearCollide);
                        }
                        C_SkillsPanelControl.instance.CheckMaxLvlAll();
                    }
                    break;
            }
            case 3:
            {
                if (C_GameData.m_BearCry >= C_SkillsPanelControl.instance.ButtomIdeaTrucktor.m_data.price && C_SkillsPanelControl.instance.ButtomIdeaTrucktor.m_data.m_lvlPUp < C_SkillsPanelControl.instance.ButtomIdeaTrucktor.m_data.m_maxLvl)
                {
                    C_SkillsPanelControl.instance.ButtomIdeaTrucktor.m_data.m_lvlPUp++;
                    m_tractorCollectText.text = C_SkillsPanelControl.instance.ButtomIdeaTrucktor.m_data.m_lvlPUp.ToString();
                    C_SkillsPanelControl.instance.ButtomIdeaTrucktor.m_data.m_IsBuy = true;
                    C_GameData.m_BearCry -= (int)C_SkillsPanelControl.instance.ButtomIdeaTrucktor.m_data.price;
                    // m_IsBuy was just set true, so this passes true.
                    C_SkillsPanelControl.instance.f_OpenTractorInShop(C_SkillsPanelControl.instance.ButtomIdeaTrucktor.m_data.m_IsBuy);
                    C_SkillsPanelControl.instance.CheckMaxLvlAll();
                }
                break;
            }
            case 4:
            {
                if (C_GameData.m_BearCry >= C_SkillsPanelControl.instance.ButtonPowerUpTime.m_data.price && C_SkillsPanelControl.instance.ButtonPowerUpTime.m_data.m_lvlPUp < C_SkillsPanelControl.instance.ButtonPowerUpTime.m_data.m_maxLvl)
                {
                    C_SkillsPanelControl.instance.ButtonPowerUpTime.m_data.m_lvlPUp++;
                    // The power-up manager gets the level right after the increment.
                    C_PowerUpManager.Instance.f_SetNewTimePower(C_SkillsPanelControl.instance.ButtonPowerUpTime.m_data.m_lvlPUp);
                    PowerUpTimeText.text = C_SkillsPanelControl.instance.ButtonPowerUpTime.m_data.m_lvlPUp.ToString();
                    C_SkillsPanelControl.instance.ButtonPowerUpTime.m_data.m_IsBuy = true;
                    C_GameData.m_BearCry -= (int)C_SkillsPanelControl.instance.ButtonPowerUpTime.m_data.price;
                    C_SkillsPanelControl.instance.f_OpenTimePowernShop(C_SkillsPanelControl.instance.ButtonPowerUpTime.m_data.m_IsBuy);
                    C_SkillsPanelControl.instance.CheckMaxLvlAll();
                }
                break;
            }
            case 5:
            {
                if (C_GameData.m_BearCry >= C_SkillsPanelControl.instance.ButtonPowerUpTDalay.m_data.price && C_SkillsPanelControl.instance.ButtonPowerUpTDalay.m_data.m_lvlPUp < C_SkillsPanelControl.instance.ButtonPowerUpTDalay.m_data.m_maxLvl)
                {
                    C_SkillsPanelControl.instance.ButtonPowerUpTDalay.m_data.m_lvlPUp++;
                    // Same order as case 4: the level rises first, then the manager receives the
                    // new value.
                    C_PowerUpManager.Instance.f_SetNewTimeDalay(C_SkillsPanelControl.instance.ButtonPowerUpTDalay.m_data.m_lvlPUp);
                    PowerUpDalayText.text = C_SkillsPanelControl.instance.ButtonPowerUpTDalay.m_data.m_lvlPUp.ToString();
                    C_SkillsPanelControl.instance.ButtonPowerUpTDalay.m_data.m_IsBuy = true;
                    C_GameData.m_BearCry -= (int)C_SkillsPanelControl.instance.ButtonPowerUpTDalay.m_data.price;
                    C_SkillsPanelControl.instance.f_OpenTimePowerDalayShop(C_SkillsPanelControl.instance.ButtonPowerUpTDalay.m_data.m_IsBuy);
                    C_SkillsPanelControl.instance.CheckMaxLvlAll();
                }
                break;
            }
                case 6:
                {
                    if (C_GameData.m_BearCry >= C_SkillsPanelControl.instance.ButtonCreateGrade.m_data.price && C_SkillsPanelControl.instance.ButtonCreateGrade.m_data.m_lvlPUp < C_SkillsPanelControl.instance.ButtonCreateGrade.m_data.m_maxLvl)
                    {
                        C_SkillsPanelControl.instance.ButtonCreateGrade.m_data.m_IsActive = true;
                        C_SkillsPanelControl.instance.ButtonCreateGrade.m_data.m_lvlPUp++;
                        m_BearAutoGrade.text = C_SkillsPanelControl.instance.ButtonCreateGrade.m_data.m_lvlPUp.ToString();
                        C_SkillsPanelControl.instance.ButtonCreateGrade.m_data.m_IsBuy = true;
                        C_SkillsPanelControl.instance.f_OpenBearAutoCreateGrade(true);
                        C_GameData.m_BearCry -= (int)C_SkillsPanelControl.instance.ButtonCreateGrade.m_data.price;
                        // The grade set here is the level after the increment.
                        C_SkillsPanelControl.instance.f_SetNewGradeAutoCreate(C_SkillsPanelControl.instance.ButtonCreateGrade.m_data.m_lvlPUp);
                        C_SkillsPanelControl.instance.CheckMaxLvlAll();
                    }
                    break;
                }


        }

		//вызываем в любом кейсе. Запускается ЭТО чтобы обновились цены у скилов.
		f_SetSkilPrice();
		//вызываем в любом кейсе. Запускается ЭТО чтобы кнопка покупки Активировалась/Диактивировалась
		
		f_SetEnabledButtonsInSkillsShop();
	}


    //Запускается когда нажимали кнопку покупки элемента в магазине за идеи
    public void f_BuyItemIdea(int arg)
	{
		C_TutorialController.Instance.f_NextStep();
        AudioController.PlaySound("Menus_sound_01");

        switch (arg) 
		{
			//кнопка покупки AutoCreate
			case 0:
			{
                    // Same checks as f_BuyItem, but against the Idea balance and m_data.priceIdea.
                    if (C_GameData.m_BearIdea >= C_SkillsPanelControl.instance.ButtonCreate.m_data.priceIdea && C_SkillsPanelControl.instance.ButtonCreate.m_data.m_lvlPUp < C_SkillsPanelControl.instance.ButtonCreate.m_data.m_maxLvl)
                    {
                        C_SkillsPanelControl.instance.ButtonCreate.m_data.m_IsActive = true;
                        C_SkillsPanelControl.instance.ButtonCreate.m_data.m_lvlPUp++;
                        m_BearAutoCreate.text = C_SkillsPanelControl.instance.ButtonCreate.m_data.m_lvlPUp.ToString();
                        C_SkillsPanelControl.instance.ButtonCreate.m_data.m_IsBuy = true;
                        C_SkillsPanelControl.instance.f_OpenBearAutoCreate(true);
                        // Charges the current price before raising it, so the next level costs
                        // more.
                        C_GameData.m_BearIdea -= (long)C_SkillsPanelControl.instance.ButtonCreate.m_data.priceIdea;
                        // Next level costs 6.5 times as much: 1000 becomes 6500. The float 6.5f
                        // converts to decimal 6.5 exactly.
                        C_SkillsPanelControl.instance.ButtonCreate.m_data.priceIdea *= (decimal)6.5f;
                        C_SkillsPanelControl.instance.CheckMaxLvlAll();
                    }
                    break;
			}
			//урчит кнопки уровня скилла на кнопке покупки
			case 1:
			{
                    if (C_GameData.m_BearIdea >= C_SkillsPanelControl.instance.ButtomIdeaFast.m_data.priceIdea && C_SkillsPanelControl.instance.ButtomIdeaFast.m_data.m_lvlPUp < C_SkillsPanelControl.instance.ButtomIdeaFast.m_data.m_maxLvl)
                    {
                        C_SkillsPanelControl.instance.ButtomIdeaFast.m_data.m_lvlPUp++;
                        m_IdeaFastLvlText.text = C_SkillsPanelControl.instance.ButtomIdeaFast.m_data.m_lvlPUp.ToString();
                        C_SkillsPanelControl.instance.ButtomIdeaFast.m_data.m_IsBuy = true;
                        C_SkillsPanelControl.instance.f_OpenIdeaFast(true);
                        C_GameData.m_BearIdea -= (int)C_SkillsPanelControl.instance.ButtomIdeaFast.m_data.priceIdea;
                        // Factor 10 here: a price of 200 becomes 2000 for the next level.
                        C_SkillsPanelControl.instance.ButtomIdeaFast.m_data.priceIdea *= 10;
                        C_SkillsPanelControl.instance.CheckMaxLvlAll();
                    }
                break;
			}
            case 2:
            {
                    if (C_GameData.m_BearIdea >= C_SkillsPanelControl.instance.ButtonCollide.m_data.priceIdea && C_SkillsPanelControl.instance.ButtonCollide.m_data.m_lvlPUp < C_SkillsPanelControl.instance.ButtonCollide.m_data.m_maxLvl)
                    {
                        C_SkillsPanelControl.instance.ButtonCollide.m_data.m_lvlPUp++;
                        m_BearCollide.text = C_SkillsPanelControl.instance.ButtonCollide.m_data.m_lvlPUp.ToString();
                        C_GameData.m_BearIdea -= C_SkillsPanelControl.instance.ButtonCollide.m_data.priceIdea;
                        C_SkillsPanelControl.instance.ButtonCollide.m_data.m_IsBuy = true;
                        C_SkillsPanelControl.instance.f_OpenBearColllide(true);
                        C_SkillsPanelControl.instance.ButtonCollide.m_data.priceIdea *= 10;
                        C_SkillsPanelControl.instance.CheckMaxLvlAll();
                    }
                    break;
            }
            case 3:
            {
                if (C_GameData.m_BearIdea >= C_SkillsPanelControl.instance.ButtomIdeaTrucktor.m_data.priceIdea && C_SkillsPanelControl.instance.ButtomIdeaTrucktor.m_data.m_lvlPUp < C_SkillsPanelControl.instance.ButtomIdeaTrucktor.m_data.m_maxLvl)
                {
                    C_SkillsPanelControl.instance.ButtomIdeaTrucktor.m_data.m_lvlPUp++;
                    m_tractorCollectText.text = C_SkillsPanelControl.instance.ButtomIdeaTrucktor.m_data.m_lvlPUp.ToString();
                    C_SkillsPanelControl.instance.ButtomIdeaTrucktor.m_data.m_IsBuy = true;
                    C_GameData.m_BearIdea -= (int)C_SkillsPanelControl.instance.ButtomIdeaTrucktor.m_data.priceIdea;
                    C_SkillsPanelControl.instance.f_OpenTractorInShop(C_SkillsPanelControl.instance.ButtomIdeaTrucktor.m_data.m_IsBuy);
                    // Like case 0, this skill grows by 6.5 per level; the remaining cases use 10.
                    C_SkillsPanelControl.instance.ButtomIdeaTrucktor.m_data.priceIdea *= (decimal)6.5f;
                    C_SkillsPanelControl.instance.CheckMaxLvlAll();
                }
                break;
            }
            case 4:
            {
                if (C_GameData.m_BearIdea >= C_SkillsPanelControl.instance.ButtonPowerUpTime.m_data.priceIdea && C_SkillsPanelControl.instance.ButtonPowerUpTime.m_data.m_lvlPUp < C_SkillsPanelControl.instance.ButtonPowerUpTime.m_data.m_maxLvl)
                {
                    C_SkillsPanelControl.instance.ButtonPowerUpTime.m_data.m_lvlPUp++;
                    C_PowerUpManager.Instance.f_SetNewTimePower(C_SkillsPanelControl.instance.ButtonPowerUpTime.m_data.m_lvlPUp);
                    PowerUpTimeText.text = C_SkillsPanelControl.instance.ButtonPowerUpTime.m_data.m_lvlPUp.ToString();
                    C_SkillsPanelControl.instance.ButtonPowerUpTime.m_data.m_IsBuy = true;
                    C_GameData.m_BearIdea -= (int)C_SkillsPanelControl.instance.ButtonPowerUpTime.m_data.priceIdea;
                    C_SkillsPanelControl.instance.f_OpenTimePowernShop(C_SkillsPanelControl.instance.ButtonPowerUpTime.m_data.m_IsBuy);
                    // The price is raised after the open call, so f_SetSkilPrice at the end shows
                    // the new price.
                    C_SkillsPanelControl.instance.ButtonPowerUpTime.m_data.priceIdea *= 10;
                    C_SkillsPanelControl.instance.CheckMaxLvlAll();
                }
                break;
            }
            case 5:
            {
                if (C_GameData.m_BearIdea >= C_SkillsPanelControl.instance.ButtonPowerUpTDalay.m_data.priceIdea && C_SkillsPanelControl.instance.ButtonPowerUpTDalay.m_data.m_lvlPUp < C_SkillsPanelControl.instance.ButtonPowerUpTDalay.m_data.m_maxLvl)
                {
                    C_SkillsPanelControl.instance.ButtonPowerUpTDalay.m_data.m_lvlPUp++;
                    C_PowerUpManager.Instance.f_SetNewTimeDalay(C_SkillsPanelControl.instance.ButtonPowerUpTDalay.m_data.m_lvlPUp);
                    PowerUpDalayText.text = C_SkillsPanelControl.instance.ButtonPowerUpTDalay.m_data.m_lvlPUp.ToString();
                    C_SkillsPanelControl.instance.ButtonPowerUpTDalay.m_data.m_IsBuy = true;
                    C_GameData.m_BearIdea -= (int)C_SkillsPanelControl.instance.ButtonPowerUpTDalay.m_data.priceIdea;
                    C_SkillsPanelControl.instance.f_OpenTimePowerDalayShop(C_SkillsPanelControl.instance.ButtonPowerUpTDalay.m_data.m_IsBuy);
                    C_SkillsPanelControl.instance.ButtonPowerUpTDalay.m_data.priceIdea *= 10;
                    C_SkillsPanelControl.instance.CheckMaxLvlAll();
                }
                break;
            }
                case 6:
                {
                    if (C_GameData.m_BearIdea >= C_SkillsPanelControl.instance.ButtonCreateGrade.m_data.priceIdea && C_SkillsPanelControl.instance.ButtonCreateGrade.m_data.m_lvlPUp < C_SkillsPanelControl.instance.ButtonCreateGrade.m_data.m_maxLvl)
                    {
                        C_SkillsPanelControl.instance.ButtonCreateGrade.m_data.m_IsActive = true;
                        C_SkillsPanelControl.instance.ButtonCreateGrade.m_data.m_lvlPUp++;
                        m_BearAutoGrade.text = C_SkillsPanelControl.instance.ButtonCreateGrade.m_data.m_lvlPUp.ToString();
                        C_SkillsPanelControl.instance.ButtonCreateGrade.m_data.m_IsBuy = true;
                        C_SkillsPanelControl.instance.f_OpenBearAutoCreateGrade(true);
                        C_GameData.m_BearIdea -= (long)C_SkillsPanelControl.instance.ButtonCreateGrade.m_data.priceIdea;
                        C_SkillsPanelControl.instance.f_SetNewGradeAutoCreate(C_SkillsPanelControl.instance.ButtonCreateGrade.m_data.m_lvlPUp);
                        // The price grows by 10 only after the grade is updated with the new
                        // level.
                        C_SkillsPanelControl.instance.ButtonCreateGrade.m_data.priceIdea *= 10;
                        C_SkillsPanelControl.instance.CheckMaxLvlAll();
                    }
                    break;
                }
        }

		//вызываем в любом кейсе. Запускается ЭТО чтобы обновились цены у скилов.
		f_SetSkilPrice();
    }


}
