/*
 * Plays a gun effect by moving and aiming this object, then emitting one particle from each
 * particle system cached at startup.
 */
using UnityEngine;

namespace Game.Character.CharacterController
{
    public class GunSFX : MonoBehaviour
    {
        private ParticleSystem[] m_emmiters;

        protected void Awake()
        {
            // Collected once, so particle systems added as children later are never emitted.
            m_emmiters = GetComponentsInChildren<ParticleSystem>();
        }

        public void Emit(Vector3 pos, Vector3 direction)
        {
            // Placed before emitting so the new particles start from the given point.
            transform.position = pos;
            transform.forward = direction;
            foreach (var emitter in m_emmiters) {
                emitter.Emit(1);
            }
        }
    }
}
