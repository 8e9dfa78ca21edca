/*
 * Enlarges the goal and shows a wall for fever mode. FeverMode sets a fixed scale once, and it
 * stays until Reset snaps the goal back. Restoration eases back to the saved scale over about a
 * sixth of a second and then hides the wall.
 */
using UnityEngine;
using System.Collections;

public class SoccerFevermodeGoalpost : MonoBehaviourObject
{
    public GameObject objectFeverWall;

    private bool bFevermode;

    private Vector3 m_goalposScale;


    void Start()
    {
        m_goalposScale = this._transform.localScale;
    }

    public void FeverMode()
    {
        if (!bFevermode)
        {
            bFevermode = true;
            _transform.localScale = new Vector3(2.3f, 2.5f, 1f);
            objectFeverWall.SetActive(true);
        }
    }

    public void Reset()
    {
        if (bFevermode)
        {
            bFevermode = false;
            this._transform.localScale = m_goalposScale;
            objectFeverWall.SetActive(false);
        }
    }

    public void Restoration()
    {
        StartCoroutine(CoDecrease());
    }

    /// <summary>
    /// bFevermode stays set here, so a later FeverMode call does nothing until Reset runs.
    /// </summary>
    private IEnumerator CoDecrease()
    {
        float value = 0f;
        Vector3 saveScale = this._transform.localScale;

        do
        {
            value += Time.deltaTime * 6f;
            _transform.localScale = Vector3.Lerp(saveScale, m_goalposScale, IngameUtility.easeOutCirc(0f, 1f, value));
            yield return null;
        }
        while (value < 1.0f);

        objectFeverWall.SetActive(false);
    }
}
