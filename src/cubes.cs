using UnityEngine;

/// <summary>
/// Rewrites a built-in cube's UVs so each face shows its own tile of a three-column, two-row atlas.
/// </summary>
[System.Serializable]
public class cubes : MonoBehaviour
{
    void Start()
    {
        // we get a reference to our MeshFilter
        MeshFilter meshFilter = (MeshFilter)GetComponent(typeof(MeshFilter));

        // and find our mesh in it (be careful NOT to use sharedMesh if we are going to modify the vertices!!!!)
        Mesh mesh = null;

        if (meshFilter != null)
        {
            // .mesh gives this object its own copy, so other cubes keep their UVs.
            mesh = meshFilter.mesh;
        }

        // we check if we found the mesh and that the used script is indeed attached to a built-in cube
        if ((mesh == null) || (mesh.uv.Length != 24))
        {
            // 24 UVs means six faces with four corners each.
            Debug.Log("Script needs to be attached to built-in cube");
        }

        // if everthing went OK...
        else
        {
            // the most straightforward way of doing this is to simply define UV values
            // as an array and directly assign it to the mesh. Let's do that using more
            // readable code...
            Vector2[] uvs = mesh.uv;

            // Front
            uvs[0] = new Vector2(0 + 0, 0 + 0);
            // Each tile is a third wide and tall, e.g. Front spans 0 to 0.333 on both axes.
            uvs[1] = new Vector2(0.333f + 0, 0 + 0);
            uvs[2] = new Vector2(0 + 0, 0.333f + 0);
            uvs[3] = new Vector2(0.333f + 0, 0.333f + 0);

            // Top
            uvs[8] = new Vector2(0.334f + 0, 0 + 0);
            // Tiles start 0.001 past the previous edge (0.333, then 0.334). The scattered indices
            // follow the cube's own vertex order.
            uvs[9] = new Vector2(0.666f + 0, 0 + 0);
            uvs[4] = new Vector2(0.334f + 0, 0.333f + 0);
            uvs[5] = new Vector2(0.666f + 0, 0.333f + 0);

            // Back
            uvs[10] = new Vector2(0.667f + 0, 0 + 0);
            uvs[11] = new Vector2(1f + 0, 0 + 0);
            uvs[6] = new Vector2(0.667f + 0, 0.333f + 0);
            uvs[7] = new Vector2(1f + 0, 0.333f + 0);

            // Bottom
            uvs[12] = new Vector2(0 + 0, 0.334f + 0);
            uvs[14] = new Vector2(0.333f + 0, 0.334f + 0);
            uvs[15] = new Vector2(0 + 0, 0.666f + 0);
            uvs[13] = new Vector2(0.333f + 0, 0.666f + 0);

            // Left
            uvs[16] = new Vector2(0.334f + 0, 0.334f + 0);
            uvs[18] = new Vector2(0.666f + 0, 0.334f + 0);
            uvs[19] = new Vector2(0.334f + 0, 0.666f + 0);
            uvs[17] = new Vector2(0.666f + 0, 0.666f + 0);

            // Right
            uvs[20] = new Vector2(0.667f + 0, 0.334f + 0);
            uvs[22] = new Vector2(1f + 0, 0.334f + 0);
            uvs[23] = new Vector2(0.667f + 0, 0.666f + 0);
            uvs[21] = new Vector2(1f + 0, 0.666f + 0);

            // mesh.uv returns a copy, so edits apply only once assigned back.
            mesh.uv = uvs;
        }
    }

}
