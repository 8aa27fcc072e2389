/*
 * Spawns the endless track: two floor planes and a field of obstacles at start, then a further
 * plane each time the player reaches one and a new obstacle pattern each time the player reaches
 * an indicator. Every pattern ends by placing an indicator ahead of the player, and KeyBoardScript
 * calls GenerateAnyRandomPattern on touching it, so patterns chain for the whole run. Spawn
 * positions are offsets from the player's current z. Bonus pickups depend on ScoreManager distance
 * and health and on MainScript's player state, all read from components on this same object.
 */
using System;
using System.Collections;
using UnityEngine;

public class CreateScript : MonoBehaviour
{
	
	private GameObject _player;
	private Vector3 randomPos;
	/// <summary>
	/// Patterns index this array from 0 to 3, so all four slots must be filled.
	/// </summary>
	public GameObject[] obstacles = new GameObject[4];
	public GameObject _plane;
	public GameObject _indicatePrefab;
	public GameObject mediKitPrefab;
	public GameObject invinciblePrefab;
	public GameObject coinPrefab;
	/// <summary>
	/// lastIdx keeps the most recent random draw between pattern calls; tempIdx is only scratch
	/// space for the swap.
	/// </summary>
	int lastIdx =0 , tempIdx = 0;
	/// <summary>
	/// Z of the next runtime plane, continuing after the two start planes at 30 and 130.
	/// </summary>
	float _platformPos;
	
	/// <summary>
	/// createPlatform must run before Player is looked up only by order of calls; CreateObstacles
	/// needs _player, so the Find has to come before it.
	/// </summary>
	void Start()
	{
		createPlatform();
		_player = GameObject.Find("Player");
		CreateObstacles();
		_platformPos = 230f;

	}
	
	private void createPlatform()
	{
		// The loop body runs once, placing planes centred at z 30 and z 130.
		for(int i = 0; i < 1; i++)
		{
			Instantiate(_plane, new Vector3(0, -2, 30), Quaternion.identity);	
			Instantiate(_plane, new Vector3(0, -2, 130), Quaternion.identity);	
		}
	}
	
	public void CreatePlatformRuntime()
	{
		Instantiate(_plane, new Vector3(0, -2, _platformPos), Quaternion.identity);
		// Planes are placed 100 units apart, so calls give z 230, 330, 430 and so on.
		_platformPos+=100;
	}
	
	private void CreateObstacles()
	{
		// Places 7 rounds of the 4 obstacle types, 28 in all. Integer Range excludes its upper
		// bound, so x falls in -25..24 and z in player z + 50..139.
		for(int i = 0; i < 7; i++)
		{
			for(int j = 0; j < 4; j++)
			{
				randomPos = new Vector3(UnityEngine.Random.Range(-25, 25),-1,_player.transform.position.z + 70 + UnityEngine.Random.Range(-20,70));
				Instantiate(obstacles[j], randomPos, Quaternion.identity);
				// Only on the very last obstacle is a pickup considered, and it goes 5 units to
				// the right of that obstacle.
				if(i == 6 && j == 3)
				{
					int _randNum = UnityEngine.Random.Range(0,2);

					if(_randNum == 0 && this.gameObject.GetComponent<ScoreManager>().distance > 1500 && this.gameObject.GetComponent<MainScript>().playerState == PlayerState.Ordinary)
					{
						GenerateInvinciblePrefab(randomPos + new Vector3(5, 0,0));
					}
					
					// A medikit needs health strictly between 30 and 50, for example 31 to 49.
					if(_randNum == 1 && this.gameObject.GetComponent<ScoreManager>().distance > 500 && this.gameObject.GetComponent<ScoreManager>().returnhealth() < 50 
						&& this.gameObject.GetComponent<ScoreManager>().returnhealth() > 30 && this.gameObject.GetComponent<MainScript>().playerState == PlayerState.Ordinary)
					{
						GenerateMedikit(randomPos + new Vector3(5, 0, 0));
					}
					
				}
			}
		}
		
	// The indicator at player z + 80 lies inside the obstacle field, so the next pattern is
	// spawned while this one is still being crossed.
	CreateIndicatorObject(new Vector3(0 ,-1, _player.transform.position.z + 80));
	}
	
