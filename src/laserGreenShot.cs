using UnityEngine;

public class laserGreenShot : MonoBehaviour {

	void OnEnable () 
	{
		// Runs on every enable, so a reused pooled copy recycles itself again.
		Invoke("Destroyobj",0.3f);
	}
	void Destroyobj(){
        gameObject.Recycle();
	}

}
