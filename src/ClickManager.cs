/*
 * Runs main-menu navigation by showing one panel, hiding another and recording the current screen
 * in gameScreenState. On Android, Update reads that state so the back key returns to the main
 * menu, or ends the mNerdFlurry timed event and session and quits when already on the main menu.
 * Start opens that session, loads three local top scores and their dates from PlayerPrefs into the
 * static arrays, and keeps the current Android activity in plugin for GET. ShowRecords formats
 * those arrays into three labels.
 */
using UnityEngine;

public class ClickManager : MonoBehaviour {

	public GameObject _mainPanel;
	public GameObject _highScorePanel;
	public GameObject _optionPanel;
	public GameObject _moreAppPanel;
	public GameObject _heyzapPanel;
	public GameObject _help1Panel;
	public GameObject _help2Panel;
	public GameObject _localScorePanel;

	public HuDClickScript _HudClick;
	/// <summary>
	/// Static, so every instance shares these three slots; loadScore fills them and ShowRecords
	/// shows index i as rank i+1.
	/// </summary>
	public static int[] highscores = new int[3];
	/// <summary>
	/// Dash text shown until loadScore replaces each entry with the stored date or GetDate's own
	/// dash fallback.
	/// </summary>
	public static string[] highscoresDate = new string[3]{"           -          ","          -          ","          -          "};
	public string valueFrAndr;
	public ScoreManager _scoreManager;
	public GameScreenState gameScreenState;
	public UILabel _one;
	public UILabel _two;
	public UILabel _three;
	
	/// <summary>
	/// Assigned in Start only when running on Android; GET depends on plugin being set there.
	/// </summary>
	public AndroidJavaClass jc ;
	public AndroidJavaObject plugin;
	public NerdFlurry mNerdFlurry;
	
	private string FLURRY_API_KEY = "YOUR_FLURRY_API_KEY";
	
	void Awake(){
		_HudClick = new HuDClickScript();
	}
	
	void Start () 
	{
		mNerdFlurry = new NerdFlurry();
		mNerdFlurry.StartSession(FLURRY_API_KEY);
		// Logs the event.
		mNerdFlurry.LogEvent("Penguin 3d racing Event", true);
		// Loads the scores before any screen can call ShowRecords, which reads only these arrays.
		loadScore();
		
		// Resets this stored flag to "NO" each time the menu scene starts.
		PlayerPrefs.SetString("FRM_HEYZAP","NO");
		
		// Starting in MainMenuScreen means the first back press quits.
		gameScreenState= GameScreenState.MainMenuScreen;
		
		// The phone's activity, which GET asks for the user name.
		if(Application.platform==RuntimePlatform.Android)
		{
			jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			// Reads UnityPlayer's static currentActivity field to get the running Android
			// activity.
			plugin = jc.GetStatic<AndroidJavaObject>("currentActivity");
		}
	}
	
	/// <summary>
	/// Gets the value from android.
	/// </summary>
	/// <param name="valueget">Valueget.</param>
	public void GetValueFromAndroid(string valueget)
	{	
		valueFrAndr=valueget;		 
		// Stored under PLAYER_NAME so the name outlasts the session; valueFrAndr keeps it in
		// memory for HighScoreBtnMainMenu.
		PlayerPrefs.SetString("PLAYER_NAME",valueget);	
	}
	public int GET(){	
		// Calls the Java method getUserNameFrGloScore on the activity and returns its int; needs
		// plugin from Start.
		return plugin.Call<int>("getUserNameFrGloScore");	
	}
	void Update()
	{	
		if(Application.platform==RuntimePlatform.Android)
		{
			// On Android the back button arrives as KeyCode.Escape.
			if (Input.GetKeyDown(KeyCode.Escape))	
			{
				if(gameScreenState==(GameScreenState.MainMenuScreen))
				{
					// The timed event is ended before the session so both close before
					// Application.Quit.
					mNerdFlurry.EndTimedEvent("Penguin 3d racing Event");
					mNerdFlurry.EndSession();					
					Application.Quit();
				}else if(gameScreenState==(GameScreenState.Help1Screen))
				{
					_help1Panel.SetActiveRecursively(false);					
					_mainPanel.SetActiveRecursively(true);					
					gameScreenState= GameScreenState.MainMenuScreen;					
				}else if(gameScreenState==(GameScreenState.Help2Screen))
				{
					// Back from the second help page goes straight to the main menu, not to the
					// first page.
					_help2Panel.SetActiveRecursively(false);						
					_mainPanel.SetActiveRecursively(true);						
					gameScreenState= GameScreenState.MainMenuScreen;					
				}else if(gameScreenState==(GameScreenState.HighScoreScreen))
				{
					_highScorePanel.SetActiveRecursively(false);					
					_mainPanel.SetActiveRecursively(true);					
					gameScreenState= GameScreenState.MainMenuScreen;					
				}else if(gameScreenState==(GameScreenState.LocalHighScoreScreen))
				{
					_localScorePanel.SetActiveRecursively(false);					
					_mainPanel.SetActiveRecursively(true);					
					gameScreenState= GameScreenState.MainMenuScreen;					
				}else if(gameScreenState==(GameScreenState.HeyzapScreen))
				{
					_heyzapPanel.SetActiveRecursively(false);					
					_mainPanel.SetActiveRecursively(true);						
					gameScreenState= GameScreenState.MainMenuScreen;	
				}
			}
		}
	}
	private void PlayBtnMainMenu()
	{	
		// Sets closedAd on _HudClick before loading the "cube35" game scene.
		_HudClick.closedAd=true;	
		Application.LoadLevel("cube35");
	}
	
