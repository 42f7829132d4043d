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
}
