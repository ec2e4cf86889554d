/*
 * Keeps the splash scene on screen for five seconds after start, then loads the scene named
 * 1.MainMenu through a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(ChangeScene("1.MainMenu"));
    }
    IEnumerator ChangeScene(string SceneName)
    {
        Debug.Log("call");
        yield return new WaitForSeconds(5f);
        SceneManager.LoadScene(SceneName);

    }
}
