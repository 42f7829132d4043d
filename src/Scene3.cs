/*
 * Runs a scripted sequence of steps in which four side buttons slide in and each step's coroutine
 * moves an object into view, plays sounds or animations, and then moves a pulsing "hand" object to
 * the next target. The steps chain through shared scene objects found by name with
 * GameObject.Find, so the scene must contain objects with exactly these names. camp_buton enables
 * btn2, and pump_fun finally slides the next button in for next_buton, which may raise the
 * unlocked "level" in PlayerPrefs. The two popup coroutines are started by name from buton_work
 * and nail_buton.
 */
using UnityEngine;
using System.Collections;

public class Scene3 : MonoBehaviour 
{
	
	public GameObject pop_up;
	public GameObject pop_up1;

	public GameObject next;
	public GameObject back;

	// Use this for initialization
	IEnumerator Start () 
	{
		// next and back pulse between their current scale and 0.68 without end. Only pump_fun
		// moves next into place, at (4.27, 1.86).
		iTween.ScaleTo(next,iTween.Hash("Scale",new Vector3(0.68f,0.68f,1),"time",0.5f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
		iTween.ScaleTo(back,iTween.Hash("Scale",new Vector3(0.68f,0.68f,1),"time",0.5f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));

		// Resets the two counters on the GameManager singleton each time this scene starts.
		GameManager.Instance.nail_int=0;
		GameManager.Instance.hand_int=0;
		yield return new WaitForSeconds(0.5f);
		GameObject.Find("click").GetComponent<AudioSource>().Play();
		// All four buttons land in a column at x = -4.12, spaced about 1.15 apart (0.86, -0.30,
		// -1.42, -2.59).
		iTween.MoveTo(GameObject.Find("btn1"),iTween.Hash("x",-4.12f,"y",0.86f,"easetype",iTween.EaseType.easeInOutBounce,"time",0.7f));
		iTween.MoveTo(GameObject.Find("btn2"),iTween.Hash("x",-4.12f,"y",-0.30f,"easetype",iTween.EaseType.easeInOutBounce,"time",0.7f));
		iTween.MoveTo(GameObject.Find("btn3"),iTween.Hash("x",-4.12f,"y",-1.42f,"easetype",iTween.EaseType.easeInOutBounce,"time",0.7f));
		iTween.MoveTo(GameObject.Find("btn4"),iTween.Hash("x",-4.12f,"y",-2.59f,"easetype",iTween.EaseType.easeInOutBounce,"time",0.7f));
		
		// Waits out the 0.7 s slide, then makes btn1 alone pulse as the first step to press.
		yield return new WaitForSeconds(1);
		iTween.ScaleTo(GameObject.Find("btn1"),iTween.Hash("scale",new Vector3(0.9f,1,1),"looptype",iTween.LoopType.pingPong,"time",0.3f));

	}
	
	// Update is called once per frame
	void Update () {
	
	
	}

	IEnumerator buton_work()
	{
		GameObject.Find("click").GetComponent<AudioSource>().Play();
		// Disables btn1 so this step cannot be started a second time, and scales it back to 1 to
		// end its pulse.
		GameObject.Find("btn1").GetComponent<tk2dButton>().enabled=false;
		iTween.ScaleTo(GameObject.Find("btn1"),iTween.Hash("scale",new Vector3(1,1,1),"time",0.3f));
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(GameObject.Find("camp"),iTween.Hash("x",1.21f,"y",0.15f,"easetype",iTween.EaseType.easeInOutBounce,"time",0.7f));
		yield return new WaitForSeconds(0.7f);
		// popup_fun runs alongside this coroutine. It needs 0.1 + 0.5 + 1.5 = 2.1 s, so pop_up is
		// hidden before the 2.5 s wait below ends and the hand appears.
		StartCoroutine("popup_fun");
		yield return new WaitForSeconds(2.5f);
		GameObject.Find("hand").transform.position=new Vector2(0.02f,-0.2f);
		iTween.ScaleTo(GameObject.Find("hand"),iTween.Hash("scale",new Vector3(0.9f,1.1f,1),"looptype",iTween.LoopType.pingPong,"easetype",iTween.EaseType.linear,"time",0.3f));
	}

	IEnumerator camp_buton()
	{
		GameObject.Find("click").GetComponent<AudioSource>().Play();
		// Parks the hand off screen at x = 8 while the camp animates.
		GameObject.Find("hand").transform.position=new Vector2(8,-0.2f);
		GameObject.Find("camp").GetComponent<tk2dButton>().enabled=false;
		yield return new WaitForSeconds(0.5f);
		// The Animator plays for two seconds and is then disabled, which freezes the camp on its
		// current frame.
		GameObject.Find("camp").GetComponent<Animator>().enabled=true;
		yield return new WaitForSeconds(2);
		GameObject.Find("camp").GetComponent<Animator>().enabled=false;
		GameObject.Find("final_prt").GetComponent<ParticleSystem>().Play();
		GameObject.Find("prt_snd").GetComponent<AudioSource>().Play();
		// Re-enables btn2, which hands off to nail_buton; no other step in this class turns a
		// button back on.
		GameObject.Find("btn2").GetComponent<tk2dButton>().enabled=true;

		iTween.ScaleTo(GameObject.Find("btn2"),iTween.Hash("scale",new Vector3(0.9f,1,1),"looptype",iTween.LoopType.pingPong,"time",0.3f));



	}

		IEnumerator hamer_buton()
	{
		GameObject.Find("click").GetComponent<AudioSource>().Play();
		GameObject.Find("btn3").GetComponent<tk2dButton>().enabled=false;
		iTween.ScaleTo(GameObject.Find("btn3"),iTween.Hash("scale",new Vector3(1,1,1),"time",0.3f));
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(GameObject.Find("hamer"),iTween.Hash("x",1.21f,"y",-2.33f,"easetype",iTween.EaseType.easeInOutBounce,"time",0.7f,"islocal",true));



		// Enables the colliders on nail1 through nail7 in order, making each a trigger 0.3 s after
		// enabling it. The loop takes 7 × 0.3 = 2.1 s.
		for(int i=1; i<=7; i++)
		{
		GameObject.Find("nail"+i).GetComponent<BoxCollider>().enabled=true;
		yield return new WaitForSeconds(0.3f);
		GameObject.Find("nail"+i).GetComponent<BoxCollider>().isTrigger=true;

		}

		yield return new WaitForSeconds(1f);
		GameObject.Find("hand").transform.position=new Vector2(0.852f,-1.65f);
		iTween.ScaleTo(GameObject.Find("hand"),iTween.Hash("scale",new Vector3(0.9f,1.1f,1),"looptype",iTween.LoopType.pingPong,"easetype",iTween.EaseType.linear,"time",0.3f));
	}

		IEnumerator nail_buton()
	{
		GameObject.Find("click").GetComponent<AudioSource>().Play();
		GameObject.Find("btn2").GetComponent<tk2dButton>().enabled=false;
		iTween.ScaleTo(GameObject.Find("btn2"),iTween.Hash("scale",new Vector3(1,1,1),"time",0.3f));
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo(GameObject.Find("nails"),iTween.Hash("x",-1.16f,"y",0f,"easetype",iTween.EaseType.easeInOutBounce,"time",0.7f));
		yield return new WaitForSeconds(1.5f);
		// Waits for the 0.7 s move to finish plus 0.8 s more before the second popup starts.
		StartCoroutine("popup_fun1");
		yield return new WaitForSeconds(2.5f);
		GameObject.Find("hand").transform.position=new Vector2(-0.92f,-1.17f);
	}

	IEnumerator pump_btun()
	{
		GameObject.Find("click").GetComponent<AudioSource>().Play();
		GameObject.Find("btn4").GetComponent<tk2dButton>().enabled=false;
		iTween.ScaleTo(GameObject.Find("btn4"),iTween.Hash("scale",new Vector3(1,1,1),"time",0.3f));
		yield return new WaitForSeconds(0.3f);
		iTween.MoveTo(GameObject.Find("pump"),iTween.Hash("x",4.38f,"y",-2.07f,"easetype",iTween.EaseType.easeInOutBounce,"time",0.7f));
		yield return new WaitForSeconds(0.7f);

		GameObject.Find("hand").transform.position=new Vector2(2.92f,-1.17f);
		iTween.ScaleTo(GameObject.Find("hand"),iTween.Hash("scale",new Vector3(0.9f,1.1f,1),"looptype",iTween.LoopType.pingPong,"easetype",iTween.EaseType.linear,"time",0.3f));
	}
	IEnumerator pump_fun()
	{


		// Moves the hand off screen to x = -8 and disables the pump button, so the pump runs only
		// once.
		GameObject.Find("hand").transform.position=new Vector2(-8,0.39f);
		GameObject.Find("pump").GetComponent<tk2dButton>().enabled=false;
		GameObject.Find("pump_snd").GetComponent<AudioSource>().Play();

		yield return new WaitForSeconds(0.5f);
		GameObject.Find("pump").GetComponent<Animator>().enabled=true;
		// The camp and pump animate together for 2.8 s while the pump sound plays. After that,
		// both Animators and the sound stop together.
		GameObject.Find("camp").GetComponent<Animator>().enabled=true;

		yield return new WaitForSeconds(2.8f);

		GameObject.Find("pump_snd").GetComponent<AudioSource>().Stop();
		GameObject.Find("camp").GetComponent<Animator>().enabled=false;
		GameObject.Find("pump").GetComponent<Animator>().enabled=false;
		yield return new WaitForSeconds(0.3f);
		// Slides the pump off screen, keeping y at -2.07 to match its entry position.
		iTween.MoveTo(GameObject.Find("pump"),iTween.Hash("x",-8,"y",-2.07f,"easetype",iTween.EaseType.easeInOutBounce,"time",0.7f));
		yield return new WaitForSeconds(1);
		iTween.MoveTo(next,iTween.Hash("x",4.27f,"y",1.86f,"easetype",iTween.EaseType.easeInOutBounce,"time",0.7f));

	}

	IEnumerator next_buton()
	{
		GameObject.Find("click").GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(0.5f);

		// The level advances only when the played scene equals the highest unlocked level. For
		// example, scene 3 with level 3 stores 4, while replaying scene 2 with level 3 leaves it
		// unchanged.
		if(PlayerPrefs.GetInt("scene")==PlayerPrefs.GetInt("level"))
		{
			PlayerPrefs.SetInt("level",PlayerPrefs.GetInt("level")+1);
		}


		Application.LoadLevel("SelectionScene");
	}


	/// <summary>
	/// Drops boy in, scales pop to full size with a click, and 1.5 s later deactivates the pop_up
	/// reference.
	/// </summary>
	IEnumerator popup_fun()
	{

		yield return new WaitForSeconds(0.1f);
		iTween.MoveTo(GameObject.Find("boy"),iTween.Hash("x",1.87f,"y",-0.95,"easetype",iTween.EaseType.easeInBounce,"time",0.5f));


		yield return new WaitForSeconds(0.5f);
		GameObject.Find("click").GetComponent<AudioSource>().Play();
		iTween.ScaleTo(GameObject.Find("pop"),iTween.Hash("scale",new Vector3(1,1,1),"easetype",iTween.EaseType.easeInOutBounce,"time",0.3f));
		yield return new WaitForSeconds(1.5f);
		pop_up.SetActive(false);
	}
	/// <summary>
	/// Same sequence as popup_fun, but with boy1, pop1 and pop_up1 for the nail step.
	/// </summary>
	IEnumerator popup_fun1()
	{
		yield return new WaitForSeconds(0.1f);
		iTween.MoveTo(GameObject.Find("boy1"),iTween.Hash("x",1.87f,"y",-0.95,"easetype",iTween.EaseType.easeInBounce,"time",0.5f));

		
		yield return new WaitForSeconds(0.5f);
		GameObject.Find("click").GetComponent<AudioSource>().Play();
		iTween.ScaleTo(GameObject.Find("pop1"),iTween.Hash("scale",new Vector3(1,1,1),"easetype",iTween.EaseType.easeInOutBounce,"time",0.3f));
		yield return new WaitForSeconds(1.5f);
		pop_up1.SetActive(false);
	}


	/// <summary>
	/// Unlike next_buton, this returns to the selection scene without waiting and without touching
	/// PlayerPrefs.
	/// </summary>
	public void back_buton()
	{
		GameObject.Find("click").GetComponent<AudioSource>().Play();
		Application.LoadLevel("SelectionScene");
	}

}
