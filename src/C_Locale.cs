/*
 * Cycles through the available languages and refreshes the labels that depend on them.
 * f_ChangeLang moves to the next language, wrapping to the first after the last, and records it in
 * C_Start.me_Localization. It then re-reads every string, including the shop labels, which are
 * paired by index with their keys.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class C_Locale : MonoBehaviour
{

	public static C_Locale Instance;
	public Text m_Lang;
	public Text m_Reset;

	public List<Text> m_ItemShopText = new List<Text>();

	public  List<string> ml_ItemLocalizationKeys = new List<string> ();
    public List<string> ml_BearLocalizationKeys = new List<string>();

    public Dictionary<int, List<string>> md_BearName = new Dictionary<int, List<string>>();

	void Awake()
	{
		Instance = this;
	}

	public void f_Init()
	{
		f_SetLabelLang();
	}

	public void f_ChangeLang()
	{
		Languages.SetLanguage(GetNextAvailableLang());
		C_Start.me_Localization = Languages.GetLanguage();
		f_SetLabelLang();
	}
	
	/// <summary>
	/// If the current language is not in the list, current stays 0 and the second entry is
	/// returned. With three languages and the third current, newInd reaches 3, equals the length
	/// and wraps to 0.
	/// </summary>
	public Languages.Language GetNextAvailableLang()
	{
		int current = 0;
		int newInd = 0;
		for (int i = 0; i < Languages.available_languages.Length; i++)
		{
			if(Languages.available_languages[i] == Languages.GetLanguage())
			{
				current = i;
			}
		}

		newInd = current + 1;

		if(newInd == Languages.available_languages.Length)
		{
			newInd = 0;
		}
		return Languages.available_languages[newInd];
	}

	/// <summary>
	/// Filled by f_SetLabelLang, so they hold text in the current language only after it has run.
	/// </summary>
	public string m_Timecreate;
	public string m_minut;
	
	public void f_SetLabelLang()
	{
		m_Lang.text = OBTAVEL.LocalizationManager.GetString("lang");
		m_Reset.text = OBTAVEL.LocalizationManager.GetString("reset");
		m_Timecreate = OBTAVEL.LocalizationManager.GetString("time_create");
		m_minut = OBTAVEL.LocalizationManager.GetString("minute");

        // Needs at least as many keys in ml_ItemLocalizationKeys as there are labels in
        // m_ItemShopText.
        for (int i = 0; i < m_ItemShopText.Count; i++)
        {
            m_ItemShopText[i].text = OBTAVEL.LocalizationManager.GetString(ml_ItemLocalizationKeys[i]);
        }
	}
}
