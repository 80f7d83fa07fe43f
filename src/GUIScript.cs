/*
 * Shows on this object's GUIText either the recorded time from the camera's MainScript or the left
 * and right win counts.
 */
using UnityEngine;

public class GUIScript : MonoBehaviour
{
	MainScript mainScript;
	public Camera mainCamera;
	
	void Start ()
	{
		mainScript = mainCamera.GetComponent<MainScript>();
	}

	void Update ()
	{
	}

	void OnGUI()
	{
		if(mainScript.timeRecorded)
			guiText.text = "" + mainScript.time + "";
		else
			guiText.text = "Left" + mainScript.leftWon + "----------Right" + mainScript.rightWon ;
	}
}
