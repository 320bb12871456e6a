/*
 * Gives each component type T a shared instance within a scene, found or created on first access.
 */
using UnityEngine;

public class SingletonForScripts<T> : MonoBehaviour where T : Component
{
	private static T _instance;
	public static T Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(T)) as T;
				if(_instance == null)
				{
					GameObject obj = new GameObject{hideFlags = HideFlags.HideAndDontSave};
					_instance = obj.AddComponent(typeof(T)) as T;
				}
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// Registers the first instance to wake. Unlike SingeltonBase it does not keep the object
	/// across scene loads and does not destroy later copies.
	/// </summary>
	public  virtual void Awake()
	{
		if(_instance == null)
			_instance = this as T;
	}
}
