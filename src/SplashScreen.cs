/*
 * Shows a green loading banner and, after timeSeconds, switches to the main menu.
 */
using UnityEngine;
using System.Collections;

public class SplashScreen : MonoBehaviour {

	public float timeSeconds;
	public bool timeLoad;
	void Start () {
		timeLoad = false;
		StartCoroutine(time());
	}

	void Update () {
		// Once the timer sets the flag, the load is requested on each frame until the scene
		// changes.
		if (timeLoad) {
			Application.LoadLevel("main_menu");
				}
		}

	void OnGUI () {
		GUI.color = Color.green;
		GUI.skin.box.fontSize = 100;
		GUI.skin.box.alignment = TextAnchor.MiddleCenter;
		GUI.skin.box.fontStyle = FontStyle.Bold;
		GUI.Box (new Rect(350,200,Screen.width/2-100,Screen.height/2-100), "LOADING...");
	}
	/// <summary>
	/// Waits the configured delay, then raises the flag that Update acts on.
	/// </summary>
	IEnumerator time(){
	yield return new WaitForSeconds(timeSeconds);
	timeLoad = true;
}
}
