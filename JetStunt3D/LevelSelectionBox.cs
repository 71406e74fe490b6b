/*
 * A level map that scrolls sideways. Start sets the scroll limits, numbers each StageButton under
 * Levels by its order, and scales MiddlePos. Drag input arrives through Messenger: OnMoved stores
 * the latest movement and the click and end events clear it. UpdateMobileMovement and
 * UpdateWindowsMovement turn that input, or the mouse axes, into horizontal movement. After
 * release they coast to a stop, ease back inside the x range between minPos and maxPos, and pull y
 * toward minPos.y. The zoom methods keep curScale between 1 and 2.
 */
using UnityEngine;

public class LevelSelectionBox : MonoBehaviour 
{
	public static LevelSelectionBox instance
	{
        get 
		{
            if(s_Instance == null)
			{
                s_Instance = FindObjectOfType(typeof(LevelSelectionBox)) as LevelSelectionBox;
                if (s_Instance == null)
                    Debug.Log ("Could not locate an LevelSelectionBox object. \n You have to have exactly one LevelSelectionBox in the scene.");
            }
            return s_Instance;
        }
    }
	private static LevelSelectionBox s_Instance = null;
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}

	void Start () 
	{
		scaleoffset = 0.02f;
		maxScale	= 2;
		minScale	= 1;
		
		curScale	= maxScale;
		startPos = transform.position;
		targetPos = startPos;
		
		// The scroll range in x is -1540 to 0. Both limits share y and z, so easing toward either
		// one also moves y and z to these values.
		minPos = new Vector3(-1540, -1080, -4);
		maxPos = new Vector3(0, -1080, -4);
		
		int i = 0;
		foreach(Transform trans in Levels)
		{
			// Buttons are numbered 0 upward in child order, so the hierarchy order sets each
			// level's index.
			trans.GetComponent<StageButton>().Initialise(i);
			i++;
		}
		
		MiddlePos.transform.localScale = new Vector3(Utility.GetReverseScaleRatio(), 1 , 1);
	}
	
	public Transform Levels;
	public Transform MiddlePos;
	
	private float 	maxScale;
	private float 	minScale;

	private float 	curScale;
	private float	scaleoffset;
	private Vector3 relativePos;
	
	private Vector3 minPos;
	private Vector3 maxPos;
	
	private Vector3 startPos;
	private Vector3 targetPos;
	
	private Vector2 deltaPos;
	private float transSpeed = 10.0f;
	private Vector3 speed;
	
	
	private void UpdateWindowsMovement()
	{
		// While the mouse is held, the box follows the horizontal mouse axis times transSpeed with
		// no clamp; the bounds apply only after release.
		if(Input.GetMouseButton(0))
		{
			speed = new Vector3(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"), 0);
			transform.Translate(speed.x * transSpeed, 0, 0);
		}
		else
		{
			// After release, the speed decays toward zero by Lerp each frame. Drift of 1 unit or
			// less is set to 0 so the coast ends instead of creeping.
			speed  = Vector3.Lerp(speed, Vector3.zero, Time.deltaTime * 1);
			float x = speed.x * transSpeed;
			if(Mathf.Abs(x) <= 1)
			{
				x = 0;
			}
			
			// Past a limit, the box eases toward that limit at 5 * deltaTime per frame instead of
			// coasting.
			if(transform.position.x > maxPos.x)
			{
				transform.position = Vector3.Lerp(transform.position, maxPos, 5 * Time.deltaTime);
			}
			else if(transform.position.x < minPos.x)
			{
				transform.position = Vector3.Lerp(transform.position, minPos, 5 * Time.deltaTime);
			}
			else
			{
				Vector3 pos = transform.position;
				pos.x += x;
				transform.position = pos;
			}
		}
		
		// Vertical
		if(transform.position.y < minPos.y || transform.position.y > minPos.y)
		{
			// Any y away from minPos.y is pulled back at 10 * deltaTime per frame.
			targetPos = transform.position;
			targetPos.y = minPos.y;
			transform.position = Vector3.Lerp(transform.position, targetPos, 10 * Time.deltaTime);
		}
	}
	
	private void UpdateMobileMovement()
	{
		// deltaPos is non-zero only between a MovedOnEmptyArea event and the next click or end
		// event.
		if(deltaPos != Vector2.zero)
		{
			// Drag steps smaller than 1 unit in x are ignored.
			if(Mathf.Abs(deltaPos.x) >= 1)
			{
				print (speed);
				speed = new Vector3(deltaPos.x, deltaPos.y, 0);
				
				// While dragging, a box past a limit is snapped straight onto it and loses that
				// frame's movement.
				if(transform.position.x > maxPos.x)
				{
					transform.position = maxPos;
				}
				else if(transform.position.x < minPos.x)
				{
					transform.position = minPos;
				}
				else
				{
					transform.Translate(speed.x * transSpeed, 0, 0 );
				}
			}
		}
		else
		{
			speed  = Vector3.Lerp(speed, Vector3.zero, Time.deltaTime * 5);
			// Unlike the mouse version, this coast is scaled by deltaTime. With transSpeed 10,
			// drift is cut to zero once speed.x drops to 1 / (10 * deltaTime), which is 6 at 60
			// fps.
			float x = speed.x * transSpeed * Time.deltaTime;
			if(Mathf.Abs(x) <= 1)
			{
				x = 0;
			}
			if(transform.position.x > maxPos.x)
			{
				transform.position = Vector3.Lerp(transform.position, maxPos, 5 * Time.deltaTime);
			}
			else if(transform.position.x < minPos.x)
			{
				transform.position = Vector3.Lerp(transform.position, minPos, 5 * Time.deltaTime);
			}
			else
			{
				Vector3 pos = transform.position;
				pos.x += x;
				transform.position = pos;
			}
		}
		
		if(transform.position.y < minPos.y || transform.position.y > minPos.y)
		{
			targetPos = transform.position;
			targetPos.y = minPos.y;
			transform.position = Vector3.Lerp(transform.position, targetPos, 10 * Time.deltaTime);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnEnable()
	{
		Messenger<TouchInfo>.AddListener("ClickOnEmptyArea", OnClicked);
		Messenger<Vector2>.AddListener("MovedOnEmptyArea", OnMoved);
		Messenger<TouchInfo>.AddListener("ClickedOnEmptyArea", OnEnded);
	}
	
	void OnDisable()
	{
		Messenger<TouchInfo>.RemoveListener("ClickOnEmptyArea", OnClicked);
		Messenger<Vector2>.RemoveListener("MovedOnEmptyArea", OnMoved);
		Messenger<TouchInfo>.RemoveListener("ClickedOnEmptyArea", OnEnded);
	}
	
	public void OnClicked(TouchInfo touch)
	{
		// Clearing deltaPos on a new click ends the previous drag's movement, so the box coasts
		// from the speed it had.
		deltaPos = Vector2.zero;
	}
	
	public void OnMoved(Vector2 pos)
	{
		deltaPos = pos;
	}
	
	public void OnEnded(TouchInfo touch)
	{
		deltaPos = Vector2.zero;
	}
	
 	private void onZoomIn()
	{
		// Each step changes curScale by 0.02 within 1 to 2; it starts at 2.
		curScale += scaleoffset;
		curScale = Mathf.Clamp(curScale, minScale, maxScale);
	}
	
	private void onZoomOut()
	{
		curScale -= scaleoffset;
		curScale = Mathf.Clamp(curScale, minScale, maxScale);
	}
}
