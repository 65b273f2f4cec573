/*
 * Loads scene index 1 straight away in Start, and also starts a coroutine that loads it again
 * after 1.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour 
{

	void Start () 
    {
        SceneManager.LoadScene(1);
        StartCoroutine(FinishScene());
	}

    public IEnumerator FinishScene()
    {
        yield return new WaitForSeconds(1.5f);
        SceneManager.LoadScene(1);
    }
}
