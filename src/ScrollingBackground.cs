/*
 * Each time it is enabled, unless check is set, this picks one of two background materials at
 * random and activates the matching extra object. It then scrolls the texture upward every frame.
 */
using UnityEngine;

public class ScrollingBackground : MonoBehaviour {
	
	public Material mat1;
    public Material mat2;
	public float speed = 0.5f;
    public GameObject matphu1, matphu2;
    public bool check;
    private void OnEnable()
    {
        if(check==true)
        {
            return;
        }
        else
        {
            // The integer Random.Range excludes its upper bound, so r is 0 or 1 and each material
            // has an even chance.
            int r = Random.Range(0, 2);
            if (r == 1)
            {
                GetComponent<MeshRenderer>().material = mat1;
                matphu1.SetActive(true);
                matphu2.SetActive(false);
            }
            else
            {
                GetComponent<MeshRenderer>().material = mat2;
                matphu2.SetActive(true);
                matphu1.SetActive(false);
            }
        }
   
    }
    void Update ()
    {
		// The offset comes from Time.time rather than a per-frame step, so scrolling stops while
		// timeScale is 0.
		float y = Time.time * speed;
		GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0, y);
	}
}
