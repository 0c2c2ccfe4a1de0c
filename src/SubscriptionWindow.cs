using UnityEngine;

/// <summary>
/// The subscription offer window (with its "no thanks" discount step).
/// </summary>
public class SubscriptionWindow : MonoBehaviour
{
}
