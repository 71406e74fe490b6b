using UnityEngine;

/// <summary>
/// Touch dispatcher of the Quad UI: turns each touch into the Messenger events its listeners
/// use. A touch that starts on no collider is on the "empty area".
/// </summary>
[AddComponentMenu("Quad UI/Quad UI (Main)")]
public class QuadUI : MonoBehaviour
{
	private bool[] bOnEmptyArea = new bool[10];

	void Update()
	{
		foreach (Touch touch in Input.touches)
		{
			if (touch.fingerId >= bOnEmptyArea.Length)
				continue;

			TouchInfo info = new TouchInfo();
			info.touchPos = touch.position;
			info.touchIndex = touch.fingerId;

			switch (touch.phase)
			{
			case TouchPhase.Began:
				RaycastHit hit = new RaycastHit();
				Camera cam = Camera.main;
				bOnEmptyArea[touch.fingerId] = cam == null || !Physics.Raycast(cam.ScreenPointToRay(touch.position), out hit);
				if (!bOnEmptyArea[touch.fingerId])
					info.objGame = hit.collider.gameObject;

				Messenger<TouchInfo>.Invoke("ClickOnScreen", info);
				if (bOnEmptyArea[touch.fingerId])
				{
					Messenger<TouchInfo>.Invoke("ClickOnEmptyArea", info);
					Messenger<TouchInfo>.Invoke("HoldOnEmptyArea", info);
				}
				break;

			case TouchPhase.Moved:
			case TouchPhase.Stationary:
				if (touch.phase == TouchPhase.Moved)
				{
					Messenger<Vector2>.Invoke("MovedOnArea", touch.deltaPosition);
					if (bOnEmptyArea[touch.fingerId])
						Messenger<Vector2>.Invoke("MovedOnEmptyArea", touch.deltaPosition);
				}
				if (bOnEmptyArea[touch.fingerId])
					Messenger<TouchInfo>.Invoke("HoldOnEmptyArea", info);
				break;

			default:
				// A touch that is over, lifted or cancelled, releases what it held.
				Messenger<TouchInfo>.Invoke("ReleasedOnScreen", info);
				Messenger<TouchInfo>.Invoke("CancelledOnScreen", info);
				if (bOnEmptyArea[touch.fingerId])
					Messenger<TouchInfo>.Invoke("ClickedOnEmptyArea", info);
				bOnEmptyArea[touch.fingerId] = false;
				break;
			}
		}
	}
}
