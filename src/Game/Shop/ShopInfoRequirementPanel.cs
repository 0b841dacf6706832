/*
 * Fades and slides in a panel that lists the VIP level and player level a shop item still needs.
 * ShowItemRequirement fills the requirement rows and picks the target state. Each frame, Update
 * moves a progress value toward that state, maps it through the alpha curve and passes it to
 * SetAnimationProgress. The two jump methods open the matching shop panels.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Character;

namespace Game.Shop {
	public class ShopInfoRequirementPanel : MonoBehaviour {
		enum AnimationState { HIDE, SHOW }
		AnimationState m_State;

		/* OVEVERIEW */
		[SerializeField]
		private GameObject m_Panel;
		[SerializeField]
		private CanvasGroup m_CanvasPanel;

		[SerializeField]
		private float m_AnimationSpeed = 1f;

		[SerializeField]
		private GameObject m_SeparatorObject;

		[SerializeField]
		private GameObject m_VIPObject;
		[SerializeField]
		private Text m_VIPText;

		[SerializeField]
		private GameObject m_LvlObject;
		[SerializeField]
		private Text  m_LvlText;

		
		[SerializeField]
		private AnimationCurve m_AlphaCurve;

		private float m_AnimaitonProgress = 0f;

		void OnEnable() {
			m_AnimaitonProgress = 0;
		}

		/// <summary>
		/// Uses unscaled time so the fade still runs when the time scale is zero; because the bound
		/// is checked before each step, progress can end one step beyond 0 or 1.
		/// </summary>
		private void Update() {
			switch (m_State) {
				case AnimationState.HIDE:
					if(m_AnimaitonProgress >= 0)
						m_AnimaitonProgress -= m_AnimationSpeed * Time.unscaledDeltaTime;
					break;
				case AnimationState.SHOW:
					if(m_AnimaitonProgress <= 1)
						m_AnimaitonProgress += m_AnimationSpeed * Time.unscaledDeltaTime;
					break;
			}

			SetAnimationProgress(m_AlphaCurve.Evaluate(m_AnimaitonProgress));
		}
		
		private void SetAnimationProgress(float value) {
			m_CanvasPanel.alpha = value;
			m_CanvasPanel.blocksRaycasts = (value > 0);

			Vector3 offset = Vector3.zero;
			// At value 0 the panel sits 50 units up and at 1 it rests at the origin, so showing
			// slides it down into place.
			offset.y = 50 * (1 - value);
			m_Panel.transform.localPosition = offset;
		}


		public void JumpToVIP()
		{
			ShopManager.Instance.ActivateVipPanel(true);
		}


		public void JumpToExp()
		{
			ShopManager.Instance.ActivateLevelPanel(true);
		}

				
		bool vipLow = false;
		bool levelLow = false;

		public void ShowItemRequirement(Items.GameItem item, bool isAvailable) {
			vipLow = false;
			levelLow = false;
			
			// For an available item the panel only starts hiding; the rows keep their last text
			// and visibility.
			if(isAvailable) {
				m_State = AnimationState.HIDE;
				return;
			}

			
			if(item.ShopVariables.VipLvl > PlayerInfoManager.VipLevel) {
				vipLow = true;

				m_VIPText.text = "VIP - " + item.ShopVariables.VipLvl;
				
				m_VIPObject.SetActive(true);
			} else { 
				m_VIPObject.SetActive(false);
			}

	
			if(item.ShopVariables.playerLvl > PlayerInfoManager.Level) {
				levelLow = true;

				m_LvlText.text = "LVL - " + item.ShopVariables.playerLvl;

				m_LvlObject.SetActive(true);
			} else { 
				m_LvlObject.SetActive(false);
			}
			

			m_State = (vipLow || levelLow) ? AnimationState.SHOW : AnimationState.HIDE;

			// The separator appears only when both the VIP and level rows are shown.
			m_SeparatorObject.SetActive(vipLow && levelLow);
		} 
	}
}
