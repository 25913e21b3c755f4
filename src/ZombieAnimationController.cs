using DG.Tweening;
using UnityEngine;

/// <summary>
/// Plays a creature's stand-up; the creature becomes active when it ends.
/// </summary>
public class ZombieAnimationController : MonoBehaviour
{
	public float m_StandUpTime = 1f;
	Tween m_Tween;

	public void StandUp(C_Bear bear)
	{
		GetComponent<Animator>().SetTrigger("StandUp");
		m_Tween = DOVirtual.DelayedCall(m_StandUpTime, bear.Activate);
	}

	public void Clear()
	{
		if (m_Tween != null)
		{
			m_Tween.Kill();
		}
		GetComponent<Animator>().SetTrigger("Idle");
	}
}
