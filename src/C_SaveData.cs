/*
 * Stores the game's progress in PlayerPrefs under flat keys: both totals, the active types,
 * per-index shop and skill records, the tractor time, and each creature's type and position.
 * SaveProperties writes them all and flushes them. f_LoadData reads the same keys back, pushes
 * them into the skills panel, shop labels and power-up timers, and then respawns the creatures
 * through C_InitGame. Key indices come from list order in ml_ShopItem and f_Skills, so reordering
 * either list moves saved values onto other items.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Keeps the run in PlayerPrefs: saved on quit, on pause, on reset and when the scene is left, loaded by
/// C_InitGame.
/// </summary>
public class C_SaveData : MonoBehaviour
{
	public static C_SaveData instance;
	public bool IsFirstStart;

	void Awake()
	{
		instance = this;
	}

	public void f_Awake()
	{
		// GetInt returns 0 for a missing key, so a fresh install reads false.
		IsFirstStart = PlayerPrefs.GetInt("IsFirstStart") == 1;
	}

	C_CkilsItemShop[] f_Skills()
	{
		C_SkillsPanelControl skills = C_SkillsPanelControl.instance;
		// This order fixes the skill key suffixes: ButtonCollide is "SkillLevel0" and so on up to
		// ButtonPowerUpTDalay as "SkillLevel6".
		return new[] { skills.ButtonCollide, skills.ButtonCreate, skills.ButtonCreateGrade, skills.ButtomIdeaFast,
			skills.ButtomIdeaTrucktor, skills.ButtonPowerUpTime, skills.ButtonPowerUpTDalay };
	}

	public void SaveProperties()
	{
		C_GameData data = C_GameData.Instance;
		PlayerPrefs.SetInt("IsFirstStart", IsFirstStart ? 1 : 0);
		// A decimal goes in as an invariant-culture string, because PlayerPrefs has no decimal
		// type and the decimal point must parse the same way on load.
		PlayerPrefs.SetString("BearIdea", C_GameData.m_BearIdea.ToString(CultureInfo.InvariantCulture));
		PlayerPrefs.SetInt("BearCry", C_GameData.m_BearCry);
		PlayerPrefs.SetInt("CurenActiveType", data.m_CurenActiveType);
		PlayerPrefs.SetInt("BearTypeActive", data.m_BearTypeActive);
		for (int i = 0; i < data.ml_ShopItem.Count; i++)
		{
			PlayerPrefs.SetInt("ShopCount" + i, data.ml_ShopItem[i].s_countBuyItems);
			PlayerPrefs.SetInt("ShopActive" + i, data.ml_ShopItem[i].isActive ? 1 : 0);
		}
		C_CkilsItemShop[] skills = f_Skills();
		for (int i = 0; i < skills.Length; i++)
		{
			PlayerPrefs.SetInt("SkillLevel" + i, skills[i].m_data.m_lvlPUp);
			PlayerPrefs.SetInt("SkillBuy" + i, skills[i].m_data.m_IsBuy ? 1 : 0);
			PlayerPrefs.SetInt("SkillActive" + i, skills[i].m_data.m_IsActive ? 1 : 0);
			PlayerPrefs.SetString("SkillPrice" + i, skills[i].m_data.priceIdea.ToString(CultureInfo.InvariantCulture));
		}
		PlayerPrefs.SetInt("AutoCreateGrade", C_SkillsPanelControl.instance.m_BearAutoCreategrade);
		// This is called first, so the lastTime read on the next line is the value left after
		// f_SetLastDate has run.
		C_TractorCollect.instance.f_SetLastDate();
		// ToBinary yields a long, which is kept as a string because PlayerPrefs only stores 32-bit
		// ints.
		PlayerPrefs.SetString("TractorLastTime", C_TractorCollect.instance.lastTime.ToBinary().ToString());
		// The count tells the loader how many indexed creature keys to read, so entries past it
		// from an earlier, larger save are ignored.
		PlayerPrefs.SetInt("BearCount", data.ml_Bear.Count);
		for (int i = 0; i < data.ml_Bear.Count; i++)
		{
			C_Bear bear = data.ml_Bear[i];
			// A creature of an era not on screen keeps its place in _pos, as its scene is scaled to zero.
			bool onScreen = C_InitGame.Instance.f_GetToEpoha(bear.m_data.m_BearType) == C_EpohaCwitch.Instance.m_CurentSceneCount;
			Vector3 pos = onScreen ? bear.transform.position : bear._pos;
			PlayerPrefs.SetInt("BearType" + i, bear.m_data.m_BearType);
			PlayerPrefs.SetFloat("BearX" + i, pos.x);
			PlayerPrefs.SetFloat("BearY" + i, pos.y);
		}
		PlayerPrefs.Save();
	}

	public void f_LoadData()
	{
		C_GameData data = C_GameData.Instance;
		// A missing key falls back to "0"; a malformed string makes decimal.Parse throw a
		// FormatException.
		C_GameData.m_BearIdea = decimal.Parse(PlayerPrefs.GetString("BearIdea", "0"), CultureInfo.InvariantCulture);
		C_GameData.m_BearCry = PlayerPrefs.GetInt("BearCry");
		// The creatures below add their rates again.
		C_GameData.m_BearIdeaPerSecond = 0;
		data.m_CurenActiveType = PlayerPrefs.GetInt("CurenActiveType");
		data.m_BearTypeActive = PlayerPrefs.GetInt("BearTypeActive");
		for (int i = 0; i < data.ml_ShopItem.Count; i++)
		{
			data.ml_ShopItem[i].s_countBuyItems = PlayerPrefs.GetInt("ShopCount" + i);
			data.ml_ShopItem[i].isActive = PlayerPrefs.GetInt("ShopActive" + i) == 1;
		}
		C_CkilsItemShop[] skills = f_Skills();
		for (int i = 0; i < skills.Length; i++)
		{
			skills[i].m_data.m_lvlPUp = PlayerPrefs.GetInt("SkillLevel" + i);
			skills[i].m_data.m_IsBuy = PlayerPrefs.GetInt("SkillBuy" + i) == 1;
			// For idea-fast the flag means a boost is running: a run starts with none.
			skills[i].m_data.m_IsActive = PlayerPrefs.GetInt("SkillActive" + i) == 1 && skills[i] != C_SkillsPanelControl.instance.ButtomIdeaFast;
			// A skill that was never saved loads with a price of 0.
			skills[i].m_data.priceIdea = decimal.Parse(PlayerPrefs.GetString("SkillPrice" + i, "0"), CultureInfo.InvariantCulture);
		}
		C_SkillsPanelControl panel = C_SkillsPanelControl.instance;
		C_ShopControl shop = C_ShopControl.insctance;
		panel.m_BearAutoCreategrade = PlayerPrefs.GetInt("AutoCreateGrade");
		// The timers are recomputed from the levels loaded above, so these calls must come after
		// the skill loop.
		C_PowerUpManager.Instance.f_SetNewTimePower(panel.ButtonPowerUpTime.m_data.m_lvlPUp);
		C_PowerUpManager.Instance.f_SetNewTimeDalay(panel.ButtonPowerUpTDalay.m_data.m_lvlPUp);
		shop.m_BearCollide.text = panel.ButtonCollide.m_data.m_lvlPUp.ToString();
		shop.m_BearAutoCreate.text = panel.ButtonCreate.m_data.m_lvlPUp.ToString();
		shop.m_BearAutoGrade.text = panel.ButtonCreateGrade.m_data.m_lvlPUp.ToString();
		shop.m_IdeaFastLvlText.text = panel.ButtomIdeaFast.m_data.m_lvlPUp.ToString();
		shop.m_tractorCollectText.text = panel.ButtomIdeaTrucktor.m_data.m_lvlPUp.ToString();
		shop.PowerUpTimeText.text = panel.ButtonPowerUpTime.m_data.m_lvlPUp.ToString();
		shop.PowerUpDalayText.text = panel.ButtonPowerUpTDalay.m_data.m_lvlPUp.ToString();
		panel.f_OpenBearColllide(panel.ButtonCollide.m_data.m_IsBuy);
		panel.f_OpenBearAutoCreate(panel.ButtonCreate.m_data.m_IsBuy);
		panel.f_OpenBearAutoCreateGrade(panel.ButtonCreateGrade.m_data.m_IsBuy);
		panel.f_OpenIdeaFast(panel.ButtomIdeaFast.m_data.m_IsBuy);
		panel.f_OpenTractorInShop(panel.ButtomIdeaTrucktor.m_data.m_IsBuy);
		panel.f_OpenTimePowernShop(panel.ButtonPowerUpTime.m_data.m_IsBuy);
		panel.f_OpenTimePowerDalayShop(panel.ButtonPowerUpTDalay.m_data.m_IsBuy);
		// With no saved time, "0" gives DateTime.FromBinary(0), the minimum DateTime.
		C_TractorCollect.instance.lastTime = DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("TractorLastTime", "0")));
		int count = PlayerPrefs.GetInt("BearCount");
		for (int i = 0; i < count; i++)
		{
			// Z is not saved; every creature comes back at z = 1.
			Vector3 pos = new Vector3(PlayerPrefs.GetFloat("BearX" + i), PlayerPrefs.GetFloat("BearY" + i), 1);
			C_InitGame.Instance.f_InitNewBear(PlayerPrefs.GetInt("BearType" + i), pos, null, false);
		}
	}

	void OnApplicationQuit()
	{
		SaveProperties();
	}

	/// <summary>
	/// OnDisable also runs when the object is destroyed or its scene is unloaded, so leaving the
	/// scene saves.
	/// </summary>
	void OnDisable()
	{
		SaveProperties();
	}

	void OnApplicationPause(bool pause)
	{
		// Only the move into pause saves; resuming writes nothing.
		if (pause)
		{
			SaveProperties();
		}
	}
}
