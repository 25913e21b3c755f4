/*
 * One tutorial step: a hand pointer and a list of items it unlocks. onStepStart is raised from
 * Start, so it fires only on the step's first activation. ActiveEnableItem unlocks just one
 * component per item, checking Toggle, then Button, then BoxCollider, then ScrollRect. ActiveHand
 * points at the first item, so the list must not be empty when it is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class C_TutorialStep : MonoBehaviour
{
    public event Action onStepStart;

    [SerializeField] private Transform hand;
    [SerializeField]
    private List<GameObject> _enableItems = new List<GameObject>();

    void Start()
    {
        onStepStart?.Invoke();
    }

    public void ActiveEnableItem()
    {
        foreach (var enableItem in _enableItems)
        {
            if (enableItem.GetComponent<Toggle>())
            {
                enableItem.GetComponent<Toggle>().interactable = true;
            }
            else if (enableItem.GetComponent<Button>())
            {
                enableItem.GetComponent<Button>().interactable = true;
            }
            else if (enableItem.GetComponent<BoxCollider>())
            {
                enableItem.GetComponent<BoxCollider>().enabled = true;
            }
            else if (enableItem.GetComponent<ScrollRect>())
            {
                enableItem.GetComponent<ScrollRect>().enabled = true;
            }
        }
    }

    public Transform GetHand()
    {
        return hand;
    }

    public List<GameObject> GetEnabledItems()
    {
        return _enableItems;
    }

    public void ActiveHand()
    {
        // The hand sits 0.4 left of and 0.5 above the first item. If that item has a C_Price, the
        // hand points at its plus icon instead.
        hand.position = _enableItems[0].GetComponent<RectTransform>().position + new Vector3(-0.4f, 0.5f, 0);

        if (_enableItems[0].GetComponent<C_Price>())
        {
          
            hand.position = _enableItems[0].GetComponent<C_Price>()._plus.GetComponent<RectTransform>().position + new Vector3(-0.4f, 0.5f, 0);

        }
    }
}
