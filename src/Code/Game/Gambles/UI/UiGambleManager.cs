/*
 * Switches the gamble screen's UI to match the states raised by the static
 * GambleManager.OnGambleStateChanged event. While it is active, it shows or hides the result
 * background and back button, shows results, and runs particles. On a win it also plays a coin
 * sound after a realtime delay.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Code.Game.Gambles.UI
{
    public class UiGambleManager : MonoBehaviour
    {
        [SerializeField] private ViewGambleResult viewGambleResult;
        [SerializeField] private GameObject viewGambleBG;
        [SerializeField] private GameObject viewBackButton;
        [SerializeField] private UIParticleSystem uiParticleSystem;
        
        [SerializeField] private AudioSource coinsSound;
        [SerializeField] private float coinsSoundDelay;

        private void OnEnable()
        {
            // The handler is tied to the static event only while this object is enabled, and is
            // removed in OnDisable.
            GambleManager.OnGambleStateChanged += OnGambleStateChanged;
            viewBackButton.SetActive(true);
        }
        
        private void OnDisable()
        {
            GambleManager.OnGambleStateChanged -= OnGambleStateChanged;
            // Hides the result background when the screen is disabled.
            viewGambleBG.SetActive(false);
        }
        
        private void OnGambleStateChanged(GambleState gambleState)
        {
            switch (gambleState)
            {
                // Gambling and Pause share one branch: the result background and back button are
                // hidden and any particles are stopped.
                case GambleState.Gambling:
                case GambleState.Pause:
                    viewGambleBG.SetActive(false);
                    viewBackButton.SetActive(false);
                    uiParticleSystem.Stop();
                    break;
                
                // Only a win plays particles and starts the delayed coin sound.
                case GambleState.Win:
                    viewGambleBG.SetActive(true);
                    viewBackButton.SetActive(true);
                    viewGambleResult.ShowResult(gambleState);
                    uiParticleSystem.Play();
                    StartCoroutine(PlayCoinsSound());
                    break;
                
                case GambleState.Lose:
                    viewGambleBG.SetActive(true);
                    viewBackButton.SetActive(true);
                    viewGambleResult.ShowResult(gambleState);
                    uiParticleSystem.Stop();
                    break;
                
                default:
                    // Any GambleState value not listed above throws instead of being ignored.
                    throw new ArgumentOutOfRangeException(nameof(gambleState), gambleState, null);
            }
        }

        private IEnumerator PlayCoinsSound()
        {
            // Realtime waiting means the delay still elapses when Time.timeScale is zero.
            yield return new WaitForSecondsRealtime(coinsSoundDelay);
            
            coinsSound.Play();
        }
    }
}
