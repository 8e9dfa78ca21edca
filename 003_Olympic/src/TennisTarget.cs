/*
 * Places and animates a target on court B for the current round. OnPlayGame reads a preset, chosen
 * from the round and the level manager's start index, to set the hit allowance and size, then
 * places the target at a random point. Hit raycasts a landing point against the Water layer,
 * counts a hit and starts a blink. When the blink ends, LateUpdate resizes and moves the target
 * for the next hit, or hides it once the allowance is used up. A counter object bobs above the
 * target and shows the remaining hits through swapped textures.
 */
using UnityEngine;
using System.Collections.Generic;

public class TennisTarget : MonoBehaviour
{
#region definition...
	[System.Serializable]
	public class Round
	{
		public List<float>	size;					// 히트 강도 별 크기
	}
#endregion

#region singleton

	/// <summary>
	/// Assigned in Awake, so it stays null until a TennisTarget has woken.
	/// </summary>
	private static TennisTarget	m_instance;
	public static TennisTarget	Instance
	{ 
		get 
		{ 
			return m_instance; 
		}
	}

    /// <summary>
    /// Size presets, one per round. A round uses the preset at Round - 1 plus TennisLevelManager's
    /// start index, clamped into this list.
    /// </summary>
    public List<Round>          listRound           = new List<Round>();

#endregion

#region variables...
	public	GameObject	target;					// target object
	public	GameObject	targetCount;			// 남은 횟수, token 으로 돌아감
	public	MeshFilter	meshFilter;				// meshfilter
	public	MeshRenderer meshRenderer;			// meshrenderer
	public	AudioClip	audioHit;				// hit clip

	public	float		width;					// mesh width
	public	float		height;					// mesh height

	/// <summary>
	/// texQuad and texCount are indexed together by the remaining count minus one, clamped to
	/// texQuad, so texCount needs at least as many entries as texQuad.
	/// </summary>
	public  Texture[]	texQuad;				// texture
	public  Texture[]	texCount;

    CommonDefine.TournamentType m_gameType;

	Vector3				m_position;				// 초기 위치
	Vector3				m_scale;				// 초기 크기
	Material			m_material;				// material instance
	Material			m_materialCount;		// material instance

	/// <summary>
	/// Blink played on the target after a hit. While it runs, the target waits to be moved.
	/// </summary>
	IngameUtility.Invincible	m_invicible		= new IngameUtility.Invincible();
	IngameUtility.Timer			m_timer			= new IngameUtility.Timer();

	int					m_hitCount;				// 현재 라운드 hit 수
	int					m_hitNumber;			// 가능 hit 수

#endregion

#region public function

    /// <summary>
    /// True once the hit allowance for the round is used up. With an allowance of 0 it is true from
    /// the start.
    /// </summary>
    public bool CantReturn
    {
        get 
        { 
            return (m_hitCount >= m_hitNumber);
        }
    }

    /// <summary>
    /// Never negative: an allowance of 3 with 5 hits counted gives 0.
    /// </summary>
    public int RemainCount
    {
        get
        {
            return Mathf.Clamp(m_hitNumber - m_hitCount, 0, m_hitNumber);
        }
    }

#endregion

#region unity function

	// Use this for initialization

	void Awake()
	{
		m_instance		= this;
		
		// The quad mesh is built before the transform and materials are read. Reading .material
		// gives per-renderer material instances, so the texture swaps affect only these renderers.
		MakeQuad(width, height);

		m_position		= target.transform.position;
		m_scale			= target.transform.localScale;
		m_material		= meshRenderer.material;
        MeshRenderer cRenderer = targetCount.GetComponent<MeshRenderer>();
		m_materialCount = cRenderer.material;
	}

	void Start()
	{
		// The target resets at every ready phase and reappears at every play phase.
		TennisMainGame.Instance.AddEvent_Begin(GameBase.GameState.Ready, OnReadyGame);
		TennisMainGame.Instance.AddEvent_Begin(GameBase.GameState.Play, OnPlayGame);

		// Looping timer whose Value01 drives the counter's bob in LateUpdate.
		m_timer.Play(0f, 1f, 1f, true);
	}

