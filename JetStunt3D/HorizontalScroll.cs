/*
 * Scrolls this object horizontally from drag deltas broadcast through Messenger, keeping it
 * between its starting x and a left limit. Start schedules CalculateMaxPosition after twice the
 * global transition time. That call records startPos, derives maxTopPos from the last child and
 * sets bCanUpdate; until then Update does nothing. OnMoved stores the latest drag delta, which
 * UpdateMobileMovement applies each frame. OnClicked and OnEnded clear it, so the motion eases out
 * and any position past a limit is pulled back.
 */
using UnityEngine;

// objects moving by scroll down on mouse map to an empty / drag object
// not attached to the same gameobject

public class HorizontalScroll : MonoBehaviour
{
    public Vector3 maxTopPos;

    private bool bTopReached = false;
    private bool bBottomReached = false;
    public bool bCanUpdate { get; set; }
    private Vector3 startPos;
    private Vector2 deltaPos;
    private float lastXPos, targetYPos, offsetYPos;


    public float lerpSpeed = 1;
    public float mobileClamp = 0.15f;
    float transSpeed = 20f;
    Vector3 speed = new Vector3();


    void Start()
    {
        Invoke("CalculateMaxPosition", GlobalVariables.transitionTime * 2f);
    }

    void Update()
    {
        if (!bCanUpdate)
            return;

        UpdateMobileMovement();
    }

    // not used here
    void UpdateWindowsMovement()
    {

        if (Input.GetMouseButton(0))
        {
            speed.x = Input.GetAxis("Mouse X");
            speed.y = Input.GetAxis("Mouse Y");
            speed.z = 0;

            // new way
            transform.Translate(speed.x * transSpeed * 30f * Time.deltaTime, 0, 0);
        }
        else
        {
            // ease out slowly
            speed = Vector3.Lerp(speed, Vector3.zero, Time.deltaTime * 1f);

            // new way
            float moveAmount = speed.x * transSpeed * Time.deltaTime;
            // Residual drift of one unit or less per frame is dropped, so the glide stops rather
            // than creeping.
            if (Mathf.Abs(moveAmount) <= 1) moveAmount = 0;

            if (transform.position.x < maxTopPos.x)
                transform.position = Vector3.Lerp(transform.position, maxTopPos, 5f * Time.deltaTime);
            else if (transform.position.x > startPos.x)
                transform.position = Vector3.Lerp(transform.position, startPos, 5f * Time.deltaTime);
            else
                transform.position += new Vector3(moveAmount, 0, 0);
        }
    }

    void UpdateMobileMovement()
    {
        // While a delta is held the object follows it along local x at transSpeed units per delta
        // unit, with no frame-time scaling; a delta x of 0.5 moves it 10 units this frame.
        if (deltaPos != Vector2.zero)
        {
            speed.x = deltaPos.x;
            speed.y = deltaPos.y;
            speed.z = 0;

            // new way
            transform.Translate(speed.x * transSpeed, 0, 0);

            // maxTopPos is the left (smaller x) limit and startPos the right one; past either, the
            // position is lerped back toward it at 5 times frame time.
            if (transform.position.x < maxTopPos.x)
                transform.position = Vector3.Lerp(transform.position, maxTopPos, 5f * Time.deltaTime);
            else if (transform.position.x > startPos.x)
                transform.position = Vector3.Lerp(transform.position, startPos, 5f * Time.deltaTime);

        }
        else
        {
            // ease out slowly
            speed = Vector3.Lerp(speed, Vector3.zero, Time.deltaTime * 5f);

            // new way
            float moveAmount = speed.x * transSpeed * Time.deltaTime;
            // After release speed decays toward zero at 5 times frame time, and steps of one unit
            // or less are zeroed so the glide ends.
            if (Mathf.Abs(moveAmount) <= 1) moveAmount = 0;

            // Inside the range the decaying speed keeps gliding the object; outside it, the glide
            // gives way to the pull back to the nearest limit.
            if (transform.position.x < maxTopPos.x)
                transform.position = Vector3.Lerp(transform.position, maxTopPos, 5f * Time.deltaTime);
            else if (transform.position.x > startPos.x)
                transform.position = Vector3.Lerp(transform.position, startPos, 5f * Time.deltaTime);
            else
                transform.position += new Vector3(moveAmount, 0, 0);
        }

    }


    #region EVENTS



    void OnEnable()
    {
        // Each listener added here is removed in OnDisable with the same name and handler, so a
        // disabled scroller stops reacting to input.
        Messenger<TouchInfo>.AddListener("ClickOnScreen", OnClicked);
        Messenger<Vector2>.AddListener("MovedOnArea", OnMoved);
        Messenger<TouchInfo>.AddListener("ReleasedOnScreen", OnEnded);
    }


    void OnDisable()
    {
        Messenger<TouchInfo>.RemoveListener("ClickOnScreen", OnClicked);
        Messenger<Vector2>.RemoveListener("MovedOnArea", OnMoved);
        Messenger<TouchInfo>.RemoveListener("ReleasedOnScreen", OnEnded);
    }

    public void OnClicked(TouchInfo touch)
    {
        // A new press clears any leftover delta, so nothing moves until the first move event
        // arrives.
        deltaPos = Vector2.zero;
        lastXPos = touch.touchPos.x;
    }

    public void OnMoved(Vector2 pos)
    {
        deltaPos = pos;
    }

    public void OnEnded(TouchInfo touch)
    {
        deltaPos = Vector2.zero;
    }


    #endregion

    /// <summary>
    /// Needs more than two children, otherwise bCanUpdate stays false. With the last child at x 30
    /// and 5 children: 30 − 30/5×2 = 18, negated to a left limit of −18 in world x.
    /// </summary>
    public void CalculateMaxPosition()
    {
        if (transform.childCount > 2)
        {
            bCanUpdate = true;
            startPos = transform.position;
            maxTopPos = transform.GetChild(transform.childCount - 1).position;
            maxTopPos.x = Mathf.Abs(maxTopPos.x) - Mathf.Abs(maxTopPos.x) / transform.childCount * 2f;
            maxTopPos.x = -1 * maxTopPos.x;
        }
    }
}
