/*
 * Each frame, in edit mode as well as in play, copies the selected axes of target's position onto
 * this transform. It uses local or world coordinates according to isLocal. Unselected axes keep
 * their value, and nothing happens without a target.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MatchPosition : MonoBehaviour {

    public Transform target;
    public bool isLocal;

    public bool x;
    public bool y;
    public bool z;

    void Update()
    {
        if (target == null) return;

        // Local mode copies raw local coordinates, so positions match on screen only when both
        // transforms share equivalent parent spaces.
        if (isLocal)
        {
            transform.localPosition = new Vector3(x ? target.localPosition.x : transform.localPosition.x,
                                    y ? target.localPosition.y : transform.localPosition.y,
                                    z ? target.localPosition.z : transform.localPosition.z);
        }
        else
        {
            transform.position = new Vector3(x ? target.position.x : transform.position.x,
                                    y ? target.position.y : transform.position.y,
                                    z ? target.position.z : transform.position.z);
        }
    }
}
