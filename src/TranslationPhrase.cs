/*
 * In Awake, replaces the sibling Text's content with LocalizationManager's string for the key set
 * in the inspector.
 */
using UnityEngine;
using OBTAVEL;
using UnityEngine.UI;

public class TranslationPhrase : MonoBehaviour {

    [SerializeField]
    string key;

    Text phrase;

	void Awake ()
	{
	    phrase = GetComponent<Text>();
        phrase.text = LocalizationManager.GetString(key);
	}
}
