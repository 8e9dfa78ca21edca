/*
 * Animation-event receivers: each runs its assigned callback once and then clears it, so callers
 * must reassign it before every event.
 */
using UnityEngine;
using System;

public class TennisCharEvent : MonoBehaviour {

  public Action onEventServe;
  public Action onEventShot;
  public Action onEventNext;

  void OnServe() { if (onEventServe != null) { onEventServe(); onEventServe = null; } }
  void OnShot() { if (onEventShot != null) { onEventShot(); onEventShot = null; } }
  void OnNext() { if (onEventNext != null) { onEventNext(); onEventNext = null; } }
}
