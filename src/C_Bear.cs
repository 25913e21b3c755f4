/*
 * A pooled, draggable bear that drops jars carrying its idea-per-second value, and whose drop
 * interval power-ups shorten for a while. Start calls Init to stamp the timers, and Update rolls
 * for an extra idea every ten seconds. f_IdeaProcess spawns the jars; this class does not call it
 * itself. m_TimeToReload is shared by the upgrade coroutines, which divide it and later restore
 * the 3-second base, and by ReturnToPool, which resets it. m_MeshRenderer is cached only through
 * f_SetParashut, so that must run before OnGround, Activate or StandUp.
 */
using System;
using OBTAVEL;
using UnityEngine;
using System.Collections;
[Serializable]
public class C_Bear : MonoBehaviour
{
    public SpriteRenderer parashut;
    public SpriteRenderer shadow;
    public BearSerial m_data = new BearSerial();
    public ZombieAnimationController m_AnimationController;
    public Upgrade2 upGrade2 = new Upgrade2();
    public bool isStand = true;
    public bool isChoise = false;
    /// <summary>
    /// Base jar interval in seconds, which every power-up coroutine and ReturnToPool restore.
    /// </summary>
    public const float m_TimeToReload1 = 3f;

    /// <summary>
    /// Current jar interval, read by f_IdeaProcess.
    /// </summary>
    public float m_TimeToReload = m_TimeToReload1;

    private float time;
    /// <summary>
    /// Time of the last jar spawn or interval check.
    /// </summary>
    private float timeForAddJar;

    private C_Bear mc_Bear;

    private float timeExtraIdea; //время через которое появится доп. идейка
    /// <summary>
    /// Tier 0 to 7 set by f_SetIdeaLevel, used to index C_GameData.ml_ideaLevel.
    /// </summary>
    public int mv_ideaLevel;
    public Vector3 _pos;
    public GameObject _shadow, _particle, _parashut;
    /// <summary>
    /// Child offsets captured in Awake so f_SetItemsPosition can put the children back after they
    /// move.
    /// </summary>
    private Vector3 _posShadow;
    private Vector3 _posParticle;
    private Vector3 _posParashut;
    public Transform poolParent;
    public C_Jar _jar;
    public decimal dop_points;
    public Sprite _forNextEpoha;
    [SerializeField] private string _soundName;
    public HintArrow hint;
    public bool inPool;
    MeshRenderer m_MeshRenderer;

    /// <summary>
    /// StopAllCoroutines cancels running power-ups before their restore step, and disabling this
    /// component stops Update from rolling extra ideas while pooled.
    /// </summary>
    public void SetPoolParent()
    {
        StopAllCoroutines();
        transform.parent = poolParent;
        transform.localPosition = Vector2.zero;
        GetComponent<C_Bear>().enabled = false;
    }
    public void ReturnToPool()
    {
        if (hint)
        {
            hint.ResetSettings();
        }
        inPool = true;
        hint = null;
        SetPoolParent();
        m_data.isBusy = false;
        GetComponent<BoxCollider>().enabled = true;
        upGrade2.isActive = false;
        gameObject.SetActive(false);
        m_AnimationController.Clear();
        m_TimeToReload = m_TimeToReload1;
        OnReturnToPool?.Invoke();
    }
    public event Action OnReturnToPool;
    public void f_PlaySound()
    {
        if (_soundName.Length > 0)
        {
            AudioController.PlaySound(_soundName, StreamGroup.FX, 1, false);
        }
        else
        {
            print("empty");
        }
    }
    /// <summary>
    /// Caches the child offsets that f_SetItemsPosition restores later.
    /// </summary>
    public void Awake()
    {
        m_AnimationController=gameObject.GetComponent<ZombieAnimationController>();
        _posShadow = _shadow.transform.localPosition;
        _posParticle = _particle.transform.localPosition;
        if (_parashut != null)
        {
            _posParashut = _parashut.transform.localPosition;
        }
    }

    [SerializeField]
    CoffinAnimationController m_Coffin;
    /// <summary>
    /// Sorting order 4 draws the landed bear above others until Activate sets it back to 0.
    /// </summary>
    public void OnGround()
    {
        shadow.enabled = true;
        m_MeshRenderer.sortingOrder = 4;
        m_Coffin.Spawn(this);

    }

    /// <summary>
    /// Makes the bear standing and clickable again.
    /// </summary>
    public void Activate()
    {
        m_MeshRenderer.sortingOrder = 0;
        isStand = true;
        gameObject.GetComponent<BoxCollider>().enabled = true;
    }

    public void StandUp()
    {
        m_MeshRenderer.enabled = true;
        m_AnimationController.StandUp(this);

    }

    private void Initialize()
    {
        if (m_MeshRenderer == null)
        {
            m_MeshRenderer = gameObject.GetComponent<MeshRenderer>();
        }
    }
    public void Start()
    {
        Init();
        _pos = C_InitGame.Instance.f_SetPosBear();
    }

