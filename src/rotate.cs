using UnityEngine;

public class rotate : MonoBehaviour {

    int speed= 10;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Turns 10 degrees per second on the z axis, independent of frame rate.
        transform.Rotate(0, 0, speed * Time.deltaTime);

    }
}
