using UnityEngine;

/// <summary>
/// Copies the chosen axes of the target's position every frame, in edit mode as well as in play
/// mode.
/// </summary>
[ExecuteInEditMode]
public class MatchPosition : MonoBehaviour {

    public Transform target;
    public bool isLocal;

    public bool x;
    public bool y;
    public bool z;

    void Update()
    {
        // Axes that are not selected keep their own value.
        if (target == null) return;

        if (isLocal)
        {
            // Local mode copies local coordinates, which line up only when both objects have
            // matching parents.
            transform.localPosition = new Vector3(x ? target.transform.localPosition.x : transform.localPosition.x,
                                    y ? target.transform.localPosition.y : transform.localPosition.y,
                                    z ? target.transform.localPosition.z : transform.localPosition.z);
        }
        else
        {
            transform.position = new Vector3(x ? target.transform.position.x : transform.position.x,
                                    y ? target.transform.position.y : transform.position.y,
                                    z ? target.transform.position.z : transform.position.z);
        }
    }
}
