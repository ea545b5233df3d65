using UnityEngine;

public class DanEnemy : MonoBehaviour
{
    public static DanEnemy Ins;
    /// <summary>
    /// The damage of a bullet.
    /// </summary>
    public int scoreDanEnemy;

    void Awake()
    {
        Ins = this;
    }
}
