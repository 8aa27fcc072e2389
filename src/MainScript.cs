/*
 * Holds the game and player state that the other scripts read and set. The first mouse or touch
 * press moves the game from Ready to Running. ResetState starts a ten-second invincibility period
 * that ends back in Ordinary.
 */
using UnityEngine;

public class MainScript : MonoBehaviour {
	
	public GameState gameState;
	public PlayerState playerState;

	public GameObject _invisible;
	private float invisible;
	
	void Start () 
	{
		playerState = PlayerState.Ordinary;
		gameState = GameState.GameReady;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		invisible = 100.0f;
	}
	
	void Update () 
	{
		if(gameState == GameState.GameReady && Input.GetMouseButtonDown(0))
		{
			gameState = GameState.GameRunning;	
		}
		
		if(Application.platform == RuntimePlatform.Android)
		{
			if(Input.GetKey(KeyCode.Escape))
			{
				if(gameState == GameState.GameRunning)
				{
					return;
				}
				if(gameState == GameState.GameReady)
				{
					return;
				}
				if(gameState == GameState.GamePaused)
				{
					return;
				}
			}
		}
	}
	
	/// <summary>
	/// The caller must set playerState first; the counter starts at 100 and drops by 10 each second
	/// until ChangeBack cancels it after 10 seconds.
	/// </summary>
	public void ResetState()
	{
		if(playerState != PlayerState.Ordinary)
		{
			invisible = 100.0f;
			Invoke("ChangeBack", 10);
			InvokeRepeating("DecreaseInvisible", 0.0f, 1.0f);
		}
	}
	
	private void ChangeBack()
        {
                playerState = PlayerState.Ordinary;
                CancelInvoke("DecreaseInvisible");
        }

	private void DecreaseInvisible()
	{
		invisible = invisible - 10f;
	}
}
