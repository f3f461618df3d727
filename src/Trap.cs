using UnityEngine;
using System.Collections;

public class Trap : MonoBehaviour {
	public float delayTime;
	// Use this for initialization
	void Start () {
		StartCoroutine(Go ());
	}

		
	IEnumerator Go (){
		while (true){
			animation.Play();
			// Replays every 3 seconds; delayTime is not used.
			yield return new WaitForSeconds (3);
		}
	}
}//End Class
