using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the game each frame: the HUD, the jars of every creature, power-up spawning and dragging a
/// creature onto its twin.
/// </summary>
public class C_GameController : MonoBehaviour
{
	public static C_GameController Instance;

	public Text m_IdeaCountText;
	public Text m_CryCountPsText;
	public Text m_IdeaPerSecondText;
	public Text m_IpsPlusText;
	public List<C_ButtonType> ml_Buttons = new List<C_ButtonType>();

	C_Bear m_ActiveBear;

	void Awake()
	{
		Instance = this;
	}

	void Update()
	{
		m_IdeaCountText.text = f_Format(C_GameData.m_BearIdea, "F0");
		m_CryCountPsText.text = C_GameData.m_BearCry.ToString();
		m_IdeaPerSecondText.text = f_Format(C_GameData.m_BearIdeaPerSecond, "F1");

		foreach (C_Bear bear in C_GameData.Instance.ml_Bear.ToArray())
		{
			bear.f_IdeaProcess();
		}
		C_PowerUpManager.Instance.f_CreatePowerUp();
		f_DragBear();
	}

	/// <summary>
	/// The dragged creature stays chosen while C_Distance looks for its twin, so it never matches
	/// itself.
	/// </summary>
	void f_DragBear()
	{
		RaycastHit hit;
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
		{
			C_Bear bear = hit.collider.GetComponent<C_Bear>();
			if (bear != null && bear.isStand)
			{
				m_ActiveBear = bear.f_GetBear();
			}
		}
		if (m_ActiveBear == null)
		{
			return;
		}
		if (Input.GetMouseButton(0))
		{
			m_ActiveBear.f_Move();
		}
		if (Input.GetMouseButtonUp(0))
		{
			C_Bear bear = m_ActiveBear;
			m_ActiveBear = null;
			C_Distance.instance.f_Collide(bear);
			bear.f_UnPress();
			C_InitGame.Instance.f_SetLayer();
		}
	}

	/// <summary>
	/// Depth-first search of the descendants by name.
	/// </summary>
	public static Transform Search(Transform parent, string name)
	{
		foreach (Transform child in parent)
		{
			if (child.name == name)
			{
				return child;
			}
			Transform found = Search(child, name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	public string f_Format(decimal value, string format)
	{
		return value.ToString(format, CultureInfo.InvariantCulture);
	}

	public void f_ShowIpsWhatPlus(C_Bear bear)
	{
		m_IpsPlusText.text = "+" + f_Format(bear.m_data.m_BearIPS, "0.##");
	}

	public void f_AutoButClick(ButtonType type)
	{
		ml_Buttons.Find(button => button.me_ButtonType == type).GetComponent<Button>().onClick.Invoke();
	}

	public void f_ButClick(C_ButtonType button)
	{
		switch (button.me_ButtonType)
		{
			case ButtonType.eBearIdeaFast:
				C_SkillsPanelControl.instance.f_IdeaFast();
				break;
			case ButtonType.eBearCollide:
				// The auto-merge's button switches it on, timing from now.
				C_SkillsPanelControl.instance.ButtonCollide.m_data.m_IsActive = true;
				C_SkillsPanelControl.instance.ButtonCollide.m_data.m_TimeToRepeat = Time.time;
				break;
		}
	}

	public void ActiveObjectsWithCollider(bool active)
	{
		foreach (GameObject item in C_GameData.Instance.ml_AllObjectOnScene)
		{
			item.GetComponent<BoxCollider>().enabled = active;
		}
	}
}
