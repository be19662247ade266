// Stand-in for the UGUIGrid plugin script: keeps a count of cell children and reports each cell.
using UnityEngine;

public class UGUIGrid : MonoBehaviour
{
	public delegate void OnSetCell(UGUICell cell);
	public event OnSetCell onSetCell;

	public void SetCount(int count)
	{
		for (int i = transform.childCount - 1; i >= count; i--)
		{
			GameObject child = transform.GetChild(i).gameObject;
			child.transform.SetParent(null);
			Destroy(child);
		}
		for (int i = transform.childCount; i < count; i++)
		{
			new GameObject(i.ToString()).transform.SetParent(transform, false);
		}
		for (int i = 0; i < count; i++)
		{
			GameObject child = transform.GetChild(i).gameObject;
			UGUICell cell = child.GetComponent<UGUICell>();
			if (cell == null)
				cell = child.AddComponent<UGUICell>();
			cell.mIndex = i;
			if (onSetCell != null)
				onSetCell(cell);
		}
	}
}

public class UGUICell : MonoBehaviour
{
	public int mIndex;
}
