/*
 * The view for one in-app offer. It exposes the buy button's click event for subscribers, toggles
 * the button and its bonus and price labels, and can hide its content for a delay in real time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Game.IAP
{
    /// <summary>
    /// One offer of the in-app list.
    /// </summary>
    public class InAppView : MonoBehaviour
    {
        [SerializeField]
        private Button m_BuyButton;

        [SerializeField]
        private GameObject m_BonusLabel;

        [SerializeField]
        private GameObject m_PriceLabel;

        [SerializeField]
        private GameObject m_Content;

        public Button.ButtonClickedEvent OnBuyClick
        {
            get
            {
                // This is the button's own event, so listeners added here live on the button.
                return m_BuyButton.onClick;
            }
        }

        public void SetInteractable(bool interactable)
        {
            m_BuyButton.interactable = interactable;
        }

        public void SetActiveBonusLabel(bool active)
        {
            m_BonusLabel.SetActive(active);
        }

        public void SetActivePriceLabel(bool active)
        {
            m_PriceLabel.SetActive(active);
        }

        /// <summary>
        /// Hides the content and shows it again after that many seconds of real time.
        /// </summary>
        public void SetActivationDelay(float delay)
        {
            m_Content.SetActive(false);
            // Each call starts its own coroutine, so the shortest pending delay shows the content
            // first. Deactivating the object stops the coroutine and leaves the content hidden.
            StartCoroutine(ActivateContent(delay));
        }

        private IEnumerator ActivateContent(float delay)
        {
            // Real-time waiting ignores Time.timeScale, so the delay also runs while the game is
            // paused.
            yield return new WaitForSecondsRealtime(delay);
            m_Content.SetActive(true);
        }
    }
}
