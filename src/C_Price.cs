/*
 * A price button that shows a rising, fading "-value" label each time it is clicked. Awake shares
 * its own button's click event with _plus, so both trigger TextEffect. While the tutorial is
 * unfinished, the collider stays off until OnTutorialComplete fires. A tap that is not a swipe on
 * a non-interactable button opens the crystal shop window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using OBTAVEL;
using UnityEngine.UI;

public class C_Price : MonoBehaviour
{

	public decimal _value;
    public decimal _priceRealwithIPS;


    public GameObject _rewardedButton;

    public int IPS;

    [SerializeField]
    Text _effectText;

    [SerializeField]
    bool isCry;
    [SerializeField]
    bool isSkillBuyButton;

    public int bearId;

    [SerializeField]
    public Button _plus;

    /// <summary>
    /// Amount the label shows. Awake copies it from _value, and TextEffect copies it again after
    /// starting the animation.
    /// </summary>
    public decimal _previousValue;



    private BoxCollider collider;
    bool _effectPlay;
    bool _tapAgain;
    Vector3 startPosForEffect;
    RectTransform effectTransform;

    Vector3 startPosSwipe;
    /// <summary>
    /// Distance in world units. A pointer that moves more than 0.15 between press and release
    /// counts as a swipe.
    /// </summary>
    float deltaSwipe = 0.15f;

    void Awake()
    {
        collider = GetComponent<BoxCollider>();
        _effectText.color = Color.red;
        // Assigns the same UnityEvent object, not a copy, so the TextEffect listener added next
        // also fires when _plus is clicked.
        _plus.onClick = GetComponent<Button>().onClick;
        GetComponent<Button>().onClick.AddListener(TextEffect);
        if (isCry)
        {
            // For crystal prices, the starting value is parsed from the text of the descendant
            // that Search finds under the name "00"; int.Parse throws if that text is not a whole
            // number.
            _value = int.Parse(C_GameController.Search(transform, "00").GetComponent<Text>().text);
        }
        _previousValue = _value;

        // Must run after collider is assigned above, because it may disable that collider.
        JoinWithTutorial();

        effectTransform = _effectText.GetComponent<RectTransform>();
        startPosForEffect = effectTransform.localPosition;

    }

    void JoinWithTutorial()
    {
        if (C_TutorialController.f_isComplete()) return;

        collider.enabled = false;
        // With the collider off, OnMouseDown and OnMouseUp do not fire until this handler turns it
        // back on.
        C_TutorialController.Instance.OnTutorialComplete += () => collider.enabled = true;
    }

    /// <summary>
    /// The click sound always plays. The label animation starts only once the tutorial is complete.
    /// </summary>
    public void TextEffect()
    {
        _tapAgain = true;
        AudioController.PlaySound("Menus_sound_04", StreamGroup.FX);

        if (C_TutorialController.f_isComplete())
        {
            if (_effectPlay) return;
            StopCoroutine("_TextEffect");
            StartCoroutine("_TextEffect");
        }

        // StartCoroutine runs _TextEffect up to its first yield before this line, so the label
        // shows the old _previousValue and not the value copied here.
        _previousValue = _value;

    }

    IEnumerator _TextEffect()
    {
        effectTransform.localPosition = startPosForEffect;
        _effectText.color = Color.red;
        _effectText.text = "-" + C_GameController.Instance.f_Format(_previousValue, "F0");

        // The label rises 100 units at 4 per frame, which takes 25 frames; alpha drops 0.04 each
        // frame, so it goes from 1 to 0 as the label reaches the top.
        float endPosY = effectTransform.localPosition.y + 100;
        float delta = 4;


        while (effectTransform.localPosition.y < endPosY)
        {
            effectTransform.localPosition += new Vector3(0, delta, 0);
            _effectText.color -= new Color(0, 0, 0, delta / 100);

            yield return null;
        }
        _effectText.text = string.Empty;
    }

    /// <summary>
    /// Deactivating the object stops its coroutines, so clearing the text here keeps a
    /// half-finished label from showing later.
    /// </summary>
    public void OnDisable()
    {
        _effectText.text = string.Empty;
    }

    public void OnMouseUp()
    {
        // Only a plain tap on a button that is not interactable goes on to open the shop.
        if (IsSwipe() || GetComponent<Button>().interactable) return;
        if (!isSkillBuyButton)
        {
            // For non-skill prices, the shop opens only if HaveFreePlace reports room for bearId.
            if (!C_GameData.Instance.HaveFreePlace(bearId)) return;
            C_WindowController.Instance.f_OpenWindow(WindowType.CrystallShopWindow);
        }
        else
        {
            C_WindowController.Instance.f_OpenWindow(WindowType.CrystallShopWindow);
        }

    }
    public void OnMouseDown()
    {
        startPosSwipe = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    bool IsSwipe()
    {
        Vector3 curTouchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Vector2.Distance ignores z, so only the x and y movement since OnMouseDown counts.
        return Vector2.Distance(startPosSwipe, curTouchPos) > deltaSwipe;
    }
}
