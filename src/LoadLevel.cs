/*
 * Startup scene: it seeds currentLevel if absent, swaps the zhonggao image for a button after 3 s,
 * and loads the saved level's scene after 10 s.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadLevel : MonoBehaviour {

	public Image zhonggao;
	public Image btn;
	void Start () {

		if (!PlayerPrefs.HasKey("currentLevel"))
		{
			PlayerPrefs.SetInt("currentLevel",1);//目前解锁等级
		}
		Invoke("ShowBtn",3.0f);
		Invoke("loadfixlevel",10.0f);

	}
	void ShowBtn()
	{
		zhonggao.gameObject.SetActive(false);
		btn.gameObject.SetActive(true);
	}
	public void loadfixlevel()
	{
		GameData.currentLevel=PlayerPrefs.GetInt("currentLevel");
		SceneManager.LoadScene(GameData.currentLevel);
	}
	public void loadlevel(int id)
	{
		// Loads the scene at build index id directly.
		SceneManager.LoadScene(id);
	}
	void Update () {
	
	}
}
