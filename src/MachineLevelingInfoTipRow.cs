/*
 * Holds the two labels one tip row fills: the level number and its bonus.
 */
using UnityEngine;

public class MachineLevelingInfoTipRow : MonoBehaviour
{
    public UILabel levelNumber;
    public UILabel levelCollectValue;
}