	 void LateUpdate()
	{
		// When the hit blink finishes, the target is resized for the next hit, moved to a new
		// random point and given an updated counter. It is then hidden if no hits remain, or
		// otherwise made live again by stopping the blink.
		if (m_invicible.IsPlay)
		{
			m_invicible.Update(Time.deltaTime);
			if (false == m_invicible.IsPlay)
			{
                // Round - 1 turns the 1-based Round from TennisMainGame's ready phase into a
                // zero-based round index.
                var newScale = GetSize(TennisGameSystem.Instance.Round - 1, m_hitCount);
				var newSize = new Vector3(width, 0f, height) * newScale;
				target.transform.position	= TennisCourtInformation.Instance.GetRandomTargetPoint(TennisDefine.CourtType.B, newSize);
				// Lifted 0.01 units so the quad sits just above the court surface.
				target.transform.position	+= Vector3.up * 0.01f;
				target.transform.localScale = m_scale * newScale;

				targetCount.transform.position = target.transform.position + (Vector3.up * 0.45f);

				SetRemainCount(RemainCount);

                if (CantReturn)
                {
                    target.SetActive(false);
                    targetCount.SetActive(false);
                }
                else
                {
                    m_invicible.Stop();
                }
			}
		}

		if (targetCount.activeSelf)
		{
			// The bob speeds up as hits run out: Lerp goes from 3 with none left to 1 with all
			// left. For example, 1 of 3 left gives about 2.33.
			float t = Mathf.Lerp(3f, 1f, (float)RemainCount / (float)m_hitNumber);
			m_timer.Update(Time.deltaTime * t);
			Vector3 pos	= (target.transform.position + Vector3.up * 0.45f);
			// sin(PI * Value01) runs from 0 to 1 and back, so the counter rises up to 0.1 units
			// above its 0.45 offset.
			pos	+= Vector3.up * 0.1f * Mathf.Sin(Mathf.PI * m_timer.Value01);
			targetCount.transform.position = pos;
		}
	}

	void OnReadyGame()
	{
		// Restores the starting position and scale, hides both objects and clears the hit count,
		// so each point starts from the first size.
		m_invicible.Stop();

		target.transform.position	= m_position;
		target.transform.localScale = m_scale;

		target.SetActive(false);

		targetCount.transform.position = target.transform.position + (Vector3.up * 0.45f);

		targetCount.SetActive(false);

		m_hitCount					= 0;

	}

	void OnPlayGame()
	{
        m_gameType = TennisGameSystem.Instance.RankingSystem.TournamentType;
		// Reads the hit allowance and the first-hit size for this round. Max fever forces a scale
		// of 1.
		m_hitNumber	= GetHitNumber(TennisGameSystem.Instance.Round - 1);
        float hitScale = GetSize(TennisGameSystem.Instance.Round - 1, m_hitCount);

		if (TennisGameSystem.Instance.IsMaxFever)
			hitScale = 1f;

		var newSize = new Vector3(width, 0f, height) * hitScale;
		target.transform.position	= TennisCourtInformation.Instance.GetRandomTargetPoint(TennisDefine.CourtType.B, newSize);
		target.transform.position	+= Vector3.up * 0.01f;
        target.transform.localScale = m_scale * hitScale;

		target.SetActive(true);

		targetCount.transform.position = target.transform.position + (Vector3.up * 0.45f);
		targetCount.SetActive(true);
 
		SetRemainCount(RemainCount);
	}

	int GetRoundNumber()
    {
        return listRound.Count;
    }

