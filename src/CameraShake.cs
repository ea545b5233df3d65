using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public static CameraShake Ins;
    public float shake;
    public float decreaseFactor = 1;
    Vector3 originalPos;

    void Awake()
    {
        Ins = this;
        originalPos = transform.position;
    }
    void Update()
    {
        // While shake lasts the camera stands off its place by up to shake, then it is back.
        if (shake > 0)
        {
            transform.position = originalPos + new Vector3(Random.Range(-shake, shake), Random.Range(-shake, shake), 0);
            shake -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shake = 0;
            transform.position = originalPos;
        }
    }
}
