/*
 * Component deriving from MonoBehaviourObject with no members of its own.
 */
using UnityEngine;

public class UIIngameCharInfo : MonoBehaviourObject
{

}
