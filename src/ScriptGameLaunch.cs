using UnityEngine;
using System.Collections;

/// <summary>
/// Splash screen that switches to "SceneGame" after loadingTime seconds.
/// </summary>
public class ScriptGameLaunch : MonoBehaviour {

	public int loadingTime=2;

	// Use this for initialization
	void Start () {
		StartCoroutine(changeScene(loadingTime));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	IEnumerator changeScene(int time){
		yield return new WaitForSeconds(time);
		// The scene name must match a scene added to the build settings.
		Application.LoadLevel("SceneGame");
	}
}
