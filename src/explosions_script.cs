/*
 * Each time it is enabled, calls Recycle on this object after Destroytime seconds.
 */
using UnityEngine;

public class explosions_script : MonoBehaviour {
	
	public float Destroytime;
	
	private void OnEnable()
    {
		Invoke ("Destroyobj", Destroytime);
	}
    void Destroyobj()
    {
        gameObject.Recycle();
    }
    private void OnDisable()
    {
    }
}
