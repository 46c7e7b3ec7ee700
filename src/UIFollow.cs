using UnityEngine;

public class UIFollow : MonoBehaviour {
	public GameObject Follow;
	// Use this for initialization
	void Start () {

	}
	// Update is called once per frame
	void Update () {
		// Copies the world position every frame. Follow must be assigned.
		this.gameObject.transform.position = Follow.transform.position;
	}
}