    public void Init()
    {
        f_SetIdeaLevel();
        // Randomises the delay to within about 5 either side of its current value, so each call
        // moves it again from wherever it last landed.
        m_data.timedalaytion = UnityEngine.Random.Range(m_data.timedalaytion - 5, m_data.timedalaytion + 5);
        // All three timers start from now, so the first jar and the first extra-idea roll wait a
        // full interval.
        time = Time.time;
        timeExtraIdea = Time.time;
        timeForAddJar = Time.time;
    }

    public void f_IdeaProcess()
    {
        // Once the interval has passed, the timer resets whether or not a jar spawns, so a bear at
        // local y 3 or higher skips that whole interval.
        if (timeForAddJar + m_TimeToReload < Time.time)
        {
            timeForAddJar = Time.time;
            if (transform.localPosition.y < 3)
            {
                GameObject jar = PoolController.Instance.GetJarFromPool();
                jar.transform.position = transform.position;
                jar.GetComponent<C_Jar>().Init();
                C_GameData.Instance.ml_AllObjectOnScene.Add(jar);
                // Jar value is BearIPS × 3, scaled by the fast-idea count while that skill is
                // active. For example, BearIPS 10 gives 30, or 60 with a count of 2.
                if (C_SkillsPanelControl.instance.ButtomIdeaFast.m_data.m_IsActive)
                {
                    jar.GetComponent<C_Jar>()._IPS = C_SkillsPanelControl.instance.f_GetFastIdeaCount() * this.m_data.m_BearIPS * 3;
                }
                else
                {
                    jar.GetComponent<C_Jar>()._IPS = this.m_data.m_BearIPS * 3;
                }
                this._jar = jar.GetComponent<C_Jar>();
                jar.GetComponent<C_Jar>().f_SetEpoha(this);
            }

        }
    }
    /// <summary>
    /// Restores the child offsets first, then the saved world position.
    /// </summary>
    public void f_SetNormPosition()
    {
        f_SetItemsPosition();
        transform.position = _pos;
    }
    public void f_SetItemsPosition()
    {
        _particle.transform.localPosition = _posParticle;
        _shadow.transform.localPosition = _posShadow;
        if (_parashut != null)
        {
            _parashut.transform.localPosition = _posParashut;
        }
    }
    public void f_SavePosition()
    {
        _pos = transform.position;
        if (m_Coffin != null)
        {
            m_Coffin.gameObject.SetActive(false);
        }
    }
    public void f_SetIdeaLevel()
    {
        // Types 0–20 map in groups of three to levels 0–6, for example type 10 gives 3. Types
        // 21–29 all give 7, and any other type leaves mv_ideaLevel unchanged.
        switch (m_data.m_BearType)
        {
            case 0:
            case 1:
            case 2:
                mv_ideaLevel = 0;
                break;
            case 3:
            case 4:
            case 5:
                mv_ideaLevel = 1;
                break;
            case 6:
            case 7:
            case 8:
                mv_ideaLevel = 2;
                break;
            case 9:
            case 10:
            case 11:
                mv_ideaLevel = 3;
                break;
            case 12:
            case 13:
            case 14:
                mv_ideaLevel = 4;
                break;
            case 15:
            case 16:
            case 17:
                mv_ideaLevel = 5;
                break;
            case 18:
            case 19:
            case 20:
                mv_ideaLevel = 6;
                break;
            case 21:
            case 22:
            case 23:
            case 24:
            case 25:
            case 26:
            case 27:
            case 28:
            case 29:
                mv_ideaLevel = 7;
                break;
        }
    }

    /// <summary>
    /// Обработка контейнера
    /// </summary>
    /// <param name="parashutActive">aktivne</param>
    public void f_SetParashut(bool parashutActive)
    {
        // This is the only place m_MeshRenderer gets cached. True hides the bear and parachute
        // sprites and lets the coffin show; false shows the bear and hides the coffin.
        Initialize();
        if (parashutActive)
        {
            m_MeshRenderer.enabled = false;
            parashut.enabled = false;
            m_Coffin.View();
        }
        else
        {
            m_MeshRenderer.enabled = true;
            m_Coffin.gameObject.SetActive(false);
        }
    }
    //конец обработки контейнера
    /// <summary>
    /// Обновление эпохи при соединении медведей
    /// </summary>

    public void f_SetUpgrade2(Upgrade2 upd)
    {
        // A null value keeps the current upgrade. An active one pays out a crystal jar at once and
        // restarts the shortened interval for a full PowerTime; UpgradeTime is not read here.
        if (upd != null)
        {
            upGrade2 = upd;
            if (upGrade2.isActive)
            {
                f_MakePointsByGreenCrystal();
                StartCoroutine(c_Up2());
            }
        }
    }

