/*
 * At Start, turns the sibling Image black when _id is above C_GameData.Instance.m_CurenActiveType;
 * an equal or lower id keeps the inspector color.
 */
using UnityEngine;
using UnityEngine.UI;
using OBTAVEL;

public class TurnPage : MonoBehaviour {

    [SerializeField]
    int _id;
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
}
