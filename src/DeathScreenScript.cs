/*
 * Shows the end-of-game screen with the level reached and the high score, and a button that
 * returns to the main menu.
 */
using UnityEngine;

public class DeathScreenScript : MonoBehaviour {

	public GameObject gm;
	void Start () {
		gm = GameObject.FindWithTag("GameManager");
		// Destroying the tagged manager object leaves its static fields, such as highScore and
		// currentLevel, intact because they belong to the class.
		Destroy(gm);
	}

	void Update () {
	
	}

	void OnGUI(){
		GUI.skin.box.fontSize = 18;
		GUI.skin.button.fontSize = 18;
		GUI.Box(new Rect(Screen.width/2-100,Screen.height/2-100,200,50), "Score: " + GameManager.currentLevel);
		GUI.Box(new Rect(Screen.width/2-100,Screen.height/2,200,50), "Highest Score: " + GameManager.highScore);
			if(GUI.Button(new Rect(Screen.width/2-100,Screen.height/2+100,200,50),"Go To Menu")){
				Application.LoadLevel("main_menu");
			}
	}
}
