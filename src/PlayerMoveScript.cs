using UnityEngine;

public class PlayerMoveScript : MonoBehaviour {

	private int _dist = 0;
	private float _speed = 30f;
	private GameObject gameMngr;

	void Start () 
	{
		gameMngr = GameObject.Find("GameManager");
	}
	
	void FixedUpdate () 
	{
		if(gameMngr.GetComponent<MainScript>().gameState == GameState.GameRunning)
		{
			// Distance counts physics steps, not units; every 300 steps speed rises by 3.25 as long
			// as it stays at or below 81.25.
			this.transform.Translate(Vector3.forward * _speed * Time.deltaTime);
			_dist++;
			gameMngr.GetComponent<ScoreManager>().DistanceTravelled(_dist);
			if(_dist % 300 == 0 & _speed + 3.25f <= 81.25f)
			{
				_speed =_speed + 3.25f;
			}
		}
	}
}
