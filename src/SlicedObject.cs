/*
 * Base for sliced meshes; Start calls SetMaterial, which is empty unless overridden.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class SlicedObject : MonoBehaviour
{
  public MESH_TYPE MeshType;

  void Start()
  {
    SetMaterial();
  }

  public virtual void SetMaterial()
  {
  }
}
