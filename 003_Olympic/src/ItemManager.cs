/*
 * Schedules item boxes during play. NextItem sets the next appearance time and gives the item box
 * a random item type, and IsItemTime reports when that time has passed. DoItem and ItemDone mark
 * an item effect as active or finished. Init must run first to attach the game system and the
 * optional item box.
 */
using UnityEngine;

using System.Collections.Generic;

using Olympic.Common;


//@brief 아이템 시스템의 기본 클래스입니다.
public class ItemManager : MonoBehaviour {

	protected GameSystemBase gameSystemInstance = null;
	protected ItemBoxBase itemBox;
	
	protected float m_fNextItemTime								= 0.0f;

	public bool IsDoItem 				{ get { return m_isDoItem; } }
	public CommonDefine.ItemBoxItemType DoItemType	{ get { return m_doItemType; } }
	
	private bool m_isDoItem										= false;
	private CommonDefine.ItemBoxItemType m_doItemType			= CommonDefine.ItemBoxItemType.None;
	
	#region IO
	#region Init
	public void Init(GameSystemBase gameSystemBase, ItemBoxBase itemBoxBase)
	{
		gameSystemInstance = gameSystemBase;
		
		if(null != itemBoxBase)
		{
			itemBox = itemBoxBase;	
			itemBox.Init(this);
		}
	}
	#endregion

	#region Set
	public void NextItem(float time)
	{
		m_fNextItemTime = time + MakeNextItemTimeDelay();
		
		if( null != itemBox )
			itemBox.SetItemType( MakeNextItemType() );
	}
	
	
	/// <summary>
	/// Dos the item.
	/// </summary>
	/// <param name="itemType">Item type.</param>
	public void DoItem(CommonDefine.ItemBoxItemType itemType)
	{
		m_isDoItem = true;
		m_doItemType = itemType;
	}
	
	/// <summary>
	/// Items the done.
	/// </summary>
	public void ItemDone()
	{
		m_isDoItem = false;
	}

	#endregion


    #region Get
    public bool IsItemTime(float time)
    {
		// Until NextItem has set a positive time, no item time is reported.
		return (0.0f < m_fNextItemTime) && (time >= m_fNextItemTime);
    }
	#endregion
	#endregion
	
	#region Implementation

	protected CommonDefine.ItemBoxItemType MakeNextItemType()
	{
		List<CommonDefine.ItemBoxItemType> itemTypes = new List<CommonDefine.ItemBoxItemType>();
		itemTypes.Add(CommonDefine.ItemBoxItemType.AddGameMoney);
		itemTypes.Add(CommonDefine.ItemBoxItemType.TimeUpSec);
		itemTypes.Add(CommonDefine.ItemBoxItemType.AddScoreBonus);
		itemTypes.Add(CommonDefine.ItemBoxItemType.AddFeverPoint);

		// Each of the four types has an equal chance.
		return itemTypes[Random.Range(0, itemTypes.Count)];
	}
	
	protected float MakeNextItemTimeDelay()
	{
		int createTime = 0;
		
		float probabilityCheck = 1.0f;
		
		// Clamping the default between itself and the maximum yields the default whenever it does
		// not exceed the maximum.
		probabilityCheck = Mathf.Clamp(CommonDefine.item_default_percent, CommonDefine.item_default_percent, CommonDefine.item_max_percent);
		
		// The delay is a whole number of item_delay_time steps. With a rate of 0.25 and
		// Random.value 0.6, 0.6/0.25 = 2.4 truncates to 2, and adding 1 gives 3 steps.
		createTime = ((int)(UnityEngine.Random.value / probabilityCheck)) + 1;
		
		return createTime * CommonDefine.item_delay_time;
	}
	#endregion
	
	

}
