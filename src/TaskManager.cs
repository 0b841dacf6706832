using UnityEngine;

public class TaskManager : MonoBehaviour
{
    // Static, so the level scene still reads the task chosen in the menu.
    public static int SelectedTask;

    public void SelectTask(int taskIndex)
    {
        SelectedTask = taskIndex;
    }
}
