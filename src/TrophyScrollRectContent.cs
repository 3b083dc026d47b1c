/*
 * Builds the trophy list at Start: one prefab instance per trophy in AllTrophies, in array order,
 * each parented under parent and configured as a TrophyCell.
 */
using UnityEngine;

public class TrophyScrollRectContent : MonoBehaviour {
	public RectTransform parent;
	public GameObject prefab;

	private void Start () {
		AddTrophyCells();
	}

	private void AddTrophyCells() {
		TrophiesManager tm = Singleton<TrophiesManager>.Instance;
		for(int i = 0; i < tm.AllTrophies.Length; ++i) {
			GameObject cellObject = Instantiate(prefab) as GameObject;
			RectTransform cellTransform = cellObject.GetComponent<RectTransform>();
			cellTransform.SetParent(parent, false);
			TrophyCell  cell = cellObject.GetComponent<TrophyCell>();
			cell.ConfigureForTrophy(tm.AllTrophies[i]);
		}
	}
}
