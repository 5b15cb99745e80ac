/*
 * Keeps the most recent event strings and draws them, newline-joined, in a text area filling the
 * bottom third of the screen.
 */
using UnityEngine;

using System.Collections.Generic;

public class PlayerLog : MonoBehaviour
{
	private List<string> Eventlog=new List<string>();
	private string guiText=string.Empty;
	public 	int maxLines = 10;

	void OnGUI()
	{
		GUI.Label(new Rect(0,Screen.height-(Screen.height/3),Screen.width,Screen.height/3),guiText,GUI.skin.textArea);
	}
	
	public void AddEvent(string eventString)
	{
		Eventlog.Add(eventString);
		// Removes one oldest entry per add, so a full log stays at maxLines.
		if(Eventlog.Count>maxLines)
		{
			Eventlog.RemoveAt(0);
		}
		
		guiText=string.Empty;
		foreach(string s in Eventlog)
		{
			guiText+=s;
			guiText+="\n";
		}
	}
}
