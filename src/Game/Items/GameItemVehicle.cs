/*
 * An item that carries a vehicle prefab.
 */
using UnityEngine;

namespace Game.Items
{
    public class GameItemVehicle : GameItem
    {
        public GameObject VehiclePrefab;
    }
}
