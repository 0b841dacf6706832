using UnityEngine;

public class MenuPanelManager : MonoBehaviour
{
    private Animator m_OpenPanel;

    /// <summary>
    /// Closes the panel opened before, then opens this one.
    /// </summary>
    public void OpenPanel(Animator panel)
    {
        if (m_OpenPanel != null)
        {
            m_OpenPanel.SetBool("Open", false);
            m_OpenPanel.gameObject.SetActive(false);
        }
        m_OpenPanel = panel;
        panel.gameObject.SetActive(true);
        panel.SetBool("Open", true);
    }
}
