/*
 * Merges two bears of equal type. f_Collide picks a free partner within Distance, and c_Collide
 * pulls the pair together, plays effects, spawns the next type, unlists both and returns them to
 * the pool. The isBusy flag is set before the coroutine starts, so neither bear can join a second
 * merge. It also clamps bears to the screen and shows flying sprite cards for epoch progress and
 * green-crystal upgrades.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using OBTAVEL;
using System.Collections;


public class C_Distance : MonoBehaviour
{
    public static C_Distance instance;
    /// <summary>
    /// Largest local-space gap at which two bears merge.
    /// </summary>
    public float Distance;
    public GameObject ms_Smoke;
    public GameObject _newEpohaBear;
    public Animator ma_Animator_Splash;

    [SerializeField]
    private BorderOffset _offset;
    /// <summary>
    /// Частица слива
    /// </summary>
    [SerializeField]
    private List<ParticleSystem> _particles = new List<ParticleSystem>();
    [SerializeField]
    private List<ParticleSystem> _particlesBest = new List<ParticleSystem>();

    private void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Returns the last qualifying candidate in list order, not the nearest one, or null when none
    /// qualify.
    /// </summary>
    private C_Bear f_IsDistance(List<C_Bear> one, C_Bear activeBear)
    {
        C_Bear b = null;
        foreach (var t in one.Where(t => Vector2.Distance(t.f_getGO().transform.localPosition, activeBear.f_getGO().transform.localPosition) <= Distance && (!t.m_data.isBusy)))
        {
            b = t;
        }
        return b;
    }
    /// <summary>
    /// Collects bears of exactly this type that are not currently being dragged.
    /// </summary>
    private void f_SetListIdTrue(List<C_Bear> one, int id)
    {
        for (int i = 0; i < C_GameData.Instance.ml_Bear.Count; i++)
        {
            if (C_GameData.Instance.ml_Bear[i].m_data.m_BearType == id && !C_GameData.Instance.ml_Bear[i].isChoise)
            {
                one.Add(C_GameData.Instance.ml_Bear[i]);
            }
        }
    }
    /// <summary>
    /// Посмотреть пересечние
    /// </summary>
    /// <param name="ActiveBear">перемещаемый медведь</param>
    public void f_Collide(C_Bear ActiveBear)
    {
        List<C_Bear> tmp = new List<C_Bear>();
        f_SetListIdTrue(tmp, ActiveBear.m_data.m_BearType);
        C_Bear neededBear = f_IsDistance(tmp, ActiveBear);
        if (neededBear != null)
        {
            ActiveBear.m_data.isBusy = true;
            neededBear.m_data.isBusy = true;

            StartCoroutine(c_Collide(ActiveBear, neededBear));
        }
    }
    /// <summary>
    /// Merges without any distance or type check.
    /// </summary>
    public void f_AutoCollide(C_Bear one, C_Bear two)
    {
        one.m_data.isBusy = true;
        two.m_data.isBusy = true;
        StartCoroutine(c_Collide(one, two));
    }
    IEnumerator c_Collide(params object[] arg)
    {
        var one = (C_Bear)arg[0];
        var two = (C_Bear)arg[1];
        one.GetComponent<C_Bear>().m_data.isBusy = true;
        two.GetComponent<C_Bear>().m_data.isBusy = true;
        one.GetComponent<BoxCollider>().enabled = false;
        two.GetComponent<BoxCollider>().enabled = false;
        AudioController.PlaySound("explosion", StreamGroup.FX);
        ParticleSystem _particle = null;
        float time = Time.time;
        // Each bear moves 3 units per second toward the other, closing at 6, until the positions
        // are exactly equal, which MoveTowards reaches once the gap fits in a step.
        while (Vector2.Distance(one.f_getGO().transform.position, two.f_getGO().transform.position) != 0)
        {
            one.f_getGO().transform.position = Vector3.MoveTowards(one.f_getGO().transform.position, two.f_getGO().transform.position, Time.deltaTime * 3);
            two.f_getGO().transform.position = Vector3.MoveTowards(two.f_getGO().transform.position, one.f_getGO().transform.position, Time.deltaTime * 3);
            yield return null;
        }

        //частички
        if (C_InitGame.Instance.f_GetToEpoha(one.m_data.m_BearType) == C_EpohaCwitch.Instance.m_CurentSceneCount)
        {
            if (f_IsLastBearEpoha(one.m_data.m_BearType))
            {
                int rand = UnityEngine.Random.Range(0, _particlesBest.Count);
                _particle = _particlesBest[rand];
                _particle.transform.position = new Vector3(one.gameObject.transform.position.x, one.gameObject.transform.position.y + .6f, one.gameObject.transform.position.z);
                _particle.Play();
            }
            else
            {
                int rand = UnityEngine.Random.Range(0, _particles.Count);
                _particle = _particles[rand];
                _particle.transform.position = new Vector3(one.gameObject.transform.position.x, one.gameObject.transform.position.y + .6f, one.gameObject.transform.position.z);
                _particle.Play();
            }
            if (Time.time - time < 1f)
            {
                yield return new WaitForSeconds(1f - (Time.time - time));
            }
        }
        else
        {
            yield return null;
        }
        ma_Animator_Splash.gameObject.SetActive(true);
        ma_Animator_Splash.gameObject.transform.position = two.f_getGO().transform.position;
        //вычисления
        int epocha = C_InitGame.Instance.f_GetToEpoha(one.m_data.m_BearType);
        // Two bears leave this epoch's scene count.
        C_GameData.Instance.m_ArryayCountSceneBear[epocha] -= 2;
        if (_particle != null)
        {
            _particle.Stop();
        }
        // If both bears carry an active upgrade, the second one's upgrade wins. Each active one
        // shows a next-type card.
        Upgrade2 upgr = new Upgrade2();
        if (one.upGrade2.isActive)
        {
            upgr = one.upGrade2;
            c_Upgrade2Hint(one, true);
        }
        if (two.upGrade2.isActive)
        {
            upgr = two.upGrade2;
            c_Upgrade2Hint(two, true);
        }
        GameObject bear = null;
        // Merging type 28 yields no new bear. It counts a completed chain, opens its window, and
        // saves active type 29 to PlayerPrefs.
        if ((one.m_data.m_BearType + 1) > 28)
        {
            C_GameData.TrueEpocheBearCount++;
            C_WOWPanel.instance.f_SetBear();
            C_WindowController.Instance.f_OpenWindow(WindowType.TrueBear);
            C_GameData.m_BearIdeaPerSecond -= C_GameData.Instance.ml_ideaLevel[one.mv_ideaLevel] * 2;
            C_GameData.Instance.m_CurenActiveType = 29;
            PlayerPrefs.SetInt("CurenActiveType", C_GameData.Instance.m_CurenActiveType);
        }
        else
        {
            // With no free place, bear stays null, and BearMoveToButton then brings the two bears
            // back. The subtraction removes twice the pair's tier value from the idea rate.
            if (C_GameData.Instance.HaveFreePlace(one.m_data.m_BearType + 1))
            {
                bear = C_InitGame.Instance.f_InitNewBear(one.m_data.m_BearType + 1, two.f_getGO().transform.position, upgr, false);
                C_GameData.m_BearIdeaPerSecond -= C_GameData.Instance.ml_ideaLevel[one.mv_ideaLevel] * 2;
            }
            if (!C_TutorialController.f_isComplete())
            {
                C_TutorialController.Instance.f_ActiveInteracibleItems(true);
                C_TutorialController.Instance.f_Close();
                C_TutorialController.Instance.f_CompleteTutorial();
            }
        }
        C_GameData.Instance.ml_Bear.Remove(one);
        C_GameData.Instance.ml_Bear.Remove(two);
        C_GameData.Instance.ml_AllObjectOnScene.Remove(one.gameObject);
        C_GameData.Instance.ml_AllObjectOnScene.Remove(two.gameObject);
        // An epoch-final merge in the shown epoch sends a card toward the next epoch's button.
        if (isCurrentScene(one.m_data.m_BearType) && f_IsLastBearEpoha(one.m_data.m_BearType))
        {
            AudioController.PlaySound("newlocation", StreamGroup.FX);
            BearMoveToButton(one, bear);
        }
        if (epocha == C_EpohaCwitch.Instance.m_CurentSceneCount)
        {
            ma_Animator_Splash.SetTrigger("splash");
        }
        // Pooling comes last, because every step above still reads from the two bears.
        one.f_Destroy();
        two.f_Destroy();
        C_EpohaCwitch.Instance.f_EnableorDisableButtons();
    }
    private void BearMoveToButton(C_Bear _bear, GameObject new_bear)
    {
        var type = _bear.m_data.m_BearType;
        var card = Instantiate(_newEpohaBear);
        card.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = C_GameData.Instance.ml_BearPref[type + 1].GetComponent<C_Bear>()._forNextEpoha;
        var pos = C_EpohaCwitch.Instance.ml_EpochaBut[C_EpohaCwitch.Instance.m_CurentSceneCount + 1].transform.position;
        card.transform.position = _bear.transform.position + Vector3.up;
        // With a new bear, the card flies to the button and shrinks over 1.5 s after a 0.5 s
        // delay, then is destroyed; otherwise the merge is undone.
        if (new_bear)
        {
            var seq = DOTween.Sequence();
            seq.Append(card.transform.DOMove(pos, 1.5f).SetDelay(.5f));
            seq.Join(card.transform.DOScale(0f, 1.5f).SetDelay(.5f));
            seq.OnComplete(() => 
            {
                DestroyImmediate(card);
            });
        }
        else
        {
            UnCollideBear(type, card);
        }
    }
    /// <summary>
    /// Recreates two bears of the merged type at the card and moves them 1 unit down-right and
    /// down-left over 1 s, clamped each frame. On completion it re-layers, drops the card and hints
    /// at the next type's epoch.
    /// </summary>
    private void UnCollideBear(int bear_type, GameObject card)
    {
        var pos = card.transform.position;
        GameObject bear1 = C_InitGame.Instance.f_InitNewBear(bear_type, pos, null, false);
        GameObject bear2 = C_InitGame.Instance.f_InitNewBear(bear_type, pos, null, false);
        var seq = DOTween.Sequence();
        seq.Append(bear1.transform.DOMove(bear1.transform.position + new Vector3(1f, -1f), 1f).OnUpdate(()=> 
        {
            ControllBearPosition(bear1.GetComponent<C_Bear>());
        }));
        seq.Join(bear2.transform.DOMove(bear1.transform.position + new Vector3(-1f, -1f), 1f).OnUpdate(()=> 
        {
            ControllBearPosition(bear2.GetComponent<C_Bear>());
        }));
        seq.OnComplete(() => 
        {
            C_InitGame.Instance.f_SetLayer();
            DestroyImmediate(card);
            C_EpohaCwitch.Instance.ShowHint(C_InitGame.Instance.f_GetToEpoha(bear_type + 1));
        });
    }
    /// <summary>
    /// Pulls the position back inside the screen edges minus the border offsets. For example, right
    /// 5, offset 0.5 and x 6 give x 4.5.
    /// </summary>
    public void ControllBearPosition (C_Bear bear)
    {
        Vector3 targetPos = bear.transform.position;
        if (bear.transform.position.x > GetScreen.right - _offset.right)
        {
            targetPos.x = GetScreen.right - _offset.right;
        }
        if (bear.transform.position.x < GetScreen.left + _offset.left)
        {
            targetPos.x = GetScreen.left + _offset.left;
        }
        if (bear.transform.position.y > GetScreen.top - _offset.top)
        {
            targetPos.y = GetScreen.top - _offset.top;
        }
        if (bear.transform.position.y < GetScreen.bottom + _offset.bottom)
        {
            targetPos.y = GetScreen.bottom + _offset.bottom;
        }
        bear.transform.position = targetPos;
    }
    //-------зеленый кристал-----
    public void c_Upgrade2Hint(C_Bear _bear, bool next = false)
    {
        GameObject gmo = Instantiate(_newEpohaBear);
        if (next)
        {
            gmo.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = C_GameData.Instance.ml_BearPref[_bear.m_data.m_BearType + 1].GetComponent<C_Bear>()._forNextEpoha;
        }
        else
        {
            gmo.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = _bear._forNextEpoha;
        }
        gmo.transform.position = new Vector3(_bear.transform.position.x, _bear.transform.position.y + 3, _bear.transform.position.z);
        DOVirtual.DelayedCall(1f, () =>
        {
            DestroyImmediate(gmo);
        });
    }
    private bool isCurrentScene(int type)
    {

        // Ends with the last epoch whose item range holds the type, or -1 when none does.
        int curentAcive = -1;
        for (int t = 0; t < C_EpohaCwitch.Instance.ml_Epohas.Count; t++)
        {
            if (type >= C_EpohaCwitch.Instance.ml_Epohas[t]._bound.firstItemNum &&
               type <= C_EpohaCwitch.Instance.ml_Epohas[t]._bound.lastItemNum)
            {
                curentAcive = t;
            }
        }
        if (curentAcive == C_EpohaCwitch.Instance.m_CurentSceneCount)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Types 5, 11, 17 and 23 close an epoch.
    /// </summary>
    private bool f_IsLastBearEpoha(int type)
    {
        switch (type)
        {
            case 5:
            case 11:
            case 17:
            case 23:
                return true;
            default:
                return false;
        }
    }
}
