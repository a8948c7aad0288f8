using UnityEngine;

/// <summary>
/// A coin that pays 5 gold once the player rises above it.
/// </summary>
public class GoldMode : MonoBehaviour {
	public GameObject panpazhe;
	// Use this for initialization
	void Start () {
		panpazhe=GameObject.Find("panpazheani");
	}
	
	void AddGold()
	{
		if (panpazhe.transform.position.y>transform.position.y)
		{
			GameObject.Find("GameManager").GetComponent<GameManager>().AddGold(5);
			// Destroyed right away, so the coin can pay only once.
			Destroy(gameObject);
		}
	}
	// Update is called once per frame
	void Update () {
		AddGold();
	}
}
