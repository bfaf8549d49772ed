using UnityEngine;

public class UIAlwaysRotate : MonoBehaviour {

	public float rotateSpeed;
	
	// Update is called once per frame
	void Update () {
		// Spins about the screen axis; rotateSpeed is degrees per second.
		transform.Rotate(Vector3.forward, rotateSpeed * Time.deltaTime);
	}
}
