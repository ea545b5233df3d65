/*
 * Tracks the player's health, items and collisions. OnEnable loads fighter levels from a JSON
 * string in PlayerPrefs and sets max_Health from the selected fighter; once ManagerController
 * exists, it fills the shared cur_Health. Trigger contacts route by tag to handlers that lower
 * cur_Health and redraw the bar as a cur/max fraction; at zero they flag game over and show the
 * loss popup after 3 seconds. Pickups change the score and PlayerControler's weapon id and status.
 * The protect item turns collisions off for five seconds. Score, coins and high scores persist
 * through PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Advertisements;

public class healthBar : MonoBehaviour {
    
	/// <summary>
	/// Set in Awake; if several instances exist, the last one to wake wins.
	/// </summary>
	public static healthBar Instance;
    public Animator animator;
	public GameObject Bar;
	public Text mangText;
    public Text level;
    public Text ScorePlayer;
    public Text ScorePlayerLost;
    public Text highScore;
    public Text coinGameOver;
	/// <summary>
	/// Only a default, since OnEnable replaces it by fighter: fighter 1 at Level 2 gets 150 + 10*2
	/// = 170.
	/// </summary>
	public float max_Health = 100;
	/// <summary>
	/// Health fraction passed to setHealthBar, normally 0..1; it goes below 0 when a hit overshoots
	/// the remaining health.
	/// </summary>
	public float calhealth;
	private float speed=3;
	public GameObject ExplosionEnemy;
    public GameObject popUpLost;
    public GameObject ExplosionPlayer;
	public GameObject ExplosionStar;
	public GameObject ExplosionItem;
    public GameObject ExplosionDinhDan;
    public GameObject ExplosionLost;
    public GameObject player;
	public int ScoreValueStar= 5;
	public Text textProtect;
    public Text textUlti;
    /// <summary>
    /// Item counts read from the PlayerPrefs keys Itemprotect and Itemulti on each enable; protect
    /// is written back whenever it is spent.
    /// </summary>
    public int protect;
    public int ulti;
    public Color ColorDefault;
    public string Key = "FightersInfor";
    public ListFighter LstFighterInfor;
    /// <summary>
    /// While true, contacts with enemy ships, Boss_1 and enemy bullets are all ignored.
    /// </summary>
    public bool statusBaoVe;
    public GameObject Baoveobj;

    void Awake ()
	{
        Instance = this;
    }
	void OnEnable()
    {
        // Must run before the max_Health branch below, which indexes List[0] to List[2].
        ReadDataFighter();
        // Turns the collider back on in case OnDisable stopped Wait or ShowKhien while it was off.
        GetComponent<CircleCollider2D>().enabled = true;
        ShowDiem();

        // Any stored value other than 0 or 1 selects the third fighter.
        if (PlayerPrefs.GetInt("SelectedFighter", 0) == 0)
        {
            animator.Play("player1");
            max_Health = 100 + 5 * LstFighterInfor.List[0].Level;
        }
        else if (PlayerPrefs.GetInt("SelectedFighter", 0) == 1)
        {
            animator.Play("player2");
            max_Health = 150 + 10 * LstFighterInfor.List[1].Level;
        }
        else
        {
            animator.Play("player");
            max_Health = 200 + 15 * LstFighterInfor.List[2].Level;
        }
        // Both default to 1, so a first-time player starts with one of each.
        protect = PlayerPrefs.GetInt("Itemprotect", 1);
        ulti = PlayerPrefs.GetInt("Itemulti", 1);
        textUlti.text = ulti.ToString();
        textProtect.text = protect.ToString();
        if (protect <= 0)
        {
            GameObject.Find("Protect").GetComponent<Button>().enabled = false;
        }
        else
        {
            GameObject.Find("Protect").GetComponent<Button>().enabled = true;
        }
        if (ulti <= 0)
        {
            GameObject.Find("Ultimate").GetComponent<Button>().enabled = false;
        }
        else
        {
            GameObject.Find("Ultimate").GetComponent<Button>().enabled = true;
        }
        // Hides the shield that ShowKhien may have left visible if it was stopped midway.
        Baoveobj.SetActive(false);
        StartCoroutine(WaitManagerController());
        GetComponent<SpriteRenderer>().color = ColorDefault;
    }
    IEnumerator WaitManagerController()
    {
        // ManagerController may wake after this object, so health is filled only once its Instance
        // exists; each enable restores full health.
        yield return new WaitUntil(() => ManagerController.Instance);
        level.text = ManagerController.Instance.levelgame.ToString();
        ManagerController.Instance.cur_Health = max_Health;
        // Always 1 at this point, so the bar starts full and green.
        calhealth = ManagerController.Instance.cur_Health / max_Health;
        setHealthBar(calhealth);
    }
    #region ReadWriteData

    public void ReadDataFighter()
    {
        string strData = PlayerPrefs.GetString(Key);
        // A missing key yields an empty string, so this branch seeds three fighters at Level 1
        // with only the first unlocked, then saves them.
        if (strData == string.Empty)
        {
            for (int i = 0; i < 3; i++)
            {
                InfoFighter infor = new InfoFighter();
                infor.Level = 1;
                infor.Open = false;
                LstFighterInfor.List.Add(infor);
            }
            LstFighterInfor.List[0].Open = true;
            SaveDataFighter();
        }
        else
        {
            // Replaces the whole list object with the deserialized one.
            LstFighterInfor = JsonUtility.FromJson<ListFighter>(strData);
        }

    }
    public void SaveDataFighter()
    {
        string data = JsonUtility.ToJson(LstFighterInfor);
        Debug.Log("Data: " + data);
        PlayerPrefs.SetString(Key, data);
    }
    #endregion

    public void ShowDiem(){
		// Reads the score kept on PlayerControler; called again after each change to it.
		ScorePlayer.text= PlayerControler.Ins.ScorePlayer.ToString();

	}

	void TruMau(){
        // Each enemy bullet removes the amount held on the DanEnemy singleton, not a value carried
        // by the bullet.
        ManagerController.Instance.cur_Health -= DanEnemy.Ins.scoreDanEnemy;
		calhealth = ManagerController.Instance.cur_Health/max_Health;

        setHealthBar(calhealth );
        // With max 170 and 20 left, a hit of 30 gives -10, a fraction of about -0.06, a red bar
        // and game over 3 seconds later.
        if (ManagerController.Instance.cur_Health <= 0) {
            ManagerController.Instance.isShowGameOver = true;
            ExplosionLost.Spawn();
            player.SetActive(false);
			Invoke ("ShowGameOver", 3f);
		}
	}

	/// <summary>
	/// Same flow as TruMau, but the damage comes from the colliding ship.
	/// </summary>
	void TruMauEnem(int scoreEnemy){
        ManagerController.Instance.cur_Health -= scoreEnemy;
        calhealth = ManagerController.Instance.cur_Health / max_Health;

        setHealthBar(calhealth);
		if (ManagerController.Instance.cur_Health <= 0) {
            ManagerController.Instance.isShowGameOver = true;
            ExplosionLost.Spawn();
            player.SetActive(false);
            Invoke ("ShowGameOver", 3f);
		}
	}

    public void ShowGameOver()
    {
        // Story mode only displays the stored HighScore; coins and the endless record are handled
        // in the other branch.
        if (!ManagerController.Instance.Endless)
        {
            highScore.text = PlayerPrefs.GetInt("HighScore").ToString();
        }
        else
        {
            // Integer division: a score of 45 earns 22 coins, which are added to the saved Money
            // total.
            ManagerController.Instance.coin = PlayerControler.Ins.ScorePlayer / 2;
            coinGameOver.text = ManagerController.Instance.coin.ToString();
            ManagerController.Instance.Coin.text = ManagerController.Instance.coin.ToString();
            PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money", 0) + ManagerController.Instance.coin);
            ScorePlayerLost.text = PlayerControler.Ins.ScorePlayer.ToString();
            if (PlayerControler.Ins.ScorePlayer > PlayerPrefs.GetInt("HighScoreEndless", 0))
            {
                PlayerPrefs.SetInt("HighScoreEndless", PlayerControler.Ins.ScorePlayer);

            }
            highScore.text = PlayerPrefs.GetInt("HighScoreEndless").ToString();
            GPS.Ins.PostToLeaderboard(PlayerControler.Ins.ScorePlayer, "LEADERBOARD_ID_PLACEHOLDER");
        }
        API.ShowFull();
        CallBack();
    }
    public void CallBack()
    {
        popUpLost.SetActive(true);
        popUpLost.transform.localScale = Vector3.zero;
        // Grows from zero to full size over 0.3 s after a 0.3 s delay; OutBack overshoots slightly
        // before settling.
        popUpLost.transform.DOScale(Vector3.one, 0.3f).SetDelay(0.3f).SetEase(Ease.OutBack);
    }
	public void setHealthBar(float myHealth)
	{
		Bar.GetComponent<Image>().fillAmount = myHealth;
		// Colour bands are red at 0.25 or less, orange above that up to 0.6, and green above 0.6,
		// so 0.5 shows orange.
		if(myHealth <= 0.25f) 
		{
			Bar.GetComponent<Image>().color = new Color(1, 0, 0);
		}
		else if(myHealth <= 0.6f) 
		{
            Bar.GetComponent<Image>().color = new Color(1, 0.50980395f, 0);
		}
		else 
		{
            Bar.GetComponent<Image>().color = new Color(0.7019608f, 1, 0.22745098f);
        }
		
	
	}
	public void setHealthBarDefault()
	{
		Bar.GetComponent<Image>().fillAmount = 100;
	}
    void OnTriggerEnter2D(Collider2D other)
	{
		// Each handler tests a different tag, so a single contact triggers at most one of them.
		PlayerChamEnemy (other);
		PlayerChamBoss (other);
		PlayerChamDanEnemy (other);
    }
    /// <summary>
    /// Bullet-hit reaction: plays the selected fighter's hit animation and turns the collider off
    /// for five seconds so further bullets pass through, then restores both.
    /// </summary>
    IEnumerator Wait()
    {
        if (PlayerPrefs.GetInt("SelectedFighter", 0) == 0)
        {
            animator.Play("player_hit1");
        }
        else if (PlayerPrefs.GetInt("SelectedFighter", 0) == 1)
        {
            animator.Play("player_hit2");
        }
        else
        {
            animator.Play("player_hit");
        }

        GetComponent<CircleCollider2D>().enabled = false;
        yield return new WaitForSeconds(5f);
        if (PlayerPrefs.GetInt("SelectedFighter", 0) == 0)
        {
            animator.Play("player1");
        }
        else if (PlayerPrefs.GetInt("SelectedFighter", 0) == 1)
        {
            animator.Play("player2");
        }
        else
        {
            animator.Play("player");
        }
        GetComponent<CircleCollider2D>().enabled = true;
    }

    public void PlayerChamVatPham(Collider2D coll)
    {
        // Rocket and shield pickups are consumed only before the win screen; stars below are
        // collected in either case.
        if (!ManagerController.Instance.isShowWin)
        {
            if (coll.gameObject.name.Contains("TangRocket"))
            {


                ExplosionItem.Spawn(transform.position, transform.rotation);
                coll.gameObject.Recycle();
            }

            if (coll.gameObject.tag == "MangBaove")
            {


                ExplosionItem.Spawn(transform.position, transform.rotation);
                coll.gameObject.Recycle();
            }
        }

        if (coll.gameObject.tag == "StarDiem")
        {
            SoundController.Instance.PlaySoundEffect(Sounds.star);
            // Each star adds ScoreValueStar, 5 by default.
            PlayerControler.Ins.ScorePlayer += ScoreValueStar;
            EffectManager.Ins.eatpearl.Spawn(transform.position, transform.rotation);
            ShowDiem();
            coll.gameObject.Recycle();
        }

    }
    public void PlayerChamQua(Collider2D coll)
    {
        if (coll.gameObject.tag == "ItemBullet")
        {
            SoundController.Instance.PlaySoundEffect(Sounds.eat);
            EffectManager.Ins.eatitem.Spawn(transform.position, transform.rotation);

            // IDs 0 to 2 choose a weapon. Picking the current weapon raises status up to 4;
            // picking another switches id and keeps status. With id 1 and status 2, an ID 0 pickup
            // gives id 0 and status 2, and a second one gives status 3.
            if (coll.gameObject.GetComponent<itemDanControl>().ID == 0)
            {
                if (PlayerControler.Ins.id == 0 && PlayerControler.Ins.status < 4)
                {

                    PlayerControler.Ins.status += 1;
                }
                else
                {
                    PlayerControler.Ins.id = 0;
                }
            }
            else if (coll.gameObject.GetComponent<itemDanControl>().ID == 1)
            {
                if (PlayerControler.Ins.id == 1 && PlayerControler.Ins.status < 4)
                {

                    PlayerControler.Ins.status = PlayerControler.Ins.status + 1;
                }
                else
                {
                    PlayerControler.Ins.id = 1;
                }

            }
            else if (coll.gameObject.GetComponent<itemDanControl>().ID == 2)
            {
                if (PlayerControler.Ins.id == 2 && PlayerControler.Ins.status < 4)
                {

                    PlayerControler.Ins.status = PlayerControler.Ins.status + 1;
                }
                else
                {
                    PlayerControler.Ins.id = 2;
                }



            }
            // ID 3 only raises status, and only while status is 2 or less, so this pickup never
            // pushes it past 3.
            if (coll.gameObject.GetComponent<itemDanControl>().ID == 3 && PlayerControler.Ins.status <= 2)
            {
                PlayerControler.Ins.status++;
            }

            GamePlayCanvas.Ins.LvBull.text = PlayerControler.Ins.status.ToString();
            Destroy(coll.gameObject);
        }
    }
	void PlayerChamDanEnemy(Collider2D other){
        if (!ManagerController.Instance.isShowWin && other.gameObject.tag == "DanEnemy" && !statusBaoVe)
        {
            ExplosionDinhDan.Spawn(transform.position, transform.rotation);
            TruMau();
            other.gameObject.Recycle();
            CameraShake.Ins.shake = 0.05f;
            StartCoroutine(Wait());
        }
	}
	void PlayerChamBoss(Collider2D other){
		// Boss contact skips the health math and the 3-second delay: the popup opens at once and
		// the player object is destroyed rather than deactivated.
		if (other.gameObject.tag == "Boss_1" && !statusBaoVe)
        {
            CameraShake.Ins.shake = 0.05f;
            setHealthBar(0);
            ScorePlayerLost.text = PlayerControler.Ins.ScorePlayer.ToString();
            highScore.text = PlayerPrefs.GetInt("HighScore").ToString();
            ManagerController.Instance.isShowGameOver = true;
            ExplosionLost.Spawn();
            popUpLost.SetActive(true);
            Destroy(player.gameObject);
            ExplosionPlayer.Spawn(transform.position, transform.rotation);
			Time.timeScale = 1;
		
		}
    }
    void PlayerChamEnemy(Collider2D other)
    {
        if (!ManagerController.Instance.isShowWin && other.gameObject.tag == "enemyShip" && !statusBaoVe)
        {
            CameraShake.Ins.shake = 0.05f;
            // Damage equals the ship's scoreEnemy, after which the ship is killed through its own
            // EnemyDie.
            TruMauEnem(other.GetComponent<EnemyShip>().scoreEnemy);
            ExplosionPlayer.Spawn(transform.position, transform.rotation);
            other.GetComponent<EnemyShip>().EnemyDie();
        }
	}
    public void Showprotected()
    {
        // Checked before decrementing, so the button is disabled on the use that spends the last
        // item (1 becomes 0).
        if(protect <= 1)
        {
            GameObject.Find("Protect").GetComponent<Button>().enabled = false;
        }
        protect -= 1;
        textProtect.text = protect.ToString();
        PlayerPrefs.SetInt("Itemprotect", protect);
        StartCoroutine(ShowKhien());
    }
    /// <summary>
    /// The shield lasts five seconds; blocking hits comes from the collider being off, not from
    /// statusBaoVe.
    /// </summary>
    IEnumerator ShowKhien()
    {
        Baoveobj.SetActive(true);
        GetComponent<CircleCollider2D>().enabled = false;
        yield return new WaitForSeconds(5f);
        Baoveobj.SetActive(false);
        GetComponent<CircleCollider2D>().enabled = true;
    }
    void ActivePlayer()
    {
        gameObject.SetActive(true);
        // Respawn point at (0, -2, 0) in world space.
        gameObject.transform.position = new Vector3(0, -2, 0);
    }
    /// <summary>
    /// Halts the hit and shield timers; OnEnable undoes any half-finished effects they leave.
    /// </summary>
    void OnDisable()
	{ StopAllCoroutines();

    }
    
}
