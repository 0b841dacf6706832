/*
 * The loading overlay for video ads, showing one language view or neither.
 */
using UnityEngine;

public class LoadingVideoAdsProcess : MonoBehaviour
{
    public GameObject cnView;
    public GameObject enView;

    private static LoadingVideoAdsProcess _instance;

    public static LoadingVideoAdsProcess Instance
    {
        get
        {
            // Unity's == treats a destroyed object as null, so a destroyed instance is replaced by
            // a new copy of loadingAdPref.
            if (_instance == null)
            {
                _instance = Instantiate(CytarenSdk.Instance.loadingAdPref);
            }
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
    }

    public void ProcessLoadingResult(bool show, bool isCn)
    {
        cnView.SetActive(show && isCn);
        enView.SetActive(show && !isCn);
    }
}
