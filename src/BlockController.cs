/*
 * Switches a block between mesh rendering built from its collider and plain sprite rendering, by
 * adding and removing components. Start gives mesh blocks the chanduong material once more.
 */
using UnityEngine;

public class BlockController : MonoBehaviour
{
    [HideInInspector]
    public MeshType MeshType;


    void Start()
    {
        if (MeshType == MeshType.MESH)
        {
            MeshRenderer rend = GetComponent<MeshRenderer>();
            Material new_material = Resources.Load("Misc/chanduong", typeof(Material)) as Material;
            rend.material = new_material;
        }
    }

    public void SetMeshType(MeshType mesh_type)
    {
        MeshType = mesh_type;
        if(MeshType == MeshType.MESH)
        {
            // DestroyImmediate removes the component at once, so it is gone before the components
            // added next.
            DestroyImmediate(GetComponent<SpriteRenderer>());
            // ColliderToMesh's RequireComponent attributes add MeshFilter, MeshRenderer and
            // PolygonCollider2D, so GetComponent below finds the renderer.
            gameObject.AddComponent<ColliderToMesh>();
            MeshRenderer rend = GetComponent<MeshRenderer>();
            Material new_material = Resources.Load("Misc/chanduong", typeof(Material)) as Material;
            rend.material = new_material;
        }
        else if(MeshType == MeshType.SPRITE)
        {
            // ColliderToMesh goes first: Unity refuses to remove MeshFilter or MeshRenderer while
            // a component that requires them remains.
            DestroyImmediate(GetComponent<ColliderToMesh>());
            DestroyImmediate(GetComponent<MeshFilter>());
            DestroyImmediate(GetComponent<MeshRenderer>());
            gameObject.AddComponent<SpriteRenderer>();

        }
    }
}
