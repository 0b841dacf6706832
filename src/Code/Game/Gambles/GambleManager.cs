/*
 * Base for a minigame manager: StartMiniGame shows the minigame UI, spawns the gamble object once,
 * loads Money from Currency and then moves the camera to face it. While enabled, it forwards each
 * combination from the static Gamble.OnGambleCombinationDefined event to the subclass's
 * OnGambleCombinationDefined. Disabling it hides the UI, destroys the spawned gamble and
 * unsubscribes. Both static events are shared by every manager instance.
 */
using System.Collections;
using System.Collections.Generic;
using Game.Character;
using UnityEngine;

namespace Code.Game.Gambles {
    public abstract class GambleManager : MonoBehaviour {
        public static event GambleMoneyChanged OnGambleMoneyChanged;
        public static event GambleStateChanged OnGambleStateChanged;

        [SerializeField] protected GameObject MinigameUi;
        [SerializeField] protected int Money;
        [SerializeField] protected Gamble gamble;

        private int currentBetPrizePairIndex = -1;
        private GambleState currentGambleState;
        protected Gamble GambleInst;

        public abstract void MakeAMove();

        protected abstract void OnGambleCombinationDefined(ICombination combination);

        protected void CallEvent(int money) {
            OnGambleMoneyChanged?.Invoke(money);
        }

        public GambleState GetCurrentGambleState() {
            return currentGambleState;
        }

        public virtual void StartMiniGame() {
            MinigameUi.SetActive(true);

            if (GambleInst == null)
                GambleInst = Instantiate(gamble, new Vector3(0, 300, 3.4f), Quaternion.Euler(0, 180, 0));

            Money = Currency.GetValue();
            StartCoroutine(ChangeCameraTransform());
        }

        private static IEnumerator ChangeCameraTransform() {
            yield return new WaitForSecondsRealtime(0.1f);
            CameraManager.Instance.UnityCamera.transform.position = new Vector3(0, 300, 0);
            CameraManager.Instance.UnityCamera.transform.rotation = Quaternion.Euler(0, 0, 0);
        }

        protected virtual void OnEnable() {
            Gamble.OnGambleCombinationDefined += OnGambleCombinationDefined;
            // Setting the field directly raises no OnGambleStateChanged event; only SetGambleState
            // notifies listeners.
            currentGambleState = GambleState.Gambling;
        }

        protected virtual void OnDisable() {
            MinigameUi.SetActive(false);

            if (GambleInst != null) Destroy(GambleInst.gameObject);

            Gamble.OnGambleCombinationDefined -= OnGambleCombinationDefined;
        }


        protected virtual void SetGambleState(GambleState gambleState) {
            currentGambleState = gambleState;
            OnGambleStateChanged?.Invoke(currentGambleState);
        }
    }
}
