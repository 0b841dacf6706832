/*
 * Tracks bought items in PlayerPrefs and toggles the VIP and level panels.
 */
using UnityEngine;
using Game.Items;

namespace Game.Shop {
	public class ShopManager : MonoBehaviour {
		public static ShopManager Instance { get; private set; }

		// Followed by the item's ID; 1 marks it bought.
		const string BoughtKey = "BoughtItem_";

		[SerializeField]
		private GameObject m_VipPanel;
		[SerializeField]
		private GameObject m_LevelPanel;

		void Awake() {
			Instance = this;
		}

		public bool BoughtAlredy(GameItem item) {
			// A missing key reads 0, so an item never bought returns false. Item 7 reads
			// "BoughtItem_7".
			return PlayerPrefs.GetInt(BoughtKey + item.ID) == 1;
		}

		public void ActivateVipPanel(bool active) {
			m_VipPanel.SetActive(active);
		}

		public void ActivateLevelPanel(bool active) {
			m_LevelPanel.SetActive(active);
		}
	}
}
