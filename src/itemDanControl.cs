using UnityEngine;

public class itemDanControl : MonoBehaviour
{
    /// <summary>
    /// The weapon this item gives: 0 to 2, or 3 for a level up.
    /// </summary>
    public int ID;
}
