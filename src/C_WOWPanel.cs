using OBTAVEL;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a newly reached creature type with its localized name and sprite.
/// </summary>
public class C_WOWPanel : MonoBehaviour
{
	public static C_WOWPanel instance;
	public GameObject m_Panel;
	public Text m_Name;
	public Image m_Image;
	public Sprite m_TrueBearSprite;
	int m_Type = -1;

	void Awake()
	{
		instance = this;
		LocalizationManager.OnLanguageLoaded += f_OnLanguageLoaded;
	}

	void OnDestroy()
	{
		LocalizationManager.OnLanguageLoaded -= f_OnLanguageLoaded;
	}

	void f_OnLanguageLoaded(Languages.Language language)
	{
		if (m_Type >= 0)
		{
			f_SetName();
		}
	}

	public void f_SetAndShow(int type)
	{
		m_Image.sprite = C_GameData.Instance.ml_BearPref[type].GetComponent<C_Bear>()._forNextEpoha;
		f_Show(type);
	}

	/// <summary>
	/// The final creature, one past the last type.
	/// </summary>
	public void f_SetBear()
	{
		m_Image.sprite = m_TrueBearSprite;
		f_Show(C_GameData.Instance.ml_BearPref.Count);
	}

	void f_Show(int type)
	{
		m_Type = type;
		f_SetName();
		m_Panel.SetActive(true);
	}

	void f_SetName()
	{
		m_Name.text = LocalizationManager.GetString(C_Locale.Instance.ml_BearLocalizationKeys[m_Type]);
	}

	public void f_Close()
	{
		m_Panel.SetActive(false);
	}
}
