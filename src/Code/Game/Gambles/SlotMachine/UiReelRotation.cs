/*
 * Animates one UI reel. Rotate stores the target slot, resets the timer and plays the AudioSource
 * on the same GameObject. Update then scrolls the panel until time seconds of unscaled time pass.
 * StopRotation snaps the panel to a position taken from the target slot's id and puts the six
 * symbol images back where Start found them.
 */
using UnityEngine;

namespace Code.Game.Gambles.SlotMachine
{
    public class UiReelRotation : MonoBehaviour
    {
        [SerializeField] private RectTransform scrollingPanel;
        [SerializeField] private Slot targetSlot;
        [SerializeField] private RectTransform diamondUi;
        [SerializeField] private RectTransform cherryUi;
        [SerializeField] private RectTransform sevenUi;
        [SerializeField] private RectTransform lemonUi;
        [SerializeField] private RectTransform horseshoeUi;
        [SerializeField] private RectTransform heartUi;
        [SerializeField] private int rotationSpeed = 500;
        [SerializeField] private int time = 10;

        private Vector2 defaultDiamondUi;
        private Vector2 defaultCherryUi;
        private Vector2 defaultSevenUi;
        private Vector2 defaultLemonUi;
        private Vector2 defaultHorseshoeUi;
        private Vector2 defaultHeartUi;

        /// <summary>
        /// Unscaled seconds since the last Rotate call, compared against time in Update.
        /// </summary>
        private float t;

        private bool isRotating;

        public void Rotate(Slot targetSlot)
        {
            this.targetSlot = targetSlot;

            t = 0;

            isRotating = true;
        
            GetComponent<AudioSource>().Play();
        }

        public void StopRotation()
        {
            isRotating = false;
        
            // The panel's y becomes the negative of GetId(), so each id maps directly to a
            // vertical offset.
            scrollingPanel.anchoredPosition = new Vector2(0,  -targetSlot.GetId());
        
            // Restores the symbol positions captured in Start, so Start must have run before any
            // stop.
            diamondUi.anchoredPosition = defaultDiamondUi;
            cherryUi.anchoredPosition = defaultCherryUi;
            sevenUi.anchoredPosition = defaultSevenUi;
            lemonUi.anchoredPosition = defaultLemonUi;
            horseshoeUi.anchoredPosition = defaultHorseshoeUi;
            heartUi.anchoredPosition = defaultHeartUi;

            GetComponent<AudioSource>().Stop();
        }

        public Slot GetTargetSlot()
        {
            return targetSlot;
        }

        private void Start()
        {
            defaultDiamondUi = diamondUi.anchoredPosition;
            defaultCherryUi = cherryUi.anchoredPosition;
            defaultSevenUi = sevenUi.anchoredPosition;
            defaultLemonUi = lemonUi.anchoredPosition;
            defaultHorseshoeUi = horseshoeUi.anchoredPosition;
            defaultHeartUi = heartUi.anchoredPosition;
        }

        private void Update()
        {
            if(!isRotating)
            {
                return;
            }
            
            // Unscaled time keeps the reel moving even when Time.timeScale is zero, matching the
            // realtime wait in the slot machines.
            t += Time.unscaledDeltaTime;

            // With time = 10 the panel still moves at t = 10.0, and the first frame after that
            // stops the reel.
            if (t <= time)
            {
                var position = scrollingPanel.anchoredPosition;
            
                // The step is rotationSpeed units per frame with no delta-time scaling, so the
                // distance covered depends on frame rate.
                position = new Vector2(position.x, position.y + rotationSpeed);

                scrollingPanel.anchoredPosition = position;
            }
            else
            {
                // Clears isRotating, so every later frame returns early until Rotate is called
                // again.
                StopRotation();
            }
        }
    }
}
