/*
 * Drives the main menu through the host by clicking buttons and pressing keys, then checks the
 * printed screen text and the saved PlayerPrefs. Each test starts the CubePart1 scene on a fresh
 * prefs file made by the base constructor, so prefs set before Start are what the menu loads.
 * Printed output ends with the current screen, which is why most checks use EndsWith. Side effects
 * such as analytics calls, URL opens and refusals are printed before the screen and are checked
 * with StartsWith or Contains.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : HostTest
{
	/// <summary>
	/// Exact text of the main panel with its seven buttons in order; many tests compare output
	/// suffixes against it, so any rename or reorder of these buttons must be mirrored here.
	/// </summary>
	const string MainPanel = "panel _mainPanel: [PlayBtnMainMenu] [HeyzapBtnMainMenu] [MoreAppBtnMainMenu] [HelpBtnMainMenu] "
		+ "[HighScoreBtnMainMenu] [ShareBtnMainMenu] [RateAppBtnMainMenu]\n";

	/// <summary>
	/// Turns each button name into a separate click command and runs them in order, so the returned
	/// text ends with the screen shown after the last click.
	/// </summary>
	static string Click(params string[] buttons) => Run(buttons.Select(b => "click " + b).ToArray());

	[Fact]
	public void StartLogsTheSessionResetsHeyzapLoadsScoresAndShowsTheMainPanel()
	{
		// Start is expected to reset this flag to "NO" and to copy score slot 1 into the static
		// tables, while slot 0 is left unset.
		PlayerPrefs.SetString("FRM_HEYZAP", "YES");
		PlayerPrefs.SetInt("1score", 70);
		PlayerPrefs.SetString("1date", "02/03/2026");
		var screen = Start("CubePart1");
		Assert.Contains("analytics: start session\nanalytics: log event Penguin 3d racing Event (timed)\n", screen);
		Assert.EndsWith("== CubePart1\n" + MainPanel, screen);
		Assert.Equal("NO", PlayerPrefs.GetString("FRM_HEYZAP"));
		Assert.Equal(70, ClickManager.highscores[1]);
		Assert.Equal("02/03/2026", ClickManager.highscoresDate[1]);
	}

	[Fact]
	public void PlayLoadsTheGame()
	{
		Start("CubePart1");
		var screen = Click("PlayBtnMainMenu");
		// Play switches to the cube35 scene: the game state follows the scene header, and the
		// tap-to-start panel, which lists no buttons, ends the output.
		Assert.StartsWith("== cube35\ngame GameReady", screen);
		Assert.EndsWith("panel _tapToStartPanel: \n", screen);
	}

	[Fact]
	public void HelpPagesLeadToTheGame()
	{
		Start("CubePart1");
		Assert.EndsWith("== CubePart1\npanel _help1Panel: [NextBtnHelp] [StartBtnHelp]\n", Click("HelpBtnMainMenu"));
		Assert.EndsWith("== CubePart1\npanel _help2Panel: [StartBtnHelp]\n", Click("NextBtnHelp"));
		var screen = Click("StartBtnHelp");
		Assert.StartsWith("== cube35\ngame GameReady", screen);
		Assert.EndsWith("panel _tapToStartPanel: \n", screen);
	}

	[Fact]
	public void HighScoresShowTheSavedTableAndHomeReturns()
	{
		PlayerPrefs.SetInt("0score", 900);
		PlayerPrefs.SetString("0date", "01/02/2026");
		PlayerPrefs.SetInt("1score", 500);
		PlayerPrefs.SetString("1date", "05/06/2026");
		Start("CubePart1");
		Assert.EndsWith("panel _highScorePanel: [LocalScrBtnHighScore] [HomeBtnHighScrScr]\n", Click("HighScoreBtnMainMenu"));
		// Slots appear numbered from 1, and the unset third slot shows a dash for its date and 0
		// for its score.
		Assert.EndsWith("panel _localScorePanel: [HomeBtnLocalHighScrScr] _one \"1. 01/02/2026 900\" _two \"2. 05/06/2026 500\" _three \"3. - 0\"\n",
			Click("LocalScrBtnHighScore"));
		Assert.EndsWith(MainPanel, Click("HomeBtnLocalHighScrScr"));
		// Both clicks run in one call, so only the screen after returning home is compared.
		Assert.EndsWith(MainPanel, Click("HighScoreBtnMainMenu", "HomeBtnHighScrScr"));
	}

	[Fact]
	public void HeyzapPanelAndBack()
	{
		Start("CubePart1");
		Assert.EndsWith("panel _heyzapPanel: [HomeBtnHeyzapScr]\n", Click("HeyzapBtnMainMenu"));
		Assert.EndsWith(MainPanel, Click("HomeBtnHeyzapScr"));
	}

	[Fact]
	public void MoreAppsAndRateOpenTheirUrls()
	{
		Start("CubePart1");
		Assert.StartsWith("open URL http://list.moreapps.example/android/?language=en&tag=moreapps\n", Click("MoreAppBtnMainMenu"));
		Assert.StartsWith("open URL https://play.google.com/store/apps/details?id=com.example.cuberunner\n", Click("RateAppBtnMainMenu"));
	}

	[Fact]
	public void BackKeyReturnsToTheMainPanelAndFromThereEndsTheSessionAndQuits()
	{
		Start("CubePart1");
		// Each path opens a sub-panel, which must not be the main panel, and Escape must then
		// bring back the main panel without quitting.
		foreach (var path in new[] { "HelpBtnMainMenu", "HelpBtnMainMenu NextBtnHelp", "HighScoreBtnMainMenu",
			"HighScoreBtnMainMenu LocalScrBtnHighScore", "HeyzapBtnMainMenu" })
		{
			Assert.DoesNotContain(MainPanel, Click(path.Split(' ')));
			Assert.EndsWith(MainPanel, Run("key Escape"));
		}
		// Escape from a sub-panel only navigates; on the main panel it ends the timed event and
		// the session before quitting is set.
		Assert.False(Application.quitting);
		Assert.StartsWith("analytics: end timed event Penguin 3d racing Event\nanalytics: end session\n", Run("key Escape"));
		Assert.True(Application.quitting);
	}

	[Fact]
	public void AndroidNameIsKeptAndTheActivityIsAsked()
	{
		Assert.Contains("java: com.unity3d.player.UnityPlayer.currentActivity\n", Start("CubePart1"));
		var menu = GameObject.Find("UI Root").GetComponent<ClickManager>();
		menu.GetValueFromAndroid("Ann");
		Assert.Equal("Ann", menu.valueFrAndr);
		Assert.Equal("Ann", PlayerPrefs.GetString("PLAYER_NAME"));
		// GET's whole output is a single Java call for the user name on the current activity.
		Assert.Equal("java: com.unity3d.player.UnityPlayer.currentActivity.getUserNameFrGloScore()\n", Capture(() => menu.GET()));
	}

	[Fact]
	public void ShareLogsItsName()
	{
		Start("CubePart1");
		// Share prints only its own name before the unchanged screen, so the full output is
		// compared with Equal.
		Assert.Equal("ShareBtnMainMenu\n== CubePart1\n" + MainPanel, Click("ShareBtnMainMenu"));
	}

	[Fact]
	public void HiddenButtonIsRefused()
	{
		Start("CubePart1");
		Click("HelpBtnMainMenu");
		// A button that is not on the current panel is refused with a message, and the screen
		// stays on help page one.
		Assert.Equal("no visible button HomeBtnHeyzapScr\n== CubePart1\npanel _help1Panel: [NextBtnHelp] [StartBtnHelp]\n", Click("HomeBtnHeyzapScr"));
	}
}
