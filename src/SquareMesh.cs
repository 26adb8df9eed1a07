using UnityEngine;

/// <summary>
/// Builds a one-unit square in the XY plane, with corners at (0,0) and (1,1), from two triangles.
/// The mesh is only stored in the public field. V runs opposite to y, so the vertex at y=0 gets
/// v=1.
/// </summary>
public class SquareMesh : MonoBehaviour {
    public Mesh mesh;
 
    void Awake () {
       mesh = new Mesh(); 
       mesh.vertices = new Vector3[] { new Vector3(0, 0, 0), new Vector3(0, 1, 0), new Vector3(1, 1, 0), new Vector3(1, 0, 0) }; 
       mesh.uv       = new Vector2[] { new Vector2(0, 1), new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1) }; 
       mesh.triangles = new int[] { 0, 3, 2, 0, 2, 1 }; 
       mesh.RecalculateNormals(); 
    }   
}
