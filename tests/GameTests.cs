/*
 * Plays the game scene through Start and Run and checks what the screen and the game's state show.
 * Run takes several commands and returns the printed screen, so most checks match strings from
 * Print's lines; others read positions, tags and private fields directly. Random.seed fixes which
 * bonuses a pattern holds. PlayerPrefs writes to a file, so scores saved in one step carry into
 * the next scene load.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameTests : HostTest
{
	/// <summary>
	/// Active objects with the tag, in creation order, so Last is the newest.
	/// </summary>
	static GameObject[] Tagged(string tag) => Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
	/// <summary>
	/// GameObject.Find returns the first active object of that name.
	/// </summary>
	static Vector3 At(string name) => GameObject.Find(name).transform.position;
	static ScoreManager Scores => GameObject.Find("GameManager").GetComponent<ScoreManager>();
	static string Today => DateTime.Now.ToString("dd/MM/yyyy");

	/// <summary>A batch, then the curvy pattern drawn before it, whose three bonuses are given by the seed; all laid 30 frames on.</summary>
	static void Curvy(int seed)
	{
		UnityEngine.Random.seed = seed;
		// Each touch runs a frame, so this adds 32 frames to the score.
		Run("touch Indicate", "touch Indicate", "frames 30");
	}

	/// <summary>
	/// One hit takes the bar from 1 to 0.88, so from full health nine hits go below zero, where
	/// eight would leave 0.04.
	/// </summary>
	static string NineObstacles() => Run(Enumerable.Repeat("touch Obstacle", 9).ToArray());

	[Fact]
	public void ReadyGameLaysGroundObstaclesAndIndicatorAndWaitsForATap()
	{
		// The tap-to-start panel prints last and has nothing to list.
		Assert.EndsWith("panel _tapToStartPanel: \n", Start("cube35"));
		// The two ground planes start 100 apart.
		Assert.Equal(new[] { 30f, 130f }, Tagged("Plane").Select(p => p.transform.position.z));
		var obstacles = Tagged("Obstacle").Select(o => o.transform.position).ToArray();
		Assert.Equal(28, obstacles.Length);
		Assert.All(obstacles, p => Assert.True(p.x >= -25 && p.x <= 24 && p.z >= 50 && p.z <= 139));
		Assert.Equal(80f, Tagged("Indicate").Single().transform.position.z);
		// Twenty frames before the tap leave the player at the origin and the game ready.
		Assert.Contains("game GameReady, player Ordinary\nplayer at (0.00, 0.00, 0.00)", Run("frames 20"));
		var screen = Run("tap");
		Assert.Contains("game GameRunning", screen);
		Assert.DoesNotContain("_tapToStartPanel", screen);
	}

	[Fact]
	public void RunningCountsStepsAndSpeedsUpToItsCap()
	{
		Start("cube35");
		// 300 frames after the tap put the player at z 180, 0.6 a frame, and the score at one
		// point a frame; the tap's own frame does not count.
		var screen = Run("tap", "frames 300");
		Assert.Contains("player at (0.00, 0.00, 180.00)", screen);
		Assert.Contains("health bar 1, ", screen);
		Assert.Contains("panel _hudPanel: [HUDGmPause] _score \"300\" _coin \"0\"", screen);
		// _speed is private, so it is read through reflection.
		var speed = typeof(PlayerMoveScript).GetField("_speed", BindingFlags.NonPublic | BindingFlags.Instance);
		var mover = GameObject.Find("Player").GetComponent<PlayerMoveScript>();
		Assert.Equal(33.25f, speed.GetValue(mover));
		// After 5100 frames in all, distance still counts one a frame and the speed stands at
		// 78.75.
		Run("frames 4800");
		Assert.Equal(5100, Scores.distance);
		Assert.Equal(78.75f, speed.GetValue(mover));
	}

	[Fact]
	public void TiltSteersWithinTheSidesAndTheCameraFollows()
	{
		Start("cube35");
		Run("tap", "tilt -0.5", "frames 10");
		// A tilt of -0.5 moves x up 0.6 a frame: 6 after ten frames.
		Assert.Equal(6f, At("Player").x, 3);
		Run("frames 40");
		var player = At("Player");
		// Forty more frames would reach 30 unchecked, but x stops at 26. The camera keeps y at 1.5
		// and sits 10 behind the player.
		Assert.Equal(26f, player.x);
		Assert.Equal(new Vector3(26f, 1.5f, player.z - 10), Camera.main.transform.position);
		Run("tilt 0.5", "frames 100");
		// A tilt the other way ends at the mirrored limit.
		Assert.Equal(-26f, At("Player").x);
		Assert.Equal(-26f, Camera.main.transform.position.x);
	}

	[Fact]
	public void GroundPlaneSpawnsTheNextAndGoes()
	{
		Start("cube35");
		// Touching the nearest plane adds one 100 further on and removes the touched one within
		// the touch's frame.
		Run("tap", "touch Plane");
		Assert.Equal(new[] { 130f, 230f }, Tagged("Plane").Select(p => p.transform.position.z));
		Run("touch Plane");
		Assert.Equal(new[] { 230f, 330f }, Tagged("Plane").Select(p => p.transform.position.z));
	}

	[Fact]
	public void IndicatorSpawnsTheNextPatternWithItsIndicator()
	{
		Start("cube35");
		Run("tap");
		Curvy(12);
		// Seed 12 leaves three indicators and 21 coins live.
		Assert.Equal(3, Tagged("Indicate").Length);
		Assert.Equal(21, Tagged("Coin").Length);
	}

	[Fact]
	public void ObstacleCostsHealthPlaysAndGoesAfterItsAnimation()
	{
		Start("cube35");
		Run("tap");
		var screen = Run("touch Obstacle");
		// The sound line comes first because it is printed while the touch is handled, before the
		// screen.
		Assert.StartsWith("sound: collision\n", screen);
		Assert.Contains("health bar 0.88, ", screen);
		var hit = Tagged("Obstacle").Single(o => o.animation.isPlaying);
		// The hit obstacle lasts through the touch's frame and 68 more, then goes on the next, so
		// its removal is due 70 frames after the touch.
		Run("frames 68");
		Assert.Contains(hit, Engine.objects);
		Run("frames 1");
		Assert.DoesNotContain(hit, Engine.objects);
	}

	[Fact]
	public void CoinCountsThreeInTheTotal()
	{
		Start("cube35");
		Run("tap");
		Curvy(12);
		Assert.StartsWith("sound: coin\n", Run("touch Coin"));
		Assert.Equal(20, Tagged("Coin").Length);
		// Curvy's 32 frames plus the coin touch's 1 make a score of 33; the one coin adds 3, for a
		// total of 36.
		Assert.Contains("_scoreGmPaus \"33\" _coinGmPaus \"1\" _totalScoreGmPaus \"36\"", Run("click HUDGmPause"));
	}

	[Fact]
	public void MedikitHealsUpToAHundredAndFlashesTheSpark()
	{
		Start("cube35");
		Run("tap");
		Curvy(56);
		Run("touch MediKit", "frames 1");
		// The medikit caps health at 100 however full it was.
		Assert.Equal(100, Scores.returnhealth());
		Assert.Contains("health bar 1, ", Run("frames 500", "touch Obstacle", "touch Obstacle", "touch Obstacle", "touch Obstacle", "touch Obstacle"));
		UnityEngine.Random.seed = 0;
		Run("touch Indicate");
		Assert.StartsWith("sound: health\n", Run("touch MediKit"));
		Assert.Equal(50, Scores.returnhealth());
		var spark = Engine.objects.Single(o => o.name == "FlashSpark");
		// The spark is still on two frames after the medikit touch and off on the third.
		Run("frames 2");
		Assert.True(spark.active);
		Run("frames 1");
		Assert.False(spark.active);
	}

	[Fact]
	public void ShieldGuardsForTenSeconds()
	{
		Start("cube35");
		Run("tap");
		Curvy(368);
		var orb = Engine.objects.Single(o => o.name == "Orb");
		// The orb stays hidden until a shield is picked up.
		Assert.False(orb.renderer.enabled);
		Assert.StartsWith("sound: shield\n", Run("touch Invincible"));
		// While shielded, an obstacle leaves the bar at 1.
		Assert.Contains("health bar 1, ", Run("touch Obstacle"));
		// The pickup's and the hit's frames plus 497 make 499, still shielded. The 500th frame,
		// ten seconds at 0.02, ends it, and the orb hides a frame later.
		Assert.Contains("player Invincible", Run("frames 497"));
		Assert.True(orb.renderer.enabled);
		Assert.NotEqual(0f, orb.transform.localRotation.eulerAngles.y);
		Assert.Contains("player Ordinary", Run("frames 1"));
		Run("frames 1");
		Assert.False(orb.renderer.enabled);
	}

	[Fact]
	public void BackgroundChangesOnceAtFifteenHundredAndNewPlanesMatch()
	{
		Start("cube35");
		// Through 1499 frames the background stays on "back 0". Seed 0 fixes which one the 1500th
		// frame picks, and a hundred frames later it has not changed again.
		Assert.Contains("back scene back 0\n", Run("tap", "frames 1499"));
		UnityEngine.Random.seed = 0;
		Assert.Contains("back scene back 2\n", Run("frames 1"));
		Assert.Contains("back scene back 2\n", Run("frames 100"));
		Run("touch Plane");
		// The newest plane takes the plane material with the same index.
		Assert.Equal("plane 2", Tagged("Plane").Last().renderer.material.name);
	}

	[Fact]
	public void BackTriggerRemovesWhatPassesIt()
	{
		Start("cube35");
		Run("tap");
		// Touching an obstacle with the back trigger removes it: 28 become 27.
		Assert.Contains("Obstacle 27", Run("touch Obstacle Back"));
	}

	[Fact]
	public void PauseShowsTheTotalsAndResumesRestartsOrGoesHome()
	{
		Start("cube35");
		Run("tap", "frames 100");
		var screen = Run("click HUDGmPause");
		Assert.Contains("game GamePaused", screen);
		Assert.EndsWith("panel _gamePausDilPanel: [ResumeBtnGmPause] [RestartBtnGmPause] [HomeBtnGmPause] [ShareBtnGmPause] "
			+ "_scoreGmPaus \"100\" _coinGmPaus \"0\" _totalScoreGmPaus \"100\"\n", screen);
		// Ten paused frames leave z at 60, which is 0.6 a frame over the 100 running frames.
		Assert.Contains("player at (0.00, 0.00, 60.00)", Run("frames 10"));
		Assert.Contains("game GameRunning", Run("click ResumeBtnGmPause"));
		Assert.Equal(100, PlayerPrefs.GetInt("0score"));
		// Restart reloads the game scene at the end of the click's frame, back to ready.
		Assert.Contains("== cube35\ngame GameReady", Run("click HUDGmPause", "click RestartBtnGmPause"));
		Assert.Contains("== CubePart1", Run("tap", "frames 20", "click HUDGmPause", "click HomeBtnGmPause"));
		// Going home saves that short run's 20 as 1score, below the 100.
		Assert.Equal(new[] { 100, 20 }, new[] { PlayerPrefs.GetInt("0score"), PlayerPrefs.GetInt("1score") });
	}

	[Fact]
	public void GameOverSavesTheTotalInTheTopThreeAndShowsIt()
	{
		// Two scores are saved before the game, so the new total has to slot between them.
		PlayerPrefs.SetInt("0score", 500);
		PlayerPrefs.SetInt("1score", 100);
		Start("cube35");
		Run("tap");
		Curvy(12);
		Run("touch Coin", "frames 167");
		// Curvy's 32, the coin's 1, 167 frames and nine hits make a score of 209; 3 for the coin
		// gives 212.
		var screen = NineObstacles();
		Assert.Contains("game GameOver", screen);
		Assert.EndsWith("panel _gameOvDilPanel: [RestartBtnGmOver] [HomeBtnGmOver] [HighScoreBtnGmOver] [ShareBtnGmOver] "
			+ "_scoreGmOv \"209\" _coinGmOv \"1\" _totalScoreGmOv \"212\"\n", screen);
		// 212 takes second place with today's date, and 100 moves to third.
		Assert.Equal($"212 {Today} 100", $"{PlayerPrefs.GetInt("1score")} {PlayerPrefs.GetString("1date")} {PlayerPrefs.GetInt("2score")}");
		// The old 100 has no saved date, so its row shows a dash.
		var table = $"_two \"2. {Today} 212\" _three \"3. - 100\"\n";
		Assert.EndsWith("panel _highScorePanel: [LocalScrBtnHighScore] [HomeBtnHighScrScr]\n", Run("click HighScoreBtnGmOver"));
		Assert.EndsWith(table, Run("click LocalScrBtnHighScore"));
		Assert.Contains("== CubePart1", Run("click HomeBtnLocalHighScrScr"));
		// The menu shows the same table, since the scores live in PlayerPrefs, not the scene.
		Assert.EndsWith(table, Run("frames 1", "click HighScoreBtnMainMenu", "click LocalScrBtnHighScore"));
	}

	[Fact]
	public void HeyzapAchievementsUnlockOnlyWhenComingFromHeyzap()
	{
		// With the FRM_HEYZAP preference at YES, 1000 frames and a game over unlock hmp first.
		// With NO, they unlock nothing.
		PlayerPrefs.SetString("FRM_HEYZAP", "YES");
		Start("cube35");
		Run("tap", "frames 1000");
		NineObstacles();
		Assert.Equal(new[] { "hmp", null }, Scores.achievementsUnlocked.Take(2));
		PlayerPrefs.SetString("FRM_HEYZAP", "NO");
		Run("click RestartBtnGmOver", "tap", "frames 1000");
		NineObstacles();
		Assert.All(Scores.achievementsUnlocked, Assert.Null);
		Assert.Contains("== CubePart1", Run("click HomeBtnGmOver"));
	}

	[Fact]
	public void ClickSoundPlaysTheClickClip()
	{
		Start("cube35");
		// The leading slash requires Main Camera to be a root object.
		var audio = GameObject.Find("/Main Camera/ManageAudio").GetComponent<AudioManager>();
		// ClickSound is called directly, and its only output is the one sound line.
		Assert.Equal("sound: click\n", Capture(audio.ClickSound));
	}
}
