/*
 * Runs one scripted treatment scene. Start plays the penguin's intro walk and first speech bubble,
 * then enables tapping the penguin. Each tap coroutine moves the pointing hand, swaps sprites or
 * attaches Drag so the next tool can be used. Update fades a dirt or wound sprite by 0.005 alpha
 * per frame while its flag is set; once the sprite is gone it plays reward particles and sound,
 * jumps used tools away and brings the next one in. The last stage swaps the sad face for a happy
 * one and reveals the next button, whose coroutine may raise the saved level before loading
 * SelectionScene.
 */
using System.Collections;
using tk2dRuntime.TileMap;
using DG.Tweening;
using UnityEngine;
 

public class Scene4 : MonoBehaviour
{

    /// <summary>
    /// Switched on in pengu_buton together with the swap from pengu to sad_pengu.
    /// </summary>
    public GameObject fade_img;
    public GameObject pengu;
    public GameObject sad_pengu;
    /// <summary>
    /// Before/after sprite pairs: the tap coroutine hides or disables the first one and shows the
    /// second.
    /// </summary>
    public GameObject tube1;
    public GameObject tube2;
    public GameObject stick1;
    public GameObject stick2;
    /// <summary>
    /// Speech bubbles, each deactivated at the end of popup_fun or popup_fun1.
    /// </summary>
    public GameObject pop_up;
    public GameObject pop_up1;
    /// <summary>
    /// Shower particles, turned on in water_buton and off once both dust sprites have faded.
    /// </summary>
    public GameObject prt_sys;
    public GameObject wspray;
    public GameObject l_spray;
    public GameObject pimp1;
    public GameObject pimp2;
    public GameObject liquid;
    public GameObject mirror;
    public GameObject x_ray;
    /// <summary>
    /// Swapped by the final stage in Update: sad goes off and happy comes on.
    /// </summary>
    public GameObject sad;
    public GameObject happy;
    /// <summary>
    /// Each flag gates one fade stage in Update. It is set true to start the fade and cleared in
    /// the same frame the stage finishes, so the finishing effects run once.
    /// </summary>
    bool water_bool,wound_bool,pimp_bool,tube_bool,beem_bool;
    /// <summary>
    /// Both buttons pulse from Start; next is jumped into view when the last stage ends.
    /// </summary>
    public GameObject next;
    public GameObject back;