	private void CreateRhombus()
	{
		
		// Two rows of six pairs form a rhombus. With i = 0, j = 0 puts pairs at x 0 and 3 at z +
		// 60, spreading to x -15 and 18 at z + 75. With i = 1 they start at x -15 and 18 at z + 75
		// and close back to x 0 and 3 at z + 90.
		for(int i = 0; i < 2; i++)
		{
			for(int j = 0; j < 6; j++)
			{
				if(i % 2 == 0)
				{
					Instantiate(obstacles[3], new Vector3(-j * 3 ,-1, _player.transform.position.z + 60 + 9 * i +  3 * j), Quaternion.identity);
					Instantiate(obstacles[3], new Vector3(j*3 + 3,-1, _player.transform.position.z + 60 + 9 * i + 3 * j), Quaternion.identity);
				}
				else
				{
					Instantiate(obstacles[3],new Vector3(3 * j - 15,-1, _player.transform.position.z + 60 + 15 * i + 3 * j), Quaternion.identity);
					Instantiate(obstacles[3], new Vector3(-j * 3 + 18,-1, _player.transform.position.z + 60 + 15 * i + 3 * j), Quaternion.identity);
				}
			}
		}
		
	CreateIndicatorObject(new Vector3(0 ,-1, _player.transform.position.z + 55 + 30));
	}
	
	public IEnumerator CreatePatternCurvyTwo()
	{
		// Each step waits 0.01 s and rereads the player's z, so later obstacles are offset by how
		// far the player has moved meanwhile.
		for(int i = 0; i < 6; i++)
		{
			for(int j = 0; j < 5; j++)
			{
				
				if(i % 2 == 0)
				{
					// Even rows start at x ±23.6 and step 3.6 inwards, ending at ±9.2 when j is 4;
					// the z of row i and step j is player z + 70 + 30i + 6j.
					Instantiate(obstacles[0], new Vector3(-23.6f + j* 3.6f ,-1, _player.transform.position.z + 90 + 15 * i * 2 + j *6 -20), Quaternion.identity);
					Instantiate(obstacles[0], new Vector3(23.6f - j* 3.6f ,-1, _player.transform.position.z + 90 + 15 * i * 2 + j *6 -20), Quaternion.identity);

					// With j below 5, only j = 4 passes, adding one inner pair at x 4.4 and -4.4.
					if(j < 8 && j > 3)
					{
						Instantiate(obstacles[0], new Vector3(-10 + j * 3.6f ,-1, _player.transform.position.z + 75 + 15 * i * 2 + j *6 -20), Quaternion.identity);
						Instantiate(obstacles[0], new Vector3(10 - j * 3.6f ,-1, _player.transform.position.z + 75 + 15 * i * 2 + j *6 -20), Quaternion.identity);
					}
					
					// Within 0..4 only j = 3 passes, so each even row gets one bonus at x 0.
					if(j > 0 && j % 3 == 0)
					{
						GenerateAnyBonusObject(new Vector3(0 ,-1, _player.transform.position.z + 90 + 15 * i * 2 + j *6 -20));
					}
				}
				else
				{
					// Odd rows start at x ±6.8 and step 3.6 outwards, reaching ±21.2.
					Instantiate(obstacles[0], new Vector3(-6.8f -j* 3.6f ,-1, _player.transform.position.z + 90 + 15 * i * 2 +j* 6 -20), Quaternion.identity);
					Instantiate(obstacles[0], new Vector3(6.8f + j *3.6f ,-1, _player.transform.position.z + 90 + 15 * i * 2 + j * 6-20), Quaternion.identity);

					if(j < 14 && j > 8)
					{
						Instantiate(obstacles[0], new Vector3(-9.6f+ j * 3.6f ,-1, _player.transform.position.z + 105 + 15 * i * 2 + j * 6 -20), Quaternion.identity);
						Instantiate(obstacles[0], new Vector3(9.6f -j * 3.6f ,-1, _player.transform.position.z + 105 + 15 * i * 2 + j * 6 -20), Quaternion.identity);
					}
				}
				
				yield return new WaitForSeconds(0.01f);
			}
		}
		
	// The indicator goes at z + 200, measured from the player's z after all the waits.
	CreateIndicatorObject(new Vector3(0, -1, _player.transform.position.z + 90 + 160 - 50));
		
	}
	