    int GetHitNumber(int roundCount)
    {
        int presetStartIndex = TennisLevelManager.Instance.TargetPresetIndex;
        int realIndex = Mathf.Clamp(roundCount + presetStartIndex, 0, listRound.Count - 1);

        // Returns 0 when there are no presets, which makes CantReturn true at once. For example,
        // round index 1 with start index 2 reads preset 3, clamped to the last preset.
        if (0 == GetRoundNumber())
            return 0;

		return listRound[realIndex].size.Count;
	}

    /// <summary>
    /// Uses the same preset lookup as GetHitNumber. The hit index is clamped, so extra hits keep
    /// the last size, and an empty preset list gives a scale of 1.
    /// </summary>
    float GetSize(int roundCount, int hitCount)
	{
        int presetStartIndex = TennisLevelManager.Instance.TargetPresetIndex;
        int realIndex = Mathf.Clamp(roundCount + presetStartIndex, 0, listRound.Count - 1);

        if (0 == GetRoundNumber())
            return 1f;

        var h = Mathf.Clamp(hitCount, 0, listRound[realIndex].size.Count - 1);
        return listRound[realIndex].size[h];
	}

	public bool Hit(Vector3 hit)		// 쳤다
	{
		// Casts straight down from 1 unit above the hit's XZ point. Ray normalises the long
		// direction vector, and the 1000 distance passed to Raycast limits the cast.
		var ray = new Ray(IngameUtility.GetXZ(hit) + Vector3.up, Vector3.down * 1000f);
		RaycastHit rayhit;

        int layermask = 1 << (LayerMask.NameToLayer("Water"));
        // A hit counts only when the ray meets a collider on the Water layer. The blink is then
        // started and stepped once with zero time.
        if (Physics.Raycast(ray, out rayhit, 1000f, layermask))
        {
			m_hitCount++;

			m_invicible.SetObject(target);
			m_invicible.Play(0.2f, 10f, IngameUtility.Invincible.Type.Object);
			m_invicible.Update(0f);

			AudioManager.Instance.PlayAudioClip(audioHit);

			return true;
		}

		return false;
	}


#endregion

#region user function

    void SetRemainCount(int remainCount)
    {
        // Texture index is the remaining count minus one, clamped. For example, 3 left uses index
        // 2, and 0 left uses index 0, the same as 1 left.
        int index = Mathf.Clamp(remainCount - 1, 0, texQuad.Length - 1);
        m_material.SetTexture("_MainTex", texQuad[index]);
        m_materialCount.SetTexture("_MainTex", texCount[index]);
    }

	/// <summary>
	/// Builds a flat, up-facing quad centred on the origin in the XZ plane, with width along X,
	/// height along Z and UVs spanning 0 to 1. Triangles 0-1-2 and 0-2-3 wind clockwise seen from
	/// above, which Unity renders as front faces.
	/// </summary>
	void MakeQuad(float _width, float _height)
	{
		Vector3[] v = new Vector3[4];
		Vector3[] n = new Vector3[4];
		Vector2[] u = new Vector2[4];

		v[0] = new Vector3(-_width * 0.5f, 0f, -_height * 0.5f);
		u[0] = new Vector2(0f, 0f);
		n[0] = Vector3.up;

		v[1] = new Vector3(-_width * 0.5f, 0f, _height * 0.5f);
		u[1] = new Vector2(0f, 1f);
		n[1] = Vector3.up;

		v[2] = new Vector3(_width * 0.5f, 0f, _height * 0.5f);
		u[2] = new Vector2(1f, 1f);
		n[2] = Vector3.up;

		v[3] = new Vector3(_width * 0.5f, 0f, -_height * 0.5f);
		u[3] = new Vector2(1f, 0f);
		n[3] = Vector3.up;

		int[] tris = new int[6];
		tris[0] = 0;
		tris[1] = 1;
		tris[2] = 2;

		tris[3] = 0;
		tris[4] = 2;
		tris[5] = 3;

		Mesh m = new Mesh();
		m.vertices = v;
		m.normals = n;
		m.uv = u;
		m.triangles = tris;
		m.RecalculateBounds();

		meshFilter.mesh = m;
	}
#endregion

}
