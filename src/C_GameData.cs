/*
 * Keeps the shared game state as a scene singleton with static counters: the two balances,
 * per-type price and income tables, the list of live creatures and a count of creatures per era.
 * Purchases paid from m_BearIdea are priced from a start price grown by the number of earlier
 * buys. Purchases paid from m_BearCry always use the fixed start price, and completed store
 * purchases top up m_BearCry. f_SetStartPrise and f_CulcIBS must fill the decimal tables before
 * prices or incomes are read by type. f_Reset empties everything, spawns type 0, rebuilds the
 * tables and saves, then reloads the game scene.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class C_GameData : MonoBehaviour {

	void Awake() {
		// Unity calls Awake before OnEnable on the same object, so Instance already equals this
		// when OnEnable checks it and subscribes.
		Instance = this;
	}

	private void OnEnable() {
		// Only the object held in Instance subscribes, and OnDisable mirrors the check, so each
		// enable adds the handler once and each disable removes it.
		if (Instance == this)
		{
			OBTAVEL.IAP.BillingManagerBase.OnPurchaseSucceded += OnPurchaceSucceded;
		}
	}

	private void OnDisable() {
		if (Instance == this)
		{
			OBTAVEL.IAP.BillingManagerBase.OnPurchaseSucceded -= OnPurchaceSucceded;
		}
	}

	void OnPurchaceSucceded(OBTAVEL.IAP.ProductProperties prop) {
		// Enum values other than the six listed fall through the switch and leave m_BearCry
		// unchanged.
		switch (OBTAVEL.Utils.ToEnum<OBTAVEL.IAP.Products>(prop.product)) {
		case OBTAVEL.IAP.Products.SKU_COINS10:
			m_BearCry += 10;
			break;
		case OBTAVEL.IAP.Products.SKU_COINS25:
			m_BearCry += 25;
			break;
		case OBTAVEL.IAP.Products.SKU_COINS60:
			m_BearCry += 60;
			break;
		case OBTAVEL.IAP.Products.SKU_COINS150:
			m_BearCry += 150;
			break;
		case OBTAVEL.IAP.Products.SKU_COINS400:
			m_BearCry += 400;
			break;
		case OBTAVEL.IAP.Products.SKU_COINS1000:
			m_BearCry += 1000;
			break;
		}
	}
	
	/// <summary>
	/// Converts the float start prices to decimal by appending, so index i is type i. The loop is
	/// bounded by the shop's price text count, and the list is not cleared here; f_Reset clears it
	/// before calling.
	/// </summary>
	public void f_SetStartPrise()
	{
		for (int i = 0; i < C_ShopControl.insctance.ml_PriceText.Count; i++)
		{
			ml_BearPriceStart.Add((decimal)ml_BearPriceStartF[i]);
		}
	}

	public void f_BuyBearIdea(int type)
	{
		OBTAVEL.AudioController.PlaySound ("Menus_sound_03");
		// Three conditions must all hold: the balance covers the price, the shop item is active
		// and the creature's era has fewer than 14 creatures.
		if (m_BearIdea - f_CalculatePrice(type) >= 0 && //dostatochno deneg
			ml_ShopItem[type].isActive &&
			HaveFreePlace(type)
			)
		{
			// The price is computed again with the same purchase count, so it equals the checked
			// amount; the count only rises two lines below.
			m_BearIdea -= f_CalculatePrice(type);

			C_InitGame.Instance.f_InitNewBear(type, C_InitGame.Instance.f_SetPosBear(),null, false);
			ml_ShopItem[type].s_countBuyItems++;
			C_ShopControl.insctance.f_SetNewPrice(type);
		}
		// Runs whether or not the purchase succeeded, so any press moves an unfinished tutorial on
		// by one step.
		if (C_TutorialController.f_isComplete() == false)
		{
			C_TutorialController.Instance.f_Close();
			C_WindowController.Instance.fCloseActiveVindow();
			C_TutorialController.Instance.f_NextStep();
		}
		C_ShopControl.insctance.f_SetEnabledButtonsInBearShop();
	}

	public void f_BuyBearCry(int type)
	{
		OBTAVEL.AudioController.PlaySound ("Menus_sound_03");
		// Checks against the start price rather than a grown one, and s_countBuyItems is not
		// incremented here, so this price stays the same after each buy.
		if (m_BearCry - ml_BearPriceStartCry [type] >= 0 &&
		    ml_ShopItem [type].isActive &&
		    HaveFreePlace (type)) 
		{
			// Unlike f_BuyBearIdea, the tutorial advances only when the purchase goes through.
			if (C_TutorialController.f_isComplete() == false) 
			{
				C_TutorialController.Instance.f_Close();
				C_WindowController.Instance.fCloseActiveVindow();
				C_TutorialController.Instance.f_NextStep();
			}

			// The float price is truncated when subtracted; a price of 7.9 takes 7.
			m_BearCry -= (int)ml_BearPriceStartCry [type];
			C_InitGame.Instance.f_InitNewBear (type, C_InitGame.Instance.f_SetPosBear (), null, false);
		}
		C_ShopControl.insctance.f_SetEnabledButtonsInBearShop();
	}
	
	/// <summary>
	/// Grows the start price by 1.15 per earlier buy for types below 18 and by 1.104 from type 18
	/// up. For a start of 100 and two buys, type 3 gives 100 → 115 → 132.25, and type 20 gives 100
	/// → 110.4 → 121.8816.
	/// </summary>
	public decimal f_CalculatePrice(int type)
	{		
		decimal a = ml_BearPriceStart[type];
		int b = ml_ShopItem[type].s_countBuyItems;
		if(type < 18)
		{
			for (int i = 0; i < b; i++)
			{
				a *= 1.15m;
			}
		}
		else
		{
			for (int i = 0; i < b; i++)
			{
				a *= 1.104m;
			}
		}
		
		return a;
	}

	/// <summary>
	/// Float version of the same growth, truncated at the end: a start of 10 with three buys of
	/// type 0 gives 15.20875, returned as 15.
	/// </summary>
	public int f_CalculatePriceForCry(int type)
	{		
		float a = ml_BearPriceStartCry[type];
		int b = ml_ShopItem[type].s_countBuyItems;	
		if(type < 18)
		{
			for (int i = 0; i < b; i++)
			{
				a *= 1.15f;
			}
		}
		else
		{
			for (int i = 0; i < b; i++)
			{
				a *= 1.104f;
			}
		}
		return (int)a;
	}
	
	/// <summary>
	/// Rebuilds the per-second income from scratch as the sum over every live creature; with no
	/// creatures it is 0.
	/// </summary>
	public void f_CalculateIPS()
	{
		m_BearIdeaPerSecond = 0;
		foreach (C_Bear item in ml_Bear)
		{
			m_BearIdeaPerSecond += item.m_data.m_BearIPS;
		}
	}

	public decimal f_GetbearIps(int type)
	{
		// Reads the table filled by f_CulcIBS; the type must be below its length.
		return ml_IPS[type];
	}

	/// <summary>
	/// Appends rather than replaces. A second call, as f_Reset makes, adds a copy after the first
	/// set, so lookups by type still read the first entries.
	/// </summary>
	public void f_CulcIBS()
	{
		foreach (float item in ml_IPSF)
		{
			ml_IPS.Add((decimal)item);
		}
	}

	/// <summary>
	/// The order matters: the lists and era counts are emptied before type 0 is spawned, so its era
	/// count ends at 1. The start prices are cleared before f_SetStartPrise refills them, and
	/// IsFirstStart is set before saving so the next launch loads data instead of running
	/// first-time setup.
	/// </summary>
	public void f_Reset()
	{
		ml_AllObjectOnScene.Clear();
		m_StartTime = System.DateTime.Now;
		m_BearIdea = 2000;
		TrueEpocheBearCount = 0;
		m_BearIdeaPerSecond = 0;
		m_BearTypeActive = 0;
		m_CurenActiveType = 0;
		ml_BearPriceStart.Clear();
		// Each creature is destroyed before the list is cleared, so no entry is left pointing at a
		// removed object.
		foreach (var item in ml_Bear)
		{
			item.f_Destroy();
		}
		ml_Bear.Clear();
		foreach (var item in ml_ShopItem)
		{
			item.s_countBuyItems = 0;
			item.isActive = false;
		}
		for (int i = 0; i < m_ArryayCountSceneBear.Length; i++)
		{
			m_ArryayCountSceneBear[i] = 0;
		}


		ml_ShopItem[0].isActive = true;
		C_InitGame.Instance.f_InitNewBear(0,C_InitGame.Instance.f_SetPosBear(),null,false);
		// Hides every shop panel whose item is inactive, indexing ml_ShopItem by shop element, so
		// ml_ShopItem needs at least as many entries as ml_ShopElement.
		for (int i = 0; i < C_ShopControl.insctance.ml_ShopElement.Count; i++)
		{
			if(ml_ShopItem[i].isActive == false)
			C_ShopControl.insctance.ml_ShopElement[i].panel.SetActive(false);
		}
		C_ShopControl.insctance.ml_ShopElement[0].f_OnEnebled();
		f_CulcIBS();
		C_SaveData.instance.IsFirstStart = true;
		f_SetStartPrise();
		C_ShopControl.insctance.f_Start();
		C_SaveData.instance.SaveProperties();
		C_EpohaCwitch.Instance.f_EnableorDisableButtons();
		OBTAVEL.SceneLoader.SwitchToScene (OBTAVEL.Scenes.GameOne);
	}
	
	public static C_GameData Instance = null;
	public static int TrueEpocheBearCount = 0; //max index ml_Epoha
	
	[HideInInspector]
	public int[] m_ArryayCountSceneBear = new int[5];
	/// <summary>
	/// Static fields belong to the class, so these balances keep their values through the scene
	/// switch at the end of f_Reset.
	/// </summary>
	public static decimal m_BearIdea = 0;
	public static decimal m_BearIdeaPerSecond = 0;

	public static int m_BearCry = 0;
	public static int m_CoutOpenEpoh = 0;
	
	/// <summary>
	/// m_BearTypeActive is the highest shop index unlocked by f_CanOpenBearInshop.
	/// m_CurenActiveType is raised by one each time a higher type is spawned.
	/// </summary>
	public int m_BearTypeActive;
	public int m_CurenActiveType;

	public List<decimal> ml_IPS = new List<decimal>();
	public List<float> ml_IPSF = new List<float>();
	public List<float> ml_BearIPSOFFline = new List<float>();

    public List<GameObject> ml_BearPref = new List<GameObject>();

	public List<float> ml_BearPriceStartF = new List<float>();
	public List<decimal> ml_BearPriceStart = new List<decimal>();
	/// <summary>
	/// Float start prices for m_BearCry purchases, indexed by type.
	/// </summary>
	public List<float> ml_BearPriceStartCry = new List<float>();
	
	public List<C_Bear> ml_Bear = new List<C_Bear>();
	public List<C_ShopItem> ml_ShopItem = new List<C_ShopItem>();
	public System.DateTime m_StartTime = new System.DateTime();
	public System.DateTime m_LastTime = new System.DateTime();
	
	///skill
	[Range(0,1)]
	public List<float> ml_PercentExtraIdea = new List<float>();
	/// <summary>
	/// Indexed by a creature's mv_ideaLevel when C_Jar resets that creature's income after a
	/// collection.
	/// </summary>
	public List<int> ml_ideaLevel = new List<int>();

	/// <summary>
	/// Objects re-sorted by height in f_SetLayer to set depth; jars remove themselves when
	/// collected.
	/// </summary>
	public List<GameObject> ml_AllObjectOnScene = new List<GameObject>();

	public bool HaveFreePlace(int type)
	{
		// A type outside 0–30 maps to era -1, and indexing the array with -1 throws.
		return m_ArryayCountSceneBear[C_InitGame.Instance.f_GetToEpoha(type)] < 14;
	} 

	public bool IsBearFromHereEpoha(int beer, int epoha)
	{
		return C_InitGame.Instance.f_GetToEpoha(beer) == epoha;
	}
}
