/*
 * Writes the reward's money into the label, then shows the panel.
 */
using Game.GlobalComponent.Config;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI
{
    public class QuestCompleteUI : MonoBehaviour
    {
        [SerializeField]
        private Text m_RewardText;

        public void Show(UniversalReward reward)
        {
            m_RewardText.text = reward.Money.ToString();
            gameObject.SetActive(true);
        }
    }
}
