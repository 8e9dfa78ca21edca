/*
 * Table-tennis 2D UI whose Init override does nothing.
 */
using UnityEngine;

public class TableUI : Ingame2DUI {
	public override void Init() {
	}
}
