/*
 * Holds gameplay state that other scripts read through Instance: flags, coin count and label, the
 * pickup parent, and the saved level.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManagerController : MonoBehaviour
{
    public static ManagerController Instance;
    public bool isShowGameOver;
    public bool isShowWin;
    public bool Endless;
    public float cur_Health;
    /// <summary>
    /// Parent of the pickups.
    /// </summary>
    public Transform Trans;
    public int levelgame;
    public int coin;
    public Text Coin;

    void Awake()
    {
        Instance = this;
        // A missing key gives 0.
        levelgame = PlayerPrefs.GetInt("levelgame");
    }
}
