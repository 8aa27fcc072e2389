/*
 * Steers the player left and right from device tilt, keeps it within x -26..26 and makes the main
 * camera follow it. On trigger contact it acts by tag: planes and indicators ask CreateScript for
 * more track, obstacles cost health unless the player is invincible, and pickups give health,
 * invincibility or coins with sound and a short spark flash. All effects apply only while the game
 * is running.
 */
using UnityEngine;

public class KeyBoardScript : MonoBehaviour 
{
	
	GameObject gameMngr;
	GameObject spark;
	GameObject audioMngr;

	void Start () 
	{
		gameMngr = GameObject.Find("GameManager");
		audioMngr = GameObject.Find("/Main Camera/ManageAudio");
		spark = GameObject.Find("GameObject/Player/FlashSpark");
		spark.active = false;
	}
	
	void Update () 
	{
		if(gameMngr.GetComponent<MainScript>().gameState == GameState.GameRunning)
		{
		
			// Tilt is negated and doubled, then moves 30 units per second per unit of h. For
			// example, acceleration.y of -0.2 gives h 0.4, or 12 units per second to the right.
			float h = -Input.acceleration.y * 2.0f;
			transform.Translate(h * 30.0f * Time.deltaTime, 0, 0);
			
			// Near-level tilt, with h within ±0.1, resets the camera's rotation.
			if(h >= -0.1f && h <= 0.1f)
			{
				Camera.main.transform.localRotation = Quaternion.identity;	
			}
			
			if(transform.position.x > 26.0f)
			{
				transform.position = new Vector3(26.0f, transform.position.y, transform.position.z);
			}
			
			if(transform.position.x < -26.0f)
			{
				transform.position = new Vector3(-26.0f, transform.position.y, transform.position.z);
			}
			
			// The camera follows the clamped player.
			Camera.main.transform.position = new Vector3(transform.position.x, 1.5f, transform.position.z-10);
		}
	}
	
	void OnTriggerEnter(Collider _collider)
	{
		
		if(gameMngr.GetComponent<MainScript>().gameState == GameState.GameRunning)
		{
		
			if(_collider.tag == "Plane")
			{
				// Each plane reached adds one further plane ahead.
				gameMngr.GetComponent<CreateScript>().CreatePlatformRuntime();
			}
			if(_collider.tag == "Indicate")
			{
				gameMngr.GetComponent<CreateScript>().GenerateAnyRandomPattern();
			}

			
			if(_collider.tag == "Obstacle" && gameMngr.GetComponent<MainScript>().playerState != PlayerState.Invincible)
			{
				
				gameMngr.GetComponent<ScoreManager>().DecreaseHealth(12);
				audioMngr.GetComponent<AudioManager>().CollisionSound();
				_collider.gameObject.animation.Play(); //Used for Animation of obstacle when touched
				Destroy(_collider.gameObject, 1.4f); //Used to destroy the obstacle with a delay to (Its animation to occur)
			}
			
			// Health is capped at 100 by ScoreManager's Update, not here.
			if(_collider.tag == "MediKit")
			{
				gameMngr.GetComponent<ScoreManager>().IncreaseHealth(10);
				audioMngr.GetComponent<AudioManager>().HealthSound();
				Destroy(_collider.gameObject);
				spark.active = true;
				// The spark stays visible for 0.08 seconds.
				Invoke("DeactivateSpark", 0.08f);
			}
			
			if(_collider.tag == "Invincible" && gameMngr.GetComponent<MainScript>().playerState != PlayerState.Invincible)
			{
				// The state must be set before ResetState, which starts the timer only when the
				// state is not Ordinary.
				gameMngr.GetComponent<MainScript>().playerState = PlayerState.Invincible;
				gameMngr.GetComponent<MainScript>().ResetState();
				Destroy(_collider.gameObject);
				spark.active = true;
				Invoke("DeactivateSpark", 0.08f);
				audioMngr.GetComponent<AudioManager>().ShieldSound();
				
			}
			
			if(_collider.tag == "Coin")
			{
				audioMngr.GetComponent<AudioManager>().CollectCoinSound();
				gameMngr.GetComponent<ScoreManager>().CoinsCollected(1);
				Destroy(_collider.gameObject);	
			}
		}
		
	}
	
	private void DeactivateSpark()
	{
		spark.active = false;
	}
}
