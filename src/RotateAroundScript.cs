using UnityEngine;

public class RotateAroundScript : MonoBehaviour {

    public Transform target;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Turns at 5 degrees per second about the target's vertical axis. The rotation uses scaled
        // time, so it stops whenever timeScale is 0.
        transform.RotateAround(target.position, Vector3.up, -5 * Time.deltaTime);
	}
}
