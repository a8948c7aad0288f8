/*
 * Bridges to the Android activity fetched from UnityPlayer.currentActivity in Start. Ads, payment
 * and exit are calls into it. The one-string methods fit Unity's send-message callback shape, and
 * other scripts find this object by the name "IAP".
 */
using UnityEngine;
using UnityEngine.UI;

public class IAP : MonoBehaviour
{
	AndroidJavaClass ajc;
	AndroidJavaObject ajo;
	void Start()
	{
		//使用Java代码
		ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		//获取UnityPlayerActivity
		ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity");

	}
	public void initmysdk () {
		ajo.Call ("initmysdk");
	}
	public void ShowBanner()
	{
		ajo.Call ("showBannerGuangGao","0");
	}
	public void xianshichushihua(string message)
	{
	GameObject.Find("ts").GetComponent<Text>().text=message;
	}
	public void ShowChaPing(int id)
	{
		ajo.Call ("showChaPingGuangGao",id);
	}
	public void adhuidiao(string message)
	{
		GameObject.Find("ad").GetComponent<Text>().text=message;
	}
	public void clickand()
	{
		ajo.Call ("getString");
	}
	public void callback(string s)
	{
	}
	public void Buy()
	{
		// Unlike the other requests, this uses a static call on the activity object.
		ajo.CallStatic("payProduct","4");
	}
	public void BuyFailed(string id)
	{
		GameObject.Find("uicanvas").GetComponent<UIManager>().buyFailed.gameObject.SetActive(true);
		GameObject.Find("ad").GetComponent<Text>().text=(id);
	}
	/// <summary>
	/// A successful purchase grants one random unowned hat or back item through the ItemCtrl on
	/// "uicanvas".
	/// </summary>
	public void BuySucceed(string id)
	{
		GameObject.Find("uicanvas").GetComponent<ItemCtrl>().UnlockRandom();
	}
	public void ClickToExit()
	{
		ajo.CallStatic("gameExit");
	}
	public void Exit(string s)
	{
		Application.Quit();
	}
	public void AdOnClick(string message)
	{
		GameObject.Find("GameManager").GetComponent<GameManager>().AddGold(50);
	}
	public void GameContinue(string message )
	{
		GameObject.Find("GameManager").GetComponent<GameManager>().GameContinue();
	}
	void Update()
	{
		// On Android the back button reports as Escape, so pressing back also requests exit.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			ClickToExit();
		}
	}

}
