/*
 * Each frame, turns the object to face along its current Rigidbody2D velocity.
 */
using UnityEngine;

public class ArrowShoot : MonoBehaviour {

	Rigidbody2D rb;

	// Use this for initialization
	void Start () {
		rb = GetComponent<Rigidbody2D> ();
	}
	
	// Update is called once per frame
	void Update () {
		transform.rotation = Quaternion.LookRotation (rb.velocity);
	}
}
