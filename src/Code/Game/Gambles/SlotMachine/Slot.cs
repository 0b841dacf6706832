using UnityEngine;

namespace Code.Game.Gambles.SlotMachine
{
    /// <summary>
    /// A reel symbol; the id also places it on the reel.
    /// </summary>
    public class Slot : ScriptableObject
    {
        [SerializeField] private int id;

        public int GetId()
            => id;
    }
}
