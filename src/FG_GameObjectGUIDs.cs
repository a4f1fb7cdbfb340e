using UnityEngine;

public class FG_GameObjectGUIDs : MonoBehaviour 
{
	/// <summary>
	/// Serialized so the values persist, only hidden from the inspector.
	/// </summary>
	[HideInInspector]
	public string[] guids = new string[0];     // Holds GUIDs to persist between scene loads

	[HideInInspector]
	public Object[] objects = new Object[0];   // Holds Objects to persist between scene loads

	[System.NonSerialized]
    public static bool _dirty = true;

	/// <summary>
	/// Every lifecycle step of any instance marks the shared flag dirty.
	/// </summary>
	private FG_GameObjectGUIDs()
	{
		_dirty = true;
	}

	void Awake()
	{
		_dirty = true;
	}

	void OnDisable()
	{
		_dirty = true;
	}
	
	void OnDestroy()
	{
		_dirty = true;
	}
}
