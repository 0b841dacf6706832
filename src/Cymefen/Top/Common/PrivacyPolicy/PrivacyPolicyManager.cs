/*
 * Shows a privacy policy screen until it is accepted: if acceptance was stored earlier, Awake
 * loads the main scene at once; otherwise the buttons open the policy link, accept it or quit the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Cymefen.Top.Common.PrivacyPolicy
{
	public class PrivacyPolicyManager : MonoBehaviour
	{
		[SerializeField]
		private string privacyPolicyAcceptedKey = "PrivacyPolicyAcceptedKey";
		[SerializeField]
		private string mainSceneName = "Menu";
		[SerializeField]
		private string policyLink = string.Empty;

		private void Awake()
		{
			if (PrivacyPolicyPrefs.GetBool(privacyPolicyAcceptedKey))
			{
				LoadMainScene();
			}
		}

		public void ShowPrivatePolicyClicked()
		{
			Application.OpenURL(policyLink);
		}

		public void AcceptButtonClicked()
		{
			// The flag is stored before the scene loads, so later launches skip this screen.
			PrivacyPolicyPrefs.SetBool(privacyPolicyAcceptedKey, true);
			LoadMainScene();
		}

		public void CloseButtonClicked()
		{
			Application.Quit();
		}

		private void LoadMainScene()
		{
			SceneManager.LoadScene(mainSceneName);
		}
		
		private static class PrivacyPolicyPrefs
		{
			public static void SetBool(string key, bool state)
			{
				PlayerPrefs.SetInt(key, state ? 1 : 0);
			}

			public static bool GetBool(string key)
			{
				// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install reads as not
				// accepted.
				return PlayerPrefs.GetInt(key) == 1;
			}
		}
	}
}
