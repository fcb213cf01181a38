/*
 * Draws the MeshFilter's shared mesh through the CanvasRenderer once, at Start, by unrolling its
 * indexed triangles into a flat UIVertex list that holds a position, uv and normal for each
 * corner.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RenderMesh : MonoBehaviour {

	public Material material;
    
    void Start()
    {
        var mesh = GetComponent<MeshFilter>().sharedMesh;
        var canvasRenderer = GetComponent<CanvasRenderer>();
        var vertices = mesh.vertices;
        var triangles = mesh.triangles;
        var normals = mesh.normals;
        var uv = mesh.uv;
        var uiVertex = new List<UIVertex>();
        for (int i = 0; i < triangles.Length; i++)
        {
            UIVertex v;
            v = new UIVertex();
            v.position = vertices[triangles[i]];
            v.uv0 = uv[triangles[i]];
            v.normal = normals[triangles[i]];
            uiVertex.Add(v);
            // The first corner of each triangle is added twice, so triangle (a, b, c) yields a, a,
            // b, c, four vertices per triangle.
            if (i % 3 == 0)
            {
                uiVertex.Add(v);
            }
        }
        canvasRenderer.Clear();
        canvasRenderer.SetMaterial(material, null);
        canvasRenderer.SetVertices(uiVertex);
    }
}
