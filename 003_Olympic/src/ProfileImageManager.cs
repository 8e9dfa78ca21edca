/*
 * Caches profile pictures, keyed by an id taken from the image URL. Each entry owns a texture that
 * starts as a copy of a blank image. That texture is filled in place, either from a cache file on
 * disk or from a download that is then saved to disk as PNG. Callers get the texture at once and
 * see the picture when loading finishes. An optional GameObject is switched off and on again at
 * that point so it redraws. The manager is a lazily created singleton that survives scene loads.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class ProfileImageManager : MonoBehaviour
{
	/// <summary>
	/// One cached image: its key, its source URL, the texture handed to callers, and the GameObject
	/// to redraw when the current load finishes.
	/// </summary>
	public class ProfileImage
	{
		public GameObject m_gobject = null;
		public Texture2D m_texture = null;
		public string m_url = null;
		public string m_key = null;
		
		/// <summary>
		/// True while a load is pending or after a failed download. AddImage restarts loading for
		/// an existing key only when this is set.
		/// </summary>
		public bool m_isRetry = false;


		public ProfileImage(string key, string url, GameObject gobject)
		{
			m_key = key;
			m_url = url;
			
			// Each entry gets its own RGBA32 copy of the blank image. Later loads write into this
			// copy rather than the shared blank, and anyone holding the texture sees the new
			// picture in place.
			var textureBlank = AssetBundleManager.Instance.GetProfileImage();
			m_texture = new Texture2D(textureBlank.width, textureBlank.height, TextureFormat.RGBA32, false);
			m_texture.SetPixels(textureBlank.GetPixels());
			m_texture.Apply();

			LoadImage(gobject);
		}

		public void LoadImage(GameObject gobject)
		{
			// This stays true until a load succeeds, so an entry whose download fails or never
			// completes is loaded again on the next request for its key.
			m_isRetry = true;

			m_gobject = gobject;
			string strKey = Convert.ToString(m_key);
			string folderPath = CommonDefine.GetStorageImage();
			// The cache file is named after the key, with no extension, inside the profile folder.
			folderPath = folderPath + "/profile/" + strKey;
			
			if(File.Exists(folderPath))
			{
				byte[] bytes = File.ReadAllBytes(folderPath);
				if(bytes != null)
				{
					m_texture.LoadImage(bytes);
					m_texture.Apply();
					
					// Switching the waiting GameObject off and then on makes it redraw with the
					// filled texture; the object is released afterwards.
					OnRefresh(false);
					OnRefresh(true);
					
					m_isRetry = false;
					m_gobject = null;
				}
			}
			else
			{
				WWWManager.CallbackLoadComplete callbackLoadComplete =
				(wwwObject) =>
				{
					m_isRetry = !WWWManager.IsSuccessWWWObject(wwwObject);
					
					if(m_isRetry == false)
					{
						wwwObject.www.LoadImageIntoTexture(m_texture);
						// The downloaded image is written to disk as PNG, so later requests for
						// this key read the file instead of downloading.
						saveProfileImageToLocal(m_url, wwwObject.Texture);
					}

					OnRefresh(false);
					OnRefresh(true);
					
					m_gobject = null;
				};

				WWWManager.Instance.LoadWWWAsync(m_url, callbackLoadComplete);
			}
		}
		public void saveProfileImageToLocal(string profileURL, Texture2D tex)
		{
			
			// URLs shorter than four characters are never written to disk.
			if (profileURL == null || profileURL.Length < 4)
			    return;
			   
			string strKey = Convert.ToString(m_key);
			string folderPath = CommonDefine.GetStorageImage();
			folderPath = folderPath + "/profile/";
			string filePath = folderPath + strKey;
		
			DirectoryInfo folderInfo = new DirectoryInfo(folderPath);
			if(folderInfo.Exists == false)
				folderInfo.Create();
			
			//파일 작성
			byte[] imageByte = tex.EncodeToPNG();
			File.WriteAllBytes(filePath, imageByte);
			imageByte = null;
	
		}
		#region PrivateMethod

		//@brief 이미지 갱신 하기
		private void OnRefresh(bool isActive)
		{
			try
			{
				if (null != m_gobject && null != m_gobject.GetComponent<Transform>())
				{
					m_gobject.SetActive(isActive);
				}
			}
			catch (System.Exception)
			{
				// GameObject.Destroy 했으나 남아있던 객체
			}
		}
 
		#endregion
	}

	static ProfileImageManager m_instance = null;

	public Dictionary<string, ProfileImage> m_dictImage = new Dictionary<string, ProfileImage>();
	
	public static ProfileImageManager Instance
	{
		get
		{
			if(null == m_instance)
			{
				// Reuses a manager already in the scene, or else creates one on an object kept
				// across scene loads.
				m_instance = (ProfileImageManager)GameObject.FindObjectOfType(typeof(ProfileImageManager));
				if (null == m_instance)
				{
					GameObject gobject = new GameObject();
					m_instance = gobject.AddComponent<ProfileImageManager>();
					gobject.name = "_ProfileImageManager";
					
					GameObject.DontDestroyOnLoad(gobject);
				}
			}
			return m_instance;
		}
	}

	private bool AddImage(ref string key, string url, GameObject gobject)
	{
		if(string.IsNullOrEmpty(url))
			return false;

		if(url.Contains("http://") || url.Contains("https://")==true)
		{
			// For this host the key is the last two path segments joined, e.g. .../123/picture
			// gives 123picture. The URL needs more than two segments.
			if (url.Contains("graph.facebook.com") == true)
			{
				string[] splitTexts = url.Split(new char[]{'/'});
				if(2 < splitTexts.Length)
					key = splitTexts[splitTexts.Length-2]+splitTexts[splitTexts.Length-1];
			}
			else if (url.Contains("scontent.xx.fbcdn.net") == true)
			{
				// The first piece containing .jpg, cut at its last dot, becomes the key, e.g.
				// abc_n.jpg gives abc_n.
				string[] splitTexts = url.Split(new char[]{'/', '?', '=', '&'});
				for(int i=0; i<splitTexts.Length; i++)
				{
					if(splitTexts[i].Contains(".jpg"))
					{
						key = splitTexts[i].Substring(0, splitTexts[i].LastIndexOf('.'));
						break;
					}
				}
			}
			else if (url.Contains("dl.profile.line-cdn.net") == true)
			{
				// Line은 Server와 Client간 calcHash를 통해 profile은 동일하나 Url이 변경됨. 그래서 Url 마지막 필드를 사용
				
				string[] splitTexts = url.Split(new char[]{'/'});
				// This host uses the last path segment as the key.
				if(1 < splitTexts.Length)
					key = splitTexts[splitTexts.Length-1];
			}

			// Any other host leaves the key as passed in. Both callers pass an empty string, so
			// URLs from those hosts are rejected.
			if(string.IsNullOrEmpty(key))
				return false;

			if(m_dictImage.ContainsKey(key) == false)
			{
				m_dictImage.Add(key, new ProfileImage(key, url, gobject));
			}
			else if(m_dictImage.ContainsKey(key) == true && m_dictImage[key].m_isRetry == true)
			{
				m_dictImage[key].LoadImage(gobject);
			}

			return true;
		}
		else
		{
			return false;
		}
	}

	public void SetImage(ref UITexture uiTexture, string url, GameObject gobject)
	{
		string key = string.Empty;
		// The texture may still be the blank copy at this point; it fills in once loading
		// finishes.
		if(AddImage(ref key, url, gobject) == true)
		{
			if(null != uiTexture)
				uiTexture.mainTexture = m_dictImage[key].m_texture;
		}
	}

	public Texture GetImage(string url, GameObject gobject = null)
	{
		string key = string.Empty;
		if (AddImage(ref key, url, gobject) == true)
			return m_dictImage[key].m_texture;
		return null;
	}

	public void Stop()
	{
		WWWManager.Instance.StopAllLoadWWW();
	}
}
