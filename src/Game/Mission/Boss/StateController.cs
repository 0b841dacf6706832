/*
 * Holds the boss's hit tracker.
 */
using UnityEngine;

namespace Game.Mission.Boss {
    public class StateController : MonoBehaviour
    {
        public HitEntity m_HitEntity;
    }
}
