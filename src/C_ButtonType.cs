/*
 * Sends each click of the sibling Button to C_GameController.Instance.f_ButClick, passing this
 * component so that me_ButtonType can be read.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class C_ButtonType : MonoBehaviour {

	public ButtonType me_ButtonType;

	private Button button;

	private void Start()
	{
        button = GetComponent<Button>();
        button.onClick.AddListener(() => C_GameController.Instance.f_ButClick(this));
    }
}
