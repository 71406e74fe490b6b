/*
 * Drags this object vertically under a held touch and lerps it toward a target each frame,
 * springing back to a limit after release. Start schedules CalculateMaxPosition, which records
 * startPos, derives minTopPos from the lowest child and sets bCanUpdate; Update does nothing
 * before then. OnClicked starts the hold from the current position and OnCancelledOnEmptyArea ends
 * it.
 */
using UnityEngine;

// objects moving by scroll down on mouse map to an empty / drag object
// not attached to the same gameobject

public class VerticalScroller : MonoBehaviour
{
    public Vector3 minTopPos;

    float sensitivity;
    float relativePosY;

    Vector3 startPos, touchStartPos;

    Vector3 tarPos, tarStartPos;

    bool bHold = false;

    public bool bCanUpdate { get; set; }

    void Start()
    {
        sensitivity = 2f;

        touchStartPos = Vector3.zero;
        tarPos = Vector3.zero;
        relativePosY = 0;

        Invoke("CalculateMaxPosition", GlobalVariables.transitionTime + 0.2f);
    }

    void Update()
    {
        if (!bCanUpdate)
            return;

        if (!bHold)
        {
            // minTopPos acts as the upper bound here; a released object more than 10 units past a
            // limit gets that limit as its target.
            if (transform.position.y + 10 > minTopPos.y)
                tarPos.y = minTopPos.y;
            else if (transform.position.y - 10 < startPos.y)
                tarPos.y = startPos.y;
        }
        else
        {
            foreach (Touch touch in Input.touches)
            {
                // Sensitivity 2 doubles touch movement, so a 50-pixel drag moves the target 100
                // units; with several touches the last one wins.
                relativePosY = (touch.position.y - touchStartPos.y) * sensitivity;
                tarPos.y = tarStartPos.y + relativePosY;
            }
        }


        transform.position = Vector3.Lerp(transform.position, tarPos, 10f * Time.deltaTime);
    }



    void OnEnable()
    {
        Messenger<TouchInfo>.AddListener("ClickOnScreen", OnClicked);
        Messenger<TouchInfo>.AddListener("CancelledOnScreen", OnCancelledOnEmptyArea);
    }




    void OnDisable()
    {
        Messenger<TouchInfo>.RemoveListener("ClickOnScreen", OnClicked);
        Messenger<TouchInfo>.RemoveListener("CancelledOnScreen", OnCancelledOnEmptyArea);
    }

    public void OnClicked(TouchInfo touch)
    {
        touchStartPos = touch.touchPos;
        tarPos = transform.position;
        tarStartPos = tarPos;
        bHold = true;
    }

    public void OnCancelledOnEmptyArea(TouchInfo touch)
    {
        bHold = false;
    }

    public void CalculateMaxPosition()
    {
        startPos = transform.position;
        tarPos = transform.position;
        bCanUpdate = true;

        foreach (Transform child in transform)
        {
            // minTopPos.y starts at its inspector value, so children can only lower it. The result
            // is then mirrored: lowest child at −300 with start 0 gives an upper limit of 300.
            if (child.position.y <= minTopPos.y)
            {
                minTopPos.y = child.position.y;
            }
        }

        // calculate target position first
        minTopPos.y -= startPos.y * 2f;

        // make negative
        minTopPos.y = -minTopPos.y;

        print("Min Top Pos : " + minTopPos);
    }
}
