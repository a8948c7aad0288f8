/*
 * Drives the cosmetics shop for 38 hats and 27 back items. It shows which ones are owned, puts the
 * saved choices on the character, and unlocks a random unowned item for 250 gold or a purchase.
 * Ownership is held in GameData.hatData/backData and in PlayerPrefs keys "hat"+i and "back"+i.
 * Each unlock also stores an order number and a running count, which ListItem uses to reorder the
 * list. After an unlock, Update spins a highlight on the new entry for 2 s and eases the list
 * content back to x 0.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ItemCtrl : MonoBehaviour {
	public GameObject hatPos;//指向头盔饰品应该在的位置
	public GameObject backPos;//指向背饰应该在的位置
	public GameObject[] allHat;
	public GameObject[] allBack;
	public GameObject panPaZhe;//小人
	public GameObject currentHat;//当前头型
	public GameObject currentBack;//当前背饰
	public RectTransform hContent;//装备输入界面的content
	public RectTransform bContent;
	public Text goldTxt;
	bool moveh;
	bool moveb;
	float targeth;
	float targetb;
	//如何移动的content
	public Image flashImg;
	float flashTime;

	public Text currentLevel,nextLevel;
	int yiJieSuoh,yijiesuob;
	/// <summary>
	/// Reads GameData, so it relies on GameManager.Awake having loaded it beforehand.
	/// </summary>
	void Start () {
		goldTxt.text=GameData.currentGold.ToString();
		currentLevel.text="关卡 "+GameObject.Find("GameManager").GetComponent<GameManager>().levelID.ToString();
		nextLevel.text="关卡 "+(GameObject.Find("GameManager").GetComponent<GameManager>().levelID+1).ToString();
		ItemSet();
		ChangeHat(GameData.currentHead);
		ChangeItem(GameData.currentBack);
	}
	void ItemSet()
	{
	
		// An entry's RawImage child is shown only when that slot is owned.
		for (int i = 0; i < 38; i++) {
			if (GameData.hatData[i]==0)
			{
				
				allHat[i].GetComponentInChildren<RawImage>().enabled=false;
			}
			else
			{
				allHat[i].GetComponentInChildren<RawImage>().enabled=true;
			}
		}
		for (int i = 0; i < 27; i++) {
			if (GameData.backData[i]==0)
			{
				
				allBack[i].GetComponentInChildren<RawImage>().enabled=false;
			}
			else
			{
				allBack[i].GetComponentInChildren<RawImage>().enabled=true;
			}
		}
		ListItem();
	}
	void ListItem()
	{
		yiJieSuoh=PlayerPrefs.GetInt("hatyijiesuo");
		yijiesuob=PlayerPrefs.GetInt("backyijiesuo");
		// Works through order numbers from 1 up, moving each match to sibling index 1, so the
		// newest unlock ends nearest the top. For example, if hat 5 is first and hat 9 second, hat
		// 9 sits at index 1 with hat 5 at index 2.
		for (int i = 1; i <=yiJieSuoh; i++) {
			for (int j = 0; j < 38; j++) {
				if (PlayerPrefs.GetInt("hatjiesuo"+j)==i)
				{
					allHat[j].transform.SetSiblingIndex(1);
				}
			}
		}
		for (int i = 1; i <=yijiesuob; i++) {
			for (int j = 0; j < 38; j++) {
				if (PlayerPrefs.GetInt("backjiesuo"+j)==i)
				{
					allBack[j].transform.SetSiblingIndex(1);
				}
			}
		}

	}
	//改变小人头型ID为id的头型
	public void ChangeHat(int id)
	{
		if (currentHat!=null)
		{
			currentHat.SetActive(false);
		}
		// For id 0 or an unowned id, the old item is only hidden and the saved choice stays. The
		// model arrays are offset by one, so id 3 shows hat[2].
		if (id!=0&&GameData.hatData[id]!=0)
		{
			currentHat=panPaZhe.GetComponent<ItemOnPlayers>().hat[id-1];
			currentHat.SetActive(true);
			GameData.currentHead=id;
			PlayerPrefs.SetInt("currentHead",id);
		}

	}
	//改变小人背饰ID为id的背饰
	public void ChangeItem(int id)
	{
		if (currentBack!=null)
		{
			currentBack.SetActive(false);
		}
		if (id!=0&&GameData.backData[id]!=0)
		{
			currentBack=panPaZhe.GetComponent<ItemOnPlayers>().back[id-1];
			currentBack.SetActive(true);
			GameData.currentBack=id;
			PlayerPrefs.SetInt("currentBack",id);
		}
	}
	public  void ShowAD()
	{
		//调原生UI插屏
		GameObject.Find("IAP").GetComponent<IAP>().ShowChaPing(1);
	}
	public void  ADCallBack()
	{
	}
	// 新加内充功能（解锁随机物品点击按钮）
	public void MoneyBtnClick()
	{
		GameObject.Find("IAP").GetComponent<IAP>().Buy();
		//激活SDK支付
	}
	public void GoldUnlockBtnClick()
	{
		// Below 250 gold, an interstitial ad is shown instead of an unlock.
		if (GameData.currentGold>=250)
		{
			GameObject.Find("GameManager").GetComponent<GameManager>().AddGold(-250);
			UnlockRandom();
		}
		else
		{
			ShowAD();
		}

	}
	public void UnlockRandom()
	{
		List<int> hatNot=new List<int>();
		List<int> backNot=new List<int>();
		int hatOrBack;
		int hatNumber=0,backNumber=0;
		for (int i = 0; i < 38; i++) {
			
			if (GameData.hatData[i]==0)
			{
				hatNot.Add(i);
			}
		}
		for (int i = 0; i < 27; i++) {
			
			if (GameData.backData[i]==0)
			{
				backNot.Add(i);
			}
		}

		// If both lists are empty, nothing happens; if one is empty, the other is used; otherwise
		// Random.Range(0,2) picks 0 or 1 evenly.
		if (hatNot.Count==0)
		{
			if (backNot.Count==0)
			{
				return;
			}
			else
			{
				hatOrBack=1;
			}
		}
		else
		{
			
			if (backNot.Count==0)
			{
				hatOrBack=0;
			}
			else
			{
				hatOrBack=Random.Range(0,2);
			}
		}
		if (hatOrBack==0)
		{
				hatNumber=Random.Range(0,hatNot.Count);
			GameData.hatData[hatNot[hatNumber]]=1;
			PlayerPrefs.SetInt("hat"+hatNot[hatNumber],1);
			// yiJieSuoh holds the count read by the last ListItem, so the new item's order number
			// is that count plus one.
			PlayerPrefs.SetInt("hatyijiesuo",yiJieSuoh+1);
			PlayerPrefs.SetInt("hatjiesuo"+hatNot[hatNumber],yiJieSuoh+1);
		}
		else
		{
			backNumber=Random.Range(0,backNot.Count);
			GameData.backData[backNot[backNumber]]=1;
			PlayerPrefs.SetInt("back"+backNot[backNumber],1);
			PlayerPrefs.SetInt("backyijiesuo",yijiesuob+1);
			PlayerPrefs.SetInt("backjiesuo"+backNot[backNumber],yijiesuob+1);
		}
		if (hatOrBack==0)
		{
			
			targeth=0;
			flashImg.rectTransform.SetParent(allHat[hatNot[hatNumber]].transform);
			moveh=true;
		}
		else
		{
			targetb=0;
			flashImg.rectTransform.SetParent(allBack[backNot[backNumber]].transform);
			moveb=true;
		}
		// The spin highlight is parked at x 20000 once 2 s pass after this timestamp.
		flashTime=Time.time;
		flashImg.rectTransform.localPosition=Vector3.zero;
		// Refreshes the icons, and through ListItem re-reads the counts and moves the new item to
		// the top.
		ItemSet();

	}
	void Update()
	{
		//转动特效
		flashImg.rectTransform.Rotate(new Vector3(0,0,1),Space.Self);
		if (Time.time-flashTime>2)
		{
			flashImg.rectTransform.localPosition=new Vector3(20000,0,0);
		}
		if (moveh)
		{
			// Easing is proportional: each frame moves 10·deltaTime·distance toward the target and
			// stops within 5 units. For example, from x 300 at a deltaTime of 0.02, the content
			// moves 60 units, to 240.
			if (targeth > hContent.localPosition.x-5 && targeth < hContent.localPosition.x+5) {
				moveh=false;
				Debug.Log(0);
			}
			else if(targeth < hContent.localPosition.x-5)
			{
				
				hContent.localPosition-=new Vector3(10 * Time.deltaTime,0,0)*Mathf.Abs(targeth - hContent.localPosition.x);
			}
			else if(targeth > hContent.localPosition.x+5)
			{
				
				hContent.localPosition+=new Vector3(10 * Time.deltaTime,0,0)*Mathf.Abs(targeth - hContent.localPosition.x);
			}
		}

		if (moveb)
		{
			if (targetb > bContent.localPosition.x-5 && targetb < bContent.localPosition.x+5) {
				moveb=false;
				Debug.Log(0);
			}
			else if(targetb < bContent.localPosition.x-5)
			{
				
				bContent.localPosition-=new Vector3(10 * Time.deltaTime,0,0)*Mathf.Abs(targetb - bContent.localPosition.x);
			}
			else if(targetb > bContent.localPosition.x+5)
			{
				
				bContent.localPosition+=new Vector3(10 * Time.deltaTime,0,0)*Mathf.Abs(targetb - bContent.localPosition.x);
			}
		}
	}

}
