/*
 * Swaps two objects as this one passes triggers tagged QuestPoint: entering shows the first and
 * hides the second. On exactly the second exit the swap reverses, and count never resets.
 */
using UnityEngine;

public class RespawnObject : MonoBehaviour
{
    public GameObject gameObject1;
    public GameObject gameObject2;
    int count;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "QuestPoint")
        {
            gameObject1.SetActive(true);
            gameObject2.SetActive(false);

        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.tag == "QuestPoint")
        {
            count++;
            Debug.Log("<color=yellow>!!!!!!!!!!</color>");
            if(count == 2)
            {
                gameObject1.SetActive(false);
                gameObject2.SetActive(true);
            } 
        }
    }
}
