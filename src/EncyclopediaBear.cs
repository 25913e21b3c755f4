/*
 * At Start, turns an encyclopedia entry's image black when its _id is above
 * C_GameData.Instance.m_CurenActiveType (for example, id 5 against 3), and on click asks
 * EncyclopediaController to show its page's button group.
 */
using UnityEngine;
using UnityEngine.UI;
using OBTAVEL;
using UnityEngine.EventSystems;

public class EncyclopediaBear : MonoBehaviour, IPointerClickHandler
{
    [SerializeField]
    int _id;
    [SerializeField]
    BookPage _page;
    [SerializeField]
    string _sound;

    Image m_Image;
    void Start()
    {
        if (m_Image == null)
        {
            m_Image = this.gameObject.GetComponent<Image>();
        }

        if (_id > C_GameData.Instance.m_CurenActiveType)
        {
            m_Image.color = Color.black;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        EncyclopediaController.Instance.ScaleBook(_page, _sound);
    }
}
