using UnityEngine;

// The menu's boat rocking: tilts the boat (its parent) toward the slope of the menu water under it, as BoatAnim
// does in the game.
public class BoatAnimFE : MonoBehaviour
{
	public float maxAutoRotate = 0.3f;
	public float driftRotationDamping = 5.0f;

	private Transform boatTransform;
	private WaterFE water;

	public Vector3 position
	{
		get { return boatTransform.position; }
	}

	public void Awake()
	{
		// The boat is the parent, so this component must sit on a child of it.
		boatTransform = transform.parent;
		water = GameObject.Find("Water").GetComponent<WaterFE>();
	}

	public void MyUpdate()
	{
		Vector3 rotationCross = Vector3.Cross(boatTransform.forward, water.GetWaveNormal(boatTransform.position.x));
		Quaternion target = Quaternion.LookRotation(rotationCross.normalized);
		// This clamps the quaternion's z component, not an angle: 0.3 allows about 35 degrees of
		// roll.
		float z = Mathf.Clamp(target.z, -maxAutoRotate, maxAutoRotate);
		Quaternion rotationTarget = new Quaternion(0.0f, 0.0f, z, boatTransform.rotation.w);
		boatTransform.rotation = Quaternion.Slerp(boatTransform.rotation, rotationTarget, Time.smoothDeltaTime * driftRotationDamping);
	}
}
