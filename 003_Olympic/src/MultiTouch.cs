/*
 * Turns the current touches from Unity's Input into pixel positions, 0 to 1 screen positions and
 * their averages. Every property starts from MultiTouchPos, which checks IsPress from InputHelper.
 * When IsPress is false it returns a single zero vector, so the averages then give zero too. The
 * two static lists are reused buffers, cleared on each read, and each call returns a fresh array
 * copied from them.
 */
using System.Collections.Generic;
using UnityEngine;

public class MultiTouch : InputHelper {
    public static List<Vector3> touchList = new List<Vector3> ();
    public static List<Vector3> touchList01 = new List<Vector3> ();

    /// <summary>
    /// 멀티터치 좌표 목록
    /// </summary>
    public static Vector3[] MultiTouchPos {
        get {
            touchList.Clear ();
            if (!IsPress) {
                touchList.Add (Vector3.zero);
                return touchList.ToArray ();
            }
            for (int i = 0; i < Input.touchCount; i++) {
                touchList.Add (Input.touches [i].position);
            }
            return touchList.ToArray ();
        }
    }
    /// <summary>
    /// 멀티터치 좌표 목록 - 0~1 비율 벡터
    /// </summary>
    public static Vector3[] MultiTouchPos01 {
        get {
            touchList01.Clear ();
            Vector3[] vList = MultiTouchPos;
            for (int i = 0; i < vList.Length; i++) {
                Vector3 v = vList [i];
                // Dividing by the screen size maps pixels to 0 to 1; for example, (960, 540) on a
                // 1920×1080 screen becomes (0.5, 0.5), and z is left unchanged.
                v.x = v.x / Screen.width;
                v.y = v.y / Screen.height;
                touchList01.Add (v);
            }
            return touchList01.ToArray ();
        }
    }
    /// <summary>
    /// 멀티터치 좌표 평균
    /// </summary>
    public static Vector3 MultiTouchPosAverage {
        get {
            Vector3[] vList = MultiTouchPos;
            if (vList.Length == 0)
                return Vector3.zero;
            Vector3 v = Vector3.zero;
            for (int i = 0; i < vList.Length; i++) {
                v += vList [i];
            }
            // This is the mean of each component; for example, touches at (100, 200) and (300,
            // 400) give (200, 300).
            v /= vList.Length;
            return v;
        }
    }
    /// <summary>
    /// 멀티터치 좌표 평균 - 0~1 비율
    /// </summary>
    public static Vector3 MultiTouchPos01Average {
        get {
            Vector3[] vList = MultiTouchPos01;
            if (vList.Length == 0)
                return Vector3.zero;
            Vector3 v = Vector3.zero;
            for (int i = 0; i < vList.Length; i++) {
                v += vList [i];
            }
            v /= vList.Length;
            return v;
        }
    }

}
