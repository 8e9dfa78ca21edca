/*
 * Builds an MD5 fingerprint of the running Android app from three parts: the hash codes of its
 * package signatures, an MD5 of the classes.dex entry inside the APK, and a SHA1 of libunity.so.
 * These are joined with a salt. Initialize must run as a coroutine, because the dex read waits on
 * a WWW request. The public hash is set only after that request finishes. The Java calls go
 * through the Unity Android bridge, so this runs only on Android.
 */
using System.Text;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Security.Cryptography;

public class RichTailServiceImpl : MonoBehaviour
{
	private string hashDex { get; set; }
	private string hashSo { get; set; }

	private string salt { get { return "salt"; } }

	public string hash { get; internal set; }
	public string hashSignature { get; internal set; }
	
	public IEnumerator Initialize()
	{

		RefreshSignature();

		RefreshSoHash();

		// The two synchronous hashes are ready first; the combined hash waits for the dex hash.
		yield return StartCoroutine(RefreshClassDex());
		
		// Order matters: signature, dex, library, then salt. Changing the order changes the
		// result.
		string builder = hashSignature + hashDex + hashSo + salt;
		
		var textBytes = Encoding.UTF8.GetBytes(builder);
		var md5 = new MD5CryptoServiceProvider();
		var hash = md5.ComputeHash(textBytes);
		var sb = new StringBuilder();
		for (int i = 0; i < hash.Length; i++)
		{
			// "x2" writes each byte as two lowercase hex digits, so the 16 MD5 bytes become 32
			// characters.
			sb.Append(hash[i].ToString("x2"));
		}
		this.hash = sb.ToString();
		
		yield return null;
	}
	
	private void RefreshSignature()
	{
		AndroidJavaClass classPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = classPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
		string packageName = currentActivity.Call<string>("getPackageName");
		AndroidJavaObject packageInfo = packageManager.Call<AndroidJavaObject>("getPackageInfo", packageName, 0x00000040);
		AndroidJavaObject[] signatures = packageInfo.Get<AndroidJavaObject[]>("signatures");
		hashSignature = string.Empty;
		foreach (var signature in signatures)
		{
			// Each signature's Java hashCode is appended as uppercase hex without padding, e.g.
			// 255 gives FF and -1 gives FFFFFFFF.
			hashSignature += signature.Call<int>("hashCode").ToString("X");
		}
	}

	private IEnumerator RefreshClassDex()
	{
		string urlScheme = "jar:file://";
		// 안드로이드에서 Application.dataPath는 apk 파일 경로
		string apkPath = Application.dataPath;
		string separator = "!/";
		string entry = "classes.dex";
		
		string url = urlScheme + apkPath + separator + entry;
		
		WWW www = new WWW(url);
		
		yield return www;

		var md5 = new MD5CryptoServiceProvider();
		var hash = md5.ComputeHash(www.bytes);
		var sb = new StringBuilder();
		for (int i = 0; i < hash.Length; i++)
		{
			sb.Append(hash[i].ToString("x2"));
		}
		hashDex = sb.ToString();
	}
	
	private void RefreshSoHash()
	{
		var classPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		var currentActivity = classPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		var applicationInfo = currentActivity.Call<AndroidJavaObject>("getApplicationInfo");
		string nativeLibraryDir = applicationInfo.Get<string>("nativeLibraryDir");
		string soPathLocation = Path.Combine(nativeLibraryDir, "libunity.so");
		var fs = new FileStream(soPathLocation, FileMode.Open, FileAccess.Read);
		var sha1 = new SHA1CryptoServiceProvider();
		// SHA1 yields 20 bytes, written below as 40 hex characters.
		var hash = sha1.ComputeHash(fs);
		fs.Close();
		var sb = new StringBuilder();
		for (int i = 0; i < hash.Length; i++)
		{
			sb.Append(hash[i].ToString("x2"));
		}
		hashSo = sb.ToString();
	}
}
