/*
 * Clay-shooting 2D in-game UI whose Init performs no setup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClayUI : Ingame2DUI {
    public override void Init()
    {

    }
}