    private IEnumerator Start ()
    {
		// Ping-pong scaling to 0.68 over 0.5 s with no end gives a continuous pulse on both
		// buttons.
		iTween.ScaleTo(next,iTween.Hash("Scale",new Vector3(0.68f,0.68f,1f),"time",0.5f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
		iTween.ScaleTo(back,iTween.Hash("Scale",new Vector3(0.68f,0.68f,1f),"time",0.5f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
 
 
        // tube_bool is not reset here and keeps its default false. The shared GameManager flag is
        // cleared because beem_buton sets it true later in this scene.
        water_bool = false;
        wound_bool = false;
        pimp_bool = false;
        beem_bool = false;
        GameManager.Instance.beem_bol = false;

            GameObject.Find("pengu_snd").GetComponent<AudioSource>().Play();
            // The walk takes 2 s and the wait 2.5 s, so the penguin has stopped before its sound
            // and Animator are turned off.
            iTween.MoveTo(GameObject.Find("pengu_anim"), iTween.Hash("x", -0.03f, "y", -0.29f, "easetype", iTween.EaseType.linear, "time", 2f));
            yield return new WaitForSeconds(2.5f);
            GameObject.Find("pengu_snd").GetComponent<AudioSource>().Stop();
            GameObject.Find("pengu_anim").GetComponent<Animator>().enabled = false;
            GameObject.Find("fal_snd").GetComponent<AudioSource>().Play();
            yield return new WaitForSeconds(1f);
            // popup_fun takes 0.1 + 0.5 + 1.5 = 2.1 s, which is within the 2.3 s wait, so the
            // bubble is hidden before the hand appears.
            StartCoroutine("popup_fun");   
             yield return new WaitForSeconds(2.3f);
        GameObject.Find("hand").transform.position = new Vector2(-0.67f, 0.61f);
        iTween.ScaleTo(GameObject.Find("hand"), iTween.Hash("scale", new Vector3(0.9f, 1.1f, 1f), "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear, "time", 0.3f));
            // Penguin taps are only enabled here, after the intro, so the tap sequence cannot
            // overlap it.
            GameObject.Find("pengu_anim").GetComponent<tk2dButton>().enabled = true;
        
        

    }

    private void Update()
    {
        // Starting from alpha 1, a 0.005 step per frame needs 201 frames to drop below zero, about
        // 3.4 s at 60 fps.
        if(water_bool)
        {
            GameObject.Find("dust1").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, GameObject.Find("dust1").GetComponent<SpriteRenderer>().color.a - 0.005f);
            GameObject.Find("dust2").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, GameObject.Find("dust2").GetComponent<SpriteRenderer>().color.a - 0.005f);
            // Both dust sprites must be below zero before the stage completes. They fall at the
            // same rate, so with equal start alphas they finish on the same frame.
            if (GameObject.Find("dust1").GetComponent<SpriteRenderer>().color.a < 0f)
            {
                if (GameObject.Find("dust2").GetComponent<SpriteRenderer>().color.a < 0f)
                {
                    prt_sys.SetActive(false);
                    GameObject.Find("showe_snd").GetComponent<AudioSource>().Stop();
                    GameObject.Find("final_prt").GetComponent<ParticleSystem>().Play();
                    GameObject.Find("prt_snd").GetComponent<AudioSource>().Play();
                    GameObject.Find("spray").transform.DOJump(new Vector3(-11f,0.33f,0f), 2f, 1, 2f, false);
                    GameObject.Find("w_spray").transform.DOJump(new Vector3(-3.06f, -2.33f, 0f), 2f, 1, 2f, false);
                    // Clearing the flag here stops the particles, sound and jumps from restarting
                    // on every later frame.
                    water_bool = false;
                    StartCoroutine("hand_fun");
                }
            }

        }
        // From here the stages form an if/else-if chain, so at most one of wound, pimp, tube or
        // beem fades per frame. The water stage above runs independently.
        if (wound_bool)
        {
            GameObject.Find("wound-1").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, GameObject.Find("wound-1").GetComponent<SpriteRenderer>().color.a - 0.005f);
            
            if (GameObject.Find("wound-1").GetComponent<SpriteRenderer>().color.a < 0f)
            {
                prt_sys.SetActive(false);
                GameObject.Find("final_prt").GetComponent<ParticleSystem>().Play();
                GameObject.Find("prt_snd").GetComponent<AudioSource>().Play();
                GameObject.Find("spray-1").transform.DOJump(new Vector3(-8f, 0.33f, 0f), 2f, 1, 2f, false);
                GameObject.Find("spray-1").transform.DOJump(new Vector3(-8f, 0.33f, 0f), 2f, 1, 2f, false);
                GameObject.Find("pimpl").transform.DOJump(new Vector3(-3.59f, -2.02f, 0f), 2f, 1, 2f, false);
                // wound-2's collider is enabled only once wound-1 is gone.
                GameObject.Find ("wound-2").GetComponent<BoxCollider>().enabled = true;
                wound_bool = false;
                StartCoroutine("hand_fun");

            }
        }
        else if(pimp_bool)
        {
 
 
          // Same 0.005-per-frame fade as the other stages.
          GameObject.Find("wound-2").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, GameObject.Find("wound-2").GetComponent<SpriteRenderer>().color.a - 0.005f);
            if (GameObject.Find("wound-2").GetComponent<SpriteRenderer>().color.a < 0f)
            {

                GameObject.Find("final_prt").GetComponent<ParticleSystem>().Play();
                GameObject.Find("prt_snd").GetComponent<AudioSource>().Play();
                GameObject.Find("pimpl-2").transform.DOJump(new Vector3(-8f, 0.33f, 0f), 2f, 1, 2f, false);
                GameObject.Find("tube").transform.DOJump(new Vector3(3.27f,-2.56f, 0f), 2f, 1, 2f, false);
                pimp_bool = false;
                // Moves the hand to the tube that has just jumped in at (3.27, -2.56) and restarts
                // its pulse.
                GameObject.Find("hand").transform.position = new Vector2(3.5f, -1.79f);
                iTween.ScaleTo(GameObject.Find("hand"), iTween.Hash("scale", new Vector3(0.9f, 1.1f, 1f), "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear, "time", 0.3f));
            }
 

        }
        else if (tube_bool)
        {
            GameObject.Find("wound-3").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, GameObject.Find("wound-3").GetComponent<SpriteRenderer>().color.a - 0.005f);
            if (GameObject.Find("wound-3").GetComponent<SpriteRenderer>().color.a < 0f)
            {
                GameObject.Find("final_prt").GetComponent<ParticleSystem>().Play();
                GameObject.Find("prt_snd").GetComponent<AudioSource>().Play();
                // Hides the liquid that tube_buton showed.
                liquid.SetActive(false);
                GameObject.Find("tube-1").transform.DOJump(new Vector3(-8f, 0.33f, 0f), 2f, 1, 2f, false);
                GameObject.Find("stick-1").transform.DOJump(new Vector3(3.27f, -2.56f, 0f), 2f, 1, 2f, false);
                tube_bool = false;
   
                GameObject.Find("hand").transform.position = new Vector2(3.5f, -1.85f);
                iTween.ScaleTo(GameObject.Find("hand"), iTween.Hash("scale", new Vector3(0.9f, 1.1f, 1f), "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear, "time", 0.3f));
            }
        }
        else if (beem_bool)
        {
            GameObject.Find("wound-5").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, GameObject.Find("wound-5").GetComponent<SpriteRenderer>().color.a - 0.005f);
            if (GameObject.Find("wound-5").GetComponent<SpriteRenderer>().color.a < 0f)
            {
                GameObject.Find("final_prt").GetComponent<ParticleSystem>().Play();
                GameObject.Find("prt_snd").GetComponent<AudioSource>().Play();
                liquid.SetActive(false);
                GameObject.Find("beem").transform.DOJump(new Vector3(-8f, 0.33f, 0f), 2f, 1, 2f, false); 
                // Final stage: face swap and next button jump. No hand hint follows.
                sad.SetActive(false);
                happy.SetActive(true); next.transform.DOJump(new Vector3(4.27f, -2.62f, 0f), 2f, 1, 2f, false);
                beem_bool = false;
            }
        }

    }

    /// <summary>
    /// Penguin tap. After 0.3 s it shows the fade and sad penguin. The second bubble starts 0.5 s
    /// later and runs 2.1 s, so it is gone well before the dirt brush jumps in 2.5 s after it.
    /// </summary>
    private IEnumerator pengu_buton ()
    {

         
        GameObject.Find("hand").transform.position = new Vector2(-8f, 0.61f);
            GameObject.Find("click").GetComponent<AudioSource>().Play();
            yield return new WaitForSeconds(0.3f);
            fade_img.SetActive(true);
            pengu.SetActive(false);
            sad_pengu.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            StartCoroutine("popup_fun1");
            yield return new WaitForSeconds(2.5f);
            GameObject.Find("dirt_brush").transform.DOJump(new Vector3(3.2f, -2.32f, 0f), 2f, 1, 2f, false);
            yield return new WaitForSeconds(2f);
            // Points the hand at the brush's landing spot for 0.7 s.
            GameObject.Find("hand").transform.position = new Vector2(3.41f, -1.57f);
 
            yield return new WaitForSeconds(0.7f);
        // The single hand is moved out to x = 8 and the renderers of hand1 to hand5 are shown.
        GameObject.Find("hand").transform.position = new Vector2(8f, -1.57f);
            GameObject.Find("hand1").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("hand2").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("hand3").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("hand4").GetComponent<SpriteRenderer>().enabled = true; GameObject.Find("hand5").GetComponent<SpriteRenderer>().enabled = true;
    }

    /// <summary>
    /// Shower tap: starts the particles and sound, then hands the rest to Update through
    /// water_bool.
    /// </summary>
    private IEnumerator water_buton()
    {
 
        GameObject.Find("hand").transform.position = new Vector2(8f, 1.67f);
        GameObject.Find("click").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.4f);
        prt_sys.SetActive(true);
        GameObject.Find("showe_snd").GetComponent<AudioSource>().Play();
        water_bool = true;

    }

    private IEnumerator spray_buton()
    {
 
        // Moving the hand to x = -8 takes it off the spray it was pointing at.
        GameObject.Find("hand").transform.position = new Vector2(-8f, -0.22f);
        GameObject.Find("click").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.4f);
        wspray.SetActive(false);
        l_spray.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        // Drag is attached only after the extra 0.2 s, so the spray cannot be dragged before then.
        l_spray.AddComponent(typeof(Drag));
    }

    private IEnumerator pimpl_buton()
    {
        GameObject.Find("hand").transform.position = new Vector2(-8f, -0.22f);
        GameObject.Find("click").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.3f);
        pimp1.SetActive(false);
        pimp2.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        // As with the spray, Drag is attached after the swap plus 0.2 s.
        pimp2.AddComponent(typeof(Drag));
    }

    private IEnumerator tube_buton()
    {
        GameObject.Find("hand").transform.position = new Vector2(8f, 0.16f);
        GameObject.Find("click").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.3f);
        tube1.SetActive(false);
        tube2.SetActive(true);
        // This liquid stays active until the tube stage in Update completes.
        liquid.SetActive(true);
        GameObject.Find("c_snd").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.2f);
        tube2.AddComponent(typeof(Drag));

    }

    private IEnumerator stick_buton()
    {
        GameObject.Find("hand").transform.position = new Vector2(8f, -1.24f);
        GameObject.Find("click").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.3f);
        // Turning off the renderer and collider hides stick1 and stops its collisions while the
        // object itself stays active.
        stick1.GetComponent<SpriteRenderer>().enabled = false;
        stick1.GetComponent<BoxCollider>().enabled = false;
        stick2.SetActive(true);
        yield return new WaitForSeconds(1f);
        mirror.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        // Jumps the used stick away and brings in the x-ray hand. Both jumps take 2 s.
        GameObject.Find("stick-2").transform.DOJump(new Vector3(-8f, 0.33f, 0f), 2f, 1, 2f, false);
        GameObject.Find("hand-xray").transform.DOJump(new Vector3(-0.27f, -1.19f, 0f), 2f, 1, 2f, false);
        GameObject.Find("final_prt").GetComponent<ParticleSystem>().Play();
        GameObject.Find("prt_snd").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(1.3f);
        // The 1.3 s wait lets most of that 2 s jump finish before the hand points at the x-ray.
        GameObject.Find("hand").transform.position = new Vector2(-0.56f, -0.84f);
        iTween.ScaleTo(GameObject.Find("hand"), iTween.Hash("scale", new Vector3(0.9f, 1.1f, 1f),"looptype", iTween.LoopType.pingPong,"easetype", iTween.EaseType.linear, "time", 0.3f));
    }

    private IEnumerator xray_button()
    {
    
        GameObject.Find("hand").transform.position = new Vector2(8f, -0.84f);
        GameObject.Find("click").GetComponent<AudioSource>().Play();
        // The x-ray's tk2dButton is turned off before the first wait and stays off for the whole
        // sequence.
        x_ray.GetComponent<tk2dButton>().enabled=false;
        yield return new WaitForSeconds(0.7f);
        GameObject.Find("xray_snd").GetComponent<AudioSource>().Play();
        // Ping-pong in local space: 0.5 s each way, so the 3 s wait covers three full up-and-down
        // cycles.
        iTween.MoveTo(x_ray, iTween.Hash("x", 0f, "y", 0.81f, "easetype", iTween.EaseType.linear, "time", 0.5f,"looptype",iTween.LoopType.pingPong,"islocal", true));
        yield return new WaitForSeconds(3f);
        GameObject.Find("xray_snd").GetComponent<AudioSource>().Stop();
        // Settles the x-ray at local y 0.03 after the scan.
        iTween.MoveTo(x_ray, iTween.Hash("x", 0f, "y", 0.03f, "easetype", iTween.EaseType.linear, "time", 0.3f,"islocal", true));
        yield return new WaitForSeconds(1f);
        iTween.MoveTo(GameObject.Find("hand-xray"), iTween.Hash("x", 8f, "y", 0.06f, "easetype", iTween.EaseType.linear, "time", 0.5f));
        GameObject.Find("final_prt").GetComponent<ParticleSystem>().Play();
        GameObject.Find("prt_snd").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.7f);
        // Brings in the beem tool. The hand points at it 1 s later, at (3.02, -1.76).
        GameObject.Find("beem").transform.DOJump(new Vector3(3.1f, -2.35f, 0f), 2f, 1, 2f, false);
        yield return new WaitForSeconds(1f);
        GameObject.Find("hand").transform.position = new Vector2(3.02f, -1.76f);
        iTween.ScaleTo(GameObject.Find("hand"), iTween.Hash("scale", new Vector3(0.9f, 1.1f, 1f), "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear, "time", 0.3f));
    }

    private IEnumerator beem_buton()
    {
        GameObject.Find("hand").transform.position = new Vector2(-8f, -1.76f);
        GameObject.Find("click").GetComponent<AudioSource>().Play();
        // The button is turned off first, so later presses of beem do not reach it again.
        GameObject.Find("beem").GetComponent<tk2dButton>().enabled = false;
        yield return new WaitForSeconds(0.3f);
        GameObject.Find("beem").AddComponent(typeof(Drag));
        yield return new WaitForSeconds(0.5f);
        // Sets the shared GameManager flag, not this class's beem_bool, 0.5 s after Drag is
        // attached.
        GameManager.Instance.beem_bol = true;
    }

    /// <summary>
    /// Waits 0.5 s so the click sound can be heard before the scene changes.
    /// </summary>
    private IEnumerator next_buton()
    {
        GameObject.Find("click").GetComponent<AudioSource>().Play();
            yield return new WaitForSeconds(0.5f);
        // Progress only advances when the current scene is the highest unlocked one. With scene 4
        // and level 4, level becomes 5; with scene 2 and level 4, nothing changes. GetInt returns
        // 0 for a missing key, so with neither key saved, level becomes 1.
        if (PlayerPrefs.GetInt("scene") == PlayerPrefs.GetInt("level")) {
            PlayerPrefs.SetInt("level", PlayerPrefs.GetInt("level") + 1);
        }
            Application.LoadLevel("SelectionScene");
    }

    /// <summary>
    /// The 2 s wait matches the 2 s DOJumps started in Update, so the hand points at (-3.78, -0.77)
    /// after the tools land.
    /// </summary>
    private IEnumerator hand_fun()
    {
        yield return new WaitForSeconds(2f);
        GameObject.Find("hand").transform.position = new Vector2(-3.78f, -0.77f);
        iTween.ScaleTo(GameObject.Find("hand"), iTween.Hash("scale", new Vector3(0.9f, 1.1f, 1f), "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear, "time", 0.3f));
    }


    /// <summary>
    /// Public wrapper, so code outside this class can start hand_fun by its name.
    /// </summary>
    public void hand_call_fun()
    {
        StartCoroutine("hand_fun");
    }

    /// <summary>
    /// Slides the boy in over 0.5 s, pops the bubble to full size in 0.3 s and hides it 1.5 s
    /// later, 2.1 s in total.
    /// </summary>
    IEnumerator popup_fun()
    {
        yield return new WaitForSeconds(0.1f);
        iTween.MoveTo(GameObject.Find("boy"), iTween.Hash("x", 1.87f, "y", -0.95, "easetype", iTween.EaseType.easeInBounce, "time", 0.5f));
        yield return new WaitForSeconds(0.5f);
        GameObject.Find("click").GetComponent<AudioSource>().Play();
        iTween.ScaleTo(GameObject.Find("pop"), iTween.Hash("scale", new Vector3(1f, 1f, 1f),"easetype", iTween.EaseType.easeInOutBounce, "time", 0.3f));
        yield return new WaitForSeconds(1.5f);
        pop_up.SetActive(false);
    }

    /// <summary>
    /// Same sequence and timing as popup_fun, using boy1, pop1 and pop_up1.
    /// </summary>
    IEnumerator popup_fun1()
    {
        yield return new WaitForSeconds(0.1f);
        iTween.MoveTo(GameObject.Find("boy1"), iTween.Hash("x", 1.87f, "y", -0.95, "easetype", iTween.EaseType.easeInBounce, "time", 0.5f));
        yield return new WaitForSeconds(0.5f);
        GameObject.Find("click").GetComponent<AudioSource>().Play();
        iTween.ScaleTo(GameObject.Find("pop1"), iTween.Hash("scale", new Vector3(1f, 1f, 1f), "easetype", iTween.EaseType.easeInOutBounce, "time", 0.3f));
        yield return new WaitForSeconds(1.5f);
        pop_up1.SetActive(false);
    }

    /// <summary>
    /// Unlike next_buton, this loads immediately and leaves the saved level unchanged.
    /// </summary>
    public void back_buton()
    {
        GameObject.Find("click").GetComponent<AudioSource>().Play();
        Application.LoadLevel("SelectionScene");
    }
}
