/*
 * Opens and closes one panel object, and prepares a translucent black and a transparent white when
 * the component wakes.
 */
using UnityEngine;
using UnityEngine.UI;
public class SelectModePanelController : MonoBehaviour
{
    public GameObject panel; //面板
    public Image mask; //面板背景
    Color black;
    Color white;
    private void Awake()
    {
        black = Color.black;
        black.a = 0.7f;
        white = Color.white;
        white.a = 0;
    }
    public void SetPanel()
    {
        // A missing panel, or one that is already open, is left as it is.
        if (panel != null && !panel.activeSelf)
        {
            panel.SetActive(true);
        }
    }
    public void ClosePanel()
    {
        if (panel != null && panel.activeSelf)
        {
            panel.SetActive(false);
        }
    }
}
