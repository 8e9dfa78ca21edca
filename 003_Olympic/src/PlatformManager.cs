/*
 * Holds four protected id and URL strings for subclasses; nothing here sets them.
 */
using UnityEngine;

public class PlatformManager
{
    protected string m_bundleId;
    protected string m_supportMailUrl;
    protected string m_writeReviewUrl;
    protected string m_versionErrorUrl;

}
