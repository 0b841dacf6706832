using UnityEngine;

namespace Game.Mission.Boss {
    [CreateAssetMenu(fileName = "OnHitDecision", menuName = "Mission/Boss/Decision/Create OnHitDecision", order = 1)]
    public class OnHitDecision : Decision
    {
        public float timeInterval = 0.2f;

        public override bool Decide(StateController controller)
        {
            return TakedDamage(controller);
        }

        bool TakedDamage(StateController controller)
        {
            // True for hits less than timeInterval seconds ago in scaled game time.
            return (Time.time - controller.m_HitEntity.m_LastHitTime) < timeInterval;
        }
    }
}
