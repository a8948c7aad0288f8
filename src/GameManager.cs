/*
 * Runs one level: it loads saved progress from PlayerPrefs into the static GameData, then each
 * frame raises the water, checks whether the water has passed the player, and updates the distance
 * bar. ClickToStart starts the water rising. CheckGame ends the run once the water's y minus 1 is
 * above the player's y, and GameContinue puts the player back for another try. GameComplete and
 * AddGold write level, unlock and gold values back to PlayerPrefs. Restarting loads the scene
 * whose build index is levelID, and next-level loads levelID+1. The UI this class drives is looked
 * up by the name "uicanvas".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
	public GameObject water;
	public GameObject player;
	public GameObject btnRestart;
	public bool gameStart;
	public float waterSpeed;
	bool isWaterUp;
	public float maxDis;
	float currentDis;
	public GameObject disBar;
	public Image disImg;
	public Image disPoint;
	Vector3 playerStartPosition;
	public bool gameLost;
	public Text tapTxt;
	public Image winImg;
	public Text winGoldTxt,winDisTxt;
	public Text goldTxt;
	public int levelID;
	public int levelGold;


	public AudioSource audioEffect;
	public AudioClip win;
	public AudioClip lost;

	public GameObject jiXu;
	public GameObject reStart;

	int zuiJiaJuLi;
	int currentJuLi;
	/// <summary>
	/// LoadGame runs in Awake so GameData is filled before the Start methods of other scripts in
	/// the scene read it; it also reads levelID, so levelID must already be set in the Inspector.
	/// </summary>
	void Awake()
	{
		LoadGame();
	}
	void Start()
	{
		isWaterUp=true;
		gameLost=false;
		gameStart=false;
		playerStartPosition=player.transform.position;
		audioEffect=GameObject.Find("AudioEffect").GetComponent<AudioSource>();
		// Overwrites whatever the Inspector holds, so GameComplete awards 99 unless something else
		// changes levelGold afterwards.
		levelGold=99;

		// Two delayed banner requests, 3 s and 5 s after Start; each one finds the object named
		// "IAP" at the moment it runs.
		Invoke("ShowAd",3);
		Invoke("ShowAd",5);

	}
	void ShowAd()
	{
		GameObject.Find("IAP").GetComponent<IAP>().ShowBanner();
	}
	/// <summary>
	/// Each key gets a default only when it is absent, so an existing save is never reset here.
	/// </summary>
	void LoadGame()
	{
		if (!PlayerPrefs.HasKey("currentLevel"))
		{
			PlayerPrefs.SetInt("currentLevel",1);//目前解锁等级
		}
		if (!PlayerPrefs.HasKey("unlockLevel"))
		{
			PlayerPrefs.SetInt("unlockLevel",1);//目前解锁等级
		}
		if (!PlayerPrefs.HasKey("currentGold"))
		{
			PlayerPrefs.SetInt("currentGold",50);//金币数量
		}
		if (!PlayerPrefs.HasKey("currentHead"))
		{
			PlayerPrefs.SetInt("currentHead",0);//头型
		}
		if (!PlayerPrefs.HasKey("currentBack"))
		{
			PlayerPrefs.SetInt("currentBack",0);//背饰

		}
		if (!PlayerPrefs.HasKey("unlockHead"))
		{
			PlayerPrefs.SetInt("unlockHead",0);
		}
		if (!PlayerPrefs.HasKey("unlockBack"))
		{
			PlayerPrefs.SetInt("unlockBack",0);
		}
		if (!PlayerPrefs.HasKey("hatyijiesuo"))
		{
			PlayerPrefs.SetInt("hatyijiesuo",0);
		}
		if (!PlayerPrefs.HasKey("backyijiesuo"))
		{
			PlayerPrefs.SetInt("backyijiesuo",0);
		}
		GameData.currentLevel=PlayerPrefs.GetInt("currentLevel");
		GameData.unlockLevel=PlayerPrefs.GetInt("unlockLevel");
		GameData.currentGold=PlayerPrefs.GetInt("currentGold");
		GameData.currentHead=PlayerPrefs.GetInt("currentHead");
		GameData.currentBack=PlayerPrefs.GetInt("currentBack");
		GameData.unlockHead=PlayerPrefs.GetInt("unlockHead");
		GameData.unlockBack=PlayerPrefs.GetInt("unlockBack");
		// There are 38 hat slots. Slot 0 starts owned (1); every other slot starts at 0 and gets
		// an unlock-order key of 0.
		for (int i = 0; i < 38; i++) {
			if (!PlayerPrefs.HasKey("hat"+i))
			{
				if (i==0)
				{
					PlayerPrefs.SetInt("hat"+i,1);
				}
				else
				{
					PlayerPrefs.SetInt("hat"+i,0);
					PlayerPrefs.SetInt("hatjiesuo"+i,0);
				}
			}
			GameData.hatData[i]=PlayerPrefs.GetInt("hat"+i);
		}
		for (int i = 0; i < 27; i++) {
			if (!PlayerPrefs.HasKey("back"+i))
			{
				if (i==0)
				{
					PlayerPrefs.SetInt("back"+i,1);
				}
				else
				{
					PlayerPrefs.SetInt("back"+i,0);
					PlayerPrefs.SetInt("backjiesuo"+i,0);
				}
			}
			GameData.backData[i]=PlayerPrefs.GetInt("back"+i);
		}
		goldTxt.text=GameData.currentGold.ToString();

		// Seeds best-distance keys for levels 1 through 25 only.
		for (int i = 1; i < 26; i++) {
	
			if (!PlayerPrefs.HasKey("best"+i))
			{
				PlayerPrefs.SetInt("best"+i,0);
			}
		}
		zuiJiaJuLi=PlayerPrefs.GetInt("best"+levelID);
	}
	public void ReStart()
	{
		SceneManager.LoadScene(levelID);
	}
	void CheckGame()
	{
		// Once gameLost is set, this block does not run again until GameContinue clears gameLost.
		if (water.transform.position.y-1 >player.transform.position.y&&!gameLost)
		{
			jiXu.SetActive(true);
			GameObject.Find("uicanvas").GetComponent<UIManager>().StartTimeCount();
			// Completion percent is the bar height scaled to 1380 and truncated; for example, a
			// height of 690 gives 50.
			GameObject.Find("uicanvas").GetComponent<UIManager>().wanChengBaiFenBi.text=((int)(disImg.rectTransform.sizeDelta.y*100/1380)).ToString();
			// The best distance is saved only when the current run beats it.
			if (currentJuLi>zuiJiaJuLi)
			{
				zuiJiaJuLi=currentJuLi;
				PlayerPrefs.SetInt("best"+levelID,zuiJiaJuLi);
			}
			GameObject.Find("uicanvas").GetComponent<UIManager>().zuiJiaJuLi.text=zuiJiaJuLi.ToString();
			isWaterUp=false;
			gameLost=true;
			audioEffect.clip=lost;
			audioEffect.Play();
		}
	}
	void WaterUp()
	{
		if (gameStart&&isWaterUp)
		{
			// Speed is multiplied by deltaTime, so the rise is in units per second whatever the
			// frame rate.
			water.transform.position+=new Vector3(0,1,0)*Time.deltaTime*waterSpeed;
		}
	}
	public void ClickToStart()
	{
		// The guard makes repeated taps, or taps after a loss, do nothing.
		if (!gameStart&&!gameLost)
		{
			gameStart=true;
			isWaterUp=true;
			disBar.SetActive(true);
			GameObject.Find("uicanvas").GetComponent<UIManager>().currentJuLi.gameObject.SetActive(true);
			GameObject.Find("uicanvas").GetComponent<UIManager>().shopBtn.SetActive(false);
			tapTxt.gameObject.SetActive(false);
		}
	}
	public void ClickToNextLevel(int id)
	{
		// Only id decides the branch; the scene loaded is still levelID+1. At 25 or above, play
		// wraps to scene 0 and the saved level resets to 1.
		if (id<25)
		{
			SceneManager.LoadScene(levelID+1);
			GameData.currentLevel=levelID+1;
			PlayerPrefs.SetInt("currentLevel",GameData.currentLevel);
		}
		else
		{
			SceneManager.LoadScene(0);
			GameData.currentLevel=1;
			PlayerPrefs.SetInt("currentLevel",GameData.currentLevel);
		}
	}
	public void GameComplete()
	{
		winImg.gameObject.SetActive(true);
		gameStart=false;
		// currentLevel always advances. unlockLevel rises only if this level is at or past it:
		// with unlockLevel 3, finishing level 5 gives 6, while finishing level 2 leaves it at 3.
		GameData.currentLevel=levelID+1;
		if (levelID>=GameData.unlockLevel)
		{
			GameData.unlockLevel=levelID+1;
		}
		PlayerPrefs.SetInt("currentLevel",GameData.currentLevel);
		PlayerPrefs.SetInt("unlockLevel",GameData.unlockLevel);
		winGoldTxt.text=levelGold.ToString();
		AddGold(levelGold);
		audioEffect.clip=win;
		audioEffect.Play();
	}
	void ShowDisBar()
	{
		if (gameStart&&!gameLost)
		{
			// num is the fraction of maxDis climbed. With maxDis 10 and a climb of 5, num is 0.5,
			// the bar height is 690, the marker y is 8, and currentJuLi is (int)(5/0.38) = 13.
			float num=(player.transform.position.y-playerStartPosition.y)/maxDis;
			disImg.rectTransform.sizeDelta=new Vector2(50,1380*num);
			disPoint.rectTransform.localPosition=new Vector3(-60,-682+1380*num,0);
			currentJuLi=(int)((num*maxDis)/0.38f);
			GameObject.Find("uicanvas").GetComponent<UIManager>().currentJuLi.text=currentJuLi.ToString();
		}
	}
	public void AddGold(int num)
	{
		// A negative num spends gold. There is no floor check here, so callers such as
		// GoldUnlockBtnClick check the balance first.
		GameData.currentGold+=num;
		goldTxt.text=GameData.currentGold.ToString();
		PlayerPrefs.SetInt("currentGold",GameData.currentGold);
	}
	public void GameContinue()
	{
		jiXu.SetActive(false);
		PlayerCtrl pc=player.GetComponent<PlayerCtrl>();
		// Puts the player at x 0 and pc.misPosition.y, gripping with the right hand, with the
		// target and camera placed at fixed offsets from the new y.
		player.transform.position=new Vector3(0,pc.misPosition.y,1.111f);
		pc.guDingHand=PlayerCtrl.GuDingHand.RIGHT;
		pc.rightTarget.transform.position=new Vector3(-0.4f,player.transform.position.y+0.8f,1.111f);
		Camera.main.transform.position=new Vector3(0f,player.transform.position.y+1.249f,-2.03f);
		player.GetComponent<Animator>().Play("rr01");
		player.GetComponent<Animator>().SetBool("toleft",false);
		gameLost=false;
		// Clearing gameStart means the player must tap again (ClickToStart) before the water
		// resumes.
		gameStart=false;
		// The renderer toggles and IK weights below must agree with the right-hand grip set above:
		// the left effector is off and the right one is fully on.
		pc.leftTarget.GetComponent<MeshRenderer>().enabled=false;
		pc.leftTargetInHand.GetComponent<MeshRenderer>().enabled=true;
		pc.rightTarget.GetComponent<MeshRenderer>().enabled=true;
		pc.rightTargetInHand.GetComponent<MeshRenderer>().enabled=false;
		pc.ik.solver.leftHandEffector.positionWeight=0;
		pc.ik.solver.rightHandEffector.positionWeight=1;
		pc.isFixPosition=true;
		pc.isFall=false;

	}
	void Update()
	{
		// The water moves first, so the loss check sees this frame's water height; the bar is then
		// updated only while the run is not lost.
		WaterUp();
		CheckGame();
		ShowDisBar();
	}
}
