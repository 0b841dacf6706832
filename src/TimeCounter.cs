using UnityEngine;

public class TimeCounter : MonoBehaviour
{
    public static TimeCounter instance;

    private float Time_C { get; set; }
    
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Time.deltaTime is scaled, so the count stops while Time.timeScale is zero.
        Time_C += Time.deltaTime;
        Debug.Log(Time_C);
    }

    private void Awake()
    {
        instance = this;
    }
}
