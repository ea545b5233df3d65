/*
 * A level-select button whose GameObject name is its level number. On start, if that level is
 * unlocked, it shows stars from the level's saved score; a click on an unlocked level stores the
 * choice and loads the game scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class levelitem : MonoBehaviour
{
    public static GameObject Ins;

    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public GameObject box;
    int MaxLevel;
    public int num;
    // Use this for initialization
    void Awake()
    {

    }
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(itemlevelclick);
        num = LevelControler.index;
        MaxLevel = PlayerPrefs.GetInt("MaxLevel");

        // Convert.ToInt32 throws a FormatException for a non-numeric name, so each button must be
        // named like "7".
        int level = System.Convert.ToInt32(name);


        // Stars are shown for this button's level, and only if it is unlocked.
        if(level<=MaxLevel)
        {
            int score = PlayerPrefs.GetInt("ScoreLevel"+level.ToString());
            // 500 or more shows three stars.
            if (score >= 500)
            {
                star3.SetActive(true);
            }
            else if (score >= 300 && score < 500)
            {
                star2.SetActive(true);
                star1.SetActive(false);
            }
            else if (score >= 100 && score < 300)
            {
                star1.SetActive(true);
                star2.SetActive(false);
            }
        }

    }
    void itemlevelclick()
    {
        print("click");
        // Here MaxLevel defaults to 1, so level 1 opens on a fresh install; Start's read defaults
        // to 0, so no stars show then.
        MaxLevel = PlayerPrefs.GetInt("MaxLevel",1);
        int index = System.Convert.ToInt32(name);
        if (index <= MaxLevel)
        {
            Time.timeScale = 1;
            SoundController.Instance.PlaySoundEffect(Sounds.button);
            PlayerPrefs.SetInt("statusDan", 1);
            PlayerPrefs.SetInt("levelgame", index);
            Application.LoadLevel("Lever1");
        }
    }
}
