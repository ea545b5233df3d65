/*
 * Exposes the scene's three effect prefabs through Ins, set on Awake.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    public static EffectManager Ins;
    public GameObject hoimau;
    public GameObject eatpearl;
    public GameObject eatitem;

    void Awake()
    {
        Ins = this;
    }
}
