using UnityEngine;

namespace Game.Vehicle
{
    /// <summary>
    /// Marks a car the player can drive.
    /// </summary>
    public class DrivableVehicle : MonoBehaviour
    {
    }
}
