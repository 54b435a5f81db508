/*
 * Fires the left or right event when a touch that moved more than DragDistance ends with mostly
 * horizontal movement. The start and last positions are shared fields, so with several touches the
 * most recently updated touch overwrites them.
 */
using UnityEngine;
using UnityEngine.Events;

public class SwipeControl : MonoBehaviour
{
    private Vector3 fp; //First touch position
    private Vector3 lp; //Last touch position

    public float DragDistance;

    public UnityEvent uEventLeft;
    public UnityEvent uEventRight;

    void Update()
    {
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                fp = touch.position;
                lp = touch.position;
            }
            if (touch.phase == TouchPhase.Moved)
            {
                lp = touch.position;
            }
            if (touch.phase == TouchPhase.Ended)
            {
                // Example with DragDistance 50: start (100, 200) and end (20, 230) give dx 80 and
                // dy 30. That is a horizontal drag to the left, so uEventLeft fires. Mostly
                // vertical drags fire nothing.
                if (Mathf.Abs(lp.x - fp.x) > DragDistance || Mathf.Abs(lp.y - fp.y) > DragDistance)
                {//It's a drag
                    if (Mathf.Abs(lp.x - fp.x) > Mathf.Abs(lp.y - fp.y)) //If the horizontal movement is greater than the vertical movement...
                    {
                        if ((lp.x > fp.x))  //Checking drag direction is Right
                        {
                            uEventRight.Invoke();
                        }
                        else
                        {
                            uEventLeft.Invoke();
                        }
                    }
                }
            }
        }
    }
}
