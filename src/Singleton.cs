using UnityEngine;

/// <summary>
/// One live instance per type, reachable as Singleton&lt;T&gt;.Instance or T.Instance. A second
/// instance destroys its own object.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	public static T Instance { get; private set; }

	protected virtual void Awake()
	{
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
		}
		else
		{
			Instance = (T)(MonoBehaviour)this;
			SingletonAwake();
		}
	}

	protected virtual void SingletonAwake()
	{
	}
}
