/*
 * Runs the timed drop of power-up pickups and the spawning of crystals from bears. f_CreatePowerUp
 * gates spawning on a delay and a pending flag, and f_CreateInitNewPowerUp takes a pooled object,
 * places it above the play area and passes it to c_goTtPanel. c_goTtPanel tweens it down and makes
 * it tappable on landing. A tap plays a sound and calls f_BearPowerUp, which upgrades a nearby
 * bear of the current epoch, returns the object to the pool and clears the flag. That flag is what
 * allows the next spawn.
 */
using System.Collections.Generic;
using UnityEngine;
using OBTAVEL;
using DG.Tweening;
using UnityEngine.UI;

public class C_PowerUpManager : MonoBehaviour {

    #region Singleton
    /// <summary>
    /// Assigned in Awake, so it is null before any instance wakes, and a later instance replaces an
    /// earlier one.
    /// </summary>
    public static C_PowerUpManager Instance;
    
    public List<TextMesh> PowerUpText = new List<TextMesh>();
    public List<PowerUpInfo> mlPowerUpInfoList = new List<PowerUpInfo>();
    public GameObject powerPrefab;
    public List<Sprite> ml_PowerSlin = new List<Sprite>();
    public float TimeDalay = 40;
    float lastPowerTimer;
    public float PowerTime = 5;
    [SerializeField]
    List<ParticleSystem> _particles = new List<ParticleSystem>();
    public List<PowerUpSoundsInfo> _soundsInfo = new List<PowerUpSoundsInfo>();
    public List<TypeCrystales> _types = new List<TypeCrystales>();
    [SerializeField]
    GameObject _crystalPref;
    [SerializeField]
    Transform _containerForPowerUp;
    [SerializeField]
    Transform _containerForCrystals;
    [SerializeField]
    UnityEngine.UI.Image banerPanelImage;

    #endregion
    void Awake()
    {
        Instance = this;

    }



    public float GetBottomBound()
    {
        // Pixel height of the playable floor: screen bottom plus banner height plus a 10-pixel
        // margin, then converted to a world-space y.
        float boardHeight = OBTAVEL.GetScreen.bottom + ManagerGoogle.GetBannerSizeInPX().y + 10;

        return Camera.main.ScreenToWorldPoint(new Vector3(0, boardHeight, 0)).y;
    }

    public enum powerType
    {
        green,
        blue,
        orange,
        red
    }


    /// <summary>
    /// Spawns a crystal at the bear's position and registers it in the scene object list. C_Crystal
    /// gets the world floor height from GetBottomBound.
    /// </summary>
    public void f_CreateCrystal(C_Bear bear)
    {
        GameObject gmo = Instantiate(_crystalPref);
        gmo.transform.parent = _containerForCrystals;
        gmo.transform.position = bear.transform.position;

        gmo.GetComponent<C_Crystal>().Appearence(bear.transform, GetBottomBound());
        C_GameData.Instance.ml_AllObjectOnScene.Add(gmo);


    }



    public void f_CreatePowerUp()
    {
        float time = Time.time;
        // Spawns only when TimeDalay seconds have passed and no power-up is pending. With
        // TimeDalay 40 and the last spawn at 100 s, the next can come at 140 s at the earliest.
        if (time - lastPowerTimer >= TimeDalay && !isPowerUpCreate)
        {
            lastPowerTimer = time;
            f_CreateInitNewPowerUp();
            isPowerUpCreate = true;


        }

    }
    public void f_SetNewTimeDalay(int index)
    {
        // Indexes 1 to 5 set the delay from 540 down to 300 seconds in steps of 60. Any other
        // index leaves TimeDalay unchanged.
        switch (index)
        {
            case 1:
                TimeDalay = 540;
                break;

            case 2:
                TimeDalay = 480f;
                break;
            case 3:
                TimeDalay = 420f;
                break;
            case 4:
                TimeDalay = 360f;
                break;
            case 5:
                TimeDalay = 300f;
                break;

        }
    }

    public List<Languages.Language> notAvailableLanguageForSomeSounds = new List<Languages.Language>()
    {
        Languages.Language.spa_spain,
    };

    public void f_SetNewTimePower(int index)
    {
        // Indexes 0 to 5 give 5 + 5 × index seconds, so 3 gives 20. Other values leave PowerTime
        // as it is.
        switch (index)
        {
            case 0:
                PowerTime = 5;
                break;

            case 1:
                PowerTime = 10f;
                break;
            case 2:
                PowerTime = 15f;
                break;
            case 3:
                PowerTime = 20f;
                break;
            case 4:
                PowerTime = 25f;
                break;
            case 5:
                PowerTime = 30f;
                break;

        }
    }

