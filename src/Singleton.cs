using UnityEngine;

/// <summary>
/// One live instance per type, reachable as Singleton&lt;T&gt;.Instance or T.Instance.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	public static T Instance { get; private set; }

	protected virtual void Awake()
	{
		Instance = (T)(MonoBehaviour)this;
		SingletonAwake();
	}

	protected virtual void SingletonAwake()
	{
	}
}
