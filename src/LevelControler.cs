/*
 * Numbers the child buttons of this object as levels from 1, in child order, and gives each a
 * sprite. The sprite depends on the saved "MaxLevel" value, which defaults to 1, and on the saved
 * "levelgame" value. Later levels are locked, levels 5 and 10 get the boss sprite, and other open
 * levels get lvOn.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelControler : MonoBehaviour
{
    public Sprite lvOn;
    public Sprite lvPlay;
    public Sprite lvLock;
    public Sprite lvBoss;
    /// <summary>
    /// Static, and set back to 1 each time the screen wakes.
    /// </summary>
    public static int index = 1;

    void Awake()
    {
        index = 1;
    }
    
	void Start ()
    {
        SetNameLevel();
	}

    void SetNameLevel()
    {
        foreach (Transform tran in transform)
        {
            tran.name = index.ToString();
            // Child 4 of each button holds the label that shows its level number.
            tran.GetChild(4).GetComponent<Text>().text = index.ToString();
            if (index > PlayerPrefs.GetInt("MaxLevel", 1))
            {
                tran.GetComponent<Image>().sprite = lvLock;
                tran.GetComponent<Image>().SetNativeSize();
            }
            else if (index <= PlayerPrefs.GetInt("MaxLevel", 1))
            {
                // The button for the saved current level keeps its sprite unchanged, and index is
                // raised here because continue skips the increment at the bottom. With MaxLevel 3
                // and levelgame 2, buttons 1 and 3 get lvOn, button 2 stays as it is, and buttons
                // 4 and up get lvLock.
                if (index==PlayerPrefs.GetInt("levelgame")) { index++; continue; }
                

                if (index == 5 || index == 10)
                {
                    tran.GetComponent<Image>().sprite = lvBoss;
                }
                else { tran.GetComponent<Image>().sprite = lvOn; }
                tran.GetComponent<Image>().SetNativeSize();
                
            }
            index++;
        }
    }
}
