using UnityEngine;

public class laserGreenShot : MonoBehaviour {

	void Start () 
	{
		// Start runs only on first creation, so a reused pooled copy does not recycle itself
		// again.
		Invoke("Destroyobj",0.3f);
	}
	void Destroyobj(){
        gameObject.Recycle();
	}

}