	private IEnumerator CreatePatternSnake()
	{
		// offset grows by 3.5 per step, and PingPong folds it back and forth between 0 and 30, so
		// the corridor sways from side to side. For example, at j = 8 offset is 31.5 and folds to
		// 28.5, giving obstacles at x 3.5 and 25.5.
		float offset = 0;
		
		for(int j = 0; j < 25; j++)
		{
			offset += 3.5f;
			Instantiate(obstacles[0], new Vector3(-25 + Mathf.PingPong(offset, 30) ,-1, _player.transform.position.z + 70 + 10 * j -10), Quaternion.identity);
			// The second obstacle is always 22 units right of the first, leaving the gap the
			// player steers through.
			Instantiate(obstacles[0], new Vector3(-3 + Mathf.PingPong(offset, 30) ,-1, _player.transform.position.z + 70 + 10 * j -10), Quaternion.identity);
			

			if(j % 30 == 0 && j > 0)
			{
				int _randNum = UnityEngine.Random.Range(0,2);
				GenerateCoins(new Vector3(-12 ,-1, _player.transform.position.z + 80 + 14 * 10 -10));
				GenerateCoins(new Vector3(9 ,-1, _player.transform.position.z + 80 + 20 * 10 ));
				GenerateCoins(new Vector3(-3 ,-1, _player.transform.position.z + 85 -10));
				
				if(_randNum == 0 && this.gameObject.GetComponent<ScoreManager>().distance > 9000 && this.gameObject.GetComponent<MainScript>().playerState == PlayerState.Ordinary)
				{
					GenerateInvinciblePrefab(new Vector3(15 ,-1, _player.transform.position.z + 75 + j*10*0.45f -10));
				}
				
				else if(_randNum == 1 && this.gameObject.GetComponent<ScoreManager>().returnhealth() < 50)
				{
					GenerateMedikit(new Vector3(15 ,-1, _player.transform.position.z + 75 + j*10*0.45f -10));
				}


			}
			
			
			yield return new WaitForSeconds(0.01f);
		}
		
		CreateIndicatorObject(new Vector3(0 ,-1, _player.transform.position.z + 70 + 275 -30));
	}
	
	public void GenerateAnyRandomPattern()
	{
		// Range(0,100) yields 0..99.
		int _randNum = UnityEngine.Random.Range(0,100);
		// The swap keeps this draw in lastIdx and acts on the previous one, so a snake or curvy
		// pattern comes only when this draw is 0..90 and never twice in a row.
		GetPreviousIndex(ref _randNum, ref lastIdx);
		// On the first call lastIdx is 0, so after the swap the acted-on value is 0 and plain
		// obstacles are spawned.
		if(_randNum <= 90)
		{
			CreateObstacles();
		}
		
		if(_randNum > 90 && _randNum <= 95)
		{
			if(lastIdx <= 90)
			{
				StartCoroutine(CreatePatternSnake());
			}
			else
			{
				CreateObstacles();
			}
		}
		
		if(_randNum > 95)
		{
			if(lastIdx <= 90)
			{
				StartCoroutine(CreatePatternCurvyTwo());
			}
			
			else
			{
				
				CreateObstacles();
			}

		}

	}
	
	private void CreateIndicatorObject(Vector3 _indiPos)
	{
		Instantiate(_indicatePrefab, _indiPos, Quaternion.identity);
	}
	
	private void GenerateMedikit(Vector3 _mediPos)
	{
		Instantiate(mediKitPrefab, _mediPos, Quaternion.identity);
	}
	
	private void GenerateInvinciblePrefab(Vector3 _invPos)
	{
		Instantiate(invinciblePrefab, _invPos, Quaternion.Euler(0, 90, 0));
	}
	
	private void GenerateCoins(Vector3 _coinPos)
	{
		for(int i = 0; i < 7; i++)
		{
				Instantiate(coinPrefab, _coinPos + new Vector3(0, 0, 3 * i), Quaternion.identity);
		
		}
	}
	
	/// <summary>
	/// Swaps the two values through the tempIdx field.
	/// </summary>
	void GetPreviousIndex(ref int idx1, ref int idx2)
	{
		tempIdx =idx1;
		idx1 = idx2;
		idx2 = tempIdx;
	}
	
	public void GenerateAnyBonusObject(Vector3 _bonusPos)
	{
		// Range(0,10) yields 0..9: values 0 to 7 (80%) give coins, 8 an invincibility pickup and 9
		// a medikit, each of the last two falling back to coins when the player's state rules it
		// out.
		int _randNum = UnityEngine.Random.Range(0,10);

		if(_randNum < 8)
		{
			GenerateCoins(_bonusPos);	
		}
		
		if(_randNum == 8)
		{
			if(this.gameObject.GetComponent<MainScript>().playerState != PlayerState.Invincible)
			{
				GenerateInvinciblePrefab(_bonusPos);
			}
			else GenerateCoins(_bonusPos);
		}
		
		if(_randNum == 9)
		{
			if(this.gameObject.GetComponent<MainScript>().playerState == PlayerState.Ordinary)
			{
				GenerateMedikit(_bonusPos);
			}
			else GenerateCoins(_bonusPos);
		}
		
	}
		
}
