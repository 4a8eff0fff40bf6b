using UnityEngine;

[AddComponentMenu("NGUI/Follow Target Revert")]
public class UIFollowTargetRevert : MonoBehaviour
{
	public Transform target;
	public Camera gameCamera;
	public Camera uiCamera;
	public bool DoInUpdate = false;

	Transform mTrans;

	void Awake()
	{
		mTrans = transform;
	}

	/// <summary>
	/// Places this object once so it appears over the target: the target's viewport position under
	/// uiCamera is mapped back to world space through gameCamera. Each camera is found by layer
	/// when it is not set.
	/// </summary>
	void Start ()
	{
		if (target != null)
		{
			if(gameCamera == null)
				gameCamera = NGUITools.FindCameraForLayer(gameObject.layer);
			if(uiCamera == null)
				uiCamera = NGUITools.FindCameraForLayer(target.gameObject.layer);
			// Calculate the position of the object in the UI viewport space
			Vector3 pos = uiCamera.WorldToViewportPoint(target.position);

			// Set our game object's position in world space to this
			mTrans.position = gameCamera.ViewportToWorldPoint(pos);
		}
		else
		{
			// Without a target the component turns itself off, so Update never runs.
			Debug.LogError("Expected to have 'target' set to a valid transform", this);
			enabled = false;
		}
	}

	void Update ()
	{

		// Follows the target every frame only when DoInUpdate is set; otherwise the position from
		// Start is kept.
		if (target != null && DoInUpdate)
		{
			// Calculate the position of the object in the UI viewport space
			Vector3 pos = uiCamera.WorldToViewportPoint(target.position);
			// Set our game object's position in world space to this
			mTrans.position = gameCamera.ViewportToWorldPoint(pos);

		}
	}
}
