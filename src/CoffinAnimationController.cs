using DG.Tweening;
using UnityEngine;

/// <summary>
/// The coffin an auto-created creature arrives in: it opens, hides, and the creature stands up.
/// </summary>
public class CoffinAnimationController : MonoBehaviour
{
	public float m_OpenTime = 1f;

	public void View()
	{
		gameObject.SetActive(true);
	}

	public void Spawn(C_Bear bear)
	{
		GetComponent<Animator>().SetTrigger("Open");
		DOVirtual.DelayedCall(m_OpenTime, () =>
		{
			gameObject.SetActive(false);
			bear.StandUp();
		});
	}
}
