/*
 * Plays a short intro shot with this camera. Play enables the camera and picks a start point
 * beyond the target, on the line from the player through the target. CoMove eases the camera from
 * that point to the player position over about two seconds. It then waits one second, calls the
 * callback and disables the camera again.
 */
using UnityEngine;
using System.Collections;

public class ArcheryActionCamera : IngameCamera
{
    private System.Action onPlayGame = null;

    protected override void DoInit()
    {
    }

    public void Play(Vector3 _tragetPosition, Vector3 _palyerPosition, System.Action _onPlayGame)
    {
        GetComponent<Camera>().enabled = true;

        onPlayGame = _onPlayGame;
        Vector3 direction = (_palyerPosition - _tragetPosition).normalized;

        // Scales the unit direction so that its z component is exactly 2, which places the start
        // point 2 units past the target along z.
        direction *= (2f / direction.z);

        StartCoroutine(CoMove(_tragetPosition - direction, _palyerPosition));
    }

    private IEnumerator CoMove(Vector3 _tragetPosition, Vector3 _palyerPosition)
    {
        float value = 0f;
        while (value < 1f)
        {
            // Progress rises 0.5 per second, so the eased move takes about two seconds, depending
            // on frame timing.
            value += Time.deltaTime * 0.5f;
            _position = Vector3.Lerp(_tragetPosition, _palyerPosition, IngameUtility.easeInOutCubic(0f, 1f, value));
            yield return null;
        }

        yield return new WaitForSeconds(1f);

        if (onPlayGame != null)
        {
            onPlayGame();
        }

        // The camera is turned off only after the callback has run, so the callback runs while
        // this camera is still rendering.
        GetComponent<Camera>().enabled = false;
    }
}
