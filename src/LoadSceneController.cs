/*
 * Loads the configured scene after a delay, through the attached async loader if present,
 * otherwise directly after applying the menu state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadSceneController : MonoBehaviour
{
    /// <summary>
    /// The first instance to wake keeps this slot; later ones don't replace it.
    /// </summary>
    public static LoadSceneController _instance;
    public Constants.Scenes SceneToLoad;
    public Constants.MenuState MenuState;
    public AsyncSceneLoader Loader;
    public float Delay;

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    public void Load()
    {
        // Invoke finds DelayLoad by name, so renaming it breaks this call.
        Invoke("DelayLoad", Delay);
    }

    private void DelayLoad()
    {
        if (Loader)
        {
            Loader.LoadScene(SceneToLoad.ToString());
        }
        else
        {
            if (MenuState != Constants.MenuState.None)
                MApplication.MenuState = MenuState;
            SceneManager.LoadScene(SceneToLoad.ToString());
        }
    }
}
