/*
 * Shows the win view only on Win and the lose view only on Lose. Gambling and Pause hide both.
 */
using UnityEngine;

namespace Code.Game.Gambles.UI
{
    public class ViewGambleResult : MonoBehaviour
    {
        [SerializeField] private GameObject winView;
        [SerializeField] private GameObject loseView;

        public void ShowResult(GambleState gambleState)
        {
            winView.SetActive(gambleState == GambleState.Win);
            loseView.SetActive(gambleState == GambleState.Lose);
        }
    }
}
