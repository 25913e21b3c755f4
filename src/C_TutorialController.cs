/*
 * Runs the tutorial as an ordered list of steps with only one shown at a time. Each f_NextStep
 * hides every step, locks all listed interactive items and advances the index. It then shows the
 * new step, which unlocks only its own items. Step 5 turns off collider objects and loops a hand
 * animation between two Ziren bears. Completion is stored as "tutor" = 1 in PlayerPrefs, and once
 * it is stored f_NextStep does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine;
using UnityEngine.UI;

public class C_TutorialController : MonoBehaviour
{
    public static C_TutorialController Instance;
    [SerializeField] private List<C_TutorialStep> _steps = new List<C_TutorialStep>();
    [SerializeField] private List<GameObject> _allInteractibleItems = new List<GameObject>();
    /// <summary>
    /// Voice lines are skipped for these languages, Turkish by default.
    /// </summary>
    [SerializeField] private List<Languages.Language> notAvailableLanguageForSomeSounds = new List<Languages.Language>()
    {
        Languages.Language.tr
    };
    /// <summary>
    /// Starts at -1 so the first f_NextStep shows step 0.
    /// </summary>
    private int _currentStep = -1;

    public event Action OnTutorialComplete;

    private void Awake()
    {
        Instance = this;

        // Every step except the last positions its hand when it starts.
        for (int i = 0; i < _steps.Count - 1; i++)
        {
            C_TutorialStep item = _steps[i];
            item.onStepStart += item.ActiveHand;
        }
    }

    void Start()
    {
        // Steps 4 and 5 get extra handlers, so at least six steps are required. Each step raises
        // onStepStart from its own Start, so a handler fires only the first time that step is
        // activated.
        _steps[4].onStepStart += () =>
        {
            // The first item's parent is moved to the front of its siblings. The hand is placed
            // 0.1 s later so it reads the item's new position.
            _steps[4].GetEnabledItems()[0].transform.parent.SetSiblingIndex(0);

            DOVirtual.DelayedCall(0.1f, () => _steps[4].ActiveHand());
        };

        _steps[5].onStepStart += () =>
        {
            C_WindowController.Instance.fCloseActiveVindow();

            // First throws InvalidOperationException unless at least two Ziren bears exist.
            C_Bear bear1 = C_GameData.Instance.ml_Bear.First((bear) => bear.m_data.m_BearType == BearTypes.Ziren);
            C_Bear bear2 = C_GameData.Instance.ml_Bear.First((bear) => bear.m_data.m_BearType == BearTypes.Ziren && bear != bear1);

            
            bear1.GetComponent<BoxCollider>().enabled = true;
            bear2.GetComponent<BoxCollider>().enabled = true;

            if (!notAvailableLanguageForSomeSounds.Contains(Languages.GetLanguage()))
            {
            }

            // MoveHand restarts itself in OnComplete, so the hand loops from bear1 to bear2 until
            // it is stopped elsewhere.
            MoveHand(bear1, bear2);
           
        };
    }

    public void MoveHand(C_Bear bear1, C_Bear bear2)
    {
        float secondsPerUnit = 0.5f;
        Transform hand = _steps[5].GetHand();
        Vector3 start =
            new Vector3(bear1.transform.position.x - 0.5f, bear1.transform.position.y + 1, bear1.transform.position.z);
        Vector3 end =
            new Vector3(bear2.transform.position.x - 0.5f, bear2.transform.position.y + 1, bear2.transform.position.z);
        hand.position = start;
        float dist = Vector3.Distance(hand.position, end);
        // The duration is 0.5 s per unit of distance. Distances under 1 count as 2, giving 1 s,
        // and a distance of 3 gives 1.5 s.
        dist = dist < 1 ? 2 : dist;
        hand.DOMove(end, secondsPerUnit * dist).SetEase(Ease.Linear).OnComplete(() => { MoveHand(bear1, bear2); });
    }

    public void f_NextStep()
    {
        if (f_isComplete())
            return;

        // A voice line plays when leaving steps 0, 2 and 5. The int Range excludes its upper
        // bound, so the clip is "m-2" or "m-3".
        switch (_currentStep)
        {
            case 0:
            case 2:
            case 5:
                if (!notAvailableLanguageForSomeSounds.Contains(Languages.GetLanguage()))
                {
                    AudioController
                        .Play("m-" + UnityEngine.Random.Range(2, 4))
                        .Group(StreamGroup.VOICE)
                        .Pitch(0.65f)
                        .Start();
                }
                break;
        }

        
        f_Close();
        f_ActiveInteracibleItems(false);

        _currentStep++;

        // Step 5 turns collider objects off so only the two bear colliders enabled in its handler
        // respond. Every other step turns them back on.
        if (_currentStep == 5)
        {
            C_GameController.Instance.ActiveObjectsWithCollider(false);
        }
        else
        {
            C_GameController.Instance.ActiveObjectsWithCollider(true);
        }

        // The index grows with each call, so f_NextStep must not be called more times than there
        // are steps before the tutorial is completed.
        _steps[_currentStep].gameObject.SetActive(true);
        _steps[_currentStep].ActiveEnableItem();
    }

    public void f_Close()
    {
        for (int i = 0; i < _steps.Count; i++)
        {
            _steps[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Unlike ActiveEnableItem, this sets every matching component on an item, not just the first
    /// one found.
    /// </summary>
    public void f_ActiveInteracibleItems(bool enabled)
    {
        for (int i = 0; i < _allInteractibleItems.Count; i++)
        {
            GameObject item = _allInteractibleItems[i];

            if (item.GetComponent<Toggle>())
            {
                item.GetComponent<Toggle>().interactable = enabled;
            }

            if (item.GetComponent<Button>())
            {
                item.GetComponent<Button>().interactable = enabled;
            }

            if (item.GetComponent<BoxCollider>())
            {
                item.GetComponent<BoxCollider>().enabled = enabled;
            }

            if (item.GetComponent<ScrollRect>())
            {
                item.GetComponent<ScrollRect>().enabled = enabled;
            }
        }
    }


    /// <summary>
    /// A missing key reads as 0, so only a stored 1 counts as complete.
    /// </summary>
    public static bool f_isComplete()
    {
        if (PlayerPrefs.GetInt("tutor") == 1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Использовать только тогда, когда игроу точно будет доступ к миру.
    /// </summary>
    public void f_CompleteTutorial()
    {
        if (!notAvailableLanguageForSomeSounds.Contains(Languages.GetLanguage()))
        {
        }
        // The flag is saved before the event fires, so handlers already see f_isComplete as true.
        PlayerPrefs.SetInt("tutor", 1);

        OnTutorialComplete?.Invoke();
    }
}
