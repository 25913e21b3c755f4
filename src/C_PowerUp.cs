/*
 * A pooled, draggable item configured by type from C_PowerUpManager's tables: sprite, enum value
 * and two sound lists. Dragging raises OnMouseBDrag, which eases the item toward the pointer and
 * re-sorts scene depth. Releasing raises OnMouseBUp, which holds whatever other code attaches. The
 * first press ever for each enum value plays an application sound, and PlayerPrefs remembers it
 * across sessions. ReturnToPool restores the visuals, reparents the item and drops the release
 * handlers.
 */
using System;
using System.Collections.Generic;
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine;

public class C_PowerUp : MonoBehaviour
{
    private SpriteRenderer msr_Renderer;
    public int Type;
	public TypeCrystales _type;
    public Vector3 _startPos;
    public Transform poolParent;

	public event Action OnMouseBUp;
    public event Action OnMouseBDrag;
    public event Action OnReturnToPool;

    private List<string> _descrSounds = new List<string>();
    private List<string> _applicSounds = new List<string>();

    private void Start()
    {
        // Attached once in Start and kept through pool trips, since ReturnToPool clears only
        // OnMouseBUp.
        OnMouseBDrag += f_Move;
        OnMouseBDrag += C_InitGame.Instance.f_SetLayer;
    }

    private void f_PlaySoundDescription()
    {
        if (_descrSounds.Count > 0)
        {
            var i = UnityEngine.Random.Range(0, _descrSounds.Count);
            // Picks one description clip at random and plays it in the voice group at pitch 0.65;
            // with an empty list nothing plays.
            AudioControllerBase.Play(_descrSounds[i]).Group(StreamGroup.VOICE).Pitch(0.65f).Start();
        }
    }

    private void f_PlaySoundApplication()
    {
        if (_applicSounds.Count > 0)
        {
            var i = UnityEngine.Random.Range(0, _applicSounds.Count);
            OBTAVEL.AudioController.PlaySound(_applicSounds[i], StreamGroup.FX, 1f, false);
        }
    }

    public C_PowerUp f_Start(int type)
    {
        // Resets child 0 to the same height that SetPoolParent uses, so a reused item starts from
        // the same layout.
        transform.GetChild(0).localPosition = new Vector3(transform.GetChild(0).localPosition.x, 1.81f, transform.GetChild(0).localPosition.z);
        msr_Renderer = gameObject.transform.GetComponent<SpriteRenderer>();
        msr_Renderer.sprite = C_PowerUpManager.Instance.ml_PowerSlin[type];
        Type = type;
        name = type.ToString();
		// Type is assigned first because f_GetEnumType and both list builders index the manager's
		// tables by it.
		_type = f_GetEnumType ();
        _descrSounds = f_CreateListDescr();
        _applicSounds = f_CreateListApplic();
        return this;
    }

    public void SetPoolParent()
    {
        GetComponent<BoxCollider>().enabled = false;
        GetComponent<SpriteRenderer>().sortingOrder = 2;
        transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
        transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
        transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 1;
        transform.GetChild(0).localPosition = new Vector3(transform.GetChild(0).localPosition.x, 1.81f, transform.GetChild(0).localPosition.z);
        transform.parent = poolParent;
        transform.localPosition = Vector3.zero;
    }

    public void ReturnToPool()
    {
        SetPoolParent();
        // Release handlers are dropped so the next user of the pooled item attaches its own.
        OnMouseBUp = null;
        if (OnReturnToPool != null)
            OnReturnToPool();
    }
	public C_PowerUp f_GetItem()
	{
		return this;
	}

	public void f_Move()
	{
		// Eases toward the pointer by deltaTime * 10 of the gap each frame, a tenth at 100 fps and
		// all of it at 10 fps or below; z is kept.
		transform.position = Vector3.Lerp(transform.position,
		                                  new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x,
		             Camera.main.ScreenToWorldPoint(Input.mousePosition).y,transform.position.z),Time.deltaTime * 10);
	}
	public GameObject f_GetGO()
	{
		return gameObject;
	}
	public void f_ReturnToPos()
	{
		// Eases toward _startPos by the same per-frame fraction as f_Move, so it must be called
		// each frame to arrive.
		transform.position = Vector3.Lerp(transform.position,_startPos,Time.deltaTime * 10);
	}
	public int f_getID()
	{
		return Type;
	}

	void OnMouseDrag()
	{
		// Start's subscriptions keep this event non-null once Start has run.
		OnMouseBDrag();
	}
	void OnMouseDown()
	{
        // The key is the enum name, so each value plays its application sound once across all
        // items and sessions.
        if (!PlayerPrefs.HasKey(_type.ToString()))
        {
            PlayerPrefs.SetInt(_type.ToString(), 1);
            f_PlaySoundApplication();
        }
	}
	void OnMouseUp()
	{
		// A handler must be attached again after each ReturnToPool, since that sets this event to
		// null.
		OnMouseBUp();
	}

	public TypeCrystales f_GetEnumType()
	{
		return C_PowerUpManager.Instance._types[Type];
	}

    public List<string> f_CreateListDescr()
    {
        // Returns the manager's own list, which is a reference type, so the item and the manager
        // share it.
        return C_PowerUpManager.Instance._soundsInfo[Type]._descr;
    }

    public List<string> f_CreateListApplic()
    {
        return C_PowerUpManager.Instance._soundsInfo[Type]._applic;
    }
}
