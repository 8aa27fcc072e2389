/*
 * Keeps an orb hidden, shows it only while the player is invincible during a run, and spins it 7
 * degrees about the y axis each frame.
 */
using UnityEngine;

public class SphereOrbScript : MonoBehaviour {
	
	GameObject gameMngr;
	
	void Start () 
	{
		gameMngr = GameObject.Find("GameManager");
		gameObject.renderer.enabled = false;
	}
	
	void Update () 
	{
		if(gameMngr.GetComponent<MainScript>().gameState == GameState.GameRunning)
		{
			if(gameMngr.GetComponent<MainScript>().playerState == PlayerState.Ordinary)
			{
				gameObject.renderer.enabled = false;
			}
			
			if(gameMngr.GetComponent<MainScript>().playerState == PlayerState.Invincible)
			{
				gameObject.renderer.enabled = true;
				this.transform.Rotate(Vector3.up * 7.0f);
			}
		}
	}
}
