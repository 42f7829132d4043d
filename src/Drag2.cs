/*
 * Drags a sprite with the mouse and decides whether it returns through static flags on Scene7
 * instead of its own bounds. Pressing clears Scene7._setObj, sets Scene7.getBack and saves the
 * start position; releasing sets _setObj and sends the object back only if getBack is still set.
 * While held the sprite ignores sprite masks; on release it becomes visible only outside them.
 */
using UnityEngine;
[RequireComponent(typeof(BoxCollider))]
public class Drag2 : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;

    public event System.Action ActionDownEvent;
    public event System.Action ActionMoveEvent;
    public event System.Action ActionUpEvent;

    void OnMouseDown()
    {

        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        Cursor.visible = true;

        if (ActionDownEvent != null)
        {
            ActionDownEvent();
        }
        Scene7._setObj = false;
        // Stays set unless cleared before release, which is what keeps a drop in place.
        Scene7.getBack = true;
        GameManager.Instance.is_old_position = gameObject.transform.position;
        GameObject.Find("click").GetComponent<AudioSource>().Play();
        gameObject.GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.None;
    }
    void OnMouseDrag()
    {
        Vector3 mousePoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        Vector3 targetPos = Camera.main.ScreenToWorldPoint(mousePoint) + offset;
        transform.position = targetPos;

        if (ActionMoveEvent != null)
        {
            ActionMoveEvent();
        }

    }
    private void OnMouseUp()
    {
        Cursor.visible = true;
        if (ActionUpEvent != null)
        {
            ActionUpEvent();
        }
        Scene7._setObj = true;
        gameObject.GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleOutsideMask;


        // ActionUpEvent handlers run before this check, so a handler that clears getBack keeps the
        // object where it was dropped.
        if (Scene7.getBack == true)
        {
            Scene7.getBack = false;
            gameObject.transform.position = GameManager.Instance.is_old_position;
        }
    }



}
