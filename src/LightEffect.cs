/*
 * Each time the object is enabled, it plays a fixed FX sound and restarts its particle system from
 * the beginning; disabling stops the particles.
 */
using UnityEngine;
using OBTAVEL;

/// <summary> When Enable start animation </summary>
public class LightEffect : MonoBehaviour
{
    private ParticleSystem m_Particle;
    string tadam = "tadam4";

    /// <summary>
    /// Looks up the ParticleSystem once; later enables reuse the cached reference.
    /// </summary>
    void Init()
    {
        if (m_Particle == null)
            m_Particle = gameObject.GetComponent<ParticleSystem>();
    }

    private void OnEnable()
    {
        Init();

        AudioController.PlaySound(tadam, StreamGroup.FX);

        // Stopping first makes each enable restart the effect instead of continuing a run already
        // in progress.
        m_Particle.Stop();
        m_Particle.Play();
    }

    private void OnDisable()
    {
        m_Particle.Stop();
    }
}
