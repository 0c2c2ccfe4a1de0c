/*
 * Holds a reference to the camera that draws its items.
 */
using UnityEngine;

public class MachineCamHolder : MonoBehaviour {

	public Camera cameraThatDrawsItems;

}
