/*
 * Saves the object's starting local position and rotation in Awake so resetTransform can restore
 * them, optionally jittered.
 */
using UnityEngine;

public class TransformResetter : MonoBehaviour
{
	public Vector3 localPosition;
	public Quaternion localRotation;
	public bool randomTweakage = true;
	
	void Awake()
	{
		localPosition = transform.localPosition;
		localRotation = transform.localRotation;
	}
	
	void resetTransform()
	{
		if( randomTweakage ) {
			transform.localPosition = localPosition + Random.insideUnitSphere * 0.01f;
			// Rotation is fully random here; the saved localRotation is used only when tweakage is
			// off.
			transform.localRotation = Random.rotation;
		} else {
			transform.localPosition = localPosition;
			transform.localRotation = localRotation;
		}
	}

}
