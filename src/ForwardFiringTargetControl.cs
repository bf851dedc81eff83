/*
 * Each frame, turns this object toward the top edge of the camera view, at the point matching its
 * own horizontal screen position, found by raycasting onto the playerInput layer.
 */
using UnityEngine;

public class ForwardFiringTargetControl : MonoBehaviour
{
	private int playerInputMask;
	private Ray raycastRay;
	private RaycastHit theHit;

	void Start()
	{
		playerInputMask = LayerMask.GetMask("playerInput");
	}
	// Update is called once per frame
	void Update()
	{
		var screenPos = Camera.main.WorldToViewportPoint(transform.position);
		var cameraLeft = worldFromViewport(new Vector2(0f, 1f));
		var cameraRight = worldFromViewport(new Vector2(1f, 1f));
		var lookPos = Vector3.Lerp(cameraLeft, cameraRight, screenPos.x);
		this.transform.LookAt(lookPos);
	}

	public Vector3 worldFromViewport(Vector2 viewport)
	{
		raycastRay = Camera.main.ViewportPointToRay(viewport);
		// A miss within 150 units returns this object's own position instead.
		if (Physics.Raycast(raycastRay, out theHit, 150, playerInputMask))
			return theHit.point;
		else
			return this.transform.position;
	}


}
