/*
 * Lazily created singleton registry that maps string keys to a transform, the camera found for it,
 * and the transform's position when it was registered. AddPos, or CreatePosInfo directly, adds a
 * key or refreshes an existing one. GetTrans returns the stored transform, and GetPos returns
 * either its local position or its world position converted through a camera. m_lastCamera is
 * shared by all entries: it holds the most recent non-null camera found during registration and is
 * used by GetPos for entries that have no camera of their own.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPositionManager
{
    private static UIPositionManager m_instance;

    private Camera m_lastCamera;

    public class PosInfo
    {
        public Camera camera;
        public Transform trans;
        public Vector3 lastPos;
    }

    public static UIPositionManager Instance
    {
        get
        {
            // Created on first access as a plain object, not a Unity component.
            if (m_instance == null)
                m_instance = new UIPositionManager();

            return m_instance;
        }
    }

    private Dictionary<string, PosInfo> m_dictPos = new Dictionary<string, PosInfo>();

    public static void AddPos(string key, Transform transform)
    {
        Instance.CreatePosInfo(key, transform);
    }

    public void CreatePosInfo(string key, Transform transform)
    {
        if (m_dictPos.ContainsKey(key) == false)
            m_dictPos.Add(key, new PosInfo());

        PosInfo posInfo = null;

        if (m_dictPos.TryGetValue(key, out posInfo) == true)
        {
            // Registering a key again overwrites all three fields. If no camera is found, this
            // entry's camera becomes null, but m_lastCamera keeps its earlier value.
            posInfo.camera = IngameUtility.Finder<Camera>(transform, true);

            if (posInfo.camera != null)
            {
                m_lastCamera = posInfo.camera;
            }

            posInfo.trans = transform;

            posInfo.lastPos = transform.position;
        }
    }

    public Transform GetTrans(string key)
    {
        if (!m_dictPos.ContainsKey(key))
            return null;

        PosInfo posInfo = null;

        if (m_dictPos.TryGetValue(key, out posInfo) == true)
        {
            return posInfo.trans;
        }

        return null;
    }

    public Vector2 GetPos(string key, bool isLocal)
    {
        if (m_dictPos.ContainsKey(key) == false)
            return Vector2.zero;

        PosInfo posInfo = null;

        if (m_dictPos.TryGetValue(key, out posInfo) == true)
        {
            if (isLocal == true)
            {
                // The local position is a Vector3, and returning it as a Vector2 drops z.
                return posInfo.trans.localPosition;
            }
            else
            {
                // If the transform has been destroyed, Unity's null comparison is true, so the
                // position saved at registration is used. If neither the entry nor m_lastCamera
                // has a camera, reading nearClipPlane throws.
                Camera _camera = posInfo.camera == null ? m_lastCamera : posInfo.camera;
                Vector3 _worldPos = posInfo.trans == null ? posInfo.lastPos : posInfo.trans.position;

                return IngameUtility.Convert3Dto2Dto3D(_worldPos, _camera, _camera.nearClipPlane);
            }
        }

        return Vector2.zero;
    }
}
