using UnityEngine;

namespace Game.Character
{
    /// <summary>
    /// Marks the player's collider.
    /// </summary>
    public class CharacterSensor : MonoBehaviour
    {
    }
}
