/*
 * Makes a scene object draggable with the mouse and drives the scene's progress from it. Pressing
 * records where the object started and shows or moves hint sprites. Dragging keeps the object
 * under the cursor and checks whether it has entered its drop zone, and releasing sends it back to
 * its start. The object's name or tag decides which reaction runs, and each step's progress lives
 * in counters and flags on the shared GameManager singleton. When an object lands inside its zone
 * it snaps to a set position and its Drag component is destroyed, so it can no longer move or be
 * reset. Follow-up actions then run, such as enabling buttons, playing particles and sound, or
 * calling Scene6, Scene7 or CarScript on main_obj.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity sends OnMouseDown, OnMouseDrag and OnMouseUp only to objects with a collider, so the
/// attribute adds a BoxCollider whenever this component is attached. Several snap branches later
/// switch that collider off, so the placed object stops receiving mouse events.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class Drag : MonoBehaviour
{
    /// <summary>
    /// Only its z is read, as the depth passed to ScreenToWorldPoint. This class never assigns it,
    /// so that depth stays at the default 0.
    /// </summary>
    private Vector3 screenPoint;
    /// <summary>
    /// Distance from the cursor's world point to the object's position at the moment of the press.
    /// It is added back on every drag so the object keeps the spot where it was grabbed instead of
    /// jumping its pivot to the cursor. Example: an object at (1, 2) with the cursor mapped to
    /// (0.5, 1.5) gives an offset of (0.5, 0.5), and moving the cursor to (2, 2) then puts the
    /// object at (2.5, 2.5).
    /// </summary>
    private Vector3 offset;
    /// <summary>
    /// Drop-zone bounds, set per object. Most snap checks require gx &lt; x &lt; lx and gy &lt; y
    /// &lt; ly on the world position. All four comparisons are strict, so a point exactly on an
    /// edge does not count. With gx = -1, lx = 1, gy = -1 and ly = 1, the point (0.5, 0) snaps but
    /// (1, 0) does not. The oil tag and the lit match-stick ignore these fields and use fixed
    /// numbers instead.
    /// </summary>
    public float gx, lx, gy, ly;
    /// <summary>
    /// Position the object is set to when it snaps into its zone. It is applied through
    /// localPosition, so it is relative to the parent, unlike the world position that is tested
    /// against the bounds.
    /// </summary>
    public Vector2 pos;

    /// <summary>
    /// The three events are raised at set points: on press right after the offset is taken, on each
    /// drag frame after the move, and on release before the position is reset. Each one is skipped
    /// when nobody has subscribed.
    /// </summary>
    public event Action ActionDownEvent;
    public event Action ActionMoveEvent;
    public event Action ActionUpEvent;

    /// <summary>
    /// The offset and the start position must be taken before any branch runs, because OnMouseDrag
    /// and OnMouseUp read them. The rest is a chain of separate if statements on name or tag, so
    /// more than one can run for the same object. For example, a wood-2 log runs both its name
    /// block and the wood tag block.
    /// </summary>
    void OnMouseDown()
    {
        // Uses the same depth as OnMouseDrag, so the press point and the later cursor points lie
        // on one plane and the offset cancels correctly.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

        {

            Cursor.visible = true;

            if (ActionDownEvent != null)
                ActionDownEvent();

            // GameManager holds a single start position for all draggable objects. The press of
            // the object now held decides where OnMouseUp will put it back, and a later press on
            // any object overwrites it.
            GameManager.Instance.is_old_position = gameObject.transform.position;

            // Every press plays the click sound. For nail and car_nail objects, OnMouseUp stops it
            // again.
            GameObject.Find("click").GetComponent<AudioSource>().Play();

            // These three tools turn on a helper collider while held. OnMouseUp turns each one
            // off, so the helper collider exists only between press and release.
            if (gameObject.transform.name == "tube-1")
            {
                GameObject.Find("coldr").GetComponent<BoxCollider>().enabled = true;
            }
            if (gameObject.transform.name == "pimpl-2")
            {
                GameObject.Find("liquid").GetComponent<BoxCollider>().enabled = true;
            }
            if (gameObject.transform.name == "spray-1")
            {
                GameObject.Find("coliders").GetComponent<BoxCollider>().enabled = true;
            }

            // The following blocks reposition hint sprites for the object being picked up.
            // GameObject.Find returns null when no active object has that name, and the transform
            // or GetComponent call on it then throws, which stops the rest of this handler.
            if (gameObject.transform.name == "dents")
            {
                GameObject.Find("hands").transform.position = new Vector2(8f, -0.95f);
            }
            if (gameObject.transform.name == "dust")
            {
                GameObject.Find("hands").transform.position = new Vector2(8f, 0.415f);
            }

            if (gameObject.transform.name == "oil_filler")
            {
                GameObject.Find("hands").transform.position = new Vector2(8f, 0.415f);
                GameObject.Find("hands1").transform.position = new Vector2(-1.73f, -0.61f);
            }
            if (gameObject.transform.name == "m_paint")
            {
                GameObject.Find("hands").transform.position = new Vector2(8f, 0.415f);
                GameObject.Find("hands1").transform.position = new Vector2(-0.03f, 0.05f);
            }
            if (gameObject.transform.name == "tilt1")
            {
                GameObject.Find("hands").transform.position = new Vector2(8f, 0.415f);
                GameObject.Find("hands1").transform.position = new Vector2(-0.13f, 0.88f);
            }
            // Picking up nail_1, nail_2 or nail_3 moves the matching hint h1, h2 or h3 and stores
            // the number in car_int. The car_nail snap in OnMouseDrag uses it to build the name of
            // the hint to hide; car_int 2 hides h2.
            if (gameObject.transform.name == "nail_1")
            {
                GameObject.Find("hands").transform.position = new Vector2(8f, -1.57f);
                GameObject.Find("h1").transform.position = new Vector2(-0.794f, 0.277f);
                GameManager.Instance.car_int = 1;
            }
            if (gameObject.transform.name == "nail_2")
            {
                GameObject.Find("hands").transform.position = new Vector2(8f, -1.57f);
                GameObject.Find("h2").transform.position = new Vector2(0.05f, 0.41f);
                GameManager.Instance.car_int = 2;
            }
            if (gameObject.transform.name == "nail_3")
            {
                GameObject.Find("hands").transform.position = new Vector2(8f, -1.57f);
                GameObject.Find("h3").transform.position = new Vector2(0.89f, 0.44f);
                GameManager.Instance.car_int = 3;
            }
            // Each of nail1 to nail7 shows its own h_N hint and stores N in hand_int. The nail
            // snap then hides "h_" + hand_int, and OnMouseUp hides h_N by name. With nail5 held,
            // hand_int becomes 5 and a successful drop hides h_5.
            if (gameObject.transform.name == "nail1")
            {
                GameObject.Find("h_1").GetComponent<SpriteRenderer>().enabled = true;
                GameManager.Instance.hand_int = 1;
            }
            if (gameObject.transform.name == "nail2")
            {
                GameObject.Find("h_2").GetComponent<SpriteRenderer>().enabled = true;
                GameManager.Instance.hand_int = 2;
            }
            if (gameObject.transform.name == "nail3")
            {
                GameObject.Find("h_3").GetComponent<SpriteRenderer>().enabled = true;
                GameManager.Instance.hand_int = 3;
            }
            if (gameObject.transform.name == "nail4")
            {
                GameObject.Find("h_4").GetComponent<SpriteRenderer>().enabled = true;
                GameManager.Instance.hand_int = 4;
            }
            if (gameObject.transform.name == "nail5")
            {
                GameObject.Find("h_5").GetComponent<SpriteRenderer>().enabled = true;
                GameManager.Instance.hand_int = 5;
            }
            if (gameObject.transform.name == "nail6")
            {
                GameObject.Find("h_6").GetComponent<SpriteRenderer>().enabled = true;
                GameManager.Instance.hand_int = 6;
            }
            if (gameObject.transform.name == "nail7")
            {
                GameObject.Find("h_7").GetComponent<SpriteRenderer>().enabled = true;
                GameManager.Instance.hand_int = 7;
            }

            // The single hand hint is moved to a spot chosen per tool. The matching snap in
            // OnMouseDrag moves it again to a second spot once the tool is placed.
            if (gameObject.transform.name == "pump")
            {
                GameObject.Find("hand").transform.position = new Vector2(-0.73f, -0.01f);
            }

            if (gameObject.transform.name == "dirt_brush")
            {
            }

            if (gameObject.transform.name == "w_spray")
            {
                GameObject.Find("hand").transform.position = new Vector2(-0.14f, -0.15f);
            }


            if (gameObject.transform.name == "pimpl")
            {
                GameObject.Find("hand").transform.position = new Vector2(0.83f, -1.44f);
            }
            if (gameObject.transform.name == "tube")
            {
                GameObject.Find("hand").transform.position = new Vector2(0.16f, -0.54f);
            }
            if (gameObject.transform.name == "stick-1")
            {
                GameObject.Find("hand").transform.position = new Vector2(0.48f, -1.69f);
            }
            if (gameObject.transform.name == "beem")
            {
                GameObject.Find("hand").transform.position = new Vector2(-0.52f, -0.84f);

                
            }

            // Runs in addition to the block above when beem_bol is set, enabling the colidre
            // collider only while the beam is held. OnMouseUp disables it under the same
            // condition.
            if (gameObject.transform.name == "beem" && GameManager.Instance.beem_bol)
            {
                GameObject.Find("colidre").GetComponent<BoxCollider>().enabled = true;
            }



            // Each log moves its own hint (hand1, hand2 or hand3) and records its number in
            // pil_int. The wood snap then disables the renderer of "hand" + pil_int, so pressing
            // wood-3 and dropping it in the zone hides hand3. OnMouseUp moves the hint back if the
            // log was not placed.
            if (gameObject.transform.name == "wood-1")
            {
                GameObject.Find("hand1").transform.position = new Vector2(-8f, -0.84f);
                GameManager.Instance.pil_int = 1;
            }
            if (gameObject.transform.name == "wood-2")
            {
                GameObject.Find("hand2").transform.position = new Vector2(-8f, -0.84f);
                GameManager.Instance.pil_int = 2;
            }
            if (gameObject.transform.name == "wood-3")
            {
                GameObject.Find("hand3").transform.position = new Vector2(-8f, -0.84f);
                GameManager.Instance.pil_int = 3;
            }
            // This tag check runs after the name checks, so every log also moves the shared hands
            // hint.
            if (gameObject.transform.tag == "wood")
            {
                    GameObject.Find("hands").transform.position = new Vector2(-1.47f, -1.92f);
             
            }


            // The match-stick has two stages, told apart by GameManager flags. While stick_bool is
            // set it goes to its first zone, and once fire_bool is set it goes to the fire. Each
            // stage moves hands to its own spot on press. The two flags are tested separately, so
            // if both were set both moves would run and the second would win.
            if (gameObject.transform.name == "match-stick" && GameManager.Instance.stick_bool)
            {
                GameObject.Find("hands").transform.position = new Vector2(3.22f, -1.3f);
            }
            if (gameObject.transform.name == "match-stick" && GameManager.Instance.fire_bool)
            {
                GameObject.Find("hands").transform.position = new Vector2(-2.13f, -1.48f);
            }
            if (gameObject.transform.name == "stand")
            {
                GameObject.Find("hands").transform.position = new Vector2(-2.49f, -1.06f);
            }
            // All chk_tag objects share the same hint position on press.
            if (gameObject.transform.tag == "chk_tag")
            {
                GameObject.Find("hands").transform.position = new Vector2(2.35f, -0.94f);
            }
            // Picking up a ball hides its pair of arrow sprites; nothing in this class turns them
            // back on.
            if (gameObject.transform.name == "ball_1")
            {
                GameObject.Find("hand").transform.position = new Vector2(-0.74f,-1.31f);
                GameObject.Find("arrow-1").GetComponent<SpriteRenderer>().enabled = false;
                GameObject.Find("arrow-2").GetComponent<SpriteRenderer>().enabled = false;
            }
            if (gameObject.transform.name == "ball_2")
            {
                GameObject.Find("hand").transform.position = new Vector2(-0.74f,-1.31f);
                GameObject.Find("arrow-3").GetComponent<SpriteRenderer>().enabled = false;
                GameObject.Find("arrow-4").GetComponent<SpriteRenderer>().enabled = false;
            }
            // case1 and case2 use the same hint position on press and the same one on a successful
            // drop.
            if (gameObject.transform.name == "case1")
            {
                GameObject.Find("hand").transform.position = new Vector2(1.78f, 1.42f);
            }
            if (gameObject.transform.name == "case2")
            {
                GameObject.Find("hand").transform.position = new Vector2(1.78f, 1.42f);
            }
        }
         
    }

    /// <summary>
    /// Called every frame while the button is held after a press on this object. It first moves the
    /// object under the cursor, then runs every snap check in turn. On success, a check fixes the
    /// object in place and calls Destroy on this component. Destroy takes effect at the end of the
    /// frame, so the remaining checks in this call still run against the new position and flags.
    /// </summary>
    void OnMouseDrag()
    {
        // Converts the cursor to world space at the screenPoint depth and adds the grab offset.
        // The object follows the cursor before any zone is tested.
        Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        Vector3 targetPos = Camera.main.ScreenToWorldPoint(mousePos) + offset;
        transform.position = targetPos;

        if (ActionMoveEvent != null)
        {
            ActionMoveEvent();
        }
            // Oil uses fixed bounds rather than gx to ly: -3.2 < x < -1.73 and -2.61 < y < -0.95.
            // On success it snaps in world space rather than through pos, starts the oil_anim
            // Animator, and records the step in oil_bool.
            if (gameObject.transform.tag == "oil")
            {
                if (gameObject.transform.position.x > -3.2f)
                {
                    if (gameObject.transform.position.x < -1.73f)
                    {
                        if (gameObject.transform.position.y > -2.61f)
                        {
                            if (gameObject.transform.position.y < -0.95f)
                            {
                                GameObject.Find("hands").transform.position = new Vector2(-8f, -1.11f);
                            GameObject.Find("hands1").transform.position = new Vector2(-8f, -0.61f);
                            gameObject.transform.position = new Vector2(-1.98f, -1.75f);
                                // Removing the component stops further drags. Because OnMouseUp
                                // lives on this component, the release no longer resets the object
                                // to is_old_position, so the snap stays.
                                Destroy(gameObject.GetComponent<Drag>());
                                GameObject.Find("oil_anim").GetComponent<Animator>().enabled = true;
                                GameManager.Instance.oil_bool = true;
                            }
                        }
                    }
                }
            }
            // On a nail drop inside the zone, the sprite is shown only inside a sprite mask from
            // then on. The object snaps to pos and loses both its Drag and its collider, so it
            // cannot be picked up again.
            if (gameObject.transform.tag == "nail")
            {
                if (gameObject.transform.position.x > gx)
                {
                    if (gameObject.transform.position.x < lx)
                    {
                        if (gameObject.transform.position.y > gy)
                        {
                            if (gameObject.transform.position.y < ly)
                            {
                                gameObject.GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
                                GameObject.Find("hand").transform.position = new Vector2(8f, -0.47f);

                                gameObject.transform.localPosition = pos;
                                Destroy(gameObject.GetComponent<Drag>());
                                gameObject.GetComponent<BoxCollider>().enabled = false;
                                // hand_int was set on the press of one of nail1 to nail7; here it
                                // picks the hint to hide.
                                GameObject.Find("h_" + GameManager.Instance.hand_int).GetComponent<SpriteRenderer>().enabled = false;
                                // nail_int counts placed nails. The equality test fires once, on
                                // the seventh, enabling the btn3 tk2dButton and starting an
                                // endless iTween ping-pong scale toward (0.9, 1, 1) every 0.3 s.
                                GameManager.Instance.nail_int++;

                                if (GameManager.Instance.nail_int == 7)
                                {
                                    GameObject.Find("btn3").GetComponent<tk2dButton>().enabled = true;
                                    iTween.ScaleTo(GameObject.Find("btn3"), iTween.Hash("scale", new Vector3(0.9f, 1f, 1f), "looptype", iTween.LoopType.pingPong, "time", .3f));
                                }
                            }
                        }
                    }
                }
            }

            // w_spray, pimpl, tube, stick-1 and pump follow one pattern. The tool snaps to pos,
            // the hand hint moves to the next spot, and the object's own tk2dButton is turned on,
            // so the next step is a click on the placed tool rather than a drag.
            if (gameObject.transform.name == "w_spray")
            {
                if (gameObject.transform.position.x > gx)
                {
                    if (gameObject.transform.position.x < lx)
                    {
                        if (gameObject.transform.position.y > gy)
                        {
                            if (gameObject.transform.position.y < ly)
                            {
                                GameObject.Find("hand").transform.position = new Vector2(-1.39f, -0.22f);

                                gameObject.transform.localPosition = pos;
                                Destroy(gameObject.GetComponent<Drag>());
                                gameObject.GetComponent<tk2dButton>().enabled = true;
                            }
                        }
                    }
                }
            }

            if (gameObject.transform.name == "pimpl")
            {
                if (gameObject.transform.position.x > gx)
                {
                    if (gameObject.transform.position.x < lx)
                    {
                        if (gameObject.transform.position.y > gy)
                        {
                            if (gameObject.transform.position.y < ly)
                            {
                                GameObject.Find("hand").transform.position = new Vector2(-0.31f, -0.92f);

                                gameObject.transform.localPosition = pos;
                                Destroy(gameObject.GetComponent<Drag>());
                                gameObject.GetComponent<tk2dButton>().enabled = true;
                            }
                        }
                    }
                }
            }
            if (gameObject.transform.name == "tube")
            {
                if (gameObject.transform.position.x > gx)
                {
                    if (gameObject.transform.position.x < lx)
                    {
                        if (gameObject.transform.position.y > gy)
                        {
                            if (gameObject.transform.position.y < ly)
                            {
                                GameObject.Find("hand").transform.position = new Vector2(1.54f, 0.16f);

                                gameObject.transform.localPosition = pos;
                                Destroy(gameObject.GetComponent<Drag>());
                                gameObject.GetComponent<tk2dButton>().enabled = true;
                            }
                        }
                    }
                }
            }
            if (gameObject.transform.name == "stick-1")
            {
                if (gameObject.transform.position.x > gx)
                {
                    if (gameObject.transform.position.x < lx)
                    {
                        if (gameObject.transform.position.y > gy)
                        {
                            if (gameObject.transform.position.y < ly)
                            {
                                GameObject.Find("hand").transform.position = new Vector2(0.93f, -1.24f);

                                gameObject.transform.localPosition = pos;
                                Destroy(gameObject.GetComponent<Drag>());
                                gameObject.GetComponent<tk2dButton>().enabled = true;
                            }
                        }
                    }
                }
            }

            // beem adds one step to that pattern: it enables the wound-5 collider once the beam is
            // in place.
            if (gameObject.transform.name == "beem")
            {
                if (gameObject.transform.position.x > gx)
                {
                    if (gameObject.transform.position.x < lx)
                    {
                        if (gameObject.transform.position.y > gy)
                        {
                            if (gameObject.transform.position.y < ly)
                            {
                                GameObject.Find("hand").transform.position = new Vector2(0.02f, -0.57f);

                                gameObject.transform.localPosition = pos;
                                Destroy(gameObject.GetComponent<Drag>());
                                gameObject.GetComponent<tk2dButton>().enabled = true;
                                GameObject.Find("wound-5").GetComponent<BoxCollider>().enabled = true;
                            }
                        }
                    }
                }
            }
            if (gameObject.transform.name == "pump")
            {
                if (gameObject.transform.position.x > gx)
                {
                    if (gameObject.transform.position.x < lx)
                    {
                        if (gameObject.transform.position.y > gy)
                        {
                            if (gameObject.transform.position.y < ly)
                            {
                                GameObject.Find("hand").transform.position = new Vector2(-0.53f, 0.39f);

                                gameObject.transform.localPosition = pos;
                                Destroy(gameObject.GetComponent<Drag>());
                                gameObject.GetComponent<tk2dButton>().enabled = true;
                            }
                        }
                    }
                }
            }

            // On a wood drop, the drag sound plays, the log is fixed, its collider is disabled and
            // the hint chosen by pil_int is hidden. wood_int counts placed logs. On exactly the
            // third, the final particles and sound play and popfun_call runs on the Scene6
            // component of main_obj.
            if (gameObject.transform.tag == "wood")
            {
                if (gameObject.transform.position.x > gx)
                {
                    if (gameObject.transform.position.x < lx)
                    {
                        if (gameObject.transform.position.y > gy)
                        {
                            if (gameObject.transform.position.y < ly)
                            {
                                GameObject.Find("hands").transform.position = new Vector2(-8f, -1.92f);
                                GameObject.Find("drag_snd").GetComponent<AudioSource>().Play();

                                gameObject.transform.localPosition = pos;
                                Destroy(gameObject.GetComponent<Drag>());
                                gameObject.GetComponent<BoxCollider>().enabled = false;
                                GameObject.Find("hand"+ GameManager.Instance.pil_int).GetComponent<SpriteRenderer>().enabled = false;
                                GameManager.Instance.wood_int++;

                                if (GameManager.Instance.wood_int == 3)
                                {
                                GameObject.Find("prt_snd").GetComponent<AudioSource>().Play();
                                GameObject.Find("final_prt").GetComponent<ParticleSystem>().Play();
                                GameObject.Find("main_obj").GetComponent<Scene6>().popfun_call();
                            }
                            }
                        }
                    }
                }
            }

            // In the first match stage, the stick is fixed at pos and Scene6.match_call runs. Then
            // stick_bool is cleared and fire_bool is set, which lets the fire_bool branches in
            // press and drag apply from now on.
            if (gameObject.transform.name == "match-stick" && GameManager.Instance.stick_bool)
            {
                if (gameObject.transform.position.x > gx)
                {
                    if (gameObject.transform.position.x < lx)
                    {
                        if (gameObject.transform.position.y > gy)
                        {
                            if (gameObject.transform.position.y < ly)
                            {
                                GameObject.Find("hands").transform.position = new Vector2(8f, -1.3f);
                            
                                gameObject.transform.localPosition = pos;
                            Destroy(gameObject.GetComponent<Drag>());
                            gameObject.GetComponent<BoxCollider>().enabled = false;
                            GameObject.Find("main_obj").GetComponent<Scene6>().match_call();
                            GameManager.Instance.stick_bool = false;
                            GameManager.Instance.fire_bool = true;
                                GameObject.Find("prt_snd").GetComponent<AudioSource>().Play();
                                GameObject.Find("final_prt").GetComponent<ParticleSystem>().Play();
                            }
                        }
                    }
                }
            }
            // The second match stage uses fixed bounds, -4.22 < x < -0.08 and -3.14 < y < -1.63,
            // and snaps in world space to (-2.64, -2.33). This check comes right after the first
            // stage in the same call and reads fire_bool again. So a first-stage snap that sets
            // fire_bool makes this block test the snapped position at once.
            if (gameObject.transform.name == "match-stick" && GameManager.Instance.fire_bool)
            {
                if (gameObject.transform.position.x > -4.22f)
                {
                    if (gameObject.transform.position.x < -0.08f)
                    {
                        if (gameObject.transform.position.y > -3.14f)
                        {
                            if (gameObject.transform.position.y < -1.63f)
                            {
                                gameObject.transform.position = new Vector2(-2.64f, -2.33f);
                                Destroy(gameObject.GetComponent<Drag>());

                                // Over 0.5 s, the open object slides linearly to x -8 and stand
                                // slides to x 2.95, while the wood_fire sprite is shown and the
                                // match-stick sprite is hidden. Clearing fire_bool afterwards
                                // keeps this stage from running again.
                                iTween.MoveTo(GameObject.Find("open"), iTween.Hash("x", -8f, "y", -1.85f, "easetype", iTween.EaseType.linear, "time", 0.5f));
                                GameObject.Find("wood_fire").GetComponent<SpriteRenderer>().enabled = true;
                                GameObject.Find("match-stick").GetComponent<SpriteRenderer>().enabled = false;
                                GameObject.Find("match_fire").GetComponent<AudioSource>().Play();
                                iTween.MoveTo(GameObject.Find("stand"), iTween.Hash("x", 2.95f, "y", -1.85f, "easetype", iTween.EaseType.linear, "time", 0.5f));
                                GameObject.Find("hands").transform.position = new Vector2(2.54f, -0.31f);
                                GameManager.Instance.fire_bool = false;
                                GameObject.Find("prt_snd").GetComponent<AudioSource>().Play();
                            GameObject.Find("final_prt").GetComponent<ParticleSystem>().Play();
                        }
                        }
                    }
                }
            }

            // A stand drop fixes the stand and calls Scene6.meat_call, with the same sound and
            // particle feedback as the other final steps.
            if (gameObject.transform.name == "stand")
            {
                if (gameObject.transform.position.x > gx)
                {
                    if (gameObject.transform.position.x < lx)
                    {
                        if (gameObject.transform.position.y > gy)
                        {
                            if (gameObject.transform.position.y < ly)
                            {
                                GameObject.Find("hands").transform.position = new Vector2(-8f, -1.06f);
                                GameObject.Find("drag_snd").GetComponent<AudioSource>().Play();

                                gameObject.transform.localPosition = pos;
                                Destroy(gameObject.GetComponent<Drag>());
                                gameObject.GetComponent<BoxCollider>().enabled = false;
                                GameObject.Find("main_obj").GetComponent<Scene6>().meat_call();
                                GameObject.Find("prt_snd").GetComponent<AudioSource>().Play();
                                GameObject.Find("final_prt").GetComponent<ParticleSystem>().Play();
                            }
                        }
                    }
                }
            }

            // Each placed chk_tag object shrinks to 0.7 over 0.5 s and makes meat-button hop to
            // (-4.01, 0.06) with DOTween's DOJump (jump power 2, one jump, 2 s). chk_int counts
            // placements. On exactly the third, meat-button jumps to x -8 and next jumps to (4.27,
            // -2.93).
            if (gameObject.transform.tag == "chk_tag")
            {
                if (gameObject.transform.position.x > gx)
                {
                    if (gameObject.transform.position.x < lx)
                    {
                        if (gameObject.transform.position.y > gy)
                        {
                            if (gameObject.transform.position.y < ly)
                            {
                                GameObject.Find("hands").transform.position = new Vector2(8f, -0.94f);
                                GameObject.Find("drag_snd").GetComponent<AudioSource>().Play();

                                gameObject.transform.localPosition = pos;
                                iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0.7f, 0.7f, 0.7f), "time", .5f));
                                Destroy(gameObject.GetComponent<Drag>());
                                GameObject.Find("meat-button").transform.DOJump(new Vector3(-4.01f, 0.06f, 0), 2, 1, 2);
                                gameObject.GetComponent<BoxCollider>().enabled = false;
                                GameManager.Instance.chk_int++;
                                if (GameManager.Instance.chk_int == 3)
                                {
                                GameObject.Find("prt_snd").GetComponent<AudioSource>().Play();
                                GameObject.Find("final_prt").GetComponent<ParticleSystem>().Play();
                                GameObject.Find("meat-button").transform.DOJump(new Vector3(-8f, 0.06f, 0), 2, 1, 2);
                                GameObject.Find("next").transform.DOJump(new Vector3(4.27f, -2.93f, 0), 2, 1, 2);
                            }
                            }
                        }
                    }
                }
            }

            // A tilt drop fixes tilt1 and bounces the nails group to (-0.568, -0.193) over 0.7 s.
            // It also switches on the colliders of nail_1 to nail_3 so those objects can receive
            // mouse events.
            if (gameObject.transform.name == "tilt1")
            {
                if (gameObject.transform.position.x > gx)
                {
                    if (gameObject.transform.position.x < lx)
                    {
                        if (gameObject.transform.position.y > gy)
                        {
                            if (gameObject.transform.position.y < ly)
                            {
                                gameObject.transform.localPosition = pos;
                                Destroy(gameObject.GetComponent<Drag>());
                                gameObject.GetComponent<BoxCollider>().enabled = false;
                                iTween.MoveTo(GameObject.Find("nails"), iTween.Hash("x", -0.568f, "y", -0.193f, "easetype", iTween.EaseType.easeInOutBounce, "time", 0.7f));
                                for (int i = 1; i <= 3; i++)
                                {
                                    GameObject.Find("nail_" + i).GetComponent<BoxCollider>().enabled = true;
                                    GameObject.Find("hands").transform.position = new Vector2(-4.23f, -2.05f);
                                }
                            }
                        }
                    }
                }
            }
            // A car nail drop hides the hint named "h" + car_int, chosen on press, and counts
            // placements in rail_int. On exactly the third, machine jumps to (-3.67, -2.5),
            // machine and drill get their colliders, and the colliders of nail_1 to nail_3 are
            // switched on again.
            if (gameObject.transform.tag == "car_nail")
            {
                if (gameObject.transform.position.x > gx)
                {
                    if (gameObject.transform.position.x < lx)
                    {
                        if (gameObject.transform.position.y > gy)
                        {
                            if (gameObject.transform.position.y < ly)
                            {
                                gameObject.transform.localPosition = pos;
                                Destroy(gameObject.GetComponent<Drag>());
                                gameObject.GetComponent<BoxCollider>().enabled = false;
                                GameObject.Find("h"+ GameManager.Instance.car_int).GetComponent<SpriteRenderer>().enabled = false;
                                GameManager.Instance.rail_int++;
                                if (GameManager.Instance.rail_int == 3)
                                {
                                    GameObject.Find("machine").transform.DOJump(new Vector3(-3.67f, -2.5f, 0), 2, 1, 2);
                                    GameObject.Find("machine").GetComponent<BoxCollider>().enabled = true;
                                    GameObject.Find("drill").GetComponent<BoxCollider>().enabled = true;
                                    for (int i = 1; i <= 3; i++)
                                    {
                                        GameObject.Find("nail_" + i).GetComponent<BoxCollider>().enabled = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // case1 and case2 differ only in the CarScript method called on main_obj after the
            // snap: caseone_fun for case1 and case_call_fun for case2.
            if (gameObject.transform.name == "case1")
            {
                if (gameObject.transform.position.x > gx)
                {
                    if (gameObject.transform.position.x < lx)
                    {
                        if (gameObject.transform.position.y > gy)
                        {
                            if (gameObject.transform.position.y < ly)
                            {
                                GameObject.Find("hand").transform.position = new Vector2(8f, 1.42f);

                                gameObject.transform.localPosition = pos;
                                Destroy(gameObject.GetComponent<Drag>());
                                gameObject.GetComponent<BoxCollider>().enabled = false;
                                GameObject.Find("main_obj").GetComponent<CarScript>().caseone_fun();

                            }
                        }
                    }
                }
            }

            if (gameObject.transform.name == "case2")
            {
                if (gameObject.transform.position.x > gx)
                {
                    if (gameObject.transform.position.x < lx)
                    {
                        if (gameObject.transform.position.y > gy)
                        {
                            if (gameObject.transform.position.y < ly)
                            {
                                GameObject.Find("hand").transform.position = new Vector2(8f, 1.42f);

                                gameObject.transform.localPosition = pos;
                                Destroy(gameObject.GetComponent<Drag>());
                                gameObject.GetComponent<BoxCollider>().enabled = false;
                                GameObject.Find("main_obj").GetComponent<CarScript>().case_call_fun();

                            }
                        }
                    }
                }
            }

            // Each placed snow_tag object plays the drag sound and final particles and raises
            // bal_int. The first placement enables ball_1's tk2dButton and shows hand1 ping-pong
            // scaling toward (0.6, 0.5, 1) every 0.3 s. The second calls Scene7.btn_call, and
            // later placements only add to the count.
            if (gameObject.transform.tag == "snow_tag")
            {
                if (gameObject.transform.position.x > gx)
                {
                    if (gameObject.transform.position.x < lx)
                    {
                        if (gameObject.transform.position.y > gy)
                        {
                            if (gameObject.transform.position.y < ly)
                            {
                                GameObject.Find("hand").transform.position = new Vector2(8f, 5f);
                                GameObject.Find("drag_snd").GetComponent<AudioSource>().Play();

                                gameObject.transform.localPosition = pos;
                                Destroy(gameObject.GetComponent<Drag>());
                            GameObject.Find("final_prt").GetComponent<ParticleSystem>().Play();
                            GameObject.Find("prt_snd").GetComponent<AudioSource>().Play();
                            GameManager.Instance.bal_int++;
                                if (GameManager.Instance.bal_int == 1)
                                {
                                    GameObject.Find("ball_1").GetComponent<tk2dButton>().enabled = true;
                                    GameObject.Find("hand1").transform.position = new Vector2(-1.09f, -2.09f);
                                    iTween.ScaleTo(GameObject.Find("hand1"), iTween.Hash("scale", new Vector3(0.6f, .5f, 1f), "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "time", .3f));
                                }
                                if (GameManager.Instance.bal_int == 2)
                                {
                                GameObject.Find("main_obj").GetComponent<Scene7>().btn_call();
                            }
                        }
                        }
                    }
                }
            }
       
    }

    /// <summary>
    /// Runs on release only for objects whose Drag is still attached, which are those not yet
    /// snapped. After ActionUpEvent, the object always goes back to the start recorded on press, so
    /// a drop outside its zone undoes the move. The remaining blocks undo what the press turned on
    /// for that object: hints, sounds, particles and helper colliders.
    /// </summary>
    void OnMouseUp()
    {
        Cursor.visible = true;

            if (ActionUpEvent != null)
                            ActionUpEvent();

            // Subscribers to ActionUpEvent still see the dropped position, since this reset comes
            // after the event.
            gameObject.transform.position = GameManager.Instance.is_old_position;

        // The two beem blocks mirror OnMouseDown: the hand hint is moved away, and colidre is
        // disabled only when beem_bol is set, the same condition under which it was enabled.
        if (gameObject.transform.name == "beem")
        {
            GameObject.Find("hand").transform.position = new Vector2(-8f, -0.84f);
        }

        if (gameObject.transform.name == "beem" && GameManager.Instance.beem_bol)
        {
            GameObject.Find("colidre").GetComponent<BoxCollider>().enabled = false;
        }
        // The hammer's Animator is stopped here, and its sound and hint are handled further down.
        if (gameObject.transform.name == "hamer")
        {
            GameObject.Find("hamer").GetComponent<Animator>().enabled = false;
        }
        // m_paint stops its red_prt particles here, and its hints are repositioned below.
        if (gameObject.transform.name == "m_paint")
        {
            GameObject.Find("red_prt").GetComponent<ParticleSystem>().Stop();
        }

        // dust and dents share the dent_snd sound; dents also stops any iTween running on blade.
        if (gameObject.transform.name == "dust")
        {
            GameObject.Find("dent_snd").GetComponent<AudioSource>().Stop();
        }

        if (gameObject.transform.name == "dirt_brush")
        {
            GameObject.Find("dirt_snd").GetComponent<AudioSource>().Stop();
        }

        if (gameObject.transform.name == "dents")
        {
            GameObject.Find("dent_snd").GetComponent<AudioSource>().Stop();
            iTween.Stop(GameObject.Find("blade"));
        }

        // Stops the click sound started on press, only for the two nail tags; other objects let it
        // play out.
        if (gameObject.transform.tag == "car_nail")
        {
            GameObject.Find("click").GetComponent<AudioSource>().Stop();
        }

        if (gameObject.transform.tag == "nail")
        {
            GameObject.Find("click").GetComponent<AudioSource>().Stop();
        }

        if (gameObject.transform.name == "oil_filler")
        {
            GameObject.Find("hands").transform.position = new Vector2(3.41f, -1.57f);
        }
        if (gameObject.transform.name == "m_paint")
        {
            GameObject.Find("hands").transform.position = new Vector2(-3.93f, -0.96f);
            GameObject.Find("hands1").transform.position = new Vector2(8f, -0.17f);
        }
        // Any car nail released outside its zone restores the hands hint and moves h1, h2 and h3
        // together, whichever nail was held.
        if (gameObject.transform.tag == "car_nail")
        {
            GameObject.Find("hands").transform.position = new Vector2(-4.23f, -1.97f);
            GameObject.Find("h1").transform.position = new Vector2(-8f, 0.277f);
            GameObject.Find("h2").transform.position = new Vector2(8f, 0.41f);
            GameObject.Find("h3").transform.position = new Vector2(8f, 0.44f);



        }

        // Each of nail1 to nail7 hides its h_N hint again when dropped outside the zone; a
        // successful drop already hid it in OnMouseDrag.
        if (gameObject.transform.name == "nail1")
        {
            GameObject.Find("h_1").GetComponent<SpriteRenderer>().enabled = false;
        }
        if (gameObject.transform.name == "nail2")
        {
            GameObject.Find("h_2").GetComponent<SpriteRenderer>().enabled = false;
        }
        if (gameObject.transform.name == "nail3")
        {
            GameObject.Find("h_3").GetComponent<SpriteRenderer>().enabled = false;
        }
        if (gameObject.transform.name == "nail4")
        {
            GameObject.Find("h_4").GetComponent<SpriteRenderer>().enabled = false;
        }
        if (gameObject.transform.name == "nail5")
        {
            GameObject.Find("h_5").GetComponent<SpriteRenderer>().enabled = false;
        }
        if (gameObject.transform.name == "nail6")
        {
            GameObject.Find("h_6").GetComponent<SpriteRenderer>().enabled = false;
        }
        if (gameObject.transform.name == "nail7")
        {
            GameObject.Find("h_7").GetComponent<SpriteRenderer>().enabled = false;
        }

        // The hammer's sound stops and its hand hint moves away once the hammer is let go.
        if (gameObject.transform.name == "hamer")
        {
            GameObject.Find("hamer_sound").GetComponent<AudioSource>().Stop();
            GameObject.Find("hand").transform.position = new Vector2(8f, 0.415f);
        }

        if (gameObject.transform.name == "pump")
        {
            GameObject.Find("hand").transform.position = new Vector2(-1.46f, 0.415f);
        }



        // Each log's own hint returns to a fixed spot, the reverse of the move made on press, and
        // the wood tag block then moves the shared hands hint.
        if (gameObject.transform.name == "wood-1")
        {
            GameObject.Find("hand1").transform.position = new Vector2(-3.38f, 0.51f);
        }
        if (gameObject.transform.name == "wood-2")
        {
            GameObject.Find("hand2").transform.position = new Vector2(2.76f, -0.15f);
        }
        if (gameObject.transform.name == "wood-3")
        {
            GameObject.Find("hand3").transform.position = new Vector2(3.45f, -1.86f);
        }
        if (gameObject.transform.tag == "wood")
        {
            GameObject.Find("hands").transform.position = new Vector2(-8f, -1.92f);
        }



        // Disables the helper colliders that the same three tools enabled on press, so they exist
        // only while the tool is held.
        if (gameObject.transform.name == "spray-1")
            {
                GameObject.Find("coliders").GetComponent<BoxCollider>().enabled = false;
            }

            if (gameObject.transform.name == "pimpl-2")
            {
                GameObject.Find("liquid").GetComponent<BoxCollider>().enabled = false;
            }

            if (gameObject.transform.name == "tube-1")
            {
                GameObject.Find("coldr").GetComponent<BoxCollider>().enabled = false;
            }
    }

}
