/*
 * Lets a sprite be dragged with the mouse and snaps it back to where it was picked up unless it is
 * dropped inside a world-space rectangle. Pressing records the start position in the shared
 * GameManager, plays a click and lifts the sprite's sorting order; each drag frame follows the
 * cursor; releasing restores the order and checks the bounds. The three events fire at press, at
 * every drag frame and at release so other scripts can react.
 */
using UnityEngine;
[RequireComponent(typeof(BoxCollider))]
public class Drag1 : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;
    /// <summary>
    /// gx and gy are exclusive lower bounds and lx and ly exclusive upper bounds of the drop area,
    /// in world units.
    /// </summary>
    public float gx, lx, gy, ly;
    /// <summary>
    /// Sorting order used while held, so the dragged sprite can draw above others.
    /// </summary>
    public int layer;
    private int mylayer;

    public event System.Action ActionDownEvent;
    public event System.Action ActionMoveEvent;
    public event System.Action ActionUpEvent;
    private void OnMouseDown()
    {
        // The offset keeps the grabbed point under the cursor instead of jumping the object's
        // centre to it.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        Cursor.visible = true;

        if (ActionDownEvent != null)
        {
            ActionDownEvent();
        }
        // Shared by every drag script, so it holds only the most recent press.
        GameManager.Instance.is_old_position = gameObject.transform.position;

        GameObject.Find("click").GetComponent<AudioSource>().Play();

        // Saved so OnMouseUp can put the original order back.
        mylayer = gameObject.GetComponent<SpriteRenderer>().sortingOrder;
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = layer;
    }
    private void OnMouseDrag()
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
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = mylayer;

        // All four tests are strict: with gx=-2, lx=2, gy=-1, ly=1 a drop at (0,0) stays, but a
        // drop at (2,0) returns because x is not less than 2.
        if (gameObject.transform.position.x > gx)
        {
            if (gameObject.transform.position.x < lx)
            {
                if (gameObject.transform.position.y > gy)
                {
                    if (gameObject.transform.position.y < ly)
                    {
                        Debug.Log("well");
                    }
                    else
                    {

                        gameObject.transform.position = GameManager.Instance.is_old_position;
                    }
                }
                else
                {

                    gameObject.transform.position = GameManager.Instance.is_old_position;
                }
            }
            else
            {

                gameObject.transform.position = GameManager.Instance.is_old_position;
            }
        }
        else
        {

            gameObject.transform.position = GameManager.Instance.is_old_position;
        }

    }


}
