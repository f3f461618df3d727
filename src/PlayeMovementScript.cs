/*
 * Drives the player ball by adding physics force from the input axes, tracks the remaining lives
 * shown as hearts, and responds to hazards. Enemies and falling send the player back to the spawn
 * point and cost a life; reaching zero lives sets the game-over flag, and touching a goal
 * completes the level.
 */
using UnityEngine;

public class PlayeMovementScript : MonoBehaviour {
	
	public float moveSpeed;
	public float maxSpeed = 5.0f;
	public GameObject deathParticle;
	/// <summary>
	/// Counts the remaining lives; the menu resets it to 4, and at 0 GameManager switches to the
	/// death screen.
	/// </summary>
	public static int deaths = 4;
	private Vector3 input;
	private Vector3 spawn;

	/// <summary>
	/// Cleared by the menu's ghost code and restored only when the game is won.
	/// </summary>
	public static bool canDie = true;
	public Texture2D heart;



	// Use this for initialization
	void Start () {
		spawn = transform.position;
	}
	void FixedUpdate () {
		//Exit Game With Escape
		if (Input.GetKey (KeyCode.Escape)) {
						Application.Quit ();
				}
		//Movement 
		input = new Vector3 (Input.GetAxisRaw ("Horizontal"), 0, Input.GetAxisRaw ("Vertical"));   
		// Force is added only below maxSpeed, which caps acceleration rather than clamping
		// velocity.
		if (rigidbody.velocity.magnitude < maxSpeed) {
						rigidbody.AddForce (input * moveSpeed);
				}
		// Falling below y = -2 calls Die even when canDie is false.
		if (transform.position.y < -2) {
			Die ();
		}
		if (Input.GetKeyDown (KeyCode.Alpha1)) {
			deaths --;
		}
		// Clamps lives to a maximum of 4.
		if (deaths >= 5) {
			deaths = 4;
		}
		if (deaths <= 0) {
			GameManager.GameOver = true;
		}
	}//End FixedUpdate

	void OnGUI (){
		// One heart per remaining life, up to four; all hearts are hidden while canDie is false.
		if(deaths >= 1 && canDie){GUI.Box (new Rect(0,0,25,25), heart);}
		if(deaths  >=2 && canDie){GUI.Box (new Rect(25,0,25,25), heart);}
		if(deaths >= 3 && canDie){GUI.Box (new Rect(50,0,25,25), heart);}
		if(deaths >= 4 && canDie){GUI.Box (new Rect(75,0,25,25), heart);}
	}


	void OnCollisionEnter (Collision other){
		if (other.transform.tag == "Enemy" && canDie) {
						Die ();
				}
	}

	void OnTriggerEnter (Collider other){
		if (other.tag == "Enemy" && canDie) {
						Die ();
				}
		if (other.tag == "Goal"){
			GameManager.CompleteLevel();
		}
	}//End OnTriggerEnter

	/// <summary>
	/// The particle is rotated 270 degrees about X before the player is moved back to the spawn
	/// point recorded in Start.
	/// </summary>
	void Die (){
			Instantiate (deathParticle, transform.position, Quaternion.Euler (270, 0, 0));
		deaths --;
		transform.position = spawn;
	}

	
}//End class
