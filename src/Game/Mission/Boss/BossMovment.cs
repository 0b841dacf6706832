/*
 * Drives a boss through a NavMeshAgent. Rotation, new destinations and stopping are all gated on
 * the animation controller's death flag and its CanPlayAction result. Every frame, the agent's
 * desired speed is copied into the animation controller, and the agent's remaining distance,
 * stopping distance and path state are exposed to other code.
 */
using UnityEngine;

namespace Game.Mission.Boss {
    public class BossMovment : MonoBehaviour
    {
        [SerializeField] BossAnimationController m_BossAnimationController;
        [SerializeField] UnityEngine.AI.NavMeshAgent m_NavMeshAgent;
        [SerializeField] float m_SpeedModifier = 1f;



        internal float remainingDistance
        {
            get
            {
                return m_NavMeshAgent.remainingDistance;
            }
        }

        internal float stoppingDistance
        {
            get
            {
                return m_NavMeshAgent.stoppingDistance;
            }
        }

        internal void Rotate(float xAngle, float yAngle, float zAngle, bool actionControl = true)
        {
            // A dead boss never rotates; passing actionControl as false skips only the
            // CanPlayAction check.
            if (m_BossAnimationController.m_Die || actionControl && (!m_BossAnimationController.CanPlayAction()))
                return;

            transform.Rotate(xAngle, yAngle, zAngle);
        }

        internal void RotateToTarget(Vector3 target, float speed, bool actionControl = true)
        {
            if (m_BossAnimationController.m_Die || actionControl && (!m_BossAnimationController.CanPlayAction()))
                return;

            Vector3 dir = target - transform.position;

            // Speed is the largest angle in radians turned per call, and a magnitude delta of zero
            // keeps the forward vector's unit length.
            Vector3 newDir = Vector3.RotateTowards(transform.forward, dir, speed, 0.0f);

            transform.rotation = Quaternion.LookRotation(newDir);

        }

        internal bool pathPending
        {
            get
            {
                return m_NavMeshAgent.pathPending;
            }
        }

        internal void SetDestination(Vector3 position)
        {

            if (m_BossAnimationController.CanPlayAction() && !m_BossAnimationController.m_Die)
                m_NavMeshAgent.SetDestination(position);

        }

        internal void SetActiveAgent(bool active)
        {
            m_NavMeshAgent.enabled = active;
        }


        
        void Update()
        {
            // For example, a desired speed of 3 with a modifier of 1.5 gives an animation speed of
            // 4.5.
            m_BossAnimationController.m_Speed = m_NavMeshAgent.desiredVelocity.magnitude * m_SpeedModifier;
        }

        internal void Stoping(bool stopMove)
        {
            // The agent stays stopped while actions are blocked or the boss is dead, even when
            // stopMove is false.
            m_NavMeshAgent.isStopped = stopMove || !m_BossAnimationController.CanPlayAction() || m_BossAnimationController.m_Die;
        }
    }
}
