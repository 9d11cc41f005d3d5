/*
 * Turns a press on this element into a map-drag signal. OnPointerDown stores the mouse position
 * and marks a touch; Update flags the map as moving once the mouse leaves that spot, notifying the
 * first panel found (home, home function, then scene map), and clears the flag on left-button
 * release.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class ListenMapElementClick : MonoBehaviour, IPointerDownHandler
{
    private float fingerBeginX;
    private float fingerBeginY;
    private int fingerTouchState;
    private const int FINGER_STATE_NULL = 0;
    private const int FINGER_STATE_TOUCH = 1;

    /// <summary>
    /// Set only once a panel accepts the move, so while no panel is found the movement check
    /// repeats every frame.
    /// </summary>
    bool IsMove = false;
    void Start()
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        IsMove = false;
        fingerTouchState = FINGER_STATE_TOUCH;
        fingerBeginX = Input.mousePosition.x;
        fingerBeginY = Input.mousePosition.y;
    }

    void Update()
    {
       if (fingerTouchState == FINGER_STATE_TOUCH && IsMove == false)
        {
            // Any difference counts, with no threshold: a press at (100, 200) that drifts to (101,
            // 200) already flags a move.
            if (Input.mousePosition.x != fingerBeginX || Input.mousePosition.y != fingerBeginY)
            {
                if (HomePanel.Me != null)
                {
                    HomePanel.Me.SetIsMoveMap(true);
                    IsMove = true;
                }
                else if (HomeFunctionPanel.Me != null)
                {
                    HomeFunctionPanel.Me.SetIsMoveMap(true);
                    IsMove = true;
                }
                else if (LoadPanel.PanelIsActive("SceneMapPanel"))
                {
                    SceneMapPanel.Me.SetIsMoveMap(true);
                    IsMove = true;
                }
            }
        }

        // Checked regardless of touch state, so any left-button release clears the panel's flag.
        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            fingerTouchState = FINGER_STATE_NULL;

            if (HomePanel.Me != null)
            {
                HomePanel.Me.SetIsMoveMap(false);
            }
            else if (HomeFunctionPanel.Me != null)
            {
                HomeFunctionPanel.Me.SetIsMoveMap(false);
            }
            else if (LoadPanel.PanelIsActive("SceneMapPanel"))
            {
                SceneMapPanel.Me.SetIsMoveMap(false);
            }
        }
    }
}
