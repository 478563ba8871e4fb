/*
 * Slants the glyphs of a Text by shifting the upper vertices of each character quad sideways.
 * ModifyMesh copies the mesh into a reused triangle list, shifts the vertices and rebuilds the
 * mesh from that list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
internal sealed class UGUITextForItalic : BaseMeshEffect
{
    [SerializeField]
    [Tooltip("Set for text italic value")]
    private float m_Slope;

    private List<UIVertex> m_VertexList;
    public override void ModifyMesh(VertexHelper vh)
    {
        if (!this.IsActive())
        {
            return;
        }
        if (vh.currentVertCount == 0)
        {
            return;
        }

        if (m_VertexList == null)
        {
            m_VertexList = new List<UIVertex>();
        }

        int count = vh.currentVertCount;
        vh.GetUIVertexStream(m_VertexList);
        ApplyGradient(m_VertexList);
        // Clearing before re-adding replaces the original triangles instead of appending the
        // slanted ones to them.
        vh.Clear();
        vh.AddUIVertexTriangleStream(m_VertexList);
    }

    private void ApplyGradient(List<UIVertex> vertexList)
    {
        float yMin = 0;
        // The stream holds six vertices, two triangles, per quad; the group's lowest y marks the
        // bottom edge, and each vertex not exactly on it moves by m_Slope along x.
        for (int i = 0; i < vertexList.Count; i += 6)
        {
            List<UIVertex> triangle = vertexList.GetRange(i, 6);
            yMin = triangle.Min(v => v.position.y);
            ChangePos(vertexList, i, yMin);
            ChangePos(vertexList, i + 1, yMin);
            ChangePos(vertexList, i + 2, yMin);
            ChangePos(vertexList, i + 3, yMin);
            ChangePos(vertexList, i + 4, yMin);
            ChangePos(vertexList, i + 5, yMin);
        }
    }

    private void ChangePos(List<UIVertex> verList, int index, float yMin)
    {
        UIVertex v = verList[index];
        Vector3 pos = v.position;
        pos.x += (pos.y == yMin) ? 0 : m_Slope;
        v.position = pos;
        verList[index] = v;
    }
}
