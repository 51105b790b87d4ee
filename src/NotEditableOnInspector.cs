/*
 * Marker attribute with no members, placed on fields such as saveVersion.
 */
using UnityEngine;

public class NotEditableOnInspector : PropertyAttribute
{
}
