/*
 * Loads a level through Example, feeds it typed commands one frame each, then checks score,
 * sounds, renderers, time scale, saved progress and the drawn GUI text. Most cases run on level 1
 * and 26 so that both chapters are covered, with 25 as the split, as in Load.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Plays levels through the example's own scene and frame; the engine's state is shared, so these run one at a time.
public class GameTests
{
	/// <summary>
	/// Saves and time scale are static and outlive each test, so every test starts with no saves
	/// and normal speed.
	/// </summary>
	public GameTests()
	{
		PlayerPrefs.saved.Clear();
		Time.timeScale = 1;
	}

	static int Score => GameObject.Find("Player").GetComponent<PlayerController>().score;
	static bool AdShown => GameObject.Find("AdObj").GetComponent<MyAdvertisment>().shown;
	static string[] Sounds(string name) => GameObject.Find(name).audio.played.Select(c => c.name).ToArray();
	/// <summary>
	/// Levels up to 25 use the first chapter's finish object and save key, and later levels use the
	/// second chapter's.
	/// </summary>
	static string FinishName(int level) => level <= 25 ? "Finish" : "Finish2";
	static string Key(int level) => level <= 25 ? "levelProgress" : "levelProgress2";

	static void Play(int level, params string[] commands)
	{
		// Load clears the scene and the drawn list, so every Play starts from a fresh level with
		// score 0.
		Example.Load(level);
		foreach (var command in commands)
			Example.Frame(command);
	}

	[Fact]
	public void BombTakesOneStarOnceNotBelowZeroPlaysPopAndVanishes()
	{
		// The second touch finds the bomb already gone, so the score drops only once, from 2 to 1.
		Play(1, "score 2", "touch Bomb", "touch Bomb");
		var bomb = GameObject.Find("Bomb");
		Assert.Equal(1, Score);
		Assert.Equal(new[] { "pop" }, Sounds("Bomb"));
		Assert.False(bomb.renderer.enabled);
		Assert.False(bomb.collider2D.enabled);

		// The reload resets the score to 0, so this touch shows that the score stays at 0.
		Play(1, "touch Bomb");
		Assert.Equal(0, Score);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(26)]
	public void KillBombZeroesScoreAndOpensFailScreen(int level)
	{
		Play(level, "score 3", "touch KillBomb");
		Assert.Equal(0, Score);
		Assert.Equal(new[] { "fail" }, Sounds(FinishName(level)));
		Assert.Contains("box FAIL level - 1", GUI.drawn);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(AdShown);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(26)]
	public void FinishPlaysWinOnceSlowsTimeAndSavesOnlyABetterScore(int level)
	{
		Play(level + 1, "score 3", "touch " + FinishName(level), "touch " + FinishName(level));
		Assert.Equal(new[] { "win" }, Sounds(FinishName(level)));
		Assert.Equal(0.1f, Time.timeScale);
		// Progress is 25 digits, one for each level of the chapter, so 3 stars on level 2 or 27 go
		// at index 1.
		Assert.Equal("03" + new string('0', 23), PlayerPrefs.GetString(Key(level)));

		// A lower score of 2 leaves the saved 3 in place.
		Play(level + 1, "score 2", "touch " + FinishName(level));
		Assert.Equal("03" + new string('0', 23), PlayerPrefs.GetString(Key(level)));
	}

	[Theory]
	[InlineData(1)]
	[InlineData(26)]
	public void WinScreenGatesNextOnStarsAndNextLoadsTheNextLevel(int level)
	{
		Play(level + 1, "score 3", "touch " + FinishName(level));
		// On this level 3 points fall short, so the button shows the shortfall instead of Next.
		Assert.Contains("button You need 2\n points more", GUI.drawn);

		Play(level, "score 3", "touch " + FinishName(level), "click Next");
		Assert.Equal(level + 1, Application.loadedLevel);
		// Load's scene is printed without drawing, so one more frame is needed before the new
		// level's GUI shows.
		Example.Frame("");
		Assert.Contains("button pause", GUI.drawn);
	}

	[Theory]
	[InlineData(25)]
	[InlineData(50)]
	public void LastLevelOfAChapterEndsTheChapter(int level)
	{
		// After the last level of a chapter, the button loads level 0, the menu, where Frame
		// returns false.
		Play(level, "touch " + FinishName(level));
		Assert.Contains("button Chapter end!", GUI.drawn);
		Assert.False(Example.Frame("click Chapter end!"));
		Assert.Equal(0, Application.loadedLevel);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(26)]
	public void FailScreenGatesSkipOnSavedStarsRetriesAndExits(int level)
	{
		Play(level, "touch KillBomb");
		// With nothing saved for this level, skip is drawn but disabled.
		Assert.Contains("button (off) skip", GUI.drawn);
		Example.Frame("click retry");
		Assert.Equal(level, Application.loadedLevel);
		Assert.True(GameObject.Find("KillBomb").renderer.enabled);

		// A saved 2 at index 0, for level 1 or 26, turns skip on.
		PlayerPrefs.SetString(Key(level), "2" + new string('0', 24));
		Play(level, "touch KillBomb");
		Assert.Contains("button skip", GUI.drawn);
		Example.Frame("click skip");
		Assert.Equal(level + 1, Application.loadedLevel);

		Play(level, "touch KillBomb");
		Assert.False(Example.Frame("click exit"));
		Assert.Equal(0, Application.loadedLevel);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(26)]
	public void PauseStopsTimeAndResumeBringsItBackOverFrames(int level)
	{
		Play(level, "click pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(AdShown);

		// Resume raises the time scale over frames: one frame after resume it is between 0.005 and
		// 0.5 and the ad is hidden, and 100 frames later it is 1.
		Example.Frame("click resume");
		Example.Frame("");
		Assert.InRange(Time.timeScale, 0.005f, 0.5f);
		Assert.False(AdShown);
		for (int frame = 0; frame < 100; frame++)
			Example.Frame("");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ButtonIsPushedAndTurnsGreenOnTheFirstHit()
	{
		Play(1, "touch Button");
		Assert.True(GameObject.Find("Button").GetComponent<ButtonScript>().pushed);
		Assert.Equal(Color.green, GameObject.Find("Button").renderer.material.color);
	}
}
