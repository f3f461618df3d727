/*
 * Runs the main menu: Play starts a fresh game at level 1, Quit exits, and pressing C reveals a
 * cheat field. Codes that match a level name start a fresh game on that level; either ghost code
 * disables dying and briefly shows a confirmation.
 */
using UnityEngine;
using System.Collections;


public class MainMenu : MonoBehaviour {
	/// <summary>
	/// Set once C is pressed and never cleared, so the cheat field stays visible for the rest of
	/// the menu's life.
	/// </summary>
	bool code;
	bool CodeGood;
	enum codes{ghost, Ghost, Level1, Level2, Level3, Level4, Level5, Level6, Level7, Level8};
	string writeCode = string.Empty;
	public GameObject gameManager;
	public string versonNumber;
	public GUIStyle guiButtonStyle;
	string allCodes;


	void Start () {
		// Clearing this stops a manager's Start from loading the menu again.
		GameManager.lunchMenu = false;

		gameManager = GameObject.FindWithTag("GameManager");
		// Removes the persistent manager object; the static state stays on the class.
		Destroy(gameManager);
		CodeGood = false;
	}

	void Update () {
		if (Input.GetKeyDown(KeyCode.C)) {
						code = true;
				}
	}

	void OnGUI(){
		// Play resets the game-over flag, lives, level and score before loading Level1.
		if(GUI.Button(new Rect(Screen.width/2-100,Screen.height/2-100,100, 45), "Play",guiButtonStyle)){
			GameManager.GameOver = false;
			PlayeMovementScript.deaths = 4;
			GameManager.currentLevel = 1;
			GameManager.currentScore = 0;
			Application.LoadLevel("Level1");
		} if (GUI.Button(new Rect(Screen.width/2-100,Screen.height/2,100, 45), "Quit",guiButtonStyle)){
			Application.Quit();
		}
		GUI.Box(new Rect(50,10,200,25),versonNumber,guiButtonStyle);
		if (code) {
			// The field accepts at most 25 characters.
			writeCode = GUI.TextField(new Rect(240,10,150,25),writeCode,25,guiButtonStyle);
			if(GUI.Button(new Rect(400,10,50,25), "Cheat",guiButtonStyle)){Codes();writeCode = string.Empty; }
			if(CodeGood){GUI.Box(new Rect(280,40,100,20), "Cheat Active!!",guiButtonStyle);
				// While the flag is set, each GUI pass starts another one-second timer, so the
				// message clears about a second after the code was entered.
				StartCoroutine(time1());}
				}
	}
	void Codes(){
		// Comparison is exact and case-sensitive; a level code starts a new game there, as Play does.
		GameManager.GameOver = false;
		PlayeMovementScript.deaths = 4;
		GameManager.currentScore = 0;
		if (writeCode == codes.Level1.ToString()) {GameManager.currentLevel = 1; Application.LoadLevel ("Level1");}
		if (writeCode == codes.Level2.ToString()) {GameManager.currentLevel = 2; Application.LoadLevel ("Level2");}
		if (writeCode == codes.Level3.ToString()) {GameManager.currentLevel = 3; Application.LoadLevel ("Level3");}
		if (writeCode == codes.Level4.ToString()) {GameManager.currentLevel = 4; Application.LoadLevel ("Level4");}
		if (writeCode == codes.Level5.ToString()) {GameManager.currentLevel = 5; Application.LoadLevel ("Level5");}
		if (writeCode == codes.Level6.ToString()) {GameManager.currentLevel = 6; Application.LoadLevel ("Level6");}
		if (writeCode == codes.Level7.ToString()) {GameManager.currentLevel = 7; Application.LoadLevel ("Level7");}
		// The ghost codes load no scene, so the menu stays and shows the confirmation; canDie then
		// stays false until the game is won.
		if(writeCode == codes.Ghost.ToString()){PlayeMovementScript.canDie = false;
			CodeGood = true;}
		if(writeCode == codes.ghost.ToString()){PlayeMovementScript.canDie = false;
			CodeGood = true;}
	}//end code
	IEnumerator time1(){
		yield return new WaitForSeconds (1);
		CodeGood = false;

	}
}
