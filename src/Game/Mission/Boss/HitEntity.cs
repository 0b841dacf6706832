using UnityEngine;

namespace Game.Mission.Boss {
    public class HitEntity : MonoBehaviour
    {
        // Time.time of the last hit taken.
        public float m_LastHitTime;
    }
}
