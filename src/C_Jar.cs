/*
 * Handles a pooled pickup spawned for a creature. Init starts a timer and makes the pickup hop
 * sideways. It is collected when clicked or when _period has passed. Collecting adds _IPS to
 * m_BearIdea, plus the creature's dop_points unless byCrystal is set, and shows the amount. It
 * then resets the creature's pending points and income and floats the label up. When the float
 * ends, ReturnToPool runs the subscribed handlers, which reparent the pickup and restore its
 * visuals for reuse.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;

public class C_Jar : MonoBehaviour
{
    public decimal _IPS;
    public TextMesh text;
    public GameObject _points;
    public Animator _splash;
    public Vector3 _pos;
    public C_Bear _bear;
    public float _period;
    private float _time;
    public List<Sprite> _epohaSprites = new List<Sprite>();
    private bool isEnd;
    public bool byCrystal;

    public event Action OnReturnToPool;

    public Transform poolParent;

    private bool isInit;

    private SpriteRenderer sprRenderer;
    private SpriteRenderer pointsSprRenderer;
    private SpriteRenderer points2SprRenderer;
    private BoxCollider boxCollider;

    private void Update()
    {
        // isInit blocks collection before Init, and isEnd blocks a second collection while the
        // label is still floating.
        if (_time + _period < Time.time && isInit && !isEnd)
        {
            f_AddPoints();
        }
    }

    private void Awake()
    {
        // Subscribed once for the object's lifetime; reparenting runs before the settings are
        // restored.
        OnReturnToPool += SetPoolParent;
        OnReturnToPool += ReturnObjectSettings;
        sprRenderer = GetComponent<SpriteRenderer>();
        pointsSprRenderer = _points.transform.GetChild(0).GetComponent<SpriteRenderer>();
        points2SprRenderer = gameObject.transform.GetChild(2).GetComponent<SpriteRenderer>();
        boxCollider = GetComponent<BoxCollider>();
    }

    public void Init()
    {
        isInit = true;
        _time = Time.time;
        // The integer Range(0, 2) yields 0 or 1 and picks a side, so the hop shifts x by 0.5 to 1
        // left or right and lifts y by 0.3 over 0.5 seconds.
        float rnd =  UnityEngine.Random.Range(0,2) == 0? UnityEngine.Random.Range(-0.5f,-1f): UnityEngine.Random.Range(0.5f,1f);
        transform.DOJump(new Vector3(transform.position.x + rnd, transform.position.y + 0.3f, transform.position.z), 1,1, 0.5f);
    }

    public void SetPoolParent()
    {
        transform.parent = poolParent;
        transform.localPosition = Vector2.zero;
    }

    public void ReturnToPool()
    {
        // Cleared first so Update cannot collect while the object sits in the pool.
        isInit = false;
        if (OnReturnToPool != null)
            OnReturnToPool();
    }

    private void ReturnObjectSettings()
    {
        isEnd = false;
        text.text = string.Empty;
        pointsSprRenderer.enabled = false;
        points2SprRenderer.enabled = true;
        sprRenderer.enabled = true;
        boxCollider.enabled = true;
        gameObject.transform.localScale = Vector3.one / 2;
    }

    /// <summary>
    /// Picks the first era whose bounds contain the creature's type. With no match, the pickup goes
    /// under container 0 and keeps its current sprite.
    /// </summary>
    public void f_SetEpoha(C_Bear _bear)
    {
        this._bear = _bear;
        int epohaIndex = 0;
        for (int i = 0; i < C_EpohaCwitch.Instance.ml_Epohas.Count; i++)
        {
            if(_bear.m_data.m_BearType >= C_EpohaCwitch.Instance.ml_Epohas[i]._bound.firstItemNum && _bear.m_data.m_BearType <= C_EpohaCwitch.Instance.ml_Epohas[i]._bound.lastItemNum)
            {
                epohaIndex = i;
                sprRenderer.sprite = _epohaSprites[i];
                break;
            }
        }
        gameObject.transform.parent = C_EpohaCwitch.Instance.ml_JarContainer[epohaIndex].transform;
    }

    private void OnMouseDown()
    {
        f_AddPoints();
    }

    private void f_AddPoints()
    {
        OBTAVEL.AudioController.PlaySound("coins", StreamGroup.FX, 1f, false);
        // Set before anything else so Update cannot collect again during the float.
        isEnd = true;
        C_GameData.Instance.ml_AllObjectOnScene.Remove(gameObject);
        _splash.SetTrigger("splash");

        pointsSprRenderer.enabled = true;
        points2SprRenderer.enabled = false;

        decimal idea = 0;

        if(byCrystal)
        {
            idea = _IPS;
        }
        else
        {
            idea = _IPS + _bear.dop_points;
        }

        text.text = "+" + idea.ToString();

        C_GameData.m_BearIdea += idea;
        C_ShopControl.insctance.f_SetEnabledButtonsInBearShop();
        C_ShopControl.insctance.f_SetEnabledButtonsInSkillsShop();


        // Only creature-spawned pickups consume the pending points, so a byCrystal pickup leaves
        // them for the next one.
        if (!byCrystal)
            _bear.dop_points = 0;
        sprRenderer.enabled = false;
        boxCollider.enabled = false;
        _points.transform.localPosition = Vector3.zero;
        // Resets the creature's income to the value for its level; mv_ideaLevel must be a valid
        // index of ml_ideaLevel.
        _bear.m_data.m_BearIPS = C_GameData.Instance.ml_ideaLevel[_bear.mv_ideaLevel];

        // The label rises 3 units over one second before the pickup returns to the pool.
        _points.transform.DOLocalMoveY(_points.transform.localPosition.y + 3, 1).OnComplete(() => { ReturnToPool(); });
    }

    private void gs()
    {
        ReturnToPool();
    }
}
