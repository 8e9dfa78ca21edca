/*
 * Lets the player type a coupon code and shows it on a label every update, uppercased and split by
 * dashes into groups of four. Pressing OK clears the input, but only when it is not empty.
 */
using UnityEngine;
using System;
using DesignTool.Client;

public class UIPopupPanelCoupon : UIPopupPanel 
{
	public UILabel			m_labelCode;
	public UIInput			m_inputCode;
	public GameObject		btnOk;

	private void Awake()
	{
		UIEventListener.Get( btnOk ).onClick += OnClickFunction;
	}

	protected override void OnUpdate()
	{
		CorrectionCouponCode();
	}

	protected void SendCouponCode()
	{
		if ( string.IsNullOrEmpty( m_inputCode.value ) == true )
		{
			return;
		}
		
		m_inputCode.value				= string.Empty;
	}
	
	private void CouponCallback( bool isSuccess, int errorCode, string responseData )
	{
		if ( isSuccess == false )
		{
			return;
		}
		
		MessageBoxManager.Instance.PlayOkPopup( Localization.Get( "Label_KeyValue_IdentifyMailboxAcquisitionPresent" ) );
	}

	private void OnClickFunction( GameObject go )
	{
		if ( go == btnOk )
		{
			SendCouponCode();
		}
	}

	private void CorrectionCouponCode()
	{
		if( m_inputCode.value.Length == 0 )
		{
			return;
		}

		string strCode							= m_inputCode.value;
		int codeLength							= strCode.Length;

		// A dash goes after every fourth character of the typed code, with no trailing dash. For
		// example, length 10 gets dashes at 4 and then 9 and shows ABCD-EFGH-IJ, while length 8
		// stops after one dash and shows ABCD-EFGH.
		for( int i = 0; ( 4 + ( i * 5 ) ) < ( codeLength + i ); i++ )
		{
			strCode								= strCode.Insert( 4 + ( i * 5 ), "-" );
		}

		m_labelCode.text						= strCode.ToUpper();
	}
}
