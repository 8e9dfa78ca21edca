/*
 * One clickable nation entry in a selection list: Play fills its sprite and label from a country
 * code and stores the selection callback, a click shows its check mark and reports itself through
 * that callback, and SelectCancel clears the mark.
 */
using UnityEngine;

public class UINationSelectSlotNation : MonoBehaviour {

	[SerializeField]
	private UISprite m_spriteNation;

	[SerializeField]
	private UILabel m_labelNation;

	[SerializeField]
	private GameObject m_objectCheck;

	private System.Action<UINationSelectSlotNation> onSelectNation;

	private string nationName;

	public string NationName
	{
		get
		{
			return nationName;
		}
	}

	public void Awake()
	{
		UIEventListener.Get(this.gameObject).onClick += OnClickFunction;
	}

	public void Play(string _nationName, bool _isSelect, System.Action<UINationSelectSlotNation> _onSelectNation)
	{
		m_spriteNation.spriteName = _nationName;
		m_labelNation.text = _nationName;
		nationName = _nationName;
		onSelectNation = _onSelectNation;

		m_objectCheck.SetActive(_isSelect);
	}

	public void Stop()
	{
		// Deactivates the whole object; Play does not reactivate it, so the caller must.
		this.gameObject.SetActive(false);
	}

	public void SelectCancel()
	{
		m_objectCheck.SetActive(false);
	}

	void OnClickFunction(GameObject go)
	{
		if (go == this.gameObject)
		{
			m_objectCheck.SetActive(true);

			if (onSelectNation != null )
				onSelectNation(this);
		}
	}
}
