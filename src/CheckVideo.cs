using UnityEngine;

public class CheckVideo : MonoBehaviour {
	public bool flag = false;
	// Use this for initialization
	void Start () {
		Update ();
	}
	void Update () {
	}
}
