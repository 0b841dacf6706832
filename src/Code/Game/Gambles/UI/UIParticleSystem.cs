/*
 * Plays or stops a particle system on command.
 */
using UnityEngine;

namespace Code.Game.Gambles.UI
{
    public class UIParticleSystem : MonoBehaviour
    {
        [SerializeField] private ParticleSystem particles;

        public void Play()
            => particles.Play();

        public void Stop()
            => particles.Stop();
    }
}
