/*
 * Pushes m_Speed into the animator's "Speed" every frame. Once m_Die is set, no action may play.
 */
using UnityEngine;

namespace Game.Mission.Boss {
    public class BossAnimationController : MonoBehaviour
    {
        [SerializeField] Animator m_Animator;

        public bool m_Die;
        public float m_Speed;

        void Update()
        {
            m_Animator.SetFloat("Speed", m_Speed);
        }

        public bool CanPlayAction()
        {
            return !m_Die;
        }
    }
}
