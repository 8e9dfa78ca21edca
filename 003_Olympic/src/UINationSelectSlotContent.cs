using UnityEngine;

public class UINationSelectSlotContent : MonoBehaviour {

	[SerializeField]
	private UINationSelectSlotNation[] m_slotNation;


	/// <summary>
	/// 빈 슬롯은 리턴시 체크 메모리 제거
	/// </summary>
	/// <returns>The selected slot, or null.</returns>
	/// <param name="_index">Index.</param>
	/// <param name="_continentIndex">Continent index.</param>
	/// <param name="_selectNationName">Select nation name.</param>
	/// <param name="_onSelectNation">On select nation.</param>
	public UINationSelectSlotNation Play(int _index, int _continentIndex, string _selectNationName, System.Action<UINationSelectSlotNation> _onSelectNation)
	{
		// Page _index shows m_slotNation.Length nations, e.g. 4 slots on page 2 show nations 8 to
		// 11 of the continent.
		UINationSelectSlotNation selectSlotNation = null;
		var NationList = TableManager.Instance.Country.GetContinental((CommonDefine.Continental)_continentIndex);
		int getNationIndex = 0;
		for (int i = 0; i < m_slotNation.Length; ++i)
		{
			getNationIndex = _index * m_slotNation.Length + i;
			// Slots past the end of the continent list are hidden rather than left showing stale
			// data.
			if ( getNationIndex < NationList.Count)
			{
				// Matching is by the three-letter country code, which is also the sprite and label
				// name.
				bool isSelect = NationList[getNationIndex].CountryCode3.Equals(_selectNationName);
				m_slotNation[i].gameObject.SetActive(true);
				m_slotNation[i].Play(NationList[getNationIndex].CountryCode3, isSelect, _onSelectNation);

				if (isSelect)
				{
					selectSlotNation = m_slotNation[i];
				}
			}
			else
			{
				m_slotNation[i].Stop();
			}
		}

		// Null when the selected nation is not on this page.
		return selectSlotNation;
	}
}
