/*
 * Shows the splash for 1.5 seconds: Start starts a coroutine that then loads scene index 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour 
{

	void Start () 
    {
        StartCoroutine(FinishScene());
	}

    public IEnumerator FinishScene()
    {
        yield return new WaitForSeconds(1.5f);
        SceneManager.LoadScene(1);
    }
}
