/*
 * Starts a chosen level from the selection menu by beginning the scene load, hiding the selection
 * panel, showing the loading panel and passing the task index on.
 */
using UnityEngine;

public class SelectLevelController : MonoBehaviour
{

    public TaskManager LevelManager;
    public GameObject SelectPanel;
    public MenuPanelManager MenuManager;
    public Animator LoadingPanel;
    public LoadSceneController LoadSceneController;

    private void Start()
    {
    }
    private void Update()
    {
    }
    public void LoadLevelScenes(int taskIndex)
    {
        LoadSceneController.Load();
        SelectPanel.SetActive(false);
        MenuManager.OpenPanel(LoadingPanel);
        // The index reaches the task manager unchanged, after loading has begun and the loading
        // panel is open.
        LevelManager.SelectTask(taskIndex);
    }
}
