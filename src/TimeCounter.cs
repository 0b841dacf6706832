/*
 * Adds Time.deltaTime, which is scaled, to a total on every frame and logs it; Awake stores this
 * instance in a static field.
 */
using UnityEngine;

public class TimeCounter : MonoBehaviour
{
    public static TimeCounter instance;

    private float CountedTime { get; set; }
    
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        CountedTime += Time.deltaTime;
        Debug.Log(CountedTime);
    }

    private void Awake()
    {
        instance = this;
    }
}
