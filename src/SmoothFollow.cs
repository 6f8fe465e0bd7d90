/*
 * Each LateUpdate moves and turns this object part of the way toward its target, so a higher
 * damping value catches up faster; with no target it logs an error every frame.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour {
    [SerializeField]
	public Transform target;
	[SerializeField]
	private float positionDamping;
	[SerializeField]
	private float rotationDamping;
	public LayerMask wallClipMask;

	void Start () {
		
	}
	
	void LateUpdate ()
	{
		#region Error check
		if (!target) {
			Debug.LogError("There is no target!");
			return;
		}
		#endregion

		// The fraction is deltaTime times damping, for example 0.016 × 5 = 0.08 of the gap per
		// frame; at 1 or more it snaps onto the target.
		transform.position = Vector3.Lerp(transform.position, target.position, Time.deltaTime * positionDamping);
		transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, Time.deltaTime * rotationDamping);
	}
}
