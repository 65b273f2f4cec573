using UnityEngine;
using UnityEngine.SceneManagement;

public class ResetScene : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void ResetTheScene(string sceneName)
	{
		SceneManager.LoadScene (sceneName);
	}
}
