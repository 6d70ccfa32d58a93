using UnityEngine;

// Use this script to test the Triangulator class.
// Try changing which points are used in the vert array.
// Or add new ones. The Triangulator will dynamically
// create a mesh based on the list assigned. This example
// just shows how to create the polygon at runtime. In
// practice you want to create your list ahead of time
// but this is a good test or example exercise!
public class PolygonTester : MonoBehaviour {

    public Transform[] vert = new Transform[0];
    public Material material;
    public Mesh mesh;

    public bool addCollider;
    public bool colliderIsTrigger;

    public bool attachZoneScript;
    public bool attachDeathScript;

    // Use this for initialization
    void Start() {
        // Points are relative to this object's position, with z dropped. For example, a vertex at
        // (5,3) with the object at (2,1) gives (3,2). Rotation and scale are not applied.
        Vector2[] v2 = new Vector2[vert.Length];

        for (int i = 0; i < vert.Length; i++){
            v2[i] = vert[i].transform.position - transform.position;
        }

        Triangulator tr = new Triangulator(v2);
        // Fewer than three points give no indices, so the mesh is empty.
        int[] indices = tr.Triangulate();

        // Create the Vector3 vertices
        Vector3[] vertices = new Vector3[v2.Length];
        for (int i = 0; i < vertices.Length; i++){
            vertices[i] = new Vector3(v2[i].x, v2[i].y, 0);
        }

        // Create the mesh
        Mesh msh = new Mesh();
        msh.vertices = vertices;
        // Vertices must be set before triangles, because the indices are checked against the
        // vertex count.
        msh.triangles = indices;
        msh.RecalculateNormals();
        msh.RecalculateBounds();
        mesh = msh;

        MeshRenderer r = gameObject.AddComponent<MeshRenderer>();
        MeshFilter f = gameObject.AddComponent<MeshFilter>();

        f.mesh = msh;
        r.material = material;

        if (addCollider){

            MeshCollider mc = gameObject.AddComponent<MeshCollider>();
            // The collider shares the same mesh instance as the renderer.
            mc.sharedMesh = mesh;
            
            if (colliderIsTrigger)
                mc.isTrigger = true;
        }
    }


}
