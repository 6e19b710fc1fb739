/*
 * Each frame, turns the object about the depth axis to face along its current Rigidbody2D velocity.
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
		transform.rotation = Quaternion.AngleAxis (Mathf.Atan2 (rb.velocity.y, rb.velocity.x) * Mathf.Rad2Deg, Vector3.forward);
	}
}
