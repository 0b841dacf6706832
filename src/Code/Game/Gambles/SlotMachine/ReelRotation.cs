using UnityEngine;

namespace Code.Game.Gambles.SlotMachine
{
    /// <summary>
    /// The 3D reel: turns until stopped or until `time` seconds pass, apart from the machine's own
    /// timer.
    /// </summary>
    public class ReelRotation : MonoBehaviour
    {
        [SerializeField] private Slot targetSlot;
        [SerializeField] private int rotationSpeed = 500;
        [SerializeField] private int time = 10;

        private float t;

        private bool isRotating;

        public void Rotate(Slot targetSlot)
        {
            this.targetSlot = targetSlot;

            t = 0;

            isRotating = true;
        }

        public void StopRotation()
        {
            isRotating = false;

            // The slot's id becomes the reel's angle about its x axis.
            transform.localRotation = Quaternion.Euler(targetSlot.GetId(), 0, 0);
        }

        private void Update()
        {
            if (!isRotating)
            {
                return;
            }

            // Unscaled time keeps the reel turning while timeScale is 0.
            t += Time.unscaledDeltaTime;

            if (t <= time)
            {
                // rotationSpeed degrees a second.
                transform.Rotate(rotationSpeed * Time.unscaledDeltaTime, 0, 0);
            }
            else
            {
                StopRotation();
            }
        }
    }
}
