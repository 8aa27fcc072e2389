/*
 * Drives the in-game HUD. ShowScore and ShowNoOfCoinEarned update their labels and cache distance
 * and coin, and the pause and game-over handlers use those values when they swap panels, set
 * _mainScript.gameState and fill the dialog labels. Each dialog shows a total of distance plus
 * three points per coin. Resuming or going home from pause passes that total and today's date to
 * _scoreManager.SetTopScores. Home buttons load "CubePart1" and restart buttons load "cube35".
 */
using UnityEngine;

public class HuDClickScript : MonoBehaviour {
	
	
	public GameObject _gameOvDilPanel;
	public GameObject _gamePausDilPanel;
	public GameObject _hudPanel;
	public GameObject _highScorePanel;
	public GameObject _localHighScorePanel;
	public GameObject _tapToStartPanel;
	
	public UILabel _score;
	public UILabel _coin;
	public MainScript _mainScript;
	
	public ScoreManager _scoreManager;
	public UILabel _scoreGmOv;
	public UILabel _totalScoreGmOv;
	public UILabel _coinGmOv;
	
	public UILabel _scoreGmPaus;
	public UILabel _coinGmPaus;
	public UILabel _totalScoreGmPaus;
	
	public UILabel _one;
	public UILabel _two;
	public UILabel _three;
	
	/// <summary>
	/// Set true in Start, set false in HUDGmOver, and also set by ClickManager before the game
	/// scene loads.
	/// </summary>
	public bool closedAd;
	/// <summary>
	/// Cached by ShowScore and ShowNoOfCoinEarned; read when building totals for the dialogs and
	/// SetTopScores.
	/// </summary>
	private int distance;
	private int coin;
	public AndroidJavaClass jc ;

	
	void Start () {		
		// Loads scores first so ShowRecords has values in ScoreManager's static arrays.
		_scoreManager.loadScore();		
		closedAd=true;
	
	}
	
	void Update(){
		// Checked every frame. The tap-to-start panel is shown only while gameState is GameReady.
		if (_mainScript.gameState==GameState.GameReady){
			_tapToStartPanel.SetActiveRecursively(true);			
		}else{
			
			_tapToStartPanel.SetActiveRecursively(false);	
		}
		
		if(!closedAd){
		}
	}

	private void HomeBtnGmOver()
	{
		Application.LoadLevel("CubePart1");
		
	}
	
	private void RestartBtnGmOver()
	{
		Application.LoadLevel("cube35");
	}
	
	
	private void ShareBtnGmOver()
	{
		
	}
	
	private void HighScoreBtnGmOver()
	{
		_hudPanel.SetActiveRecursively(false);
		_gameOvDilPanel.SetActiveRecursively(false);
		_highScorePanel.SetActiveRecursively(true);
	}
	
	private void HomeBtnGmPause()
	{
		// The rest of this method still runs after LoadLevel returns, so the flag and scores are
		// still written.
		Application.LoadLevel("CubePart1");		
		PlayerPrefs.SetInt("ad", 1);
		// Example: distance 120 and coin 5 give a total of 120 + 15 = 135.
		_scoreManager.SetTopScores(distance + (3 * coin), GetToDaysDate());
	}
	
	private void RestartBtnGmPause()
	{	
		Application.LoadLevel("cube35");
	}
	
	private void ResumeBtnGmPause()
	{
		_hudPanel.SetActiveRecursively(true);
		_gamePausDilPanel.SetActiveRecursively(false);
		// Returns to GameRunning and, like going home, records the current total with today's
		// date.
		_mainScript.gameState = GameState.GameRunning;		
		_scoreManager.SetTopScores(distance+(3*coin),GetToDaysDate());		
	}
	
	private void ShareBtnGmPause()
	{
		
	}

	public void HUDGmPause()
	{
		_hudPanel.SetActiveRecursively(false);
		_gamePausDilPanel.SetActiveRecursively(true);
		// Leaving GameReady also makes Update keep the tap-to-start panel hidden.
		_mainScript.gameState = GameState.GamePaused;	
		Debug.Log ("call HUDGmPause"+distance+ " coin"+coin);
		ShowRecordsGmPauseDilog(distance,coin);
	}
	
	public void HUDGmOver()
	{	
		closedAd=false;	
		_hudPanel.SetActiveRecursively(false);
		_gameOvDilPanel.SetActiveRecursively(true);
		PlayerPrefs.SetInt("ad", 1);
		_mainScript.gameState = GameState.GameOver;
		Debug.Log ("call HUDGmOver"+distance+ " coin"+coin);
		ShowRecordsGmOverDilog(distance,coin);
	}
	
	
	
	private void LocalScrBtnHighScore()
	{	
		_highScorePanel.SetActiveRecursively(false);
		_localHighScorePanel.SetActiveRecursively(true);		
		ShowRecords();		
	}
	
	private void HomeBtnHighScrScr()
	{	
		_highScorePanel.SetActiveRecursively(false);
		Application.LoadLevel("CubePart1");
	}
	
	private void HomeBtnLocalHighScrScr()
	{	
		_localHighScorePanel.SetActiveRecursively(false);
		Application.LoadLevel("CubePart1");
	}
	
	public void ShareBtnShareScreen()
	{	
		
	}
	
	public void  ShowScore(int values) {		
		// Caches the value so the pause and game-over dialogs show the latest distance.
		distance=values;	
		_score.text=values.ToString();						
	}
	
	public void ShowNoOfCoinEarned(int values){		
		coin=values;
		_coin.text =values.ToString();
	}
	
	public void ShowRecordsGmOverDilog (int score,int coins)
	{	
		Debug.Log ("call ShowRecordsGmOver"+score);		
		_scoreGmOv.text = score.ToString();
		_coinGmOv.text = coins.ToString();
		// Example: score 200 and coins 10 show a total of 230.
		_totalScoreGmOv.text = (score + (3*coins)).ToString();
	}
	
	public void ShowRecordsGmPauseDilog (int score,int coins)
	{	
		_scoreGmPaus.text = score.ToString();
		_coinGmPaus.text = coins.ToString();
		_totalScoreGmPaus.text = (score + (3*coins)).ToString();
	}
	
	public string GetToDaysDate()
	{
		// Two-digit day and month, then the four-digit year, separated by slashes.
		return System.DateTime.Now.ToString("dd/MM/yyyy");
	}
	
	public void ShowRecords()
	{	
		// Reads ScoreManager's static arrays, not the ones in ClickManager.
		_one.text="   \t                                     \t                     1.                       "+ScoreManager.highscoresDate[0]+"                    "+ScoreManager.highscores[0];
		_two.text="   \t                                     \t                     2.                       "+ScoreManager.highscoresDate[1]+"                    "+ScoreManager.highscores[1];
		_three.text="   \t                                     \t                     3.                       "+ScoreManager.highscoresDate[2]+"                    "+ScoreManager.highscores[2];
	}
}
