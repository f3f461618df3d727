/*
 * Keeps game-wide level, score and state flags in static fields and switches scenes from them. On
 * first start it keeps its object across loads and opens the menu; on game over it records the
 * high score and loads the death screen; on level completion it advances or loads the win scene.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public static int currentScore;
	public static int highScore;
	public static int currentLevel;
	public static int unlockedLevel;

	public static bool lunchMenu = true;
	public static bool GameOver;
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (gameObject);
		if (lunchMenu) {
						Application.LoadLevel ("main_menu");
				}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
						Application.Quit ();
				}
		if (GameOver) {
			if(currentScore > highScore){
				highScore = currentScore;
			}
			Application.LoadLevel("DeathScreen");
				}
	}

	public static void CompleteLevel(){
		// Scene loading uses the build index, so finishing level 3 raises currentLevel to 4 and
		// loads scene index 4; at 8 or above the Won scene loads.
		if (currentLevel < 8) {
			currentLevel++;

			currentScore ++;
			Application.LoadLevel(currentLevel);
		}
		else{PlayeMovementScript.canDie = true;
			Application.LoadLevel("Won");
		}
	}
}
