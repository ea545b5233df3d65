/*
 * Pauses and resumes play from the Escape key or from UI buttons, but only while neither the
 * game-over screen nor the win screen is showing. Pausing stops the camera shake, calls
 * API.ShowFull, shows the saved level, halts the player, animates the popup in and freezes time.
 * Resuming undoes the time freeze, the player halt and the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Pause : MonoBehaviour
{
    public bool checktrue;
    public Text ShowLevel;
    public GameObject popUpPause;
	void Start ()
    {
        popUpPause.SetActive(false);
    }
	 void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PauseScreen();
        }
	}
    public void PauseScreen()
    {
        if (!ManagerController.Instance.isShowGameOver&& !ManagerController.Instance.isShowWin)
        {
            CameraShake.Ins.shake = 0;
            API.ShowFull();
            checktrue = true;
            ShowLevel.text = "Level: " + PlayerPrefs.GetInt("levelgame").ToString();
            PlayerControler.Ins.isPlay = false;
            CallBackPause();
            // This is set after CallBackPause so the popup tween is created before the game clock
            // stops.
            Time.timeScale = 0;
        }
    
    }
    public void CallBackPause()
    {
        popUpPause.SetActive(true);
        popUpPause.transform.localScale = Vector3.zero;
        // SetUpdate(true) runs the tween on unscaled time, so it still plays while timeScale is 0.
        // After a 0.3 s delay the popup grows from zero to full size over 0.3 s.
        popUpPause.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).SetUpdate(true).SetDelay(0.3f);

    }
    public void btnResume()
    {
        if (!ManagerController.Instance.isShowGameOver&& !ManagerController.Instance.isShowWin)
        {
            SoundController.Instance.PlaySoundEffect(Sounds.button);

            checktrue = false;
            Time.timeScale = 1;
            PlayerControler.Ins.isPlay = true;
            popUpPause.SetActive(false);
        }
     
    }
}
