using UnityEngine;

/// <summary>
/// One entry of the creature shop; its panel is hidden until the entry is opened.
/// </summary>
public class ShopElement : MonoBehaviour
{
	public GameObject panel;

	public void f_OnEnebled()
	{
		panel.SetActive(true);
	}
}
