using UnityEngine;

/// <summary>
/// The look of the archer's equipped gear on an arrow. ArcheryArrow keeps a reference for its
/// subclasses; the equipped wing texture itself is applied by ArcheryArrow.InitEquipment.
/// </summary>
public class ArcheryEquipment : MonoBehaviour
{
}
