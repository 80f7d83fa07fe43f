/*
 * Drives the game end to end through Program.Do, the same text commands the console host reads,
 * and checks the scene objects, drawn controls, prefs and Debug.Log lines that result. Helpers
 * find objects by name, press a drawn control by clicking just inside its top-left corner, and
 * touch a button at the middle of its pixelInset. ToLengths and ToMatch walk from the splash to
 * the length choice or into a match, and WalkIn and PlayUntilAgain play rounds. Waits are game
 * seconds turned into frames at 60 a second.
 */
using UnityEngine;
using Xunit;

// The engine stand-in's state is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The jobs of ../shared/JOBS.md, played through the host's scenes with the input a user gives.</summary>
public class GameTests {
	// Each test starts anew from the first scene.
	public GameTests() => Program.Start();

	static void Do(string command) => Program.Do(command);
	/// <summary>
	/// Single throws when no object or several share the name, so a test fails at once if a scene
	/// builds a duplicate or a load drops the object.
	/// </summary>
	static GameObject Find(string name) => Engine.objects.Single(o => o.name == name);
	static MainScript Match => Find("Main Camera").GetComponent<MainScript>();
	static GUITexture Picture(string name) => Find(name).guiTexture;
	static AudioSource Sound(string name) => Find(name).audio;
	static bool Drawn(string text) => GUI.drawn.Any(c => c.text == text);

	static void Press(string text, int nth = 0) {
		var rect = GUI.drawn.Where(c => c.text == text).ElementAt(nth).rect;
		// GUI rects have a top-left origin; adding 1 to the truncated corner lands the click
		// inside, so a button at x 960, y 135 is clicked at 961, 136.
		Do($"click {(int)rect.x + 1} {(int)rect.y + 1}");
	}

	// Touches the middle of a button's pixelInset, which is in screen points.
	static void Touch(string button) {
		var inset = Picture(button).pixelInset;
		Do($"touch {(int)(inset.x + inset.width / 2)} {(int)(inset.y + inset.height / 2)}");
	}

	static void ToLengths() {
		// The splash test reaches the menu by 14.3 s (0.1 + 7 + 1 + 5.7 + 0.5), so 15 s gets there
		// with margin.
		Do("wait 15");
		Press("Start Game");
		// The click loads the new level only at the end of its frame, so GUI.drawn still holds the
		// menu; these six frames let the new scene start and draw.
		Do("wait 0.1");
	}

	static void ToMatch(string length) {
		ToLengths();
		Press(length);
	}

	// Both players hold their buttons until the countdown starts, then the buttons jump.
	static void WalkIn() {
		// Touch points use a bottom-left origin, one finger on each side of the 1280-wide screen.
		Do("touch 200 600 1050 600");
		Do("wait 2.5");
		Do("release");
		Do("wait 4.1");
	}

	// Plays rounds won by the left player until "Again" shows, and counts them.
	static int PlayUntilAgain() {
		int rounds = 0;
		// Capped at ten rounds so a match that never shows Again ends the loop and fails the count
		// instead of hanging.
		for (; rounds < 10 && !Drawn("Again"); rounds++) {
			WalkIn();
			Touch("LeftButton");
			Do("wait 2.1");
			Do("release");
		}
		return rounds;
	}

	[Fact]
	public void SplashShowsTheLogosStartsTheMusicAndLoadsTheMenu() {
		Do("wait 0.1");
		Assert.Equal(new Vector3(0.5f, 0.5f, 0), Find("CompanyLogo").transform.position);
		Assert.Equal(Color.white, Camera.main.backgroundColor);
		Do("wait 7");
		Assert.Equal(new Vector3(0.5f, 1.5f, 0), Find("CompanyLogo").transform.position);
		Assert.Equal(Color.black, Camera.main.backgroundColor);
		Assert.True(Sound("BGSound").isPlaying);
		Do("wait 1");
		Assert.Equal(new Vector3(0.5f, 0.5f, 0), Find("GameLogo").transform.position);
		Do("wait 5.7");
		Assert.Equal("Splash", Application.loadedLevelName);
		Do("wait 0.5");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(Sound("BGSound").isPlaying);
		Assert.NotNull(Sound("SlapSound"));
		Assert.NotNull(Sound("ClimaxSound"));
	}

	[Fact]
	public void MenuPlacesItsButtonsAndStartGameLoadsTheMatch() {
		Do("wait 15");
		// The expected rect equals fractions of the stub's 1280 by 720 screen: 960 is three
		// quarters of the width, 135 is 3/16 of the height, 640/3 a sixth of the width and 90 an
		// eighth of the height.
		Assert.Equal(new Rect(960, 135, 640 / 3f, 90), GUI.drawn.Single(c => c.text == "Start Game").rect);
		Assert.Equal(51, Find("MainMenu").GetComponent<MainMenu>().guiStyle.fontSize);
		Press("More");
		Assert.Contains("Neocortex.showMoreAppsG", Engine.log);
		Press("Start Game");
		Assert.Equal("Scene01", Application.loadedLevelName);
	}

