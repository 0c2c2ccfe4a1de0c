/*
 * Shows or hides the carousel's left and right scroll arrows each frame from the on-screen x of
 * the first and last items. ScrollLeft and ScrollRight spring the panel by scrollAmount in the
 * matching direction.
 */
using UnityEngine;

public class MenuCarouselScrollArrows1 : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;
	public Camera cam;
	public UIButton leftButton;
	public UIButton rightButton;
	public UITweener left;
	public UITweener right;
	public UISprite firstItem;
	public UISprite lastItem;
	public int scrollAmount = 500;
	
	/// <summary>
	/// Both flags start true so that Init's showLeft(false) really hides the left arrow, while
	/// showRight(true) changes nothing.
	/// </summary>
	private bool showingLeft = true;
	private bool showingRight = true;
	
	public void Start()
	{
		// Init runs 0.01 seconds after Start instead of in Start itself.
		base.Invoke("Init", 0.01f);
	}
	
	public void Init()
	{
		showLeft(false);
		showRight(true);
	}
	
	public void Update()
	{
		Vector3 firstCornerScreen = cam.WorldToScreenPoint(firstItem.transform.position);
		Vector3 lastCornerScreen = cam.WorldToScreenPoint(lastItem.transform.position);
		// The left arrow appears once the first item's screen x passes left of 0 by more than its
		// local x scale. Pixel positions are compared with a scale value.
		if (firstCornerScreen.x <= 0 - firstItem.transform.localScale.x)
		{
			showLeft(true);
		}
		else
		{
			showLeft(false);
		}
		
		// The right arrow stays shown while the last item sits within its local x scale of the
		// right edge or beyond it.
		if (lastCornerScreen.x >= Screen.width - lastItem.transform.localScale.x)
		{
			showRight(true);
		}
		else
		{
			showRight(false);
		}
	}
	
	public void showLeft(bool state)
	{
		// Changes only on a state change, so the tween is not restarted every frame.
		if (showingLeft != state)
		{
			showingLeft = state;
			leftButton.isEnabled = state;
			left.Play(state);
		}
	}
	
	public void showRight(bool state)
	{
		if (showingRight != state)
		{
			showingRight = state;
			rightButton.isEnabled = state;
			right.Play(state);
		}
	}
	
	public void ScrollLeft() {
		SpringPanel.Begin(draggablePanel.gameObject, new Vector3(draggablePanel.transform.localPosition.x + scrollAmount, draggablePanel.transform.localPosition.y, 0), 8f);
	}
	
	public void ScrollRight() {
		SpringPanel.Begin(draggablePanel.gameObject, new Vector3(draggablePanel.transform.localPosition.x - scrollAmount, draggablePanel.transform.localPosition.y, 0), 8f);
	}
}
