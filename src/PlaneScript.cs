/*
 * Removes this object when the player enters its trigger while the game is running.
 */
using UnityEngine;

public class PlaneScript : MonoBehaviour {

	GameObject gameMngr;

	void Start () 
	{
		gameMngr = GameObject.Find("GameManager");
		
	}
	
	void OnTriggerEnter(Collider _collider)
	
	{
		if(gameMngr.GetComponent<MainScript>().gameState == GameState.GameRunning)
		{
			if(_collider.tag == "Player")
			{
				Destroy(gameObject);
			}
		}

	}
}
