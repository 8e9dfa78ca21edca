/*
 * Writes a gold amount as a plain integer into the child label named "Label".
 */
using UnityEngine;

public class UIIngameGold : MonoBehaviour 
{
	protected UILabel labelAmount = null;

	private void Awake()
	{
		IngameUtility.FindComponent<UILabel>(this.gameObject, ref labelAmount, "Label");
	}

	public void Play(int _amount)
	{
		labelAmount.text = _amount.ToString();
	}
}
