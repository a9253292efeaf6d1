// Stand-in for NGUI, which cannot be had here: only the members that src/ calls.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UITexture : MonoBehaviour
{
	public Texture2D mainTexture;
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200;

	// Lays the children out in a line.
	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform.children) child.position = transform.position + new Vector3(cellWidth * i++, 0);
	}
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject child = Object.Instantiate(prefab);
		child.transform.parent = parent.transform;
		child.layer = parent.layer;
		return child;
	}
}
