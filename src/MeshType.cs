/// <summary>
/// Two values, SPRITE and MESH, separate from MESH_TYPE.
/// </summary>
public enum MeshType
{
    SPRITE, MESH
}
