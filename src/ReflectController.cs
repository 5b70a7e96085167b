/*
 * Gives Pentacle-shaped sliced objects the Misc/kimcuong material after the base material is set,
 * in edit mode as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ReflectController : SlicedObject
{
  public override void SetMaterial()
  {
    base.SetMaterial();

    if (MeshType == MESH_TYPE.Pentacle)
    {
      MeshRenderer meshRender = GetComponent<MeshRenderer>();

      Material material = Resources.Load("Misc/kimcuong", typeof(Material)) as Material;

      meshRender.material = material;
    }
  }
}
