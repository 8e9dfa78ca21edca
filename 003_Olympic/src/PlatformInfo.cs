/*
 * A Unity component whose empty Start and Update give it no behavior.
 */
using UnityEngine;

public class PlatformInfo : MonoBehaviour 
{
    #region private

    #endregion

    #region Instance

    void Start()
    {
    }
    void Update()
    {

    }

    #endregion
}
