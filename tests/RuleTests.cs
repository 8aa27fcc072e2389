/*
 * Tests two rules directly on components, without the host: the three-slot top score table and the
 * viewport camera fit. Each test points PlayerPrefs at a new temp file, so saved scores never
 * carry over between tests. Engine state is one shared static world, which is why test
 * parallelization is turned off.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, as Unity's is: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests
{
	public RuleTests()
	{
		PlayerPrefs.path = Path.GetTempFileName();
	}

	[Fact]
	public void TopScoresShiftDownKeepTiesAndAreSavedForLoadScore()
	{
		var scores = new GameObject("scores").AddComponent<ScoreManager>();
		scores.loadScore();
		// A tie ranks below the earlier equal score, so "c" stays ahead of "tie". After 400
		// arrives, only the three highest scores remain.
		scores.SetTopScores(300, "a");
		scores.SetTopScores(100, "b");
		scores.SetTopScores(200, "c");
		scores.SetTopScores(200, "tie");
		scores.SetTopScores(400, "top");
		Assert.Equal(new[] { 400, 300, 200 }, ScoreManager.highscores);
		Assert.Equal(new[] { "top", "a", "c" }, ScoreManager.highscoresDate);
		Assert.Equal("400 top, 300 a, 200 c", $"{PlayerPrefs.GetInt("0score")} {PlayerPrefs.GetString("0date")}, "
			+ $"{PlayerPrefs.GetInt("1score")} {PlayerPrefs.GetString("1date")}, {PlayerPrefs.GetInt("2score")} {PlayerPrefs.GetString("2date")}");
		// Clearing the static table and then reloading shows that the saved prefs alone restore
		// it.
		Array.Clear(ScoreManager.highscores);
		scores.loadScore();
		Assert.Equal(new[] { 400, 300, 200 }, ScoreManager.highscores);
	}

	[Fact]
	public void ViewportSpansTheMarkersAsTheSourceCameraSeesThem()
	{
		// Traced: a source camera of orthographic size 300 on an 800x600 screen sees markers at x
		// ±200 and y ±150 as the middle half of the screen. That gives an x and y of 0.25 and a
		// width and height of 0.5, and an orthographic size of 2, half of fullSize 4.
		Screen.width = 800;
		Screen.height = 600;
		UIViewport view = null;
		Engine.scenes["viewport"] = () =>
		{
			var source = new GameObject("source").AddComponent<Camera>();
			source.orthographicSize = 300;
			view = new GameObject("view").AddComponent<UIViewport>();
			view.gameObject.AddComponent<Camera>();
			view.sourceCamera = source;
			view.fullSize = 4;
			view.topLeft = new GameObject("topLeft").transform;
			view.topLeft.position = new Vector3(-200, 150, 0);
			view.bottomRight = new GameObject("bottomRight").transform;
			view.bottomRight.position = new Vector3(200, -150, 0);
		};
		Engine.LoadScene("viewport");
		Engine.Frame();
		var camera = view.GetComponent<Camera>();
		Assert.Equal(new Rect(0.25f, 0.25f, 0.5f, 0.5f), camera.rect);
		Assert.Equal(2f, camera.orthographicSize);

		// Console output is captured here to prove that the next frame prints nothing.
		var log = new StringWriter();
		Console.SetOut(log);
		// With one marker missing, the frame must leave the earlier rect and size unchanged, so
		// the moved topLeft has no effect.
		view.bottomRight = null;
		view.topLeft.position = new Vector3(0, 0, 0);
		Engine.Frame();
		Assert.Equal("", log.ToString());
		Assert.Equal(new Rect(0.25f, 0.25f, 0.5f, 0.5f), camera.rect);
		Assert.Equal(2f, camera.orthographicSize);
	}
}
