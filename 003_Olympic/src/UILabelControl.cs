using System;
using System.Text;
using UnityEngine;

/// <summary>
/// 글짜를 움직이거나 혹은 특정규칙만큼 글자수를 줄여줌
/// </summary>
public class UILabelControl : MonoBehaviour
{
	public enum ControlType
	{
		/// <summary>
		/// 텍스트 일부만 보이도록 콘트롤
		/// </summary>
		Ellipsis,

		/// <summary>
		/// 텍스트를 한 방향으로 흘러가도록 콘트롤
		/// </summary>
		Scroll,

		/// <summary>
		/// 텍스트를 끝에서 끝으로 왔다갔다 하도록 콘트롤
		/// </summary>
		Pingpong,
	}

	public UILabel label;
	
	public ControlType controlType;

	public bool isAutoPlay; 

	public int maxCount = 8; 

	public float moveSpeed = 1.0f;

	private Action m_onUpdate;

	private StringBuilder m_builder = new StringBuilder();
	
	private string m_original;
	private int m_index;
	private int m_direction;
	
	private IngameUtility.Timer m_timer = new IngameUtility.Timer();

	private void Awake()
	{
		if (null == label)
			label = gameObject.GetComponent<UILabel>();
		
		m_onUpdate = null;
	}

	private void Start()
	{
		if (isAutoPlay)
		{
			Play();
		}
	}

	private void LateUpdate()
	{
		if (m_onUpdate != null)
		{
			m_onUpdate();
		}
	}

	public void Play()
	{
		// The text is captured here; later changes to label.text are overwritten by the scrolling.
		m_original = label.text;
		m_onUpdate = null;

		// initial values
		m_direction = 1;
		m_index = 0;

		// Text within maxCount is left as it is and no per-frame update runs.
		if (m_original.Length <= maxCount)
		{
			return;
		}
		
		IngameUtility.Clear(m_builder);
		switch (controlType)
		{
		case ControlType.Ellipsis:
			InitEllipsis();
			break;

		case ControlType.Scroll:
			InitString();
			m_onUpdate = OnUpdateScroll;
			break;

		case ControlType.Pingpong:
			InitString();
			m_onUpdate = OnUpdatePingpong;
			break;
		}

		// For Ellipsis no update is set, so the label changes only here.
		label.text = m_builder.ToString();
	}

	/// <summary> 
	/// 글짜수 줄이기
	/// maxCount 이상일 경우 마지막 세 글자를 "..."로 대체 
	/// maxCount가 3글자 이하일 경우 "..." 넣지 않음 
	/// </summary>
	private void InitEllipsis()
	{
		// Keeps the first maxCount characters, with the last three replaced by "..." when maxCount
		// is over 3. "HelloWorld" with maxCount 8 gives "Hello...".
		string str = m_original;
		int n = str.Length - maxCount;
		int i = str.Length - n;
		bool needsEllipsis = i > 3;
		if (needsEllipsis)
		{
			i -= 3;
		}

		for(int a = 0 ; a < i ; a++)
			m_builder.Append(str[a]);

		if (needsEllipsis)
		{
			for (int a = 0; a < 3; a++)
				m_builder.Append(".");
		}
	}

	/// <summary> 
	/// 글자수만큼 일부 글짜만 컨트롤
	/// </summary> 
	private void InitString()
	{
		for (int i = m_index; i < m_index + maxCount; ++i)
		{
			if (i >= m_original.Length)
			{
				break;
			}
			
			m_builder.Append(m_original[i]);
		}
		
		m_timer.Play(0.0f, 1.0f, moveSpeed, false); 
	}

	/// <summary>
	/// UpdateScroll
	/// </summary>
	public void OnUpdateScroll()
	{
	}

	/// <summary>
	/// UpdatePingpong
	/// </summary>
	public void OnUpdatePingpong()
	{
		if (m_timer.Update(Time.deltaTime))
		{
			IngameUtility.Clear(m_builder);

			// Turns around before the window would run past either end. Length 10 and maxCount 8
			// move the start index 0, 1, 2, 1, 0, 1, ...
			if (m_original.Length - (m_index + m_direction) < maxCount)
			{
				m_direction = -1;
			}
			else if (m_index + m_direction < 0)
			{
				m_direction = 1;
			}

			m_index += m_direction;

			for (int a = m_index; a < m_index + maxCount; ++a)
			{
				if (a < 0 || a >= m_original.Length)
				{
					break;
				}

				m_builder.Append(m_original[a]);
			}

			label.text = m_builder.ToString();

			// Restart the timer after every step so the next step waits again.
			m_timer.Play(0.0f, 1.0f, moveSpeed, false); 
		}
	}
}
