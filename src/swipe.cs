/*
 * Turns one press and release of the left mouse button into a single grid move. Each held frame
 * records the pointer position, and on release the first and last samples pick the direction
 * passed to PlayerMovementManager. The first release also hides the finger and arrow hint images.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class swipe : MonoBehaviour{
    public Transform player;
    public float TimeOfInputReapeted;

    public Image fingure, arrows;

    private PointerEventData m_PointerEventData;
    private EventSystem m_EventSystem;

    private PlayerMovementManager p;
    

    List<Vector2> mousePos = new List<Vector2>();

    void Start()
    {
        p = player.gameObject.GetComponent<PlayerMovementManager>();
        m_EventSystem = GetComponent<EventSystem>();
        fingure.gameObject.SetActive(true);
        arrows.gameObject.SetActive(true);
    }
    void movePlayer()
    {
        // A tap whose press and release fall in one frame leaves no sample.
        if (mousePos.Count == 0)
        {
            return;
        }
        Vector2 first = mousePos[0];
        Vector2 last = mousePos[mousePos.Count - 1];
        // Differences are first minus last, so a positive dx means the pointer moved left. For
        // first (100, 200) and last (160, 210), dx is -60 and dy -10, the horizontal axis wins and
        // onR is called.
        float dx = first.x - last.x;
        float dy = first.y - last.y;
        // Equal differences, including a press with no movement, make no move; equal sizes with
        // opposite signs fall through to the vertical branch.
        if (dx != dy)
        {
            if (Mathf.Abs(dx) > Mathf.Abs(dy))
            {
                if (dx > 0)
                {
                    p.onL();
                }
                else
                {
                    p.onR();
                }
            }
            else
            {
                if (dy > 0)
                {
                    p.onD();
                }
                else
                {
                    p.onU();
                }
            }
        }
    }
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButton(0))
        {
            m_PointerEventData = new PointerEventData(m_EventSystem);
            //Set the Pointer Event Position to that of the mouse position
            m_PointerEventData.position = Input.mousePosition;
            mousePos.Add(m_PointerEventData.position);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            movePlayer();
            mousePos.Clear();
            fingure.gameObject.SetActive(false);
            arrows.gameObject.SetActive(false);
        }
    }
}
