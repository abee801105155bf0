/*
 * Turns the object about its up axis by the horizontal mouse movement since the last frame, but
 * only while active. On and Off start and stop tracking, and with DirectMode a mouse press and
 * release on the object call them.
 */
using UnityEngine;

public class MouseRotate : MonoBehaviour {

	public float Sensivity = 1.0f;
	public float MaxDelta = 10.0f;
	public bool DirectMode = false;

	Vector3 prevPosition;

	void Start () {
	
	}

	float delta = 0;
	bool active = false;

	public void On () {
		prevPosition = Input.mousePosition;
		active = true;
	}

	public void Off () {
		active = false;
	}

	void OnMouseDown () {
		if (DirectMode) On();
	}

	void OnMouseUp () {
		if (DirectMode) Off();
	}

	void Update () {
		if (!active) return;
		// The delta is the fraction of the screen width moved, times Sensivity, in degrees. For
		// example, 96 px on a 960 px screen with Sensivity 100 gives 10.
		delta = (Input.mousePosition - prevPosition).x * Sensivity / Screen.width;
		delta = Mathf.Clamp(delta, -MaxDelta, MaxDelta);
		prevPosition = Input.mousePosition;
		transform.Rotate(Vector3.up, delta);

		if (Input.GetMouseButtonUp(0)) OnMouseUp();
	}
}
