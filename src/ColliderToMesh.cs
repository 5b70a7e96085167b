/*
 * Rebuilds a mesh from the PolygonCollider2D outline: points become vertices at z=0, and
 * Triangulator supplies the triangle indices. It runs once at Start in play mode and every editor
 * frame, so the mesh follows edits to the collider.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(PolygonCollider2D))]
[ExecuteInEditMode]
public class ColliderToMesh : MonoBehaviour
{

    void Start()
    {
        DrawMesh();
    }

    void Update()
    {
        // In play mode the collider shape is treated as fixed, so the per-frame rebuild runs only
        // in the editor.
        if (Application.isPlaying)
            return;

        DrawMesh();
    }

    void DrawMesh()
    {
        PolygonCollider2D polyCollider = gameObject.GetComponent<PolygonCollider2D>();
        int totalPointCount = polyCollider.points.Length;
        MeshFilter mf = GetComponent<MeshFilter>();
        Mesh mesh = new Mesh();

        // Initialize vertices
        Vector2[] points2D = polyCollider.points;
        Vector3[] vertices3D = new Vector3[totalPointCount];
        for (int i = 0; i < totalPointCount; i++)
        {
            Vector2 point = points2D[i];
            // Vertex i stays matched to point i, so the triangulator's indices into points2D also
            // index these vertices.
            vertices3D[i] = new Vector3(point.x, point.y, 0);
        }

        // use this new shape to generate the mesh
        Triangulator tr = new Triangulator(points2D);
        int[] indices = tr.Triangulate();

        // build the mesh object
        mesh.vertices = vertices3D;
        mesh.triangles = indices;
        // A new Mesh is made and assigned on each call; the previous one is replaced, not edited.
        mf.mesh = mesh;
    }
}
