using UnityEngine;

public class ScoreManager : MonoBehaviour {

	private int playerHealth;
	public int distance;
	public int coinsCollected;
	public static int[] highscores = new int[3];
	public MainScript mainScript;
	public ProgressBarScript _health;
	public HuDClickScript _hud;
	private int lastScore;
	public string[] achievementsUnlocked = new string[6];		
	public static string[] highscoresDate = {
		"         -        ", "        -        ", "        -        "
	};

	void Start () 
	{
		playerHealth = 100;
		distance = 0;
		coinsCollected = 0;
		lastScore = 0;
		loadScore();
	}
	
	void Update () 
	{
		if(mainScript.gameState == GameState.GameRunning)
        {
			_hud.ShowScore(distance);
			_hud.ShowNoOfCoinEarned(coinsCollected);
			_health.SliderUpdate(playerHealth / 100.0f);
			
			// Final score is 3 per coin plus distance, e.g. 10 coins and 2000 steps give 2030.
			if(playerHealth <= 0)
			{
				mainScript.gameState = GameState.GameOver;
				_hud.HUDGmOver();
				
				lastScore = 3 * coinsCollected + distance;
				SetTopScores(lastScore, _hud.GetToDaysDate());
				
				SubmitScoreInHeyzap(lastScore);
			}
			
			// Health is clamped only while running, so a medikit at 95 briefly reads 105 until the
			// next frame.
			if(playerHealth > 100)
			{
				playerHealth = 100;
			}
		}
	}
	
	public void DecreaseHealth(int values)
	{
		playerHealth = playerHealth - values;
	}
	
	public void IncreaseHealth(int values)
	{
		playerHealth = playerHealth + values;
	}
	
	public void DistanceTravelled(int values)
	{
		distance = values;
	}
	
	public void CoinsCollected(int values)
	{
		coinsCollected = coinsCollected + values;
	}
	
	public int returnhealth()
        {
                return playerHealth;
        }
	 
	//Score Function
	
	public void SetScore(int _score) // Function which saves scores.
	{
		PlayerPrefs.SetInt("SCORE", _score);
	}
	public int GetScore() //Function which gets stored scores.
	{
		return PlayerPrefs.GetInt("SCORE");
	}
	public void SaveScores(int _score)
	{
		if(_score > GetScore())
		{
			SetScore(_score);
		}
	}
	
	//Coins Function
	public void SetCoins(int coins)
	{
		PlayerPrefs.SetInt("COINS", coins);
	}
	public int GetCoins()
	{
		return PlayerPrefs.GetInt("COINS");	
	}
	
	public void SaveCoins(int _coins)
	{
		_coins =_coins + GetCoins();
		SetCoins(_coins);
	}
	

	//For High Scores and its details
	
	public void loadScore() //Here we are loading the details of score function.
	{
		for(int i = 0; i < 3; i++)
		{
			highscores[i] = GetScore(i);
			highscoresDate[i] = GetDate(i);
		}
	}
	
	public int GetScore(int position) //Gets the score of the index.
	{
		return PlayerPrefs.GetInt(position.ToString() + "score");
	}
	public string GetDate(int position) //Gets the date of the index.
	{
		return PlayerPrefs.GetString(position.ToString() + "date", "           -          ");
	}
	
	/// <summary>
	/// Keys are the position followed by "score" or "date", e.g. "0score" and "0date".
	/// </summary>
	public void SetScore(int[] highscores, string[] highscoresDate) //Sets the high scores and date in the index.
	{
		for(int i = 0; i < 3; i++)
		{
			PlayerPrefs.SetInt(i.ToString() + "score", highscores[i]);	
			PlayerPrefs.SetString(i.ToString() + "date", highscoresDate[i]);
		}
	}
	
	/// <summary>
	/// Inserts into the descending top three, shifting lower entries down and dropping the third;
	/// ties do not displace an existing score.
	/// </summary>
	public void SetTopScores(int score, string date)  //Here it set's the the score and date, In case if the new score is greater than all other scores.
	{
		for(int i = 0; i < 3; i++)	//Check if we need to insert
		{
			if(highscores[i] < score)
			{
				for(int j = (3 - 1); j > i; j--)
				{
					highscores[j] = highscores[j-1];
					highscoresDate[j] = highscoresDate[j-1];
				}
				
				highscores[i] = score;
				highscoresDate[i] = date;
				
				break;
			}
		}
		
		SetScore(highscores, highscoresDate);
	}
	
	public void SubmitScoreInHeyzap(int score)
	{
		if(PlayerPrefs.GetString("FRM_HEYZAP").Equals("YES"))
		{
			if(lastScore >= 1000)
			{
				achievementsUnlocked[0] = "hmp";
			}
			if(lastScore >= 3000)
			{
				achievementsUnlocked[1] = "hmu";
			}
			if(lastScore >= 5000)
			{
				achievementsUnlocked[2] = "hmr";
			}
			if(lastScore >= 9000)
			{
				achievementsUnlocked[3] = "hm7";
			}
			if(lastScore >= 14000)
			{
				achievementsUnlocked[4] = "hmc";
			}
			if(lastScore >= 20000)
			{
				achievementsUnlocked[5] = "hmk";
			}
		}

	}
}
