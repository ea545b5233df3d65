using UnityEngine;

public class PlayerControler : MonoBehaviour
{
    public static PlayerControler Ins;
    public bool isPlay = true;
    public int ScorePlayer;
    public int id;
    public int status;

    void Awake()
    {
        Ins = this;
        // The weapon level that levelitem sets on entering a level.
        status = PlayerPrefs.GetInt("statusDan", 1);
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        // Pickups are handled by healthBar; each handler checks the tag itself.
        healthBar.Instance.PlayerChamVatPham(other);
        healthBar.Instance.PlayerChamQua(other);
    }
}
