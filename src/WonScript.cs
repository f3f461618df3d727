/*
 * Shows the win screen: it updates the high score from the current score, then displays both
 * scores and a button back to the menu.
 */
using UnityEngine;

public class WonScript : MonoBehaviour {
	public int x;
	public GUIStyle guiS;

	// Use this for initialization
	void Start () {
		// The high score is only replaced when it is beaten; for example, 5 against 3 becomes 5,
		// while 2 against 3 stays 3.
		if (GameManager.currentScore > GameManager.highScore){
			GameManager.highScore = GameManager.currentScore;
		}
		x = GameManager.highScore;
	}
	void OnGUI(){
		GUILayout.BeginArea (new Rect (100,100,Screen.width/2-100,Screen.height/2-100));
		GUILayout.Box ("High Score:" + x,guiS);
		GUILayout.Box ("Your Score:" + GameManager.currentScore,guiS);
		if(GUILayout.Button("Continue",guiS)){Application.LoadLevel("main_menu");}
		GUILayout.EndArea ();
	}
}
