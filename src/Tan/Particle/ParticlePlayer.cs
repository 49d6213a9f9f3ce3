/*
 * Turns a particle effect on and off gracefully. Starting reactivates its object and restores the
 * emission rate captured at wake. Stopping zeroes emission and schedules deactivation after one
 * particle lifetime, so particles already emitted can finish. Starting again cancels a pending
 * deactivation.
 */
using UnityEngine;

namespace Tan.Particle
{
    public class ParticlePlayer : MonoBehaviour
    {
        public ParticleSystem particle;
        /// <summary>
        /// Module structs are handles into the particle system, so assigning through these cached
        /// copies changes the live system.
        /// </summary>
        private ParticleSystem.MainModule mainModule;
        private ParticleSystem.EmissionModule emissionModule;
        private float savedRateOverTime;

        private void Awake()
        {
            mainModule = particle.main;
            emissionModule = particle.emission;
            savedRateOverTime = emissionModule.rateOverTime.constant;
        }

        public void StartSimulation()
        {
            if (IsInvoking("DeactivateParticle"))
            {
                CancelInvoke("DeactivateParticle");
            }

            particle.gameObject.SetActive(true);
            emissionModule.rateOverTime = savedRateOverTime;
        }

        public void StopSimulation()
        {
            emissionModule.rateOverTime = 0;

            if (IsInvoking("DeactivateParticle"))
            {
                CancelInvoke("DeactivateParticle");
            }
            // With a constant start lifetime of 2, the object deactivates 2 s after emission
            // stops; a restart within that window cancels it.
            Invoke("DeactivateParticle", mainModule.startLifetime.constant);
        }

        public void DeactivateParticle()
        {
            particle.gameObject.SetActive(false);
        }
    }
}