	private void HeyzapBtnMainMenu()
	{	
		_mainPanel.SetActiveRecursively(false);
		_heyzapPanel.SetActiveRecursively(true);		
		gameScreenState= GameScreenState.HeyzapScreen;		
		Debug.Log("HeyzapBtnMainMenu");		
	}
	
	private void MoreAppBtnMainMenu()
	{	
		// Opens the external list in the device's browser; the menu state is unchanged.
		Application.OpenURL("http://list.moreapps.example/android/?language=en&tag=moreapps");		
	}
	
	private void HelpBtnMainMenu()
	{	
		_mainPanel.SetActiveRecursively(false);
		_help1Panel.SetActiveRecursively(true);		
		gameScreenState= GameScreenState.Help1Screen;	
		Debug.Log("HelpBtnMainMenu");
	}
	
	private void HighScoreBtnMainMenu()
	{	
		_mainPanel.SetActiveRecursively(false);
		_highScorePanel.SetActiveRecursively(true);		
		gameScreenState= GameScreenState.HighScoreScreen;		
		if("testplayer".Equals(valueFrAndr)){
		}	
		Debug.Log("HighScoreBtnMainMenu in HighBtn"+valueFrAndr);		
	}
	private void ShareBtnMainMenu()
	{	
		Debug.Log("ShareBtnMainMenu");	
	}
	private void RateAppBtnMainMenu()
	{	
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.cuberunner");
	}
	
	private void HomeBtnHeyzapScr()
	{	
		_heyzapPanel.SetActiveRecursively(false);
		_mainPanel.SetActiveRecursively(true);		
		gameScreenState= GameScreenState.MainMenuScreen;		
	}
	
	public void ShareBtnShare()
	{	
		
	}
	
	
	private void LocalScrBtnHighScore()
	{			
		_highScorePanel.SetActiveRecursively(false);
		_localScorePanel.SetActiveRecursively(true);		
		gameScreenState= GameScreenState.LocalHighScoreScreen;		
		// Fills the labels from the arrays loaded in Start; PlayerPrefs is not read again here.
		ShowRecords();		
	}
	
	private void HomeBtnHighScrScr()
	{
		_highScorePanel.SetActiveRecursively(false);
		_mainPanel.SetActiveRecursively(true);	
		gameScreenState= GameScreenState.MainMenuScreen;		
	}
	
	private void HomeBtnLocalHighScrScr()
	{	
		_localScorePanel.SetActiveRecursively(false);
		_mainPanel.SetActiveRecursively(true);	
		gameScreenState= GameScreenState.MainMenuScreen;		
	}
	
	private void StartBtnHelp()
	{	
		Application.LoadLevel("cube35");		
	}
	/// <summary>
	/// Moves to the second help page; back from there returns to the main menu.
	/// </summary>
	private void NextBtnHelp()
	{	
		_help1Panel.SetActiveRecursively(false);
		_help2Panel.SetActiveRecursively(true);		
		gameScreenState= GameScreenState.Help2Screen;		
	}
	
	public void ShowRecords()
	{	
		// The line is padding, the rank, the date text, more spaces and then the score, so
		// highscores[0] = 150 ends the label with "150".
		_one.text="   \t                                     \t                     1.                       "+highscoresDate[0]+"                    "+highscores[0];
		_two.text="   \t                                     \t                     2.                       "+highscoresDate[1]+"                    "+highscores[1];
		_three.text="   \t                                     \t                     3.                       "+highscoresDate[2]+"                    "+highscores[2];
	}
	
	/// load the local score
	public void loadScore ()
	{
		// Fixed at 3, matching the length of both static arrays.
		for (int i = 0; i < 3; i++) 
		{
			highscores[i] =GetScore(i);
			highscoresDate[i] =GetDate(i);
		}
	}
	
	/// Gets the score from key value pair
	public int GetScore(int position)
	{
		// Keys are "0score", "1score" and "2score"; PlayerPrefs.GetInt returns 0 for a key never
		// set.
		return PlayerPrefs.GetInt(position + "score");
	}	
		
	/// Gets the date from key value pair
	public string GetDate(int position)
	{
		// Keys are "0date" to "2date", falling back to the same dash text when absent.
		return PlayerPrefs.GetString(position + "date", "           -          ");
	}
}
