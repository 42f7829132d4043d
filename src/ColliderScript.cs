/*
 * Runs drag-to-clean and drag-to-hammer mini-game steps by reacting to trigger contacts with
 * tagged objects. OnTriggerEnter plays a one-off car sequence. OnTriggerStay runs on each physics
 * step of contact and picks a branch by the other object's tag. Fading branches lower the target's
 * sprite alpha a little per step and finish the target once alpha drops below zero; counting
 * branches add to the shared den counter and fire a completion sequence at a fixed count. Every
 * scene object is reached by name through GameObject.Find, so each named object must exist and be
 * active when its branch runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Both trigger handlers return IEnumerator, which Unity runs as coroutines, so a branch can pause
/// with WaitForSeconds; each stay step starts a separate coroutine.
/// </summary>
public class ColliderScript : MonoBehaviour
{
    
    /// <summary>
    /// Count of finished items on this instance. Every counting branch (dust, nail, dirt, car nail)
    /// adds to this one value, so the thresholds 2, 3, 5 and 7 are compared against finished items
    /// of all those tags together.
    /// </summary>
    int den;
    /// <summary>
    /// Start runs once for this component, so counting begins at zero for this instance.
    /// </summary>
    void Start()
    {
        Debug.Log("logssss");
        den = 0;
    }

    // Update is called once per frame
    void Update()
    {
       
    }
    /// <summary>
    /// A rubbing sound keeps playing through the steps of contact instead of restarting on each.
    /// </summary>
    void PlayUnlessPlaying(string sound)
    {
        // The audio object is looked up by name on every call; GameObject.Find returns null when
        // no active object has that name, and the GetComponent call then throws.
        AudioSource source = GameObject.Find(sound).GetComponent<AudioSource>();
        if (!source.isPlaying) source.Play();
    }
    /// <summary>
    /// Runs once when the car collider enters. The steering drops first, then the car slides for
    /// 2.5 seconds, and after a 2.6-second wait, just past the end of that slide, the home object
    /// bounces into place.
    /// </summary>
    IEnumerator OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "car_colide")
        {

            // Because of "islocal", -451 is the steering's local y inside its parent, unlike the
            // world-space moves that follow.
            iTween.MoveTo(GameObject.Find("steering"), iTween.Hash("y", -451.0f, "easetype", iTween.EaseType.easeInOutBounce, "time", .5f, "islocal", true));
            iTween.MoveTo(GameObject.Find("car"), iTween.Hash("x", 37.46f, "easetype", iTween.EaseType.linear, "time", 2.5f));
            yield return new WaitForSeconds(2.6f);
            iTween.MoveTo(GameObject.Find("home"), iTween.Hash("x", 3.4f, "y", -2.18f, "easetype", iTween.EaseType.easeInOutBounce, "time", .5f));


        }
    }

    /// <summary>
    /// Called on every physics step while another collider overlaps. Every check compares the same
    /// tag, so at most one branch matches per call.
    /// </summary>
    IEnumerator OnTriggerStay(Collider col)
    {
        
        if (col.gameObject.tag == "dust_tag")
        {
            PlayUnlessPlaying("dent_snd");
            // Lowers alpha by 0.005 per step and forces RGB to white. From full alpha 1, this
            // takes roughly 200 steps of contact before alpha falls below zero.
            col.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, col.gameObject.GetComponent<SpriteRenderer>().color.a - .005f);
            // The first child is hidden from the first contact step onward.
            col.gameObject.transform.GetChild(0).transform.gameObject.SetActive(false);
            // The test is strictly below zero, so alpha landing exactly on 0 still needs one more
            // step.
            if (col.gameObject.GetComponent<SpriteRenderer>().color.a < 0)
            {
                // Turning off the box collider ends trigger contact with this dust piece, so each
                // piece finishes once and adds one to den.
                col.gameObject.GetComponent<BoxCollider>().enabled = false;
                col.gameObject.transform.GetChild(1).transform.gameObject.GetComponent<ParticleSystem>().Play();
                GameObject.Find("prt_snd").GetComponent<AudioSource>().Play();
                col.gameObject.GetComponent<BoxCollider>().enabled = false;
                den++;
                // After three finished items, the Drag component on this object is removed so it
                // can no longer be dragged. The dust and btn4 objects jump to new spots, btn4
                // pulses in scale, and the final particles and sound play.
                if (den == 3)
                {
                    GameObject.Find("hands").transform.position = new Vector2(-8f, -1.11f);
                    Destroy(gameObject.GetComponent<Drag>());
                    GameObject.Find("dust").GetComponent<BoxCollider>().enabled = false;
                    GameObject.Find("dust").transform.DOJump(new Vector3(-4f, -5f, 0), 2.0F, 1, 2.0f);
                    GameObject.Find("btn4").transform.DOJump(new Vector3(-4.15f,0.9f, 0), 2.0F, 1, 2.0f);
                    iTween.ScaleTo(GameObject.Find("btn4"), iTween.Hash("scale", new Vector3(.9f, 1.1f, 1f), "looptype", iTween.LoopType.pingPong, "time", .3f));
                    GameObject.Find("final_prt").GetComponent<ParticleSystem>().Play();
                    GameObject.Find("prt_snd").GetComponent<AudioSource>().Play();



                }
            }

        }
        // Each nail counts on its first contact step only, because its collider is disabled right
        // after the hammer effects start.
        if (col.gameObject.tag == "nail")
        {
            GameObject.Find("hamer").GetComponent<Animator>().enabled = true;
            GameObject.Find("hand").transform.position = new Vector2(8f, -.47f);
            GameObject.Find("hamer_sound").GetComponent<AudioSource>().Play();
            // Moves the nail over 0.5 seconds to the local x and y held in its objectPos
            // component.
            iTween.MoveTo(col.gameObject, iTween.Hash("x", col.gameObject.GetComponent<objectPos>().x, "y", col.gameObject.GetComponent<objectPos>().y, "islocal", true, "time", .5f, "easetype", iTween.EaseType.linear));
            col.gameObject.GetComponent<BoxCollider>().enabled = false;
            den++;
            Debug.Log(den);
            // At seven items, the hammer loses its Drag component, its sound and collider stop,
            // and it jumps aside. The colider object's trigger is turned off, and btn4's
            // tk2dButton is enabled so it can be pressed.
            if (den == 7)
            {
                Destroy(GameObject.Find("hamer").GetComponent<Drag>());
                GameObject.Find("hamer_sound").GetComponent<AudioSource>().Stop();
                GameObject.Find("hamer").GetComponent<BoxCollider>().enabled = false;
                GameObject.Find("colider").GetComponent<BoxCollider>().enabled = false;
                GameObject.Find("hamer").transform.DOJump(new Vector3(-4f, -5f, 0), 2.0F, 1, 2.0f);
                GameObject.Find("btn4").GetComponent<tk2dButton>().enabled = true;
                iTween.ScaleTo(GameObject.Find("btn4"), iTween.Hash("scale", new Vector3(.9f, 1.1f, 1f), "looptype", iTween.LoopType.pingPong, "time", .3f));
                GameObject.Find("final_prt").GetComponent<ParticleSystem>().Play();
                GameObject.Find("prt_snd").GetComponent<AudioSource>().Play();

            }
        }
        // Moves hand to a fixed spot on each step of contact, then fades the dirt the same way as
        // the dust branch.
        if (col.gameObject.tag == "dirt")
        {
            GameObject.Find("hand").transform.position = new Vector2(-8f, 0.415f);

            col.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, col.gameObject.GetComponent<SpriteRenderer>().color.a - .005f);
            PlayUnlessPlaying("dirt_snd");
            if (col.gameObject.GetComponent<SpriteRenderer>().color.a < 0)
            {
                col.gameObject.GetComponent<BoxCollider>().enabled = false;
                // The finished dirt piece hides its first child's sprite instead of playing
                // particles.
                col.gameObject.transform.GetChild(0).transform.gameObject.GetComponent <SpriteRenderer>().enabled = false ;
                
                den++;
                // After five items, the brush leaves. The spray arrives half a second later, and
                // two seconds after that, hand moves near the spray and wound-1's collider is
                // switched on. The dirt collider is already off, so these waits cannot retrigger
                // this piece.
                if (den == 5)
                {
                    Destroy(GameObject.Find("dirt_brush").GetComponent<Drag>());
                    GameObject.Find("dirt_snd").GetComponent<AudioSource>().Stop();
                    GameObject.Find("dirt_brush").GetComponent<BoxCollider>().enabled = false;
                    GameObject.Find("dirt_brush").transform.DOJump(new Vector3(-4f, -4f, 0), 2.0F, 1, 2.0f);
                    yield return new WaitForSeconds(.5f);
                    GameObject.Find("spray").transform.DOJump(new Vector3(-4.73f, .33f, 0), 2.0F, 1, 2.0f);
                    yield return new WaitForSeconds(2f);
                    GameObject.Find("hand").transform.position = new Vector2(-1.41f, 1.67f);
                    GameObject.Find("final_prt").GetComponent<ParticleSystem>().Play();
                    GameObject.Find("prt_snd").GetComponent<AudioSource>().Play();
                    GameObject.Find("wound-1").GetComponent<BoxCollider>().enabled = true;
                }
            }

        }
        // Nothing is counted or disabled here, so the particle burst and sound restart on every
        // step the overlap lasts.
        if (col.gameObject.tag == "color_tag")
        {
            GameObject.Find("final_prt").GetComponent<ParticleSystem>().Play();
            GameObject.Find("prt_snd").GetComponent<AudioSource>().Play();
        }
        // Each car nail is squashed to 40% height over 0.5 seconds while drill and rotator rock
        // back and forth. It is counted once, because its collider is disabled at once.
        if (col.gameObject.tag == "car_nail")
        {
            iTween.RotateTo(GameObject.Find("drill"), iTween.Hash("z", -35.0f, "looptype", iTween.LoopType.pingPong, "time", .5f));
            iTween.RotateTo(GameObject.Find("rotator"), iTween.Hash("z", -35.0f, "looptype", iTween.LoopType.pingPong, "time", .5f));
            iTween.ScaleTo(col.gameObject, iTween.Hash("scale", new Vector3(1f, .4f, 1f), "easetype", iTween.EaseType.linear, "time", .5f));
            col.gameObject.GetComponent<BoxCollider>().enabled = false;
            den++;
            Debug.Log(den);
            // The second item shows tilt1. The third swaps tilt1 for tilt3, waits 0.7 seconds,
            // then sends the machine away and bounces next into view.
            if (den == 2)
            {
                GameObject.Find("tilt1").GetComponent<SpriteRenderer>().enabled = true;
                GameObject.Find("final_prt").GetComponent<ParticleSystem>().Play();
                GameObject.Find("prt_snd").GetComponent<AudioSource>().Play();
            }
            if (den == 3)
            {
                Destroy(GameObject.Find("machine").GetComponent<Drag>());
                GameObject.Find("tilt1").GetComponent<SpriteRenderer>().enabled = false;
                GameObject.Find("tilt3").GetComponent<SpriteRenderer>().enabled = true;
                yield return new WaitForSeconds(.7f);
                GameObject.Find("machine").transform.DOJump(new Vector3(-4f, -5f, 0), 2.0F, 1, 2.0f);
                iTween.MoveTo(GameObject.Find("next"), iTween.Hash("x", 4.24f, "y", -2.88f, "easetype", iTween.EaseType.easeInOutBounce, "time", .5f));
                GameObject.Find("final_prt").GetComponent<ParticleSystem>().Play();
                GameObject.Find("prt_snd").GetComponent<AudioSource>().Play();

            }
        }
        // When the spray area has faded out, spray-1 loses dragging and jumps away, and pimpl is
        // brought in. wound-2's collider is switched on, and the Scene4 component on main_obj is
        // told through hand_call_fun.
        if (col.gameObject.tag == "spray_tag")
        {
            GameObject.Find("hand").transform.position = new Vector2(-8f, 0.415f);
            col.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, col.gameObject.GetComponent<SpriteRenderer>().color.a - .005f);
            PlayUnlessPlaying("dirt_snd");

            if (col.gameObject.GetComponent<SpriteRenderer>().color.a < 0)
            {
                Destroy(GameObject.Find("spray-1").GetComponent<Drag>());
                GameObject.Find("dirt_snd").GetComponent<AudioSource>().Stop();
                col.gameObject.GetComponent<BoxCollider>().enabled = false;
                GameObject.Find("final_prt").GetComponent<ParticleSystem>().Play();
                GameObject.Find("prt_snd").GetComponent<AudioSource>().Play();
                GameObject.Find("spray-1").transform.DOJump(new Vector3(-8f, .33f, 0), 2.0F, 1, 2.0f);
                GameObject.Find("spray-1").transform.DOJump(new Vector3(-8f, .33f, 0), 2.0F, 1, 2.0f);
                GameObject.Find("pimpl").transform.DOJump(new Vector3(-3.59f, -2.02f, 0), 2.0F, 1, 2.0f);
                GameObject.Find("wound-2").GetComponent<BoxCollider>().enabled = true;
                GameObject.Find("main_obj").GetComponent<Scene4>().hand_call_fun();


            }
        }
        // Uses the same fade as the spray branch. On finish, pimpl-2 leaves and tube arrives,
        // wound-3's collider turns on, and hand is placed by the tube with a pulsing scale loop.
        if (col.gameObject.tag == "pimp_tag")
        {
            GameObject.Find("hand").transform.position = new Vector2(-8f, 0.415f);


            col.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, col.gameObject.GetComponent<SpriteRenderer>().color.a - .005f);
            PlayUnlessPlaying("dirt_snd");
            if (col.gameObject.GetComponent<SpriteRenderer>().color.a < 0)
            {
                Destroy(GameObject.Find("pimpl-2").GetComponent<Drag>());
                GameObject.Find("dirt_snd").GetComponent<AudioSource>().Stop();
                col.gameObject.GetComponent<BoxCollider>().enabled = false;
               
                    GameObject.Find("final_prt").GetComponent<ParticleSystem>().Play();
                GameObject.Find("prt_snd").GetComponent<AudioSource>().Play();

                GameObject.Find("pimpl-2").transform.DOJump(new Vector3(-8f, .33f, 0), 2.0F, 1, 2.0f);
                GameObject.Find("tube").transform.DOJump(new Vector3(3.27f, -2.56f, 0), 2.0F, 1, 2.0f);
                GameObject.Find("wound-3").GetComponent<BoxCollider>().enabled = true;
                GameObject.Find("hand").transform.position = new Vector2(3.5f, -1.79f);
                iTween.ScaleTo(GameObject.Find("hand"), iTween.Hash("scale", new Vector3(.9f, 1.1f, 1f), "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear, "time", .3f));
            }
        }
        // On finish, Scene4's liquid object is hidden, tube-1 is sent away and stick-1 is brought
        // in, with hand pulsing beside it.
        if (col.gameObject.tag == "tube_tag")
        {
            GameObject.Find("hand").transform.position = new Vector2(-8f, 0.415f);


            col.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, col.gameObject.GetComponent<SpriteRenderer>().color.a - .005f);
            PlayUnlessPlaying("dirt_snd");
            if (col.gameObject.GetComponent<SpriteRenderer>().color.a < 0)
            {
                Destroy(GameObject.Find("tube-1").GetComponent<Drag>());
                GameObject.Find("dirt_snd").GetComponent<AudioSource>().Stop();
                col.gameObject.GetComponent<BoxCollider>().enabled = false;
                GameObject.Find("final_prt").GetComponent<ParticleSystem>().Play();
                GameObject.Find("prt_snd").GetComponent<AudioSource>().Play();
                GameObject.Find("main_obj").GetComponent<Scene4>().liquid.SetActive(false);
                GameObject.Find("tube-1").transform.DOJump(new Vector3(-8f, .33f, 0), 2.0F, 1, 2.0f);
                GameObject.Find("stick-1").transform.DOJump(new Vector3(3.27f, -2.56f, 0), 2.0F, 1, 2.0f);
                GameObject.Find("hand").transform.position = new Vector2(3.5f, -1.85f);
                iTween.ScaleTo(GameObject.Find("hand"), iTween.Hash("scale", new Vector3(.9f, 1.1f, 1f), "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear, "time", .3f));
            }
        }
        // On finish, the beem object loses dragging and leaves. Scene4 switches from its sad
        // object to its happy one, and next jumps into view.
        if (col.gameObject.tag == "beem_tag")
        {
            GameObject.Find("hand").transform.position = new Vector2(-8f, 0.415f);


            col.gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, col.gameObject.GetComponent<SpriteRenderer>().color.a - .005f);
            PlayUnlessPlaying("dirt_snd");
           
            if (col.gameObject.GetComponent<SpriteRenderer>().color.a < 0)
            {
                Destroy(GameObject.Find("beem").GetComponent<Drag>());
                GameObject.Find("dirt_snd").GetComponent<AudioSource>().Stop();
                col.gameObject.GetComponent<BoxCollider>().enabled = false;
                GameObject.Find("final_prt").GetComponent<ParticleSystem>().Play();
                GameObject.Find("prt_snd").GetComponent<AudioSource>().Play();
               GameObject.Find("beem").transform.DOJump(new Vector3(-8f, .33f, 0), 2.0F, 1, 2.0f);               
                GameObject.Find("main_obj").GetComponent<Scene4>().sad.SetActive(false);
                GameObject.Find("main_obj").GetComponent<Scene4>().happy.SetActive(true);
                GameObject.Find("next").transform.DOJump(new Vector3(4.14f,-2.49f, 0), 2.0F, 1, 2.0f);

            }
        }
        
    }


}
