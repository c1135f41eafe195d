using UnityEngine;

public class Dolly : MonoBehaviour
{

	public Transform target;

	public float dampTime = 0.15f;

	private Vector3 vel = Vector3.zero;

	private Vector3 scaleVel = Vector3.zero; //the scale eases on its own, apart from the position

	private Camera cam;

	/// <summary>
	/// While true, tracking stops and the dolly eases back to the origin and unit scale.
	/// </summary>
	private bool inOutLane; //When you go into bumper lane, copy out bumper lane. When you go out of a lane, don't resize the copy out bumper lane

	public Transform vigObj; //Vignette

	void Start(){

		cam = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();

	}
		
	void Update ()
	{
		// Only update camera if the dolly target is set to something while not in the "not in lane" state
		if (target != null && !inOutLane) {
			// Find the position of the target in world coordinates and convert it to viewport coordinates
			Vector3 point = cam.WorldToViewportPoint (target.position);

			// Find the point at the same distance from the camera (along the z-axis)
			// as the target's position in viewport coordinates, with a fixed 
			// position in the middle horizontally and vertically.
			// Then work out the distance between this point and the target's position in world coordinates
			Vector3 delta = target.position - cam.ViewportToWorldPoint (new Vector3 (0.5f, 0.5f, point.z));

			// Offset the position of the dolly from its current position by this amount
			Vector3 destination = transform.position + delta;

			//Set the dolly's position to the calculated destination position, smoothed out over frames
			transform.position = Vector3.SmoothDamp(transform.position, destination, ref vel, dampTime);

			//Set the dolly's z to a value corresponding to the distance between the camera and the target,
			//So that the bumper goes into the distance
			float dist = Vector2.Distance(target.position,Vector3.zero); //Find the distance from the target ball to it's center (0,0,0)
			// The clamp keeps the z scale between 0.025 and 1, so the dolly never collapses to
			// zero depth.
			dist = Mathf.Clamp (dist, 0.025f, 1.0f); //clamp the distance based on screen size plus one

			//Set the Z scale of the dolly to the calculated distance from the target, smoothed over frames
			transform.localScale = Vector3.SmoothDamp (transform.localScale, new Vector3 (1f, 1f, dist), ref scaleVel, dampTime);
		} else if (inOutLane){ //Entering or leaving a lane
			Vector3 destination = new Vector3(0f,0f,0f); //send back to the center
			// Using Time.deltaTime as the lerp factor closes a fixed fraction of the gap each
			// frame: at 60 fps about 1.7%, an exponential ease that nears but never exactly
			// reaches the target.
			transform.position = Vector3.Lerp(transform.position, destination, Time.deltaTime); //Transition position
			transform.localScale = Vector3.Lerp (transform.localScale, new Vector3 (1f, 1f, 1f), Time.deltaTime); //Tansition to normal scale
		}
	}

	/// <summary>
	/// BumperListener passes true when the plane sequence starts and false 13 s later.
	/// </summary>
	public void toggleOut(bool isInside){ //When going in or out of a lane, toggle the boolean "inOutLane"
		inOutLane = isInside;
	}//End InLane Test


}//END CLASS
