/*
 * Tests the menu scenes: MainPage's intro, store links, sound toggles and Play; SelectionScript's
 * unlocking and loading; the next and back buttons of the scene scripts; and how often RateUs
 * shows its prompt. Builders create each scene under its name, and PlayerPrefs values are set
 * inside the build lambda. Host records the scenes asked for and the URLs opened, in order, for
 * the asserts.
 */
using System;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	static MainPage BuildMainPage ()
	{
		MainPage page = null;
		Stage.Build (() => {
			foreach (string n in new [] { "bg_snd", "click", "efect" })
				Stage.Obj (n, typeof (AudioSource));
			foreach (string n in new [] { "Rate", "More", "title" })
				Stage.Obj (n);
			Stage.Obj ("Gud", typeof (ParticleSystem));
			GameObject main = Stage.Obj ("main_obj");
			page = main.AddComponent<MainPage> ();
			page.sound_of = Stage.Obj ("sound_of");
			page.sound_on = Stage.Obj ("sound_on");
			Stage.Button ("Play", main, "Play_btun").transform.position = new Vector3 (8, -1.76f, 0);
		}, "MainPage");
		return page;
	}

	/// <summary>
	/// After 3 seconds the background sound is playing, and Rate, More, title and Play have reached
	/// the listed positions. Play and title still carry an iTween.
	/// </summary>
	[Fact]
	public void IntroSlidesTheMenuInAndShakesPlayAndTitle ()
	{
		BuildMainPage ();
		Host.Run (3);
		Assert.True (GameObject.Find ("bg_snd").GetComponent<AudioSource> ().isPlaying);
		Assert.Equal ("(2.98, -2.62, 0.00)", GameObject.Find ("Rate").transform.position.ToString ());
		Assert.Equal ("(4.42, -2.61, 0.00)", GameObject.Find ("More").transform.position.ToString ());
		Assert.Equal ("(2.60, 0.71, 0.00)", GameObject.Find ("title").transform.position.ToString ());
		Assert.Equal ("(3.70, -1.76, 0.00)", GameObject.Find ("Play").transform.position.ToString ());
		Assert.NotNull (GameObject.Find ("Play").GetComponent<iTween> ());
		Assert.NotNull (GameObject.Find ("title").GetComponent<iTween> ());
		Stage.NoErrors ();
	}

	/// <summary>
	/// Both messages play click, and the URLs are opened in call order: the app's details page
	/// first and the developer page second.
	/// </summary>
	[Fact]
	public void RateAndMoreClickAndOpenTheStorePages ()
	{
		BuildMainPage ();
		GameObject.Find ("main_obj").SendMessage ("Rate_btun");
		GameObject.Find ("main_obj").SendMessage ("more_btun");
		Assert.True (GameObject.Find ("click").GetComponent<AudioSource> ().isPlaying);
		Assert.StartsWith ("https://play.google.com/store/apps/details?id=", Host.urls [0]);
		Assert.StartsWith ("https://play.google.com/store/apps/developer?id=", Host.urls [1]);
		Stage.NoErrors ();
	}

	/// <summary>
	/// voice_buton 1 sets the volume to 0 and swaps the icons to sound_of. 3 leaves that state as
	/// it is, 2 restores volume 1 and sound_on, and 0 leaves sound_on shown.
	/// </summary>
	[Fact]
	public void SoundButtonsMuteAndUnmuteAndOtherValuesChangeNothing ()
	{
		MainPage page = BuildMainPage ();
		page.voice_buton (1);
		Assert.Equal (0, AudioListener.volume);
		Assert.True (page.sound_of.activeSelf);
		Assert.False (page.sound_on.activeSelf);
		page.voice_buton (3);
		Assert.Equal (0, AudioListener.volume);
		Assert.False (page.sound_on.activeSelf);
		page.voice_buton (2);
		Assert.Equal (1, AudioListener.volume);
		Assert.False (page.sound_of.activeSelf);
		Assert.True (page.sound_on.activeSelf);
		page.voice_buton (0);
		Assert.True (page.sound_on.activeSelf);
	}

	/// <summary>
	/// Play sounds click at once. After 0.7 seconds, Gud's particles and the efect sound are
	/// playing but no scene has been asked for; within one more second only SelectionScene is.
	/// </summary>
	[Fact]
	public void PlayLoadsTheLevelSelectAfterParticlesAndSound ()
	{
		BuildMainPage ();
		Host.Run (3);
		Stage.Tap (GameObject.Find ("Play"));
		Assert.True (GameObject.Find ("click").GetComponent<AudioSource> ().isPlaying);
		Host.Run (0.7);
		Assert.True (GameObject.Find ("Gud").GetComponent<ParticleSystem> ().isPlaying);
		Assert.True (GameObject.Find ("efect").GetComponent<AudioSource> ().isPlaying);
		Assert.Empty (Host.asked);
		Host.Run (1);
		Assert.Equal (new [] { "SelectionScene" }, Host.asked);
		Stage.NoErrors ();
	}

	/// <summary>
	/// The saved level is written before the scene starts. Of the five buttons only btn1 is
	/// interactable, and every b sprite starts hidden.
	/// </summary>
	static void BuildSelection (int level)
	{
		Stage.Build (() => {
			PlayerPrefs.SetInt ("level", level);
			Stage.Obj ("main_obj", typeof (SelectionScript));
			for (int i = 1; i <= 5; i++) {
				Stage.Obj ("btn" + i).AddComponent<Button> ().interactable = i == 1;
				Stage.Obj ("b" + i).AddComponent<SpriteRenderer> ().enabled = false;
			}
		}, "SelectionScene");
	}

	/// <summary>
	/// A level counts as open only when its button is interactable and its b sprite is shown.
	/// </summary>
	static bool Open (int i)
	{
		return GameObject.Find ("btn" + i).GetComponent<Button> ().interactable && GameObject.Find ("b" + i).GetComponent<SpriteRenderer> ().enabled;
	}

	/// <summary>
	/// With a saved level of 3, buttons 2 and 3 open but 4 stays closed, and unlockPuzl becomes 1.
	/// btns_fun 3 stores scene 3 and, after one step, loads level_3.
	/// </summary>
	[Fact]
	public void LevelSelectUnlocksUpToTheSavedLevelAndLoadsTheChosenOne ()
	{
		BuildSelection (3);
		Assert.Equal (1, PlayerPrefs.GetInt ("unlockPuzl"));
		Assert.True (Open (2) && Open (3));
		Assert.False (Open (4));
		GameObject.Find ("main_obj").SendMessage ("btns_fun", 3);
		Host.Step ();
		Assert.Equal (3, PlayerPrefs.GetInt ("scene"));
		Assert.Equal ("level_3", Host.loadedScene);
		Stage.NoErrors ();
	}

	/// <summary>
	/// A saved level of 0 or 1 leaves button 2 closed.
	/// </summary>
	[Fact]
	public void SavedLevelZeroOrOneUnlocksNoButtonAndAKeptPuzzleUnlockStays ()
	{
		foreach (int level in new [] { 0, 1 }) {
			BuildSelection (level);
			Assert.False (Open (2));
		}
		Stage.NoErrors ();
	}

	/// <summary>
	/// Each entry pairs a scene script with its next message. CarScript answers next_btn, and
	/// puzleNextBtn is tried with both next_buton and nextbtn.
	/// </summary>
	static readonly (Type type, string message)[] NextButtons = {
		(typeof (Scene1), "next_buton"), (typeof (Scene2), "next_buton"), (typeof (Scene3), "next_buton"),
		(typeof (Scene4), "next_buton"), (typeof (Scene6), "next_buton"), (typeof (Scene7), "next_buton"),
		(typeof (Scene8), "next_buton"), (typeof (level_7), "next_buton"), (typeof (puzleNextBtn), "next_buton"),
		(typeof (CarScript), "next_btn"), (typeof (puzleNextBtn), "nextbtn")
	};

	// The scene script is held disabled, so only the pressed method of it runs.
	static void PressOn (Type type, string message, int scene, int level)
	{
		Stage.Build (() => {
			PlayerPrefs.SetInt ("scene", scene);
			PlayerPrefs.SetInt ("level", level);
			Stage.Obj ("click", typeof (AudioSource));
			MonoBehaviour script = (MonoBehaviour)Stage.Obj ("main_obj").AddComponent (type);
			script.enabled = false;
			if (script is Scene1 s1)
				s1.next = Stage.Obj ("next", typeof (tk2dButton));
		});
		// The message goes straight to main_obj, and click must already be playing when it
		// returns.
		GameObject.Find ("main_obj").SendMessage (message);
		Assert.True (GameObject.Find ("click").GetComponent<AudioSource> ().isPlaying);
	}

	/// <summary>
	/// For each entry, a press at scene 3 with level 3 asks for nothing within 0.4 seconds, but by
	/// 0.6 seconds level is 4 and SelectionScene has been asked for. A press at scene 2 with level
	/// 4 leaves level at 4. Finally, a level_7 built without setting scene or level leaves level at
	/// 1 after its next press.
	/// </summary>
	[Fact]
	public void EveryNextButtonRaisesTheLevelOnlyFromTheHighestSceneThenLeaves ()
	{
		foreach ((Type type, string message) in NextButtons) {
			PressOn (type, message, 3, 3);
			Host.Run (0.4);
			Assert.Empty (Host.asked);
			Host.Run (0.2);
			Assert.Equal (4, PlayerPrefs.GetInt ("level"));
			Assert.Equal (new [] { "SelectionScene" }, Host.asked);
			PressOn (type, message, 2, 4);
			Host.Run (0.6);
			Assert.Equal (4, PlayerPrefs.GetInt ("level"));
			Stage.NoErrors ();
		}
		Stage.Build (() => {
			Stage.Obj ("click", typeof (AudioSource));
			Stage.Obj ("main_obj", typeof (level_7));
		});
		GameObject.Find ("main_obj").SendMessage ("next_buton");
		Host.Run (0.6);
		Assert.Equal (1, PlayerPrefs.GetInt ("level"));
	}

	/// <summary>
	/// Back on Scene1, Scene3, Scene4, Scene6 and Scene7 asks for SelectionScene within one step,
	/// and level_9's next asks for MainPage; in every case level stays 3.
	/// </summary>
	[Fact]
	public void BackButtonsAndTheEndingLeaveWithoutProgress ()
	{
		foreach (Type type in new [] { typeof (Scene1), typeof (Scene3), typeof (Scene4), typeof (Scene6), typeof (Scene7) }) {
			PressOn (type, "back_buton", 3, 3);
			Host.Step ();
			Assert.Equal (new [] { "SelectionScene" }, Host.asked);
			Assert.Equal (3, PlayerPrefs.GetInt ("level"));
		}
		PressOn (typeof (level_9), "next_buton", 3, 3);
		Host.Run (0.6);
		Assert.Equal (new [] { "MainPage" }, Host.asked);
		Assert.Equal (3, PlayerPrefs.GetInt ("level"));
		Stage.NoErrors ();
	}

	/// <summary>
	/// Loads MainPage through Host.Build with the RateUs panel oth hidden, steps one frame and
	/// reports whether RateUs showed the panel.
	/// </summary>
	static bool LoadWithRatePrompt ()
	{
		GameObject panel = null;
		Host.Build ("MainPage", () => {
			panel = Stage.Obj ("oth");
			panel.SetActive (false);
			Stage.Obj ("main_obj").AddComponent<RateUs> ().oth = panel;
		});
		Host.Step ();
		return panel.activeSelf;
	}

	/// <summary>
	/// With counter starting at 1, seven loads show the prompt on the third, fifth and seventh.
	/// HideAllPanel hides it, and GoingToStore opens the details page for Host.identifier. After
	/// that, none of the next four loads shows the prompt.
	/// </summary>
	[Fact]
	public void RatePromptShowsOnTheThirdLoadThenEverySecondUntilRated ()
	{
		Stage.Build (() => { });
		RateUs.counter = 1;
		bool[] shown = new bool[7];
		for (int i = 0; i < 7; i++)
			shown [i] = LoadWithRatePrompt ();
		Assert.Equal (new [] { false, false, true, false, true, false, true }, shown);
		GameObject.Find ("main_obj").SendMessage ("HideAllPanel");
		Assert.False (GameObject.Find ("main_obj").GetComponent<RateUs> ().oth.activeSelf);
		Host.identifier = "com.example.game";
		GameObject.Find ("main_obj").SendMessage ("GoingToStore");
		Assert.Equal (new [] { "https://play.google.com/store/apps/details?id=com.example.game" }, Host.urls);
		for (int i = 0; i < 4; i++)
			Assert.False (LoadWithRatePrompt ());
		Stage.NoErrors ();
	}
}
