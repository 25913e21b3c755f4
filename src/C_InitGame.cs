/*
 * Creates and places creatures and runs the startup sequence. f_Init makes one shop item per
 * prefab, loads saves and incomes, then either runs first-time setup or loads data, and after that
 * builds prices, the shop, the locale and the skills. f_InitNewBear takes a pooled object and
 * positions, scales and parents it under its era container. It registers the object in
 * C_GameData's lists and counters, adds its income, may unlock a shop item and then re-sorts
 * depth. Auto-dropped creatures in the visible era are moved to their spot with the collider left
 * off.
 */
using System.Linq;
using UnityEngine;

public class C_InitGame : MonoBehaviour
{

	public static C_InitGame Instance;

	void Awake()
	{
		Instance = this;
	}

	public void f_FirstInit()
	{
		// Zeroed before the spawn so that type 0 does not count as a new highest type and does not
		// open the unlock panel.
		C_GameData.Instance.m_CurenActiveType = 0;

		C_GameData.m_BearIdea = 2000;
		C_GameData.m_BearCry = 5;

		f_InitNewBear(0,f_SetPosBear(),null,false);
		// Set here directly because f_CanOpenBearInshop never unlocks anything for type 0, since 0
		// < 0 - 2 is false.
		C_GameData.Instance.ml_ShopItem[0].isActive = true;

		f_ShowonScreenCry();
	}

	public void f_Init()
	{
		// ml_ShopItem must hold one entry per prefab before save data or any type index touches
		// it.
		for (int i = 0; i < C_GameData.Instance.ml_BearPref.Count; i++)
		{
			C_GameData.Instance.ml_ShopItem.Add(new C_ShopItem());
		}
		C_SaveData.instance.f_Awake();
		C_GameData.Instance.f_CulcIBS();
		C_SkillsPanelControl.instance.f_SetStartPriceSkill();
		// IsFirstStart is still false during f_FirstInit, so the creature spawned there plays its
		// sound.
		if (C_SaveData.instance.IsFirstStart == false)
		{
			C_GameData.Instance.m_StartTime = System.DateTime.Now;
			f_FirstInit();
			C_SaveData.instance.IsFirstStart = true;
		}
		else
		{
			C_SaveData.instance.f_LoadData();
		}
		
		C_GameData.Instance.f_SetStartPrise();
		C_ShopControl.insctance.f_Start();
		C_Locale.Instance.f_Init();
		C_SkillsPanelControl.instance.f_Start();
		C_ShopControl.insctance.Init ();
		C_TractorCollect.instance.f_UseTracktor ();
	}

	/// <summary>
	/// Six types per era for eras 0–3 and seven for era 4 (24–30); any other value returns -1. For
	/// example, 17 maps to era 2 and 18 to era 3.
	/// </summary>
	public int f_GetToEpoha(int type)
	{
		if (type >= 0 && type <= 5)
			return 0;

		if (type >= 6 && type <= 11)
			return 1;

		if (type >= 12 && type <= 17)
			return 2;

		if (type >= 18 && type <= 23)
			return 3;

		if (type >= 24 && type <= 30)
			return 4;

		return -1;
	}

