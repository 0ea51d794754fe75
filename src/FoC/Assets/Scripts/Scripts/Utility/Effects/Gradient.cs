/*
 * Tints a UI element with a vertical gradient. A first pass finds the lowest and highest vertex y.
 * A second pass blends each vertex color from bottomColor at the lowest point to topColor at the
 * highest.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseVertexEffect
{
    [SerializeField]
    public Color32 topColor = Color.white;
    [SerializeField]
    public Color32 bottomColor = Color.black;

    public override void ModifyVertices(List<UIVertex> vertexList)
    {
        // While inactive, the vertex colors are left as built.
        if (!IsActive())
        {
            return;
        }

        if (vertexList.Count > 0)
        {
            int count = vertexList.Count;
            float bottomY = vertexList[0].position.y;
            float topY = vertexList[0].position.y;

            for (int i = 1; i < count; i++)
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

            for (int i = 0; i < count; i++)
            {
                UIVertex uiVertex = vertexList[i];
                // Worked example: with bottom 0 and top 100, a vertex at y 50 gets t = 0.5, the
                // color halfway between the two.
                uiVertex.color = Color32.Lerp(bottomColor, topColor, (uiVertex.position.y - bottomY) / uiElementHeight);
                vertexList[i] = uiVertex;
            }
        }
    }
}
