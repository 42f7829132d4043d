/*
 * Works like Drag2 but shares its drop flags with level_9 and can show a companion sprite while
 * held. Pressing clears level_9._setObj, sets level_9.getBack, saves the start position, turns off
 * mask interaction and enables other's renderer; releasing sets _setObj, restores mask
 * interaction, returns the object if getBack is still set, and hides other again.
 */
using UnityEngine;
[RequireComponent(typeof(BoxCollider))]
public class Drag3 : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;
    /// <summary>
    /// Optional companion whose SpriteRenderer is enabled only between press and release; null
    /// skips it.
    /// </summary>
    public GameObject other;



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
        level_9._setObj = false;
        // Cleared elsewhere to accept the drop; if still set at release the object goes back.
        level_9.getBack = true;
        GameManager.Instance.is_old_position = gameObject.transform.position;
        GameObject.Find("click").GetComponent<AudioSource>().Play();
        gameObject.GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.None;
        if (other != null)
        {
            other.GetComponent<SpriteRenderer>().enabled = true;
        }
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
        level_9._setObj = true;
        gameObject.GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleOutsideMask;

        // Checked after ActionUpEvent, so its handlers can clear getBack first.
        if (level_9.getBack == true)
        {
            level_9.getBack = false;
            gameObject.transform.position = GameManager.Instance.is_old_position;
        }
        if (other != null)
        {
            other.GetComponent<SpriteRenderer>().enabled = false;
        }
    }



}
