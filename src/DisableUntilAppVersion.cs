/*
 * Stores a combined app version number as an inspector-set field.
 */
using UnityEngine;

public class DisableUntilAppVersion : MonoBehaviour
{
    [Tooltip("Compares against the two digit version number for the app so 2.1 == 21 etc")]
    public int combinedVersionNumberToShow;
}
