/*
 * Builds a store panel with one free-reward entry, clickable only while the helpful-ads manager
 * reports it ready. Enabling rebuilds the panel, Update polls readiness on a throttled timer, and
 * a click asks the manager for free gems and re-reads readiness in its callback.
 */
using DG.Tweening;
using Game.GlobalComponent.HelpfulAds;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game.IAP
{
    public class InappViewController : MonoBehaviour
    {
        private enum AnimationState
        {
            NONE,
            SHOWREWARD,
            SHOWINAPPS
        }

        [SerializeField]
        private AudioSource m_AudioClick;

        [SerializeField]
        private InAppView m_ViewObject;

        [SerializeField]
        private InAppView m_RewardViewObject;

        private float m_LastCheckTime;

        private bool m_RewardReady;

        private List<InAppView> m_Records;

        private InAppView m_RewardRecord;

        [SerializeField]
        private Transform m_RecordsHolder;

        [Header("Reward prefs")]
        [SerializeField, Range(1f, 5f)]
        private float m_DelayRewardCheck = 1f;

        private void OnEnable()
        {
            CreateView();
            // Zero puts the first poll on the next Update, because unscaled time is already past
            // it.
            m_LastCheckTime = 0f;
        }

        private void Update()
        {
            if (m_LastCheckTime < Time.unscaledTime)
            {
                // Unscaled time keeps polling while timeScale is zero; with a delay of 1 at time
                // 10.2, the next poll follows 11.2.
                m_LastCheckTime = Time.unscaledTime + m_DelayRewardCheck;
                m_RewardReady = RewardAvailable();
            }
            // Applied every frame from the cached flag, even between polls.
            m_RewardRecord.SetInteractable(m_RewardReady);
        }

        private void CreateView()
        {
            m_Records = new List<InAppView>();

            m_RewardRecord = null;

            m_RecordsHolder.DestroyChildrens();
            m_RewardRecord = Instantiate(m_RewardViewObject, m_RecordsHolder);
            m_RewardRecord.SetActiveBonusLabel(false);
            m_RewardRecord.SetActivePriceLabel(false);
            m_RewardRecord.OnBuyClick.AddListener(ShowReward);
            m_RewardRecord.SetActivationDelay(0.0f);
        }

        private void ShowReward()
        {
            HelpfullAdsManager.Instance.OfferAssistance(HelpfullAdsType.FreeGems, Refresh);
            m_AudioClick.Play();
        }

        private void Refresh(bool any)
        {
            // The callback argument is ignored; readiness is queried again.
            m_RewardReady = RewardAvailable();
        }

        public bool RewardAvailable()
        {
            return HelpfullAdsManager.Instance.IsReady;
        }
    }
}
