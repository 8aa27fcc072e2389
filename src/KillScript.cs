/*
 * While the game runs, removes the whole root object above this one when it touches something
 * tagged Back.
 */
using UnityEngine;

public class KillScript : MonoBehaviour 
{
	
	GameObject gameMngr;

	void Start () 
	{
		gameMngr = GameObject.Find("GameManager");
	}
	
	void OnTriggerEnter(Collider _collider)
	{
		if(gameMngr.GetComponent<MainScript>().gameState == GameState.GameRunning)
		{
			if(_collider.tag == "Back")
			{
				Destroy(this.transform.root.gameObject);
			}
		}
	}
	
}