	[Fact]
	public void HowToPlayShowsTheHelpTextureUntilBack() {
		Do("wait 15");
		Press("How To Play");
		Assert.Equal("howTexture", Picture("Background").texture.name);
		Assert.False(Drawn("Start Game"));
		Press("Back");
		Assert.Equal("menuTexture", Picture("Background").texture.name);
		Assert.True(Drawn("Start Game"));
	}

	[Fact]
	public void AudioTogglesTheMusicAndBothEffects() {
		Do("wait 15");
		Press("Audio");
		Assert.True(Drawn("Music") && Drawn("SFX"));
		Press("Off");
		Assert.False(Sound("BGSound").enabled);
		Assert.False(Sound("BGSound").isPlaying);
		Press("On");
		Assert.True(Sound("BGSound").isPlaying);
		// Index 1 takes the second control drawn as Off; the assertion below shows it switches
		// both effects.
		Press("Off", 1);
		Assert.False(Sound("SlapSound").enabled || Sound("ClimaxSound").enabled);
		Press("On");
		Assert.True(Sound("SlapSound").enabled && Sound("ClimaxSound").enabled);
		Press("Back");
		Assert.True(Drawn("Start Game"));
	}

	[Fact]
	public void NamesAreStoredFirstAndKeptForTheNextLaunch() {
		var file = Path.GetTempFileName();
		// The temporary file is deleted so the first start reads no prefs and the later save
		// creates it afresh.
		File.Delete(file);
		Program.Start(file);
		ToLengths();
		Assert.True(Drawn("Jim") && Drawn("Coby"));
		Press("Jim");
		Do("type Ann");
		Press("Quick Match");
		Assert.True(Drawn("Ann:0"));
		// Saved before restarting because Start reloads the prefs from the file and clears what is
		// only in memory.
		PlayerPrefs.Save();
		Program.Start(file);
		ToLengths();
		File.Delete(file);
		Assert.True(Drawn("Ann") && Drawn("Coby"));
	}

	[Fact]
	public void CustomSevenMatchPlaysSevenRounds() {
		ToMatch("Custom Match");
		foreach (var length in new[] { "7-Match", "9-Match", "11-Match", "13-Match", "15-Match", "17-Match", "BACK" })
			Assert.True(Drawn(length));
		Press("7-Match");
		Assert.Equal(7, PlayUntilAgain());
		Assert.Equal(7, Match.leftWon);
	}

	[Fact]
	public void BothHeldWalkInAndCountDown() {
		ToMatch("Quick Match");
		Do("touch 200 600 1050 600");
		Do("wait 2.5");
		Assert.Equal(384, Picture("LeftPlayer").pixelInset.x);
		Assert.Equal(640, Picture("RightPlayer").pixelInset.x);
		Assert.False(Picture("LeftButton").enabled || Picture("RightButton").enabled);
		Do("release");
		foreach (var count in new[] { "4", "3", "2", "1" }) {
			Assert.True(Drawn(count));
			Do("wait 1");
		}
		Assert.True(Picture("LeftButton").enabled && Picture("RightButton").enabled);
	}

	[Fact]
	public void RightSlapScoresSwapsTexturesAndPlaysTheSlap() {
		ToMatch("Quick Match");
		WalkIn();
		Touch("RightButton");
		Assert.Equal(1, Match.rightWon);
		Assert.Equal("rightSlap", Picture("RightPlayer").texture.name);
		Assert.Equal("leftLost", Picture("LeftPlayer").texture.name);
		Assert.False(Sound("BGSound").isPlaying);
		Assert.True(Sound("SlapSound").isPlaying);
		Assert.Contains("Neocortex.onGameoverG TOP", Engine.log);
	}

	[Fact]
	public void AgainAfterTheLastRoundAndATouchStartsARematchOfTheSameLength() {
		ToMatch("3 Match");
		Assert.Equal(3, PlayUntilAgain());
		// A fresh touch after Again begins in this frame, which starts the rematch; the release
		// clears it so the next walk-in's touch also begins new.
		Do("touch 100 100");
		Assert.False(Drawn("Again"));
		Assert.Equal(0, Match.leftWon);
		Do("release");
		Assert.Equal(3, PlayUntilAgain());
	}