	/// <summary>
	/// Auto-dropped creatures in the era on screen are placed at the chosen spot with the collider
	/// off and rise from a coffin; all others appear there directly with collider and shadow on.
	/// </summary>
	public GameObject f_InitNewBear(int type, Vector3 pos, Upgrade2 upgrade, bool AutoBear)
	{
		Stat (type);

		// The creature is in the visible era when the current scene count equals the creature's
		// era index.
		bool BearForThisEpocha = C_EpohaCwitch.Instance.m_CurentSceneCount == f_GetToEpoha (type);

		Vector3 p = Vector3.zero;

		// Keeps the target in p and raises the spawn point to y 9.5 with x and z unchanged. For a
		// target of (1, -2, 1), the creature is first placed and recorded at (1, 9.5, 1), then
		// c_AutoDown moves it to (1, -2, 1).
		if (AutoBear && BearForThisEpocha) 
		{
			p = pos;
			pos = new Vector3 (p.x, 9.5f, pos.z);
		}

		GameObject go = PoolController.Instance.GetBearFromPool(type);
        go.GetComponent<C_Bear>().enabled = true;
		go.transform.position = pos;
		go.GetComponent<C_Bear>().f_SetItemsPosition();
		if (!C_SaveData.instance.IsFirstStart)
		{
			go.GetComponent<C_Bear>().f_PlaySound();
		}
		go.GetComponent<C_Bear>().isStand = !AutoBear;

		C_GameData.Instance.ml_AllObjectOnScene.Add(go);
		go.GetComponent<C_Bear>().m_data.m_BearIPS = C_GameData.Instance.f_GetbearIps(type);
		go.transform.parent = C_EpohaCwitch.Instance.ml_BearContainers[f_GetToEpoha (type)].transform;
		// Scale grows with the type's place inside its six-type block: type 8 gives 2 × 0.03 + 1 =
		// 1.06, and types 0, 6 and 30 give 1.0. Vector2 converts to Vector3 with z 0.
		float size = (type % 6) * 0.03f + 1;
		go.transform.localScale = Vector2.one * size;
		go.GetComponent<C_Bear>()._pos = pos;
		// The era count rises here, matching the 14-per-era limit that HaveFreePlace checks before
		// buying.
		C_GameData.Instance.m_ArryayCountSceneBear[f_GetToEpoha (type)]++;
		C_GameData.Instance.ml_Bear.Add(go.GetComponent<C_Bear>());
		// Adds the income directly, so the total matches what f_CalculateIPS would rebuild.
		C_GameData.m_BearIdeaPerSecond += go.GetComponent<C_Bear>().m_data.m_BearIPS;
		
		f_CanOpenBearInshop(type);

		if (AutoBear && BearForThisEpocha) 
		{
			object[] o = new object[2];
			o [0] = go;
			o [1] = p;
			c_AutoDown (o);
		} 
		else 
		{
			go.GetComponent<BoxCollider> ().enabled = true;
			go.GetComponent<C_Bear>().shadow.enabled = true;
		}

		if (upgrade != null)
		{
			go.GetComponent<C_Bear>().f_SetUpgrade2(upgrade);
		}

		// Steps up by one, not to type: with the current value at 3 and a new type of 6, it
		// becomes 4.
		if(C_GameData.Instance.m_CurenActiveType < type)
		{
			C_GameData.Instance.m_CurenActiveType++;
			PlayerPrefs.SetInt("CurenActiveType",C_GameData.Instance.m_CurenActiveType);
			C_WOWPanel.instance.f_SetAndShow(type);
			if (!AutoBear)
			{
				go.GetComponent<C_Bear>().f_PlaySound();
			}

		}

		if(C_GameData.Instance.m_ArryayCountSceneBear[f_GetToEpoha(type)] < 0)
		{
			C_GameData.Instance.m_ArryayCountSceneBear[f_GetToEpoha(type)] = 0;
		}
		f_SetLayer();

		CheckSameBears(type);

		C_GameController.Instance.f_ShowIpsWhatPlus(go.GetComponent<C_Bear>());
		C_EpohaCwitch.Instance.f_EnableorDisableButtons();
		return go;
	}

	/// <summary>
	/// The first call ever stores 0 whatever the type and logs. Later calls log only when the type
	/// exceeds the stored value, which then becomes that type.
	/// </summary>
	void Stat(int type)
	{
		if (!PlayerPrefs.HasKey("NewTopBear")) 
		{
			PlayerPrefs.SetInt ("NewTopBear", 0);
			OBTAVEL.AnalyticsManager.LogEvent (OBTAVEL.AnalyticsEvents.BearUnlock, C_GameData.Instance.ml_BearPref [type].name);
		} 
		else if (PlayerPrefs.GetInt ("NewTopBear") < type) 
		{
			PlayerPrefs.SetInt ("NewTopBear", type);
			OBTAVEL.AnalyticsManager.LogEvent (OBTAVEL.AnalyticsEvents.BearUnlock, C_GameData.Instance.ml_BearPref [type].name);
		}
	}

	void CheckSameBears(int typeNewBear)
	{
		// The count includes the creature just added, so the era is marked once a second creature
		// of the same type exists.
		if(C_GameData.Instance.ml_Bear.Count(bear => bear.m_data.m_BearType == typeNewBear) > 1)
			C_EpohaCwitch.Instance.MarkEpohaByBear(typeNewBear);
	}

