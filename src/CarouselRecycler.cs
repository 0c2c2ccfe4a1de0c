using UnityEngine;

/// <summary>
/// The lobby carousel's node recycler: ready once started, and moves a node to the left-side spot.
/// </summary>
public class CarouselRecycler : MonoBehaviour
{
	static CarouselRecycler instance;
	public Transform leftSideSpot;

	public static CarouselRecycler Instance()
	{
		return instance;
	}

	public bool IsReady { get; private set; }

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		IsReady = true;
	}

	public void ForceExistingNodeToLeftSideSpot(GameObject node)
	{
		node.transform.position = leftSideSpot.position;
	}
}
