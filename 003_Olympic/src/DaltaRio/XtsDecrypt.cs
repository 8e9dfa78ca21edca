/*
 * XORs each byte with the UTF-8 bytes of a fixed password, cycling through them. It overwrites the
 * given array and returns that same array; applying it twice restores the input.
 */
using System.Text;
using UnityEngine;

namespace DaltaRio {
/// <summary>
/// 서버와 클라이언트 사이에 자료 교환시 패스워드를 적용하여 암복호화 처리용 클랫.
/// </summary>
public class XtsDecrypt
{
	public XtsDecrypt ()
	{
	}
	

	public static byte[] Decrypt(byte[] btEncrypted)
	{
		string sPassword = "YOUR_PASSWORD";
		
		byte[] encoded = Encoding.UTF8.GetBytes(sPassword);

		// decrypt
		for (int i = 0; i < btEncrypted.Length; i++) {
			int id = i % encoded.Length;
			btEncrypted[i] = (byte)(btEncrypted[i] ^ encoded[id]);
		}

		return btEncrypted;
	}
}
}
