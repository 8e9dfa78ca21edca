/*
 * Keeps one scene-wide component that caches prefab objects by name and hands out active clones of
 * them. Instance finds an existing component in the scene, or creates a GameObject to hold one.
 * InstantiateObject fills the cache through LoadEquip on a miss, then instantiates and activates a
 * copy. Cached originals are destroyed along with the component.
 */
using UnityEngine;
using System.Collections.Generic;

public class IngameEquipResource : MonoBehaviour 
{
	public const string main_resource_name = "main";
	private static IngameEquipResource m_instance;
    public static IngameEquipResource Instance
    {
        get
        {
            // The scene search and creation run only while no instance is cached.
            if (m_instance == null)
			{
                m_instance = GameObject.FindObjectOfType(typeof(IngameEquipResource)) as IngameEquipResource;
 
                // If it is still null, create a new instance
                if (m_instance == null)
				{
                    GameObject obj = new GameObject("_IngameEquipResource");
                    m_instance = obj.AddComponent<IngameEquipResource>();
                }
            }
            return m_instance;
        }
    }
	
	private Dictionary<string, GameObject> m_dictObject = new Dictionary<string, GameObject>();
	
	public GameObject InstantiateMainObject()
	{
		return InstantiateObject(main_resource_name);
	}
	public GameObject InstantiateObject(string name)
	{
		if( false == m_dictObject.ContainsKey(name) )
			LoadEquip(name);
		
		GameObject obj = GameObject.Instantiate(m_dictObject[name]) as GameObject;
		obj.SetActive(true);
		return obj;
	}
	private void OnDestroy()
	{
		foreach(KeyValuePair<string, GameObject> kvp in m_dictObject)
		{
			if( null != kvp.Value )
				DestroyImmediate(kvp.Value);
		}
		m_dictObject.Clear();
	}
	private void LoadEquip(string name)
	{
	}
}
