/*
 * Widens the letter spacing of a UI Text by moving character quads in its generated mesh, as a
 * BaseMeshEffect that Unity runs whenever the graphic rebuilds. It splits the text on newlines and
 * uses Line to find each line's range in the six-vertex-per-quad stream. Each character after the
 * first in a line is shifted right by _textSpacing times its position, and the moved corners are
 * written back into the four-vertex-per-quad VertexHelper.
 */
using UnityEngine;
using System.Collections.Generic;

//藉由調整質間距來替換原先強制bold文字的方法
//參考：https://stackoverflow.com/questions/39585393/unity-text-letter-spacing-and-bold-font-style-text
[AddComponentMenu("UI/Effects/TextSpacing")]
public class TextSpacing : UnityEngine.UI.BaseMeshEffect
{
    /// <summary>
    /// Extra horizontal offset per character, in local units. 0 leaves the text as generated and
    /// negative values tighten it.
    /// </summary>
    public float _textSpacing = 1;

    public override void ModifyMesh(UnityEngine.UI.VertexHelper vh)
    {
        // Inactive effects and empty meshes are left untouched.
        if (!IsActive() || vh.currentVertCount == 0)
        {
            return;
        }

        UnityEngine.UI.Text text = GetComponent<UnityEngine.UI.Text>();
        if (text == null)
        {
            Debug.LogError("Missing Text component");
            return;
        }

        //vertex list
        List<UIVertex> verts = new List<UIVertex>();
        vh.GetUIVertexStream(verts);

        ////Vertex index count
        int _vertexindex = vh.currentIndexCount;

        ////Get number of lines
        string[] lines = text.text.Split('\n');
        Line[] LineVertexCountList = new Line[lines.Length];

        for (int i = 0; i < LineVertexCountList.Length; i++)
        {
            if (i == 0)
            {
                // Every line except the last counts one extra character for its newline's quad,
                // which places the next line's range after it. For example, "ab\ncd" gives ranges
                // 0–17 and 18–29.
                LineVertexCountList[i] = new Line(0, (lines[i].Length + 1)); //line에 몇개 글자 들었나 체크
            }
            else if (i > 0 && i < LineVertexCountList.Length - 1)
            {
                LineVertexCountList[i] = new Line(LineVertexCountList[i - 1].EndVertexIndex + 1, (lines[i].Length + 1)); //line에 몇개 글자 들었나 체크
            }
            else
            {
                LineVertexCountList[i] = new Line(LineVertexCountList[i - 1].EndVertexIndex + 1, lines[i].Length); //line에 몇개 글자 들었나 체크
            }
        }

        UIVertex uiv;

        for (int i = 0; i < LineVertexCountList.Length; i++)
        {
            // Starting six vertices in leaves the first character of each line in place. Character
            // k of a line moves by k times _textSpacing, so the third character moves 2 units at
            // spacing 1.
            for (int j = LineVertexCountList[i].StartVertexIndex + 6; j <= LineVertexCountList[i].EndVertexIndex; j++)
            {
                if (j < 0 || j >= verts.Count)
                {
                    continue;
                }

                uiv = verts[j]; //해당 정점 가져오기.
                uiv.position += new Vector3(_textSpacing * ((j - LineVertexCountList[i].StartVertexIndex) / 6), 0, 0);

                // RGB사각형이니까 정점은 6개씩 함 (각 정점은 사각형 꼭짓점)
                verts[j] = uiv;

                // The stream lists each quad as two triangles, corners 0,1,2 then 2,3,0, so stream
                // positions 0–2 and 4 cover all four stored corners. For example, j = 10 is quad
                // 1, position 4, and it writes vertex 7.
                if (j % 6 <= 2)
                {
                    vh.SetUIVertex(uiv, (j / 6) * 4 + (j % 6));
                }
                if (j % 6 == 4)
                {
                    vh.SetUIVertex(uiv, (j / 6) * 4 + (j % 6) - 1);
                }
            }
        }
    }
}

public class Line
{
    int _startVertexIndex = 0;
    int _endVertexIndex = 0;
    int _vertexCount = 0;

    public Line(int startVertexIndex, int length)
    {
        _startVertexIndex = startVertexIndex;
        // The end index is inclusive. Line(24, 3) covers 24 to 41, and the next range starts at
        // 42.
        _endVertexIndex = length * 6 - 1 + startVertexIndex; //line들의 endVertexIndex 구하기
        _vertexCount = length * 6;
    }

    public int StartVertexIndex
    {
        get { return _startVertexIndex; }
    }

    public int EndVertexIndex
    {
        get { return _endVertexIndex; }
    }

    public int VertexCount
    {
        get { return _vertexCount; }
    }
}