	[Fact]
	public void PauseStopsTheMatchUntilResumed() {
		ToMatch("Quick Match");
		Do("key Escape");
		Assert.True(Drawn("Resume") && Drawn("MainMenu"));
		Assert.Contains("Neocortex.onPauseMenuG TOP", Engine.log);
		Do("touch 200 600 1050 600");
		// While paused the touch leaves the left player at -256; the single frame after Space
		// moves it 5 points to -251.
		Assert.Equal(-256, Picture("LeftPlayer").pixelInset.x);
		Do("key Space");
		Assert.False(Drawn("Resume"));
		Assert.Equal(-251, Picture("LeftPlayer").pixelInset.x);
		Do("key Return");
		Press("Resume");
		Assert.False(Drawn("Resume"));
		Do("key Escape");
		Press("MainMenu");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void HudShowsTheCountdownThenTheWins() {
		ToMatch("3 Match");
		Do("wait 0.1");
		Assert.Equal("Left0----------Right0", Find("HUD").GetComponent<GUIText>().text);
		Do("touch 200 600 1050 600");
		Do("wait 2.5");
		Assert.Equal("4", Find("HUD").GetComponent<GUIText>().text);
		Do("release");
		Do("wait 4.1");
		Touch("LeftButton");
		Do("wait 2.1");
		Assert.Equal("Left1----------Right0", Find("HUD").GetComponent<GUIText>().text);
	}

	[Fact]
	public void OneFingerOrNoneStartsNoCountdown() {
		ToMatch("Quick Match");
		Do("touch 200 600");
		Do("wait 2.5");
		Assert.Equal(384, Picture("LeftPlayer").pixelInset.x);
		// With one finger only the left player walks in; the right stays at x 1280, the screen's
		// width.
		Assert.Equal(1280, Picture("RightPlayer").pixelInset.x);
		Do("touch 1050 600");
		Do("wait 4");
		Assert.Equal(640, Picture("RightPlayer").pixelInset.x);
		Assert.True(Picture("LeftPlayer").pixelInset.x <= -153.6f);
		Do("release");
		Do("wait 3");
		Assert.Equal(1280, Picture("RightPlayer").pixelInset.x);
		Assert.False(Match.timeRecorded);
		Assert.True(Picture("LeftButton").enabled);
	}

	[Fact]
	public void TouchOutsideTheButtonsDoesNothingThenTheLeftSlaps() {
		ToMatch("Quick Match");
		WalkIn();
		Do("touch 640 700");
		Assert.Equal(0, Match.leftWon + Match.rightWon);
		Assert.True(Picture("LeftButton").enabled);
		Touch("LeftButton");
		Assert.Equal(1, Match.leftWon);
		Assert.Equal("leftSlap", Picture("LeftPlayer").texture.name);
		Assert.Equal("rightLost", Picture("RightPlayer").texture.name);
	}

	[Fact]
	public void NameLongerThanTenCharactersIsCut() {
		ToLengths();
		Press("Coby");
		Do("type Bartholomew the Great");
		// The typed words rejoin to 21 characters and are cut to the first ten, Bartholome; name_2
		// is the key of the second name.
		Assert.Equal("Bartholome", PlayerPrefs.GetString("name_2"));
	}

	[Fact]
	public void WithSfxOffASlapPlaysNoSound() {
		Do("wait 15");
		Press("Audio");
		Press("Off", 1);
		Press("Back");
		Press("Start Game");
		Do("wait 0.1");
		Press("Quick Match");
		WalkIn();
		Touch("LeftButton");
		Assert.Equal(1, Match.leftWon);
		Assert.False(Sound("SlapSound").isPlaying);
		Assert.True(Sound("BGSound").isPlaying);
	}

	[Fact]
	public void EscapeInsideHelpOrAudioReloadsTheMenuAndOnTheTopMenuQuits() {
		Do("wait 15");
		foreach (var screen in new[] { "How To Play", "Audio" }) {
			var menu = Find("MainMenu");
			Press(screen);
			Do("key Escape");
			// Escape inside the help or audio screen loads the menu scene anew, so a different
			// MainMenu object is found; the short wait lets it start before the next press.
			Assert.NotSame(menu, Find("MainMenu"));
			Assert.False(Engine.quit);
			Do("wait 0.1");
		}
		Do("key Escape");
		Assert.True(Engine.quit);
		// Once quit is set Do runs no frames, so the game is started anew before testing Exit.
		Program.Start();
		Do("wait 15");
		Press("Exit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void CustomWindowBackReturnsToTheLengths() {
		ToMatch("Custom Match");
		Press("BACK");
		Assert.True(Drawn("Quick Match") && Drawn("Custom Match"));
		Assert.False(Drawn("7-Match"));
	}

	[Fact]
	public void FingerHeldFromTheLastSlapStartsNoRematch() {
		ToMatch("Quick Match");
		WalkIn();
		Touch("LeftButton");
		// The finger from Touch is never released, so it stays Stationary in every later frame and
		// never counts as a new touch.
		Do("wait 3");
		Assert.True(Drawn("Again"));
		Assert.Equal(1, Match.leftWon);
	}
}
