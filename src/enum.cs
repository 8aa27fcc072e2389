/// <summary>
/// Screen, game and player states; GameState and PlayerState are shared across the scripts.
/// </summary>
public enum GameScreenState
{
	MainMenuScreen,
	Help1Screen,
	Help2Screen,
	HighScoreScreen,
	LocalHighScoreScreen,
	HeyzapScreen,
	ShareScreen
}

public enum GameState
{
	GameReady,
	GameRunning,
	GamePaused,
	GameOver
}

public enum PlayerState
{
	Ordinary,
	Invincible
}
