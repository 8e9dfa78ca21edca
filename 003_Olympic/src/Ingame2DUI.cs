/*
 * Abstract base for in-game 2D UI components, each supplying its own Init.
 */
using UnityEngine;

public abstract class Ingame2DUI : MonoBehaviour
{
    public abstract void Init();

}