	/// <summary>
	/// Bubble sort of the scene objects by ascending y, stopping early after a pass with no swap.
	/// </summary>
	void f_SortBearsByY()
	{
		for (int i = 0; i < C_GameData.Instance.ml_AllObjectOnScene.Count - 1; i++) 
		{
			bool p = false;
			for (int j = 0; j < C_GameData.Instance.ml_AllObjectOnScene.Count - i - 1; j++) 
			{
				if (C_GameData.Instance.ml_AllObjectOnScene [j].gameObject.transform.position.y >
				   C_GameData.Instance.ml_AllObjectOnScene [j + 1].gameObject.transform.position.y) 
				{
					GameObject bear1 = C_GameData.Instance.ml_AllObjectOnScene [j];
					C_GameData.Instance.ml_AllObjectOnScene [j] = C_GameData.Instance.ml_AllObjectOnScene [j + 1];
					C_GameData.Instance.ml_AllObjectOnScene [j + 1] = bear1;
					p = true;
				}
			}
			if (!p)
				break;
		}
	}

	/// <summary>
	/// After the sort, walks from the highest y down, so each lower object gets a smaller z:
	/// -0.0001, then -0.0002, and so on. Children draw from a second counter that starts at 0.01
	/// and is set in world space.
	/// </summary>
	public void f_SetLayer()
	{
		f_SortBearsByY();
		float m = 0;
		float n = 0.01f;
		for (int i = C_GameData.Instance.ml_AllObjectOnScene.Count-1; i > -1 ; i--) 
		{
			Transform t = C_GameData.Instance.ml_AllObjectOnScene [i].gameObject.transform;
			t.position = new Vector3(t.position.x, t.position.y, m+=-0.0001f);

			foreach (Transform item in t) 
			{
				item.position = new Vector3(item.position.x, item.position.y, n+=-0.0001f);
			}
		}
	}

	/// <summary>
	/// Expects the GameObject at index 0 and the target Vector3 at index 1.
	/// </summary>
	void c_AutoDown(params object[] arg)
	{
		GameObject go = (GameObject)arg [0];
		go.GetComponent<Renderer> ().sortingOrder = 2;
		Vector3 p = (Vector3)arg [1];
		go.GetComponent<BoxCollider> ().enabled = false;
		go.GetComponent<C_Bear> ().f_SetParashut (true);
		go.transform.position = p;
		SetParameters (go);
	}

	void SetParameters(GameObject bear)
	{
		bear.GetComponent<C_Bear>().OnGround();
		f_SetLayer();
	}

	public Vector3 f_SetPosBear()
	{
		// Returns a random spot with x from -2.8 to 2.2 and y from -3.8 to 0.5, at z 1.
		float a = Random.Range(-2.8f,2.2f);
		float b = Random.Range(-3.8f,0.5f);
		return new Vector3(a,b,1);
	}

	/// <summary>
	/// Unlocks the shop item two types below the spawned type when that is above the current
	/// unlock. With the unlock at 3, type 6 unlocks 4, but type 7 jumps straight to 5 and leaves 4
	/// inactive.
	/// </summary>
	public void f_CanOpenBearInshop(int type)
	{
		if(C_GameData.Instance.m_BearTypeActive < type - 2)
		{
			f_CloseHren(true);
			C_GameData.Instance.m_BearTypeActive = type - 2;
			C_GameData.Instance.ml_ShopItem[C_GameData.Instance.m_BearTypeActive].isActive = true;
			C_ShopControl.insctance.ml_ShopElement[C_GameData.Instance.m_BearTypeActive].f_OnEnebled();
		}
	}
	public GameObject m_Hren;

	public void f_CloseHren(bool active)
	{
		// The sound plays only when the object is shown.
		m_Hren.SetActive(active);
		if(active == true)
		OBTAVEL.AudioController.PlaySound ("znak");
	}

	public void f_ShowonScreenCry()
	{
		C_GameController.Instance.m_CryCountPsText.text = C_GameData.m_BearCry.ToString();
	}
}
