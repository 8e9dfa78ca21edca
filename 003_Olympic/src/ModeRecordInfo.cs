/*
 * Declares an empty class with no fields, properties or methods.
 */
using UnityEngine;

using Olympic.Common;

public class ModeRecordInfo
{
	
}
