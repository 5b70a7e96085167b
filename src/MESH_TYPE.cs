/// <summary>
/// Mesh shape of a SlicedObject; Scene gives Pentacle to the light pieces.
/// </summary>
public enum MESH_TYPE
{
    Normal, Pentacle
}
