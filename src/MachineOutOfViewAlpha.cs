/*
 * Makes a panel transparent whenever this object's collider bounds fall outside the view frustum
 * of the camera given by the parent's MachineCamHolder, and opaque when inside. Frustum planes are
 * computed once after a delay, each time the component is enabled or, when requested, shortly
 * after a layout change event. Update tests only after that.
 */
using UnityEngine;
using System.Collections;

public class MachineOutOfViewAlpha : MonoBehaviour {
	Camera viewingCamera;
	Collider myCollider;

	Plane[] planes;
	bool ready = false;

	public UIPanel panelToHide;

	public bool recalculateOnLayoutChange = false;

	void Start()
	{
		if (recalculateOnLayoutChange)
		{
			this.AddEventListener("RaiseLayoutChanged", UISavedLayoutsManager.Instance.gameObject, HandleOnLayoutChanged);
		}
	}

	private void HandleOnLayoutChanged(IEventObject obj)
	{
		// A layout change waits only 0.1 seconds instead of the default 2 before recomputing
		// planes.
		StartCoroutine(waitThenStartCheck(.1f));
	}

	void OnEnable()
	{
		StartCoroutine(waitThenStartCheck());
	}

	IEnumerator waitThenStartCheck(float seconds = 2f)
	{
		yield return new WaitForSeconds(seconds);

		viewingCamera = transform.parent.GetComponent<MachineCamHolder>().cameraThatDrawsItems;
		if (viewingCamera == null)
		{
			// Without a camera there are no planes to test, so the component removes itself.
			Destroy(this);
		}
		else
		{
			planes = GeometryUtility.CalculateFrustumPlanes(viewingCamera);
		}

		myCollider = collider;

		// Update tests bounds only once the planes and collider have been set here.
		ready = true;
	}


	// Update is called once per frame
	void Update()
	{
		if (ready)
		{
			if (GeometryUtility.TestPlanesAABB(planes, myCollider.bounds))
			{
				panelToHide.alpha = 1f;
			}
			else
			{
				panelToHide.alpha = 0f;
			}
		}
	}
}
