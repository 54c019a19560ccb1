/*
 * Recolors every vertex of a UI graphic with a vertical blend, from bottomColor at its lowest
 * vertex to topColor at its highest, replacing the vertex colors produced earlier.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseVertexEffect
{
	[SerializeField]
	private Color32 topColor = Color.white;

	[SerializeField]
	private Color32 bottomColor = Color.black;

	public Gradient()
	{
	}

	public override void ModifyVertices(List<UIVertex> vertexList)
	{
		if (!IsActive())
		{
			return;
		}

		int count = vertexList.Count;
		if (count > 0)
		{
			float bottomY = vertexList[0].position.y;
			float topY = vertexList[0].position.y;

			for (int i = 1; i < count; ++i)
			{
				float y = vertexList[i].position.y;
				if (y > topY)
				{
					topY = y;
				}
				else if (y < bottomY)
				{
					bottomY = y;
				}
			}

			float uiElementHeight = topY - bottomY;

			for (int i = 0; i < count; ++i)
			{
				UIVertex uiVertex = vertexList[i];
				// Each vertex's height fraction picks the blend; with bottom 0 and top 40, a
				// vertex at y 10 gets 0.25, a quarter of the way toward topColor.
				uiVertex.color = Color32.Lerp(bottomColor, topColor, (uiVertex.position.y - bottomY) / uiElementHeight);
				vertexList[i] = uiVertex;
			}
		}
	}
}
