/*
 * Applies a stored lightmap index and tiling offset to this object's Renderer at start, unless the
 * index is -1 or all four offset components are zero.
 */
using UnityEngine;

public class SaveRendererLightMap : MonoBehaviour
{
	public int index;
	public Vector4 offset;

	void Start()
	{
		if(index ==-1)return;
		if(offset.x==0 && offset.y==0 && offset.w==0 && offset.z==0)return;

		Renderer objectRenderer=gameObject.GetComponent<Renderer>();
		objectRenderer.lightmapIndex=index;
		objectRenderer.lightmapTilingOffset=offset;
	}

	void Update()
	{

	}
}
