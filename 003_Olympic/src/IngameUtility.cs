// In-game helpers shared by the sports and the HUD: coroutine delays, easing, camera and screen
// conversions, animation and audio shortcuts, small geometry, and the effect/timer types nested
// below. Written from the callers in this project.

using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public static class IngameUtility
{
    //======================================================================
    // Coroutines and small general helpers

    /// <summary>
    /// Runs function after delayTime seconds (scaled time). A zero delay still waits one frame, so a
    /// state change asked for inside a state handler runs after that handler returns.
    /// </summary>
    public static IEnumerator DelayCall(Action function, float delayTime)
    {
        if (delayTime > 0.0f)
        {
            yield return new WaitForSeconds(delayTime);
        }
        else
        {
            yield return null;
        }

        if (function != null)
        {
            function();
        }
    }

    /// <summary>
    /// Empties a StringBuilder so it can be reused without a new allocation.
    /// </summary>
    public static void Clear(StringBuilder builder)
    {
        if (builder != null)
        {
            builder.Length = 0;
        }
    }

    /// <summary>
    /// Sets every object of the array active or inactive; null entries are skipped.
    /// </summary>
    public static void SetActive(GameObject[] objects, bool isActive)
    {
        if (objects == null)
        {
            return;
        }

        for (int i = 0; i < objects.Length; ++i)
        {
            if (objects[i] != null)
            {
                objects[i].SetActive(isActive);
            }
        }
    }

    /// <summary>
    /// "ffffff" or "ffffff80" (an optional leading '#') to a Color; a missing alpha is opaque.
    /// </summary>
    public static Color HexToColor(string hex)
    {
        hex = hex.TrimStart('#');

        byte r = Convert.ToByte(hex.Substring(0, 2), 16);
        byte g = Convert.ToByte(hex.Substring(2, 2), 16);
        byte b = Convert.ToByte(hex.Substring(4, 2), 16);
        byte a = hex.Length >= 8 ? Convert.ToByte(hex.Substring(6, 2), 16) : (byte)255;

        return new Color(r / 255.0f, g / 255.0f, b / 255.0f, a / 255.0f);
    }

    private const string NameConsonants = "bcdfghjklmnprstvwz";
    private const string NameVowels = "aeiou";

    /// <summary>
    /// A pronounceable random name of the given length for a CPU player, consonants and vowels in
    /// turn, capitalised (e.g. "Tamiko").
    /// </summary>
    public static string RandName(int length)
    {
        StringBuilder builder = new StringBuilder(length);
        bool isConsonant = UnityEngine.Random.value < 0.5f;

        for (int i = 0; i < length; ++i)
        {
            string letters = isConsonant ? NameConsonants : NameVowels;
            char letter = letters[UnityEngine.Random.Range(0, letters.Length)];
            builder.Append(i == 0 ? char.ToUpperInvariant(letter) : letter);
            isConsonant = !isConsonant;
        }

        return builder.ToString();
    }

    /// <summary>
    /// A random number in [minNumber, minNumber + rangeNumber) that is not in usedNumbers, or -1
    /// when every number of the range is used.
    /// </summary>
    public static int FindFreeNumber(int[] usedNumbers, int minNumber, int rangeNumber)
    {
        List<int> freeNumbers = new List<int>();
        for (int number = minNumber; number < minNumber + rangeNumber; ++number)
        {
            if (usedNumbers == null || Array.IndexOf(usedNumbers, number) < 0)
            {
                freeNumbers.Add(number);
            }
        }

        if (freeNumbers.Count == 0)
        {
            return -1;
        }

        return freeNumbers[UnityEngine.Random.Range(0, freeNumbers.Count)];
    }

    /// <summary>
    /// -1, 0 or 1 (unlike Mathf.Sign, zero gives 0, so a tie compares as a tie).
    /// </summary>
    public static int Sign(float value)
    {
        if (value > 0.0f)
        {
            return 1;
        }

        return value < 0.0f ? -1 : 0;
    }

    public static int Sign(int value)
    {
        if (value > 0)
        {
            return 1;
        }

        return value < 0 ? -1 : 0;
    }

    /// <summary>
    /// Where value lies between from and to, clamped to 0..1 (from may be larger than to).
    /// </summary>
    public static float GetRatio01(float from, float to, float value)
    {
        return Mathf.InverseLerp(from, to, value);
    }

    /// <summary>
    /// Maps value from the range inFrom..inTo onto outFrom..outTo, clamped to the output range.
    /// </summary>
    public static float Liner(float inFrom, float inTo, float value, float outFrom, float outTo)
    {
        return Mathf.Lerp(outFrom, outTo, GetRatio01(inFrom, inTo, value));
    }

    /// <summary>
    /// An angle in degrees mapped into (-180, 180], e.g. a camera yaw of 350 becomes -10.
    /// </summary>
    public static float getAngle(float angle)
    {
        return TennisMath.NormalizeAngle(angle);
    }

    /// <summary>
    /// Adds add to an angle and keeps the result in (-180, 180].
    /// </summary>
    public static float AddValue(float angle, float add)
    {
        return TennisMath.NormalizeAngle(angle + add);
    }

    //======================================================================
    // Easing: f(from, to, t) with t in 0..1 (Penner's equations)

    public static float linear(float start, float end, float value)
    {
        return Mathf.Lerp(start, end, value);
    }

    public static float easeInQuad(float start, float end, float value)
    {
        end -= start;
        return end * value * value + start;
    }

    public static float easeOutQuad(float start, float end, float value)
    {
        end -= start;
        return -end * value * (value - 2.0f) + start;
    }

    public static float easeInCubic(float start, float end, float value)
    {
        end -= start;
        return end * value * value * value + start;
    }

    public static float easeOutCubic(float start, float end, float value)
    {
        value--;
        end -= start;
        return end * (value * value * value + 1.0f) + start;
    }

    public static float easeInOutCubic(float start, float end, float value)
    {
        value /= 0.5f;
        end -= start;
        if (value < 1.0f)
        {
            return end * 0.5f * value * value * value + start;
        }

        value -= 2.0f;
        return end * 0.5f * (value * value * value + 2.0f) + start;
    }

    public static float easeOutQuart(float start, float end, float value)
    {
        value--;
        end -= start;
        return -end * (value * value * value * value - 1.0f) + start;
    }

    public static float easeInQuint(float start, float end, float value)
    {
        end -= start;
        return end * value * value * value * value * value + start;
    }

    public static float easeOutQuint(float start, float end, float value)
    {
        value--;
        end -= start;
        return end * (value * value * value * value * value + 1.0f) + start;
    }

    public static float easeOutExpo(float start, float end, float value)
    {
        end -= start;
        return end * (-Mathf.Pow(2.0f, -10.0f * value) + 1.0f) + start;
    }

    public static float easeOutCirc(float start, float end, float value)
    {
        value--;
        end -= start;
        return end * Mathf.Sqrt(1.0f - value * value) + start;
    }

    /// <summary>
    /// Overshoots past end before settling (about 10% with the usual 1.70158).
    /// </summary>
    public static float easeOutBack(float start, float end, float value)
    {
        const float s = 1.70158f;
        end -= start;
        value -= 1.0f;
        return end * (value * value * ((s + 1.0f) * value + s) + 1.0f) + start;
    }

    public static float easeInElastic(float start, float end, float value)
    {
        end -= start;

        if (value <= 0.0f)
        {
            return start;
        }

        if (value >= 1.0f)
        {
            return start + end;
        }

        const float period = 0.3f;
        const float s = period / 4.0f;

        value -= 1.0f;
        return -(end * Mathf.Pow(2.0f, 10.0f * value) * Mathf.Sin((value - s) * (2.0f * Mathf.PI) / period)) + start;
    }

    //======================================================================
    // Camera and screen conversions

    /// <summary>
    /// World position to screen pixels (z = distance from the camera).
    /// </summary>
    public static Vector3 Convert3Dto2D(Vector3 worldPosition, Camera camera)
    {
        return camera.WorldToScreenPoint(worldPosition);
    }

    /// <summary>
    /// Screen pixels to a world position at depth z in front of the camera.
    /// </summary>
    public static Vector3 Convert2Dto3D(Vector3 screenPosition, Camera camera, float z = 0.0f)
    {
        return camera.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y, z));
    }

    /// <summary>
    /// The point on the camera's ray through worldPosition's screen point, distance beyond the near
    /// plane: with 0 it is where ScreenPointToRay starts, as TennisDrag records its points.
    /// </summary>
    public static Vector3 Convert3Dto2Dto3D(Vector3 worldPosition, Camera camera, float distance)
    {
        Ray ray = camera.ScreenPointToRay(camera.WorldToScreenPoint(worldPosition));
        return ray.origin + ray.direction * distance;
    }

    /// <summary>
    /// True when the ray hits a collider (within distance, on layerMask) that carries a T, e.g. a
    /// UIPlaySound button, so a touch on the HUD is not taken as a game touch.
    /// </summary>
    public static bool RaycastAllComponent2D<T>(Ray ray, float distance, int layerMask) where T : Component
    {
        RaycastHit[] hits = Physics.RaycastAll(ray, distance, layerMask);

        for (int i = 0; i < hits.Length; ++i)
        {
            if (hits[i].collider != null && hits[i].collider.GetComponent<T>() != null)
            {
                return true;
            }
        }

        return false;
    }

    //======================================================================
    // Vectors, angles and geometry

    public static Vector3 GetXZ(this Vector3 vector)
    {
        return new Vector3(vector.x, 0.0f, vector.z);
    }

    public static Vector3 GetXY(this Vector3 vector)
    {
        return new Vector3(vector.x, vector.y, 0.0f);
    }

    /// <summary>
    /// The angle mapped into (-180, 180]; the same rule as TennisMath.NormalizeAngle.
    /// </summary>
    public static float NormalizeAngle(this float angle)
    {
        return TennisMath.NormalizeAngle(angle);
    }

    /// <summary>
    /// The unsigned angle between two directions in degrees (0..180); AngleDir gives its side.
    /// </summary>
    public static float AngleBetween(Vector3 from, Vector3 to)
    {
        return Vector3.Angle(from, to);
    }

    /// <summary>
    /// 1 when targetDir turns from forward one way about up (clockwise seen from up for
    /// Vector3.up, i.e. to the right), -1 the other way, 0 when in line.
    /// </summary>
    public static float AngleDir(Vector3 forward, Vector3 targetDir, Vector3 up)
    {
        float direction = Vector3.Dot(Vector3.Cross(forward, targetDir), up);

        if (direction > 0.0f)
        {
            return 1.0f;
        }

        return direction < 0.0f ? -1.0f : 0.0f;
    }

    /// <summary>
    /// A uniformly distributed random point inside the triangle a, b, c.
    /// </summary>
    public static Vector3 GetRandomPointInTriangle(Vector3 a, Vector3 b, Vector3 c)
    {
        float r1 = UnityEngine.Random.value;
        float r2 = UnityEngine.Random.value;

        // Points past the diagonal are folded back into the triangle.
        if (r1 + r2 > 1.0f)
        {
            r1 = 1.0f - r1;
            r2 = 1.0f - r2;
        }

        return a + (b - a) * r1 + (c - a) * r2;
    }

    /// <summary>
    /// Ray against the triangle v0, v1, v2 from either side (Moller-Trumbore); intersection is the
    /// hit point in front of the ray origin.
    /// </summary>
    public static bool rayTriangleIntersect(Ray ray, Vector3 v0, Vector3 v1, Vector3 v2, out Vector3 intersection)
    {
        intersection = Vector3.zero;

        Vector3 edge1 = v1 - v0;
        Vector3 edge2 = v2 - v0;
        Vector3 p = Vector3.Cross(ray.direction, edge2);
        float det = Vector3.Dot(edge1, p);

        if (Mathf.Abs(det) < 1e-6f)
        {
            return false;
        }

        float invDet = 1.0f / det;
        Vector3 s = ray.origin - v0;
        float u = Vector3.Dot(s, p) * invDet;
        if (u < 0.0f || u > 1.0f)
        {
            return false;
        }

        Vector3 q = Vector3.Cross(s, edge1);
        float v = Vector3.Dot(ray.direction, q) * invDet;
        if (v < 0.0f || u + v > 1.0f)
        {
            return false;
        }

        float t = Vector3.Dot(edge2, q) * invDet;
        if (t < 0.0f)
        {
            return false;
        }

        intersection = ray.origin + ray.direction * t;
        return true;
    }

    /// <summary>
    /// Editor gizmo: a circle on the XZ plane around center; ratio is the part of the full turn.
    /// </summary>
    public static void DrawGizmosCircleXZ(Vector3 center, float radius, int segments = 30, float ratio = 1.0f)
    {
        if (segments <= 0)
        {
            return;
        }

        float step = (Mathf.PI * 2.0f * ratio) / segments;
        Vector3 prev = center + new Vector3(radius, 0.0f, 0.0f);

        for (int i = 1; i <= segments; ++i)
        {
            float angle = step * i;
            Vector3 next = center + new Vector3(Mathf.Cos(angle) * radius, 0.0f, Mathf.Sin(angle) * radius);
            Gizmos.DrawLine(prev, next);
            prev = next;
        }
    }

    /// <summary>
    /// Sets one axis of the position, local (the default) or world.
    /// </summary>
    public static void SetPosAxis(this Transform transform, float value, Axis axis, bool isLocal = true)
    {
        Vector3 position = isLocal ? transform.localPosition : transform.position;

        switch (axis)
        {
            case Axis.X: position.x = value; break;
            case Axis.Y: position.y = value; break;
            case Axis.Z: position.z = value; break;
        }

        if (isLocal)
        {
            transform.localPosition = position;
        }
        else
        {
            transform.position = position;
        }
    }

    public static byte[] ToByteArray(this string text)
    {
        return Utility.ToByteArray(text);
    }

    //======================================================================
    // Finding objects and components

    /// <summary>
    /// Follows the path of child names below root (each name is looked up among the descendants of
    /// the previous one, nearest first) and stores T of the last one in component.
    /// </summary>
    public static void FindComponent<T>(GameObject root, ref T component, params string[] path) where T : Component
    {
        Transform found = FindPath(root, path);
        component = found != null ? found.GetComponent<T>() : null;
    }

    /// <summary>
    /// Follows the path of child names below root, as FindComponent, and stores the object found.
    /// </summary>
    public static void FindGameObject(GameObject root, ref GameObject result, params string[] path)
    {
        Transform found = FindPath(root, path);
        result = found != null ? found.gameObject : null;
    }

    /// <summary>
    /// The descendant of root with the given name, however deep (e.g. a bone of a character), or
    /// null.
    /// </summary>
    public static GameObject FindGameObject(this GameObject root, string name)
    {
        Transform found = root != null ? FindChild(root.transform, name) : null;
        return found != null ? found.gameObject : null;
    }

    /// <summary>
    /// The first T on transform, or with searchParents on its nearest parent that has one.
    /// </summary>
    public static T Finder<T>(Transform transform, bool searchParents) where T : Component
    {
        for (Transform current = transform; current != null; current = current.parent)
        {
            T component = current.GetComponent<T>();
            if (component != null)
            {
                return component;
            }

            if (!searchParents)
            {
                break;
            }
        }

        return null;
    }

    private static Transform FindPath(GameObject root, string[] path)
    {
        if (root == null)
        {
            return null;
        }

        Transform current = root.transform;
        for (int i = 0; current != null && path != null && i < path.Length; ++i)
        {
            current = FindChild(current, path[i]);
        }

        return current;
    }

    // Breadth first, so a direct child wins over a deeper object of the same name.
    private static Transform FindChild(Transform parent, string name)
    {
        Queue<Transform> queue = new Queue<Transform>();
        queue.Enqueue(parent);

        while (queue.Count > 0)
        {
            Transform current = queue.Dequeue();
            for (int i = 0; i < current.childCount; ++i)
            {
                Transform child = current.GetChild(i);
                if (child.name == name)
                {
                    return child;
                }

                queue.Enqueue(child);
            }
        }

        return null;
    }

    //======================================================================
    // Animation

    /// <summary>
    /// The clip names of the Animation in their order on the component.
    /// </summary>
    public static void FindAnimNames(this Animation animation, ref string[] names)
    {
        List<string> list = new List<string>();

        if (animation != null)
        {
            foreach (AnimationState state in animation)
            {
                list.Add(state.name);
            }
        }

        names = list.ToArray();
    }

    /// <summary>
    /// The index-th clip of the Animation, or null.
    /// </summary>
    public static AnimationClip GetClip(Animation animation, int index)
    {
        if (animation == null)
        {
            return null;
        }

        int i = 0;
        foreach (AnimationState state in animation)
        {
            if (i == index)
            {
                return state.clip;
            }

            ++i;
        }

        return null;
    }

    /// <summary>
    /// Plays a clip from its start, or backwards from its end, blending in over fadeLength seconds
    /// (cutting in at once when fadeLength is 0).
    /// </summary>
    public static void PlayAnim(this Animation animation, string name, bool isReverse, float fadeLength)
    {
        if (animation == null || string.IsNullOrEmpty(name))
        {
            return;
        }

        AnimationState state = animation[name];
        if (state == null)
        {
            return;
        }

        state.speed = isReverse ? -1.0f : 1.0f;
        state.time = isReverse ? state.length : 0.0f;

        if (fadeLength > 0.0f)
        {
            animation.CrossFade(name, fadeLength);
        }
        else
        {
            animation.Play(name);
        }
    }

    public static void PlayAnim(this Animation animation, string[] names, int index, bool isReverse, float fadeLength)
    {
        if (names == null || index < 0 || index >= names.Length)
        {
            return;
        }

        PlayAnim(animation, names[index], isReverse, fadeLength);
    }

    /// <summary>
    /// Length in seconds of a number of frames of a clip, at the clip's frame rate.
    /// </summary>
    public static float GetFrameToTime(Animation animation, string name, float frames)
    {
        AnimationClip clip = animation != null ? animation.GetClip(name) : null;

        if (clip == null || clip.frameRate <= 0.0f)
        {
            return 0.0f;
        }

        return frames / clip.frameRate;
    }

    /// <summary>
    /// Plays the clip (unless it already plays) and waits until it has finished.
    /// </summary>
    public static IEnumerator WaitForAnimation(Animation animation, string name)
    {
        if (animation == null || string.IsNullOrEmpty(name))
        {
            yield break;
        }

        if (!animation.IsPlaying(name))
        {
            animation.Play(name);
        }

        while (animation != null && animation.IsPlaying(name))
        {
            yield return null;
        }
    }

    /// <summary>
    /// Plays the clip on the object's Animation, waits for its end, then hides the object (an outro).
    /// </summary>
    public static IEnumerator WaitForObject_Animation(GameObject target, string name)
    {
        if (target == null)
        {
            yield break;
        }

        yield return WaitForAnimation(target.GetComponent<Animation>(), name);

        if (target != null)
        {
            target.SetActive(false);
        }
    }

    //======================================================================
    // Audio

    /// <summary>
    /// True while any clip of the array is playing.
    /// </summary>
    public static bool IsPalyAudioClip(AudioClip[] clips)
    {
        if (clips == null)
        {
            return false;
        }

        for (int i = 0; i < clips.Length; ++i)
        {
            if (clips[i] != null && AudioManager.Instance.IsPlaying(clips[i]))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Plays one clip of the array, chosen at random.
    /// </summary>
    public static void PlayAudioClipRandom(AudioClip[] clips)
    {
        if (clips == null || clips.Length == 0)
        {
            return;
        }

        AudioManager.Instance.PlayAudioClip(clips[UnityEngine.Random.Range(0, clips.Length)]);
    }

    //======================================================================
    // Nested types

    public enum Axis
    {
        X,
        Y,
        Z,
    }

    /// <summary>
    /// The track of an effect that decides when the effect has finished.
    /// </summary>
    public enum UIEffectFinType
    {
        Alpha,
        Scale,
        Point,
    }

    /// <summary>
    /// The global Timer (Play(from, to, speed, loop), Update(deltaTime), Value, Value01, IsPlay,
    /// Stop) under its IngameUtility name; callers create it with new and step it themselves.
    /// </summary>
    public class Timer : global::Timer
    {
    }

    /// <summary>
    /// A running time that ignores Time.timeScale: Update adds the real time since the last call,
    /// times speed.
    /// </summary>
    public class IgnoreTimeScale
    {
        private float m_lastRealTime;
        private float m_runningTime;

        public float RunningTime
        {
            get { return m_runningTime; }
        }

        public void Reset()
        {
            m_lastRealTime = Time.realtimeSinceStartup;
            m_runningTime = 0.0f;
        }

        public void Update(float speed)
        {
            float now = Time.realtimeSinceStartup;
            m_runningTime += (now - m_lastRealTime) * speed;
            m_lastRealTime = now;
        }
    }

    /// <summary>
    /// A value that moves toward a target at a rate in units per second, optionally through an
    /// easing function; Value01 is the value within the Init range (0..1 by default).
    /// </summary>
    public class LinearValue
    {
        private float m_min = 0.0f;
        private float m_max = 1.0f;
        private float m_from;
        private float m_to;
        private float m_speed;
        private float m_progress = 1.0f;
        private float m_value;
        private Func<float, float, float, float> m_func = linear;

        public float Value
        {
            get { return m_value; }
        }

        public float Value01
        {
            get { return (m_max != m_min) ? (m_value - m_min) / (m_max - m_min) : 0.0f; }
        }

        /// <summary>
        /// Sets the range and puts the value at its start.
        /// </summary>
        public void Init(float min, float max)
        {
            m_min = min;
            m_max = max;
            m_value = m_from = m_to = min;
            m_progress = 1.0f;
        }

        /// <summary>
        /// Starts moving from the current value to target at speed units per second, or jumps
        /// there with isImmediately.
        /// </summary>
        public void Play(float target, float speed, bool isImmediately)
        {
            m_from = m_value;
            m_to = target;
            m_speed = speed;
            m_progress = 0.0f;

            if (isImmediately || m_from == m_to)
            {
                m_progress = 1.0f;
                m_value = m_to;
            }
        }

        public void SetFunc(Func<float, float, float, float> func)
        {
            m_func = func != null ? func : linear;
        }

        public void Update(float deltaTime)
        {
            if (m_progress >= 1.0f)
            {
                return;
            }

            float distance = Mathf.Abs(m_to - m_from);
            m_progress = Mathf.Clamp01(m_progress + (deltaTime * m_speed) / distance);
            m_value = m_progress >= 1.0f ? m_to : m_func(m_from, m_to, m_progress);
        }
    }

    /// <summary>
    /// A damped shake around a base position and rotation, e.g. the camera on a miss.
    /// </summary>
    public class Shaking
    {
        private Vector3 m_basePosition = Vector3.zero;
        private Quaternion m_baseRotation = Quaternion.identity;

        private Vector3 m_amplitude;
        private float m_frequency;
        private float m_duration;
        private bool m_isDamping;
        private bool m_isLoop;
        private float m_delayTime;
        private float m_time;
        private bool m_isPlay;

        public void SetBasePosition(Vector3 position)
        {
            m_basePosition = position;
        }

        public void SetBaseRotation(Quaternion rotation)
        {
            m_baseRotation = rotation;
        }

        /// <summary>
        /// Shakes by amplitude, frequency times a second, for duration seconds (again and again with
        /// isLoop), fading out with isDamping, after delayTime.
        /// </summary>
        public void Play(Vector3 amplitude, int frequency, float duration, bool isDamping, bool isLoop = false, float delayTime = 0.0f)
        {
            m_amplitude = amplitude;
            m_frequency = frequency;
            m_duration = duration;
            m_isDamping = isDamping;
            m_isLoop = isLoop;
            m_delayTime = delayTime;
            m_time = 0.0f;
            m_isPlay = duration > 0.0f;
        }

        public void Update(float deltaTime)
        {
            if (!m_isPlay)
            {
                return;
            }

            if (m_delayTime > 0.0f)
            {
                m_delayTime -= deltaTime;
                return;
            }

            m_time += deltaTime;
            if (m_time >= m_duration)
            {
                if (m_isLoop)
                {
                    m_time -= m_duration;
                }
                else
                {
                    m_isPlay = false;
                }
            }
        }

        /// <summary>
        /// The current shake, -1..1.
        /// </summary>
        private float Wave
        {
            get
            {
                if (!m_isPlay || m_delayTime > 0.0f)
                {
                    return 0.0f;
                }

                float wave = Mathf.Sin(m_time * m_frequency * Mathf.PI * 2.0f);
                return m_isDamping ? wave * (1.0f - m_time / m_duration) : wave;
            }
        }

        /// <summary>
        /// The base position plus the shake offset times scale.
        /// </summary>
        public Vector3 GetPosition(float scale)
        {
            return m_basePosition + m_amplitude * (Wave * scale);
        }

        /// <summary>
        /// The base rotation turned about axis by up to angle degrees with the shake.
        /// </summary>
        public Quaternion GetRotation(float angle, Vector3 axis)
        {
            return m_baseRotation * Quaternion.AngleAxis(Wave * angle, axis);
        }
    }

    /// <summary>
    /// Blinks an object after a hit: for time seconds it is shown and hidden blinkRate times a
    /// second. When the time is up IsPlay turns false and the object stays as it was; Stop shows it
    /// again.
    /// </summary>
    public class Invincible
    {
        public enum Type
        {
            Object,
        }

        private GameObject m_object;
        private Type m_type;
        private float m_time;
        private float m_blinkRate;
        private float m_elapsed;
        private bool m_isPlay;

        public bool IsPlay
        {
            get { return m_isPlay; }
        }

        public void SetObject(GameObject target)
        {
            m_object = target;
        }

        public void Play(float time, float blinkRate, Type type)
        {
            m_time = time;
            m_blinkRate = blinkRate;
            m_type = type;
            m_elapsed = 0.0f;
            m_isPlay = true;
        }

        public void Update(float deltaTime)
        {
            if (!m_isPlay)
            {
                return;
            }

            m_elapsed += deltaTime;
            if (m_elapsed >= m_time)
            {
                m_isPlay = false;
                return;
            }

            // Hidden on even half-periods, so the first Update right after Play hides the object.
            int halfPeriod = Mathf.FloorToInt(m_elapsed * m_blinkRate * 2.0f);
            Show(halfPeriod % 2 == 1);
        }

        public void Stop()
        {
            m_isPlay = false;
            Show(true);
        }

        private void Show(bool isShow)
        {
            if (m_type == Type.Object && m_object != null && m_object.activeSelf != isShow)
            {
                m_object.SetActive(isShow);
            }
        }
    }

    /// <summary>
    /// A value of T eased from one value to another over a time; when the time is up Value becomes
    /// the finish value and Update returns true once. T is Single, Vector2 or Vector3.
    /// </summary>
    public class UIEffectLinear<T>
    {
        private static readonly Func<T, T, float, T> s_lerp = MakeLerp();

        private T m_from;
        private T m_to;
        private T m_finish;
        private float m_duration;
        private Func<float, float, float, float> m_func;
        private float m_time;
        private bool m_isPlay;
        private T m_value;

        public T Value
        {
            get { return m_value; }
        }

        public bool IsPlay
        {
            get { return m_isPlay; }
        }

        public void Init(T from, T to, T finish, float duration, Func<float, float, float, float> func)
        {
            if (s_lerp == null)
            {
                throw new NotSupportedException("UIEffectLinear<" + typeof(T).Name + ">");
            }

            m_from = from;
            m_to = to;
            m_finish = finish;
            m_duration = duration;
            m_func = func;
            m_time = 0.0f;
            m_isPlay = false;
            m_value = from;
        }

        public void Play()
        {
            m_time = 0.0f;
            m_value = m_from;
            m_isPlay = true;
        }

        public void Stop()
        {
            m_isPlay = false;
        }

        public bool Update(float deltaTime)
        {
            if (!m_isPlay)
            {
                return false;
            }

            m_time += deltaTime;
            if (m_time >= m_duration)
            {
                m_isPlay = false;
                m_value = m_finish;
                return true;
            }

            float t = m_time / m_duration;
            m_value = s_lerp(m_from, m_to, m_func != null ? m_func(0.0f, 1.0f, t) : t);
            return false;
        }

        // Unclamped, so an overshooting ease (easeOutBack) goes past the end value.
        private static Func<T, T, float, T> MakeLerp()
        {
            object lerp = null;

            if (typeof(T) == typeof(float))
            {
                lerp = (Func<float, float, float, float>)((a, b, t) => a + (b - a) * t);
            }
            else if (typeof(T) == typeof(Vector2))
            {
                lerp = (Func<Vector2, Vector2, float, Vector2>)((a, b, t) => a + (b - a) * t);
            }
            else if (typeof(T) == typeof(Vector3))
            {
                lerp = (Func<Vector3, Vector3, float, Vector3>)((a, b, t) => a + (b - a) * t);
            }

            return (Func<T, T, float, T>)lerp;
        }
    }

    /// <summary>
    /// The timed tracks of a sprite effect (alpha and scale), each eased from one value to another
    /// over a time. Update returns true when the track chosen with SetFinishType ends. The callers
    /// link no sprite, so the tracks only keep the time.
    /// </summary>
    public class UIEffectSprite<T>
    {
        private readonly UIEffectLinear<float>[] m_tracks =
        {
            new UIEffectLinear<float>(), new UIEffectLinear<float>(), new UIEffectLinear<float>(),
        };
        private readonly bool[] m_isSet = new bool[3];
        private UIEffectFinType m_finishType = UIEffectFinType.Alpha;

        /// <summary>
        /// Fades from one alpha to another over time seconds; max is the full alpha (1).
        /// </summary>
        public void SetAlpha(float from, float to, float max, float time, Func<float, float, float, float> func)
        {
            Set(UIEffectFinType.Alpha, from, to, max, time, func);
        }

        public void SetFinishType(UIEffectFinType finishType)
        {
            m_finishType = finishType;
        }

        public void Clear(UIEffectFinType type)
        {
            m_isSet[(int)type] = false;
            m_tracks[(int)type].Stop();
        }

        public void Play()
        {
            for (int i = 0; i < m_tracks.Length; ++i)
            {
                if (m_isSet[i])
                {
                    m_tracks[i].Play();
                }
            }
        }

        public bool Update(float deltaTime)
        {
            bool isFinish = false;

            for (int i = 0; i < m_tracks.Length; ++i)
            {
                if (m_isSet[i] && m_tracks[i].Update(deltaTime) && i == (int)m_finishType)
                {
                    isFinish = true;
                }
            }

            return isFinish;
        }

        private void Set(UIEffectFinType type, float from, float to, float max, float time, Func<float, float, float, float> func)
        {
            m_tracks[(int)type].Init(from / max, to / max, to / max, time, func);
            m_isSet[(int)type] = true;
        }
    }

    /// <summary>
    /// Fills an experience slider from one point value to another over a time. max is the points of
    /// one level; with isLevelUp the bar wraps and the level label counts up each time it passes
    /// max. The info label shows the fill in percent, or the points with isPoint.
    /// </summary>
    public class UIEffectExpSlider
    {
        private readonly UIEffectLinear<float> m_point = new UIEffectLinear<float>();
        private UIEffectFinType m_finishType = UIEffectFinType.Point;

        private UISlider m_slider;
        private UILabel m_labelInfo;
        private bool m_isPoint;
        private UILabel m_labelLevel;
        private int m_level;

        private float m_max = 1.0f;
        private bool m_isLevelUp;

        public void SetFinishType(UIEffectFinType finishType)
        {
            m_finishType = finishType;
        }

        public void SetLink(ref UISlider slider)
        {
            m_slider = slider;
        }

        public void SetInfo(ref UILabel label, bool isPoint)
        {
            m_labelInfo = label;
            m_isPoint = isPoint;
        }

        public void SetLevel(ref UILabel label, int level)
        {
            m_labelLevel = label;
            m_level = level;
            ShowLevel(0);
        }

        public void SetPoint(float from, float to, float max, float time, Func<float, float, float, float> func, bool isLevelUp)
        {
            m_max = max;
            m_isLevelUp = isLevelUp;
            m_point.Init(from, to, to, time, func);
            m_point.Play();
        }

        /// <summary>
        /// Advances the fill; isSkip jumps to its end. True on the step that ends the Point track.
        /// </summary>
        public bool Update(float deltaTime, bool isSkip)
        {
            if (!m_point.IsPlay)
            {
                return false;
            }

            bool isEnd = m_point.Update(isSkip ? float.MaxValue : deltaTime);

            float point = m_point.Value;
            float ratio = m_max != 0.0f ? point / m_max : 0.0f;
            int levelUps = 0;

            if (m_isLevelUp)
            {
                levelUps = Mathf.Max(0, Mathf.FloorToInt(ratio));
                ratio -= levelUps;
            }

            ratio = Mathf.Clamp01(ratio);

            if (m_slider != null)
            {
                m_slider.value = ratio;
            }

            if (m_labelInfo != null)
            {
                m_labelInfo.text = m_isPoint ? string.Format("{0:0}/{1:0}", point, m_max) : string.Format("{0:0}%", ratio * 100.0f);
            }

            ShowLevel(levelUps);

            return isEnd && m_finishType == UIEffectFinType.Point;
        }

        private void ShowLevel(int levelUps)
        {
            if (m_labelLevel != null)
            {
                m_labelLevel.text = (m_level + levelUps).ToString();
            }
        }
    }
}
