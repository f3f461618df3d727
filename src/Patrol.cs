/*
 * Moves the object through its patrol points in order at moveSpeed units per second, wrapping back
 * to the first point after the last.
 */
using UnityEngine;

public class Patrol : MonoBehaviour {
	public Transform[] patrolPoints;
	public float moveSpeed;
	private int currentPoint;

	void Start () {
		transform.position = patrolPoints[0].position;
		currentPoint = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// MoveTowards lands exactly on the target once it is within one step, so this equality
		// test is how arrival is detected.
		if (transform.position == patrolPoints[currentPoint].position) {
			currentPoint++;
				}
		// Wraps the index before it is used; an empty array fails at the first access in Start.
		if (currentPoint >= patrolPoints.Length) {
						currentPoint = 0;
				}
		transform.position = Vector3.MoveTowards (transform.position,patrolPoints[currentPoint].position,moveSpeed * Time.deltaTime);
	}
}
