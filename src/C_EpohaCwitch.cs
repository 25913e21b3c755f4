/*
 * Switches the game between era scenes. Only the current era's scene root is at scale one, and
 * every other root is at scale zero. A switch saves jar and bear positions for the outgoing era,
 * then runs a simulated transition that can show a rating dialog at most once per interval. After
 * that it restores positions in the incoming era and starts that era's music. Era buttons are
 * shown only for eras whose bear container has children. When a hint is showing and the player
 * moves exactly one era forward, a coroutine puts colored arrows over pairs of same-type bears,
 * one type group at a time.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using RateMePlugin;
using UnityEngine;
using UnityEngine.UI;

public class C_EpohaCwitch : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened instance is the one reached through this field.
    /// </summary>
    public static C_EpohaCwitch Instance;
    public List<GameObject> ml_EpochaBut = new List<GameObject>();
    public List<GameObject> ml_EpohaScenes = new List<GameObject>();
    public List<GameObject> ml_BearContainers = new List<GameObject>();
    public List<C_Epoha> ml_Epohas = new List<C_Epoha>();
    /// <summary>
    /// Index of the current era, used in parallel across the scene, jar, bear container, button and
    /// era lists.
    /// </summary>
    public int m_CurentSceneCount;
    public List<GameObject> ml_JarContainer = new List<GameObject>();

    [SerializeField]
    private GameObject _hand;
    [SerializeField]
    private List<HintArrow> _hint_arrows = new List<HintArrow>();

    private int nextScene = -1;

    private bool hint_transition;
    /// <summary>
    /// True while a pair's arrows are shown, and the hint coroutine waits on it before starting the
    /// next group.
    /// </summary>
    private bool show_smth;

    public GameObject m_RateMe;
    /// <summary>
    /// Time.time value before which the rating dialog is not offered.
    /// </summary>
    private float next_rateMe = 0f;
    private const float rate_me_interval = 60;

    void Awake()
    {
        Instance = this;
    }

    private void Start ()
    {
        ScheduleNextRateMeShow();
        m_CurentSceneCount = 0;
        // Starts at 1, so scene 0 stays visible, matching the starting index of 0.
        for (int c_ScaleNullEpohaScene = 1; c_ScaleNullEpohaScene < ml_EpohaScenes.Count; c_ScaleNullEpohaScene++)
        {
            ml_EpohaScenes[c_ScaleNullEpohaScene].transform.localScale = Vector3.zero;
        }
        AudioControllerBase.PlayMusic(ml_Epohas[0].music, 1f, true);
    }

    private void OnEnable()
    {
        // Subscribed only while enabled, so closing the dialog hides m_RateMe only when this
        // component is active.
        RateMeModule.OnCloseDialogue += RateMeModule_OnCloseDialogue;
    }

    private void OnDisable()
    {
        RateMeModule.OnCloseDialogue -= RateMeModule_OnCloseDialogue;
    }

    private void RateMeModule_OnCloseDialogue(bool obj)
    {
        DisableRateMe();
    }

    public void f_SceneSwitch(int newScene)
    {
        // Arrows are reset even when the requested era is already current.
        foreach (HintArrow hint in _hint_arrows)
        {
            hint.ResetSettings();
        }

        if (m_CurentSceneCount == newScene)
        {
            return;
        }

        // DOKill(true) completes the looping punch tweens, so every button ends at its final scale
        // before the switch.
        ml_EpochaBut.ForEach(toogle => toogle.transform.DOKill(true));

        c_SwitchScene(newScene);

        HideHint();
    }

    public void ShowHint(int epoha_num)
    {
        // Places the hand half a unit left of and above the era button.
        _hand.transform.position = ml_EpochaBut[epoha_num].transform.position + new Vector3(-0.5f, 0.5f);
        _hand.SetActive(true);
        // Change reads this flag to decide whether to run the pair hint coroutine.
        hint_transition = true;
    }

    public void HideHint()
    {
        _hand.SetActive(false);
        hint_transition = false;
    }

    public void f_EnableorDisableButtons()
    {
        // When the current era has no bears, the toggle of the first era that still has bears is
        // turned on.
        if (ml_BearContainers[m_CurentSceneCount].transform.childCount == 0)
        {
            print(m_CurentSceneCount);
            for (int j = 0; j < ml_BearContainers.Count; j++)
            {
                if (ml_BearContainers[j].transform.childCount > 0)
                {
                    ml_EpochaBut[j].transform.DOKill(true);
                    ml_EpochaBut[j].transform.GetComponent<Toggle>().isOn = true;
                    break;
                }
            }
        }
        for (int i = 0; i < ml_BearContainers.Count; i++)
        {
            if (ml_BearContainers[i].transform.childCount > 0)
            {
                ml_EpochaBut[i].SetActive(true);
                // Each era except the first is marked once, tracked by a PlayerPrefs key made of
                // the button name plus "epoha".
                if (i > 0 && !PlayerPrefs.HasKey(ml_EpochaBut[i].name + "epoha"))
                {
                    PlayerPrefs.SetInt((ml_EpochaBut[i].name + "epoha"), 1);
                    MarkEpoha(i);
                }
            }
            else
            {
                ml_EpochaBut[i].SetActive(false);
            }
        }
    }

    public void MarkEpoha(int epohaID)
    {
        // The current era is never marked.
        if (m_CurentSceneCount == epohaID)
        {
            return;
        }
        ml_EpochaBut[epohaID].transform.DOKill(true);
        // A negative punch shrinks the button. With 999 loops of one second each, it keeps pulsing
        // until a DOKill stops it.
        ml_EpochaBut[epohaID].transform.DOPunchScale(-new Vector2(0.1f, 0.1f), 1f, 2, 1).SetEase(Ease.Linear).SetLoops(999);
    }

    public void MarkEpohaByBear(int bearID)
    {
        // Finds the era whose inclusive range holds bearID, and First throws if none does.
        // Example: with bounds 0..9 and 10..19, bearID 10 picks the second era. Its _id, not its
        // list position, indexes the button.
        var epoha = ml_Epohas.First(e => bearID >= e._bound.firstItemNum && bearID <= e._bound.lastItemNum);
        int id = epoha._id;
        if (m_CurentSceneCount == id)
        {
            return;
        }
        ml_EpochaBut[id].transform.DOKill(true);
        ml_EpochaBut[id].transform.DOPunchScale(-new Vector2(0.1f, 0.1f), 1f, 2, 1).SetEase(Ease.Linear).SetLoops(999);
    }

    private void c_SwitchScene(int newScene)
    {
        // Computed now, before Change runs inside the transition callback and updates the current
        // index.
        bool show_rateMe = CanShowRateMe(newScene);
        SceneLoader.SimulateTransition(delegate
        {
            if (show_rateMe)
            {
                m_RateMe.SetActive(true);
                ScheduleNextRateMeShow();
            }
            Change(newScene);
        }, !show_rateMe, -1f);
    }

    private bool CanShowRateMe(int newScene)
    {
        // Needs the interval to have passed, a real change of era, and
        // RateMeModule.IsValidEvaluation to return true.
        return Time.time >= next_rateMe && newScene != m_CurentSceneCount && RateMeModule.IsValidEvaluation();
    }

    private void ScheduleNextRateMeShow()
    {
        next_rateMe = Time.time + rate_me_interval;
    }

    private void DisableRateMe()
    {
        m_RateMe.SetActive(false);
    }

    private void Change(int newScene)
    {
        // Stores each jar's local position in C_Jar._pos before the outgoing scene is hidden.
        for (int c_GetJarChildCount = 0; c_GetJarChildCount < ml_JarContainer[m_CurentSceneCount].transform.childCount; c_GetJarChildCount++)
        {
            ml_JarContainer[m_CurentSceneCount].transform.GetChild(c_GetJarChildCount).GetComponent<C_Jar>()._pos = ml_JarContainer[m_CurentSceneCount].transform.GetChild(c_GetJarChildCount).localPosition;
        }
        // Saves positions only for bears whose type maps to the outgoing era. Their tweens are
        // completed first, so the saved position is final.
        foreach (var c_SaveBearPosition in C_GameData.Instance.ml_Bear)
		{
			if (m_CurentSceneCount == C_InitGame.Instance.f_GetToEpoha (c_SaveBearPosition.m_data.m_BearType)) {
				c_SaveBearPosition.gameObject.transform.DOKill (true);
				c_SaveBearPosition.f_SavePosition ();
			}
        }
        ml_EpohaScenes[m_CurentSceneCount].transform.localScale = Vector3.zero;
        ml_EpohaScenes[newScene].transform.localScale = Vector3.one;

        for (int c_MiniScale = 0; c_MiniScale < ml_JarContainer[newScene].transform.childCount; c_MiniScale++)
        {
            // Jars in the incoming era are set to half scale.
            ml_JarContainer[newScene].transform.GetChild(c_MiniScale).localScale = Vector3.one / 2;
        }
        for (int c_PosJarSet = 0; c_PosJarSet < ml_JarContainer[newScene].transform.childCount; c_PosJarSet++)
        {
            ml_JarContainer[newScene].transform.GetChild(c_PosJarSet).localPosition = ml_JarContainer[newScene].transform.GetChild(c_PosJarSet).GetComponent<C_Jar>()._pos;
            // A stored position of zero is treated as never placed, and the jar takes a position
            // from f_SetPosBear.
            if (ml_JarContainer[newScene].transform.GetChild(c_PosJarSet).localPosition == Vector3.zero)
            {
                ml_JarContainer[newScene].transform.GetChild(c_PosJarSet).localPosition = C_InitGame.Instance.f_SetPosBear();
            }
        }
        // Every bear is reset, whatever its era.
        foreach (var c_SetSavedBearPosition in C_GameData.Instance.ml_Bear)
		{
			c_SetSavedBearPosition.gameObject.transform.DOKill (true);
			c_SetSavedBearPosition.f_SetNormPosition();
        }
        // Runs only for a move exactly one era forward, such as 2 to 3. It must be checked before
        // the current index is overwritten.
        if (hint_transition && (newScene - m_CurentSceneCount) == 1)
        {
            show_smth = false;
            StartCoroutine(_HintTransition(newScene));
        }

        // Updated after the loops above, because they index by the outgoing era.
        m_CurentSceneCount = newScene;
        C_InitGame.Instance.f_SetLayer();

        AudioControllerBase.PlayMusic(ml_Epohas[newScene].music, 1f, true);
    }

    private IEnumerator _HintTransition(int newScene)
    {
        // Takes the bears of the new era and groups them by bear type.
        var bear_groups = C_GameData.Instance.ml_Bear.Where(bear => C_GameData.Instance.IsBearFromHereEpoha(bear.m_data.m_BearType, newScene)).GroupBy(bear => bear.m_data.m_BearType);
        int i = 0;
        foreach (var group in bear_groups)
        {
            // This waits until the previous group's last pair has finished its arrows. show_smth
            // stays true after the earlier pairs and is only cleared by the delayed call for the
            // last pair (isLastPair true) or by a skipped pair.
            while (show_smth)
                yield return null;
            if (group.Count() < 2)
                continue;
            // An odd count drops the last bear. For example, 5 gives 4, so the pairs are (0,1) and
            // (2,3).
            int count = group.Count() % 2 == 0 ? group.Count() : group.Count() - 1;
            for (int j = 0; j < count; j += 2)
            {
                show_smth = true;
                // The wait grows with j: 1s for the first pair, 1.6s for the pair at j=2.
                yield return new  WaitForSeconds(1f + j * 0.3f);

                // The pair is skipped if either bear is in the pool, and the flag is cleared, as
                // no delayed call will clear it for a skipped pair.
                if (group.ToList().GetRange(j,2).All(b => !b.inPool))
                    ShowHintForPair(group.ToList().GetRange(j,2),i, j+2 >= count);
                else
                    show_smth = false;
            }
            ++i;
        }
    }

    void ShowHintForPair(List<C_Bear> bears,int group_num, bool isLastPair)
    {
        // The arrow color is picked by group index.
        List<Color> colors = new List<Color>() {Color.yellow, Color.green, Color.blue, Color.red, Color.white };
        foreach (var bear in bears)
        {
            // Each bear gets the first arrow that is not busy, and the arrow is parented to the
            // bear.
            HintArrow hint = _hint_arrows.First(h => !h.isBusy);
            bear.hint = hint;
            hint.SetColor(colors[group_num]);
            hint.SetParent(bear.transform);

            // After one second of unscaled time, the arrow is reset. For the last pair the flag is
            // cleared so the next group can start; otherwise it stays true.
            DOVirtual.DelayedCall(1f, () =>
            {
                hint.ResetSettings();
                show_smth = !isLastPair; 
            }, ignoreTimeScale:true);
        }
    }
}
/// <summary>
/// Serialized era data. _id indexes the era button, _bound gives the era's bear number range, and
/// music is the name passed to PlayMusic.
/// </summary>
[System.Serializable]
public class C_Epoha
{
    public int _id;
    public C_Bound _bound;
    public string music;
}
[System.Serializable]
public class C_Bound
{
    /// <summary>
    /// Both ends of the range are inclusive in MarkEpohaByBear.
    /// </summary>
    public int firstItemNum;
    public int lastItemNum;
}
