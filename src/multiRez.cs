using UnityEngine;

public class multiRez : MonoBehaviour
{
    void Awake() 
    {
        // Keeps the screen awake so the idle game stays visible while coins accumulate.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
    void Start()
    {
        Camera.main.aspect = 9f/16f; // your aspect width and height
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
