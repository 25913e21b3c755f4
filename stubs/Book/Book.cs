// Stand-in for the page-curl Book component (Book Page Curl asset): page spreads and flips, no drawing; a click flips to the next spread.
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class Book : MonoBehaviour, IPointerClickHandler
{
    public Sprite[] bookPages = new Sprite[0];
    public bool interactable = true;
    public int currentPage;

    public event Action<int> OnEndFlip;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (interactable)
            FlipRightPage();
    }

    public void FlipRightPage()
    {
        if (currentPage >= bookPages.Length)
            return;
        currentPage += 2;
        OnEndFlip?.Invoke(currentPage);
    }

    public void FlipLeftPage()
    {
        if (currentPage <= 0)
            return;
        currentPage -= 2;
        OnEndFlip?.Invoke(currentPage);
    }
}