    /// <summary>
    /// Set when a power-up spawns and cleared only when one is applied to a bear, so at most one
    /// timed spawn waits at a time.
    /// </summary>
    bool isPowerUpCreate;


    public void f_CreateInitNewPowerUp()
    {

        // Integer Range excludes the maximum, giving 0 to 3, one per powerType value.
        int type = UnityEngine.Random.Range(0, 4);
        Vector3 Pos = Camera.main.ScreenToWorldPoint(Vector3.zero);
        Pos.y = 7.5f;
        Pos.x = UnityEngine.Random.Range(-3, 3f);
        Pos.z = 0;
        GameObject powerUpObj = PoolController.Instance.GetPowerUpFromPool();
        powerUpObj.transform.position = Pos;

        powerUpObj.GetComponent<C_PowerUp>().f_Start(type);
        // The collider stays off during the fall so the object can't be tapped. The landing
        // callback turns it back on.
        powerUpObj.GetComponent<BoxCollider>().enabled = false;

        powerUpObj.transform.parent = _containerForPowerUp;
        c_goTtPanel(powerUpObj);
    }

    void c_goTtPanel(GameObject gmo)
    {
        gmo.GetComponent<C_PowerUp>().OnMouseBUp += () =>
        {
            // The integer range gives a clip suffix from 1 to languageID, e.g. bonus1 to bonus3
            // when languageID is 3.
            OBTAVEL.AudioController.PlaySound("bonus" + UnityEngine.Random.Range(1, Languages.languageID + 1), OBTAVEL.StreamGroup.FX);
            f_BearPowerUp(true, gmo.GetComponent<C_PowerUp>());
        };

        // Both bounds work out to -5, so the drop target is y = -5.
        float y = (float)UnityEngine.Random.Range(0-5, 3-8);
        gmo.transform.DOMove(new Vector3(gmo.transform.position.x, y, 0), 2f).OnComplete(() =>
        {
            OBTAVEL.AudioController.PlaySound("block", OBTAVEL.StreamGroup.FX);

            if (!notAvailableLanguageForSomeSounds.Contains(Languages.GetLanguage()))
            {
            }

            C_GameData.Instance.ml_AllObjectOnScene.Add(gmo);

            // Records the landed local position in C_PowerUp's _startPos.
            gmo.GetComponent<C_PowerUp>()._startPos = gmo.transform.localPosition;

            gmo.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            gmo.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            gmo.GetComponent<BoxCollider>().enabled = true;

            gmo.GetComponent<SpriteRenderer>().sortingOrder = 0;
            gmo.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 0;

            C_InitGame.Instance.f_SetLayer();
        });

    }

    public void f_BearPowerUp(bool isUpgrade, C_PowerUp poweUp)
    {
		GameObject PowerUp = poweUp.f_GetGO();
		if (isUpgrade)
		{


			for (int i = 0; i < C_GameData.Instance.ml_Bear.Count; i++)
			{
				// Applies to the first bear within 1.5 world units whose epoch matches the current
				// scene. If none matches, the power-up stays on screen and the flag stays set.
				if (Vector2.Distance(PowerUp.transform.position, C_GameData.Instance.ml_Bear[i].f_getGO().transform.position) <= 1.5f)
				{
					if (C_EpohaCwitch.Instance.m_CurentSceneCount == C_InitGame.Instance.f_GetToEpoha(C_GameData.Instance.ml_Bear[i].m_data.m_BearType))
					{
                        Vector3 posBear = C_GameData.Instance.ml_Bear[i].gameObject.transform.position;
                        // _particles is indexed by the power-up's type, so its order must follow
                        // the type numbering.
                        var prt = _particles[(int)poweUp._type];
                        prt.transform.position = new Vector3(posBear.x, posBear.y + 0.6f, posBear.z);
                        prt.Play();

                        // The upgrade value comes from the object's name, and int.Parse throws if
                        // that name isn't numeric.
                        C_GameData.Instance.ml_Bear[i].f_SetUpgrade(int.Parse(PowerUp.name));
						C_GameData.Instance.ml_AllObjectOnScene.Remove(poweUp.gameObject);

                        poweUp.ReturnToPool();
                        
						isPowerUpCreate = false;
						break;
					}
				}
			}
		}
    }
}
#region
[System.Serializable]
public class PowerUpInfo
{
    public UnityEngine.Sprite Crystal;
    public string name;
    public bool isShow;
}

[System.Serializable]
public class PowerUpSoundsInfo
{
    public List<string> _descr = new List<string>();
    public List<string> _applic = new List<string>();
}

#endregion
