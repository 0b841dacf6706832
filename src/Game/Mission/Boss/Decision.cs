/*
 * Boss AI tests, asked a yes or no question against a controller.
 */
using UnityEngine;

namespace Game.Mission.Boss {
    public abstract class Decision : ScriptableObject
    {
        public abstract bool Decide(StateController controller);
    }
}
