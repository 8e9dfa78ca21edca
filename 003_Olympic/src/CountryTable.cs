/*
 * Indexes the country rows from Data once, in OnInit, into two lookups keyed by the two-letter and
 * three-letter codes and into six per-continent lists. The code lookups uppercase the key before
 * searching. A continent list is reached either through the enum or through a zero-based index
 * that is one less than the enum value.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using BaseCommon;

public class CountryTable : BaseTable {
	/// <summary>
	/// Dictionary.Add throws on a repeated key, so a duplicate CountryCode2 or CountryCode3 in the
	/// data stops OnInit.
	/// </summary>
	private Dictionary<string, BaseCountry_Code> m_dictCode2 = new Dictionary<string, BaseCountry_Code>();
	private Dictionary<string, BaseCountry_Code> m_dictCode3 = new Dictionary<string, BaseCountry_Code>();
	private List<BaseCountry_Code>[] m_listContinental = new List<BaseCountry_Code>[6];

	public CountryTable() {

	}

	protected override void OnInit()
	{
		for(int i = 0; i < m_listContinental.Length; ++i)
		{
			m_listContinental[i] = new List<BaseCountry_Code>();
		}

		foreach( var code in Data.BaseCountry_Codes )
		{
			m_dictCode2.Add( code.CountryCode2, code);
			m_dictCode3.Add( code.CountryCode3, code);

			for(int i = 0; i < m_listContinental.Length; ++i)
			{
				// Bucket i holds the rows whose Continental text equals the name of enum value i +
				// 1, so bucket 0 matches enum value 1.
				string strContinent = Convert.ToString((CommonDefine.Continental)( i + 1 ));
				if( code.Continental.Equals( strContinent) )
				{
					m_listContinental[i].Add(code);
				}
			}
		}
	}
	
	public BaseCountry_Code GetCode2( string key)
	{
		// The key is uppercased first, so "kr" finds a row stored under "KR"; a code with no match
		// returns null.
		if( m_dictCode2.ContainsKey(key.ToUpper()) )
			return m_dictCode2[key.ToUpper()];

		return null;
	}

	public BaseCountry_Code GetCode3( string key)
	{
		if( m_dictCode3.ContainsKey(key.ToUpper()))
			return m_dictCode3[key.ToUpper()];

		return null;
	}

	public List<BaseCountry_Code> GetContinental( CommonDefine.Continental continental)
	{
		return GetContinental( (int)continental-1);
	}

	public List<BaseCountry_Code> GetContinental(int continental)
	{
		if( continental < m_listContinental.Length)
		{
			return m_listContinental[continental];
		}

		return null;
	}

	public string GetRandomCode3()
	{
		// Random.Range with int arguments excludes the upper bound, so the index runs from 0 to
		// Count - 1 over all rows.
		var index = UnityEngine.Random.Range(0, Data.BaseCountry_Codes.Count);
		return Data.BaseCountry_Codes[index].CountryCode3;
	}
}
