// Small working replacement of Easy Touch: the six static touch events the scripts subscribe to
// (On_TouchStart, On_TouchDown, On_TouchUp, On_DragStart, On_Drag, On_DragEnd) and the Gesture they carry.
// The touch screen itself is a device, so the host raises the touches with Touch / Hold / Release / Drag;
// as on a phone, a finger down also holds mouse button 0 at that point (Input.GetMouseButton(0)).
using UnityEngine;

public static class EasyTouch
{
	public delegate void GestureHandler(Gesture gesture);

	public static event GestureHandler On_TouchStart;
	public static event GestureHandler On_TouchDown;
	public static event GestureHandler On_TouchUp;
	public static event GestureHandler On_DragStart;
	public static event GestureHandler On_Drag;
	public static event GestureHandler On_DragEnd;

	public enum SwipeDirection { None, Left, Right, Up, Down, UpLeft, UpRight, DownLeft, DownRight, Other }

	// host-side: a finger lands at that screen point: On_TouchStart, then On_TouchDown.
	public static void Touch(Vector2 screenPosition)
	{
		Gesture g = At(screenPosition);
		Input.mouseButtons[0] = true;
		Input.mousePosition = screenPosition;
		if (On_TouchStart != null) On_TouchStart(g);
		if (On_TouchDown != null) On_TouchDown(g);
	}

	// host-side: the finger stays down at that point (Easy Touch raises this every frame of a touch).
	public static void Hold(Vector2 screenPosition)
	{
		Gesture g = At(screenPosition);
		Input.mouseButtons[0] = true;
		Input.mousePosition = screenPosition;
		if (On_TouchDown != null) On_TouchDown(g);
	}

	// host-side: the finger lifts at that point: On_TouchUp.
	public static void Release(Vector2 screenPosition)
	{
		Gesture g = At(screenPosition);
		Input.mouseButtons[0] = false;
		Input.mousePosition = screenPosition;
		if (On_TouchUp != null) On_TouchUp(g);
	}

	// host-side: a drag (swipe) from one point to another: On_DragStart, On_Drag, On_DragEnd, each with
	// swipeVector = to - from and its direction; pickedObject is what lies under the start point. A whole
	// gesture as a finger makes it is Touch(from), Drag(from, to), Release(to).
	public static void Drag(Vector2 from, Vector2 to)
	{
		Gesture g = At(from);
		g.swipeVector = to - from;
		g.swipe = Direction(g.swipeVector);
		if (On_DragStart != null) On_DragStart(g);
		g.position = to;
		if (On_Drag != null) On_Drag(g);
		if (On_DragEnd != null) On_DragEnd(g);
	}

	// The object under the screen point, as Easy Touch picks it: a ray from the main camera.
	static Gesture At(Vector2 screenPosition)
	{
		var g = new Gesture { position = screenPosition };
		Camera cam = Camera.main;
		RaycastHit hit;
		if (cam != null && Physics.Raycast(cam.ScreenPointToRay(screenPosition), out hit))
			g.pickedObject = hit.collider.gameObject;
		return g;
	}

	// Eight directions of 45 degrees each, centred on their axis; screen y goes up.
	static SwipeDirection Direction(Vector2 v)
	{
		if (v == Vector2.zero) return SwipeDirection.None;
		float angle = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
		int sector = Mathf.RoundToInt(angle / 45f);
		switch (sector)
		{
			case 0: return SwipeDirection.Right;
			case 1: return SwipeDirection.UpRight;
			case 2: return SwipeDirection.Up;
			case 3: return SwipeDirection.UpLeft;
			case -1: return SwipeDirection.DownRight;
			case -2: return SwipeDirection.Down;
			case -3: return SwipeDirection.DownLeft;
			default: return SwipeDirection.Left;
		}
	}
}

public class Gesture
{
	public Vector2 position;
	public GameObject pickedObject;
	public EasyTouch.SwipeDirection swipe = EasyTouch.SwipeDirection.None;
	public Vector2 swipeVector;

	// The swipe's angle in degrees (-180..180), 0 pointing right, 90 up.
	public float GetSwipeOrDragAngle()
	{
		return Mathf.Atan2(swipeVector.y, swipeVector.x) * Mathf.Rad2Deg;
	}
}
