/*
 * Drags this object horizontally under a held touch, lerping toward a target x each frame, and can
 * snap to evenly spaced child positions when the touch is cancelled. CalculateMaxPosition
 * (scheduled from Start when bAutoCalculate is set) or Activate must run first, since both record
 * startPos and set bCanUpdate. OnClicked starts a hold from the current position.
 * OnCancelledOnEmptyArea ends it, picks the nearest index and, for long drags, sends
 * HorizontalScrollerFinished to targetObj.
 */
using UnityEngine;

public class HorizontalScroller : MonoBehaviour
{
    public Vector3 maxTopPos;

    float sensitivity;
    float relativePosX;

    Vector3 startPos, touchStartPos;

    Vector3 tarPos, tarStartPos;

    public float offsetX { get; set; }
    public float curIndex { get; set; }

    bool bHold = false;
    public bool bSnap = false;

    public GameObject targetObj { get; set; }


    public bool bCanUpdate { get; set; }

    public bool bAutoCalculate = false;

    void Start()
    {
        // Touch pixels are scaled by GlobalVariables.ScreenWidth over Screen.width, times 1.5; 960
        // over 480 gives a sensitivity of 3.
        float scale = (float)GlobalVariables.ScreenWidth / Screen.width;
        sensitivity = scale * 1.5f;

        touchStartPos = Vector3.zero;
        tarPos = transform.position;
        relativePosX = 0;
        curIndex = 0;

        if (bAutoCalculate)
        {
            Invoke("CalculateMaxPosition", GlobalVariables.transitionTime + 0.1f);
        }
    }

    void Update()
    {
        if (!bCanUpdate || GlobalVariables.bGamePaused)
            return;

        // After release the target is sent to a limit only once the object is more than 10 units
        // past it; between limits the target keeps its last value.
        if (!bHold)
        {
            if (transform.position.x + 10 < maxTopPos.x)
                tarPos.x = maxTopPos.x;
            else if (transform.position.x - 10 > startPos.x)
                tarPos.x = startPos.x;
        }
        else
        {
            // With several touches the last one in the list sets the target x.
            foreach (Touch touch in Input.touches)
            {
                relativePosX = (touch.position.x - touchStartPos.x) * sensitivity;
                tarPos.x = tarStartPos.x + relativePosX;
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

    public int GetCurrentIndex()
    {
        // Counts steps of offsetX leftward from startPos, clamps them to the child range, then
        // rounds at a 0.4 threshold: 1.4 gives 1, 1.5 gives 2.
        float index = (startPos.x - tarPos.x) / offsetX;

        index = Mathf.Clamp(index, 0, transform.childCount - 1);

        float dec = index - Mathf.Floor(index);
        if (dec <= 0.4f) index = Mathf.FloorToInt(index);
        else index = Mathf.CeilToInt(index);

        return (int)index;
    }

    public void GoToIndex(int index)
    {
        curIndex = index;

        tarPos = startPos;
        tarPos.x -= offsetX * curIndex;

        print("Going to Index : " + index + " : " + tarPos);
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
        if (GlobalVariables.bGamePaused)
            return;

        bHold = false;

        // The index comes from tarPos as the drag last set it, so with bSnap a drag of just over
        // 0.4 of a step lands on the next item.
        curIndex = GetCurrentIndex();
        if (bSnap)
        {
            tarPos = startPos;
            tarPos.x -= offsetX * curIndex;
        }





        // Only a drag longer than 100 units from the press point reports the index, so a tap does
        // not.
        if (((Vector3)touch.touchPos - touchStartPos).magnitude > 100)
        {
            if (targetObj)
            {
                targetObj.SendMessage("HorizontalScrollerFinished", (int)curIndex);
            }
        }
    }

    public void Activate()
    {
        startPos = transform.position;
        tarPos = transform.position;
        bCanUpdate = true;
    }


    public void CalculateMaxPosition()
    {
        startPos = transform.position;
        tarPos = transform.position;
        bCanUpdate = true;


        // maxTopPos.x starts at its inspector value, and a child raises it only if the child lies
        // at or beyond that value.
        foreach (Transform child in transform)
        {
            if (child.position.x >= maxTopPos.x)
            {
                maxTopPos.x = child.position.x;
            }
        }

        // Treats children as evenly spread from startPos to the farthest-right child: start 0,
        // farthest 400 and 5 children give a spacing of 100, then maxTopPos.x becomes −400.
        offsetX = Mathf.Abs((startPos.x - maxTopPos.x) / (transform.childCount - 1));

        // calculate target position first
        maxTopPos.x -= startPos.x * 2f;

        // make negative
        maxTopPos.x = -maxTopPos.x;
    }
}
