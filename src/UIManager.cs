/*
 * Keeps a sound on/off setting and runs a timed bar. The setting is stored in the PlayerPrefs key
 * "sound" as 1 or 0 and applied to two AudioSources and a pair of on/off icons. StartTimeCount
 * resets the bar, and each frame TimeCount widens it at 100 units per second. Once the width
 * passes 390, the bar stops, ShowChaPing(3) is called on the IAP object, and GameManager's reStart
 * is shown while jiXu is hidden. WatchToContinue stops the bar before it runs out and calls
 * ShowChaPing(2). ContinueCallBack only forwards to GameManager.GameContinue.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    private bool isTimeCount;
    public Image timeBar;
    private float timeBarWidth;
    public GameObject reStartMenu;
    private GameManager gmanager;
    public Image buyFailed;
    public Text wanChengBaiFenBi;
    public Text zuiJiaJuLi;
    public Text currentJuLi;
    public GameObject shopBtn;
    public Image audioOn;
    public Image audioOff;

    public AudioSource audio1;
    public AudioSource audio2;
    private bool isSoundOn;
    // Use this for initialization
    void Start()
    {
        gmanager = GameObject.Find("GameManager").GetComponent<GameManager>();
        timeBarWidth = 0;
        CheckSound();
    }
    private void CheckSound()
    {
        // On first run the setting defaults to on. Any stored value other than 1 is treated as
        // off.
        if(!PlayerPrefs.HasKey("sound"))
        {
            PlayerPrefs.SetInt("sound", 1);
        }
        if(PlayerPrefs.GetInt("sound") == 1)
        {
            isSoundOn = true;
            audio1.volume = 1;
            audio2.volume = 1;
            audioOff.gameObject.SetActive(false);
            audioOn.gameObject.SetActive(true);
        }
        else
        {
            isSoundOn = false;
            audio1.volume = 0;
            audio2.volume = 0;
            audioOff.gameObject.SetActive(true);
            audioOn.gameObject.SetActive(false);
        }
    }
    public void SoundClick()
    {
        if(isSoundOn)
        {
            isSoundOn = false;
            audioOff.gameObject.SetActive(true);
            audioOn.gameObject.SetActive(false);
            // Each toggle is written straight to PlayerPrefs, so the next CheckSound at startup
            // restores it.
            PlayerPrefs.SetInt("sound", 0);
            audio1.volume = 0;
            audio2.volume = 0;
        }
        else
        {
            isSoundOn = true;
            audioOff.gameObject.SetActive(false);
            audioOn.gameObject.SetActive(true);
            PlayerPrefs.SetInt("sound", 1);
            audio1.volume = 1;
            audio2.volume = 1;
        }
    }
    public void StartTimeCount()
    {
        isTimeCount = true;
        timeBarWidth = 0;
        timeBar.rectTransform.sizeDelta = new Vector2(0, 36);
    }
    void TimeCount()
    {
        if (isTimeCount)
        {
            // Starting from 0, the width passes 390 after about 3.9 s. The test comes before the
            // add, so the last step can push the width up to one frame's growth past 390.
            if (timeBarWidth <= 390)
            {
                timeBarWidth += 100 * Time.deltaTime;
                timeBar.rectTransform.sizeDelta = new Vector2(timeBarWidth, 36);
            }
            else
            {
                // Clearing the flag first makes the timeout branch run only once per count.
                isTimeCount = false;
                GameObject.Find("IAP").GetComponent<IAP>().ShowChaPing(3);
                GameObject.Find("GameManager").GetComponent<GameManager>().reStart.SetActive(true);
                GameObject.Find("GameManager").GetComponent<GameManager>().jiXu.SetActive(false);
            }
        }
    }
    public void WatchToContinue()
    {
        // Stopping the count here keeps the timeout branch from running.
        isTimeCount = false;
        GameObject.Find("IAP").GetComponent<IAP>().ShowChaPing(2);
    }
    public void ContinueCallBack()
    {
        gmanager.GameContinue();
    }
    // Update is called once per frame
    void Update()
    {
        TimeCount();
    }
}
