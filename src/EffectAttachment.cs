/*
 * Drives a set of simple effects and particle systems through a view's life. OnViewInit
 * initializes the effects and stops and hides the particles. OnViewEnterEnd starts the effects and
 * plays each particle once, and OnViewExitBegin stops the effects and hides the particles again.
 */
using UnityEngine;
using System.Collections;
using SYVORIX.UIFrame;

public class EffectAttachment : MonoBehaviour, IAY_ViewAttachment
{
    [SerializeField]
    private ISimpleEffect[] m_OnEnterEffects = new ISimpleEffect[0];

    [SerializeField]
    private ParticleSystem[] m_OnEnterParticles = new ParticleSystem[0];

    void Start()
    {
    }

    private void OnViewInit()
    {
        foreach (var effect in m_OnEnterEffects)
        {
            effect.Init();
        }
        foreach (var particle in m_OnEnterParticles)
        {
            // Rewinding and stopping before hiding leaves each particle ready to replay from its
            // start.
            particle.time = 0;
            particle.Stop();
            particle.gameObject.SetActive(false);
        }
    }

    IEnumerator StopParticleOnComplete(ParticleSystem particle)
    {
        // Waits the particle's duration plus 0.05 seconds before stopping and hiding it, for
        // example 1.55 seconds for a 1.5-second system.
        yield return new WaitForSeconds(particle.duration + 0.05f);
        particle.Stop();
        particle.gameObject.SetActive(false);
    }

    private void OnViewEnterEnd()
    {
        foreach (var effect in m_OnEnterEffects)
        {
            effect.StartEffect();
        }
        foreach (var particle in m_OnEnterParticles)
        {
            // Activated first, because a particle on an inactive object cannot play.
            particle.gameObject.SetActive(true);
            particle.time = 0;
            particle.Play();
            StartCoroutine(StopParticleOnComplete(particle));
        }
    }

    private void OnViewExitBegin()
    {
        foreach (var effect in m_OnEnterEffects)
        {
            effect.StopEffect();
        }
        foreach (var particle in m_OnEnterParticles)
        {
            particle.Stop();
            particle.gameObject.SetActive(false);
        }
    }
}
