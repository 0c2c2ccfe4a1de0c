/*
 * Turns clicks on a machine tile into actions. It rejects clicks when the tile is off screen or
 * turned sideways, when the press became a drag, or while the machine downloads. It then either
 * defers to the display root or, by the last state from onUpdate, enters the machine or broadcasts
 * OnLockedClicked. OnPress and OnDrag track drag distance between press and click.
 */
using UnityEngine;

public class MachineButton : MachineDisplay
{
	Vector2 draggedAmountSincePressed;
	[HideInInspector]
	private Camera _viewingCamera;
	
	
	public bool disallowClickIfPartiallyInView = false;
	[Tooltip("Uses a more extreme check, if any cornerns of bounding box outside of view then filter")]
	public bool useCorners = false;
	Vector3[] boundPoints = new Vector3[8];

	/// <summary>
	/// Uses the MachineStateManager camera, cached once found; when that singleton is absent it
	/// reads the MachineStateManager_03 camera on each access.
	/// </summary>
	private Camera viewingCamera
	{
		get
		{
			if (MonoSingleton<MachineStateManager>.Instance == null)
			{
				if (MonoSingleton<MachineStateManager_03>.Instance != null)
				{
					_viewingCamera = MonoSingleton<MachineStateManager_03>.Instance.viewingCamera;
				}
			}
			else if (_viewingCamera == null)
			{
				if (MonoSingleton<MachineStateManager>.Instance.viewingCamera)
				{
					_viewingCamera = MonoSingleton<MachineStateManager>.Instance.viewingCamera;
				}
			}

			return _viewingCamera;
		}
	}

	/// <summary>
	/// Accumulated drag above this cancels the click; e.g. deltas summing to (12, 12) give about 17
	/// and are ignored.
	/// </summary>
	[SerializeField]
	float accidentalDragMagnitude = 16.0f;

	[Tooltip("How close to facing prependicular from camera should it cut off? Use Steps in Carousel, divide by 360, then multiply this by number of nodes -1 you want to be visible, plus some degrees extra wedge room")]
	public float maxAngle = 50f;

	/// <summary>
	/// Treated as locked until the first onUpdate arrives.
	/// </summary>
	MachineStateManager_03.MachineButtonState lastState = MachineStateManager_03.MachineButtonState.lockedCommingSoon;

	public void OnClick()
	{
		if (disallowClickIfPartiallyInView && viewingCamera != null)
		{
			if (checkOutOfView()) return;
		}

		if (draggedAmountSincePressed.magnitude > accidentalDragMagnitude)
		{
			return;
		}

		if (this.displayRoot != null)
		{
			displayRoot.DoClick();
			return;
		}

		if (MonoSingleton<MachineStateManager_03>.Instance.GetAMachineForLevel(this.machineName).Downloading)
		{
			return;
		}

		// Editor only: after six locked clicks, later clicks also start entering the machine, and
		// the state switch below still runs.
		if (Application.isEditor && clicked > 5)
		{
			Debug.LogError("CLICKED MACHINE >5 TIMES. EDITOR HACK INITIATED. ENTERING MACHINE.");
			StartCoroutine(MonoSingleton<MachineStateManager_03>.Instance.HandleUnlockedMachineClicked(machineName));
		}
		
		switch (lastState)
		{
		case MachineStateManager_03.MachineButtonState.limitedTimeEventAvailable:
		case MachineStateManager_03.MachineButtonState.vipEarlyAccessAvailable:
		case MachineStateManager_03.MachineButtonState.freePreview:
		case MachineStateManager_03.MachineButtonState.vipAvailable:
		case MachineStateManager_03.MachineButtonState.available:
			StartCoroutine(MonoSingleton<MachineStateManager_03>.Instance.HandleUnlockedMachineClicked(machineName));
			break;
		default:
			LevelDefinition level = LevelManager.getLevelDefinition(this.machineName);
			if (null == level)
			{
				D.LogClientError("Somehow " + this.machineName + " (MachineName) was clicked and LevelManager couldn't find a LevelDefinition. Ignoring click." );
				return;
			}
			base.BroadcastMessage("OnLockedClicked", SendMessageOptions.DontRequireReceiver);
			clicked++;
			return;
		}
	}

	private bool checkOutOfView()
	{
		Vector3 viewPort = viewingCamera.WorldToViewportPoint(this.transform.position);
		// A pivot outside the 0..1 viewport square is out of view.
		if (viewPort.x < 0.0f || viewPort.x > 1.0f || viewPort.y < 0.0f || viewPort.y > 1.0f)
		{
			return true;
		}

		viewPort = viewingCamera.WorldToViewportPoint(this.transform.position);
		// Picks the camera side vector pointing toward the other screen half; a facing within
		// maxAngle of it means the tile is turned too far sideways.
		Vector3 perpendicular = viewPort.x > 0.5 ? -viewingCamera.transform.right : viewingCamera.transform.right;
		float angle = Vector3.Angle(perpendicular, this.transform.forward);
		if (angle < maxAngle) return true;

		if (useCorners)
		{
			// Builds all eight corners of the collider bounds from min and max.
			boundPoints[0] = collider.bounds.min;
			boundPoints[1] = collider.bounds.max;

			// find the other bounding points
			boundPoints[2] = new Vector3(boundPoints[0].x, boundPoints[0].y, boundPoints[1].z);
			boundPoints[3] = new Vector3(boundPoints[0].x, boundPoints[1].y, boundPoints[0].z);
			boundPoints[4] = new Vector3(boundPoints[1].x, boundPoints[0].y, boundPoints[0].z);

			// the other reverse diaganols
			boundPoints[5] = new Vector3(boundPoints[0].x, boundPoints[1].y, boundPoints[1].z);
			boundPoints[6] = new Vector3(boundPoints[1].x, boundPoints[0].y, boundPoints[1].z);
			boundPoints[7] = new Vector3(boundPoints[1].x, boundPoints[1].y, boundPoints[0].z);

			int counter = 0;
			foreach (Vector3 p in boundPoints)
			{
				viewPort = viewingCamera.WorldToViewportPoint(p);
				if (viewPort.x < 0.0f || viewPort.x > 1.0f || viewPort.y < 0.0f || viewPort.y > 1.0f)
				{
					counter++;
				}
			}

			// Four or more corners off screen, for example one whole side of the box, counts as
			// out of view.
			if (counter > 3)
			{
				return true;
			}
		}
		return false;
	}

	private void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			draggedAmountSincePressed = Vector2.zero;
		}
	}

	private void OnDrag(Vector2 delta)
	{
		draggedAmountSincePressed += delta;
	}

	/// <summary>
	/// Left empty: the button follows lastState from onUpdate rather than the payload.
	/// </summary>
	public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
	{
		// override!!
	}

	/// <summary>
	/// Counts clicks handled as locked.
	/// </summary>
	int clicked = 0;

	public override void onUpdate(MachineStateManager_03.MachineButtonState state)
	{
		lastState = state;
	}
}
