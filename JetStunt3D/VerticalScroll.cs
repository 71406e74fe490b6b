/*
 * Scrolls this object vertically from drag deltas broadcast through Messenger, keeping it between
 * its starting y and an upper limit taken from its last child. Start schedules
 * CalculateMaxPosition 0.2 s after the global transition time, and Update does nothing until that
 * call finds a child. While a delta is held UpdateMobileMovement translates by it directly. Once
 * OnEnded or OnClicked clears it, speed decays and any position past a limit is pulled back.
 */
using UnityEngine;

// objects moving by scroll down on mouse map to an empty / drag object
// not attached to the same gameobject

public class VerticalScroll : MonoBehaviour
{
    public Vector3 maxTopPos;

    private bool bTopReached = false;
    private bool bBottomReached = false;
    private bool bCanUpdate = false;
    private Vector3 startPos;
    private Vector2 deltaPos;
    private float lastYPos, targetYPos, offsetYPos;


    public float lerpSpeed = 1;
    public float mobileClamp = 0.15f;
    float transSpeed = 10f;
    Vector3 speed = new Vector3();


    void Start()
    {
        Invoke("CalculateMaxPosition", GlobalVariables.transitionTime + 0.2f);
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
            speed.x = -Input.GetAxis("Mouse X");
            speed.y = Input.GetAxis("Mouse Y");
            speed.z = 0;

            // new way
            transform.Translate(0, speed.y * transSpeed * 30f * Time.deltaTime, 0);
        }
        else
        {
            // ease out slowly
            speed = Vector3.Lerp(speed, Vector3.zero, Time.deltaTime * 1f);

            // new way
            float moveAmount = speed.y * transSpeed * Time.deltaTime;
            // Glide steps of one unit or less are zeroed, so the drift stops instead of creeping.
            if (Mathf.Abs(moveAmount) <= 1) moveAmount = 0;

            if (transform.position.y > maxTopPos.y)
                transform.position = Vector3.Lerp(transform.position, maxTopPos, 5f * Time.deltaTime);
            else if (transform.position.y < startPos.y)
                transform.position = Vector3.Lerp(transform.position, startPos, 5f * Time.deltaTime);
            else
                transform.position += new Vector3(0, moveAmount, 0);
        }
    }

    void UpdateMobileMovement()
    {
        // Limits are enforced only after release: while a delta is held the object follows it
        // freely, and a delta y of 2 moves it 20 units along local y in one frame.
        if (deltaPos != Vector2.zero)
        {
            speed.x = deltaPos.x;
            speed.y = deltaPos.y;
            speed.z = 0;

            // new way
            transform.Translate(0, speed.y * transSpeed, 0);
        }
        else
        {
            // ease out slowly
            speed = Vector3.Lerp(speed, Vector3.zero, Time.deltaTime * 5f);

            // new way
            float moveAmount = speed.y * transSpeed * Time.deltaTime;
            if (Mathf.Abs(moveAmount) <= 1) moveAmount = 0;

            // Here maxTopPos is the upper bound and startPos the lower, the reverse of the
            // horizontal scroll's layout.
            if (transform.position.y > maxTopPos.y)
                transform.position = Vector3.Lerp(transform.position, maxTopPos, 5f * Time.deltaTime);
            else if (transform.position.y < startPos.y)
                transform.position = Vector3.Lerp(transform.position, startPos, 5f * Time.deltaTime);
            else
                transform.position += new Vector3(0, moveAmount, 0);
        }

    }


    #region EVENTS



    void OnEnable()
    {
        // Each listener is removed in OnDisable with the same name and handler.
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
        // A new press clears any leftover delta, so movement waits for the first move event.
        deltaPos = Vector2.zero;
        lastYPos = touch.touchPos.y;
    }

    public void OnMoved(Vector2 pos)
    {
        deltaPos = pos;
        offsetYPos = pos.y + lastYPos;
    }

    public void OnEnded(TouchInfo touch)
    {
        deltaPos = Vector2.zero;
    }


    #endregion

    /// <summary>
    /// With 4 children and the last at y −90: 90 − 90/4×4.5 = −11.25 as the upper limit in world y.
    /// Taking the absolute value drops the child's sign.
    /// </summary>
    public void CalculateMaxPosition()
    {
        if (transform.childCount > 0)
        {
            bCanUpdate = true;
            startPos = transform.position;
            maxTopPos = transform.GetChild(transform.childCount - 1).position;
            maxTopPos.y = Mathf.Abs(maxTopPos.y) - Mathf.Abs(maxTopPos.y) / transform.childCount * 4.5f;
        }
    }
}
