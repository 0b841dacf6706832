/*
 * Raises the serialized event when a collider with a CharacterSensor enters this trigger.
 */
using Game.Character;
using UnityEngine;
using UnityEngine.Events;

namespace Code.Game.Character.CharacterController
{
    public class PlayerDetector : MonoBehaviour
    {
        [SerializeField]
        private UnityEvent onCharacterEnter;

        private void OnTriggerEnter(Collider other)
        {
            if (IsPlayer(other))
                onCharacterEnter?.Invoke();
        }

        /// <summary>
        /// Unity's object-to-bool conversion makes this true only when the component exists.
        /// </summary>
        public static bool IsPlayer(Collider other)
            => other.GetComponent<CharacterSensor>();
    }
}
