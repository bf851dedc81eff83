/*
 * Abstract MonoBehaviour base; each subclass supplies a read-only Selectable through
 * defaultSelectable.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class VariableDefaultSelectable : MonoBehaviour
{
    public abstract Selectable defaultSelectable
    {
        get;
    }
}
