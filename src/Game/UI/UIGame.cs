/*
 * Holds the quest-complete UI; the last instance awoken wins.
 */
using UnityEngine;

namespace Game.UI
{
    public class UIGame : MonoBehaviour
    {
        public static UIGame Instance { get; private set; }

        public QuestCompleteUI questCompleteUI;

        private void Awake()
        {
            Instance = this;
        }
    }
}
