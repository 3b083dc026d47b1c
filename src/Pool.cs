using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reuses instances of a prefab. Checked-in instances are kept inactive until checked out again.
/// </summary>
public class Pool
{
	private GameObject prefab;
	private int growBy;
	private Stack<GameObject> available;

	/// <summary>
	/// Makes initialCount instances up front; when none is free, CheckOut makes growBy more.
	/// </summary>
	public Pool(GameObject prefab, int initialCount, int growBy)
	{
		this.prefab = prefab;
		this.growBy = growBy;
		available = new Stack<GameObject>();
		AddInstances(initialCount);
	}

	public GameObject CheckOut()
	{
		if (available.Count == 0)
		{
			AddInstances(growBy);
		}
		GameObject instance = available.Pop();
		instance.SetActive(true);
		return instance;
	}

	public void CheckIn(GameObject instance)
	{
		instance.SetActive(false);
		available.Push(instance);
	}

	private void AddInstances(int count)
	{
		for (int i = 0; i < count; i++)
		{
			GameObject instance = (GameObject)Object.Instantiate(prefab);
			instance.SetActive(false);
			available.Push(instance);
		}
	}
}