    /// <summary>
    /// Spawns a jar flagged byCrystal, worth twice the price that C_GameData computes for the
    /// previous bear type.
    /// </summary>
    private void f_MakePointsByGreenCrystal()
    {
       
        GameObject jar = PoolController.Instance.GetJarFromPool();
        jar.transform.position = transform.position;
        jar.GetComponent<C_Jar>().Init();
        C_GameData.Instance.ml_AllObjectOnScene.Add(jar);
        jar.GetComponent<C_Jar>().enabled = true;
        jar.GetComponent<C_Jar>().byCrystal = true;
        jar.GetComponent<C_Jar>()._IPS = C_GameData.Instance.f_CalculatePrice(m_data.m_BearType - 1) * 2;
        jar.GetComponent<C_Jar>().f_SetEpoha(this);
    }

    private void Update()
    {
        f_GenerateExtraIdea();
    }

    public GameObject f_getGO()
    {
        return gameObject;
    }
    /// <summary>
    /// Returns null while the bear is busy in a merge. Otherwise it marks the bear chosen, which
    /// keeps it out of merge candidate lists.
    /// </summary>
    public C_Bear f_GetBear()
    {
        if (!(this.m_data.isBusy))
        {
            isChoise = true;
            return this;
        }
        return null;
    }
    public void f_UnPress()
    {
        isChoise = false;
    }
    public void f_Move()
    {
        // Eases toward the pointer's world position with z kept, at a lerp factor of deltaTime ×
        // 10, then clamps the bear inside the screen borders.
        this.transform.position = Vector3.Lerp(transform.position, new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, transform.position.z), Time.deltaTime * 10);
        C_Distance.instance.ControllBearPosition(this);
    }
    public void f_Destroy()
    {
        ReturnToPool();
    }
    public void f_GenerateExtraIdea()
    {
        // Every 10 seconds it draws 1–100 and succeeds below percent × 100. For example, 0.25
        // gives 25, so draws 1–24 win, a 24% chance. A win replaces BearIPS with the next tier's
        // value rather than adding to it.
        if (this.timeExtraIdea + 10 < Time.time)
        {
            this.timeExtraIdea = Time.time;
            int randomr = UnityEngine.Random.Range(1, 101);
            if (randomr < C_GameData.Instance.ml_PercentExtraIdea[m_data.m_BearType] * 100)
            {
                this.m_data.m_BearIPS = C_GameData.Instance.ml_ideaLevel[mv_ideaLevel + 1];
            }
        }
    }

    public void f_SetUpgrade(int type)
    {
        // Types 0–2 divide the interval by 3, 6 and 12 (3 s becomes 1, 0.5 or 0.25 s), and type 1
        // also marks upGrade2 active. Type 3 drops crystals, and any other type does nothing.
        switch (type)
        {
            case 0:
                StartCoroutine(c_Up1());
                break;
            case 1:
                upGrade2.isActive = true;
                upGrade2.UpgradeTime = C_PowerUpManager.Instance.PowerTime;
                StartCoroutine(c_Up2());
                break;
            case 2:
                StartCoroutine(c_Up3());
                break;
            case 3:
                StartCoroutine(c_Up4());
                break;
            default:
                break;
        }
    }
    void f_GetAnabolick(int i)
    {
    }
    IEnumerator c_Up1()
    {
        f_GetAnabolick(5);
        // It divides the current value, so overlapping power-ups compound, and the first one to
        // finish restores the base for all of them.
        m_TimeToReload /= 3;
        yield return new WaitForSeconds(C_PowerUpManager.Instance.PowerTime);
        m_TimeToReload = m_TimeToReload1;
        f_GetAnabolick(1);
    }
    IEnumerator c_Up2()
    {
        f_GetAnabolick(5);
   
     
        m_TimeToReload /= 6;
        yield return new WaitForSeconds(C_PowerUpManager.Instance.PowerTime);
        m_TimeToReload = m_TimeToReload1;
  
      
        f_GetAnabolick(1);
    }
    IEnumerator c_Up3()
    {
        f_GetAnabolick(5);
    
        m_TimeToReload /= 12;
        yield return new WaitForSeconds(C_PowerUpManager.Instance.PowerTime);
        m_TimeToReload = m_TimeToReload1;
   
     
        f_GetAnabolick(1);
    }
    IEnumerator c_Up4()
    {
        f_GetAnabolick(5);
       

        // t counts down from PowerTime, and step starts equal to it, so the first frame drops a
        // crystal and later ones follow every 4.8 s. For example, PowerTime 10 drops crystals at t
        // = 10, 5.2 and 0.4, three in all.
        float t = C_PowerUpManager.Instance.PowerTime;
        float step = C_PowerUpManager.Instance.PowerTime;
        while (t >= 0)
        {
            if (step >= t)
            {
                step -= 4.8f;
                C_PowerUpManager.Instance.f_CreateCrystal(this);
                C_ShopControl.insctance.f_SetEnabledButtonsInBearShop();
                C_ShopControl.insctance.f_SetEnabledButtonsInSkillsShop();
            }
            t -= Time.deltaTime;
            yield return null;
        }
        f_GetAnabolick(1);
    }
}
