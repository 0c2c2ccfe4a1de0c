using UnityEngine;

/// <summary>
/// The older lobby state manager; MachineButton still prefers its camera when it is in the scene.
/// </summary>
public class MachineStateManager : MonoSingleton<MachineStateManager>
{
	public Camera viewingCamera;
}
