using System.Collections;
using UnityEngine;

/// <summary>
/// Handles the sliding machine button bucket in MachinePickerScreen
/// </summary>
public class MachineButtonSliderController : MonoSingleton<MachineButtonSliderController> 
{
	public const string OnMachineButtonSliderControllerReady = "OnMachineButtonSliderControllerReady";

	public UIGrid gridObject;
	public Transform hiddenObject;
	public UIDraggablePanel draggablePanel;
	public UICenterOnTarget centerOnTargetComp;

	private Camera uiCamera;
	private UIRoot mroot;
	private UIPanel mpanel;

	public CustomUIGridSortingFunction MachineSortingDelegate
	{
		get
		{
			return gridObject.customSortingFunction;
		}
		set
		{
			gridObject.customSortingFunction = value;
		}
	}

	// Use this for initialization
	void Start () 
	{
		NotificationCenter.DefaultCenter.PostNotification(this, OnMachineButtonSliderControllerReady);

		if (mpanel == null)
		{
			mpanel = GetComponent<UIPanel>();
		}
		UpdatePanelSize();
	}

	/*
	Recalculate the layout of the slider to evenly space the machine buttons.  Call this whenever a change to the
	gridObject happens.
	*/
	public void RefreshSlider()
	{
		StartCoroutine(DelayedReposition());
	}

	/*
	Reposition a short moment later.  
	*/
	IEnumerator DelayedReposition()
	{
		yield return new WaitForSeconds(0.1f);
		gridObject.Reposition(false);
	}

	/*
	Additional actions to take once machines have been populated.
	*/
	public void HandleMachinesPopulated()
	{
		MonoSingletonSelfGenerating<FD>.Instance.Execute<HighRollerManager>("TryHighRollerButtonAddition", new object[] { gridObject.gameObject });		
	}

	/*
	Centers the slider over a machine object.
	*/
	public void centerOnMachine(GameObject target)
	{
		centerOnTargetComp.RecenterOnGameObject(target);
	}

	/*
	Centers the slider to the leftmost position.
	*/
	public void setToLeftmostMachine()
	{
		draggablePanel.ResetPosition();
	}
	
	public void UpdatePanelSize()
	{
		if (uiCamera == null)
		{
			uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		}
		if (mroot == null)
		{
			mroot = NGUITools.FindInParents<UIRoot>(gameObject);
		}
		if (uiCamera == null)
		{
			return;
		}

		Rect rect = uiCamera.pixelRect;

		float pixelSizeAdjustment = 1f;
		if (mroot != null)
		{
			pixelSizeAdjustment = mroot.pixelSizeAdjustment;
		}

		float clipWidth = rect.width;
		float pixelHeight = rect.height;
		
		if (pixelSizeAdjustment != 1f && pixelHeight > 1f)
		{
			float newAdjustment = mroot.activeHeight / pixelHeight; 
			clipWidth *= newAdjustment;
		}
		
		Vector4 newRange = mpanel.clipRange;
		newRange.z = clipWidth;
		mpanel.clipRange = newRange;
	}
}
