/*
 * Holds the character's hat and back models, which ItemCtrl shows by id minus one.
 */
using UnityEngine;

public class ItemOnPlayers:  MonoBehaviour {
	public GameObject[] hat;
	public GameObject[] back;
	void Start () {
		
	}
	
	void Update () {
		
	}
}
