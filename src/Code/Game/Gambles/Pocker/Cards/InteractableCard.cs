using UnityEngine;

namespace Code.Game.Gambles.Pocker.Cards {
    /// <summary>
    /// A table card's hold, set by its Toggle, and its backside.
    /// </summary>
    public class InteractableCard : MonoBehaviour {
        [SerializeField] private GameObject backside;

        private bool isSelected;

        public bool IsSelected() {
            return isSelected;
        }

        public void SetSelected(bool isSelected) {
            this.isSelected = isSelected;
        }

        public void SetBacksideActive(bool isActive) {
            backside.SetActive(isActive);
        }
    }
}
