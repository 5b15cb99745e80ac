/*
 * Keeps its GameObject alive when new scenes load.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
	
	
	
	private bool loading = true;

	void Awake ()
	{
		DontDestroyOnLoad (gameObject);
	}
	
	void Update ()
	{
		
	}
}
