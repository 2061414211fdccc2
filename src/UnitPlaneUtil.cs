/*
 * Sets a quad's texture coordinates so it shows one rectangle of its texture, turned by a chosen
 * direction. Awake takes the MeshFilter's mesh and applies the serialized values. SetUV replaces
 * both values and reapplies them at runtime. The four-entry array fits a mesh of four vertices.
 */
using System;
using UnityEngine;

[Serializable]
public class UnitPlaneUtil : MonoBehaviour
{
    public Rect itsUvRect;

    public int itsUvDirection;

    private Mesh itsMesh;

    public UnitPlaneUtil()
    {
        itsUvRect = new Rect(0f, 0f, 1f, 1f);
    }

    public virtual void Awake()
    {
        itsMesh = ((MeshFilter)GetComponent(typeof(MeshFilter))).mesh;
        SetupUV();
    }

    public virtual void SetUV(Rect theRect, int theDirection)
    {
        itsUvRect = theRect;
        itsUvDirection = theDirection;
        SetupUV();
    }

    private void SetupUV()
    {
        float uMin;
        float uMax;
        float vTop;
        float vBottom;
        Vector2[] uvs;
        uMin = Mathf.Clamp(itsUvRect.xMin, 0f, 1f);
        uMax = Mathf.Clamp(itsUvRect.xMax, 0f, 1f);
        // V is flipped so the rect's y counts down from the top of the texture; a rect of (0, 0,
        // 0.5, 0.5) gives u from 0 to 0.5 and v from 1 down to 0.5.
        vTop = 1f - Mathf.Clamp(itsUvRect.yMin, 0f, 1f);
        vBottom = 1f - Mathf.Clamp(itsUvRect.yMax, 0f, 1f);
        uvs = new Vector2[4];
        // Each case hands the same four corners to vertices 0, 1, 3, 2, shifted one step further
        // round that cycle. Any value other than 0, 1 or 2 uses the default.
        switch (itsUvDirection)
        {
            case 0:
                uvs[0] = new Vector2(uMin, vBottom);
                uvs[1] = new Vector2(uMax, vBottom);
                uvs[2] = new Vector2(uMin, vTop);
                uvs[3] = new Vector2(uMax, vTop);
                break;
            case 1:
                uvs[2] = new Vector2(uMin, vBottom);
                uvs[0] = new Vector2(uMax, vBottom);
                uvs[3] = new Vector2(uMin, vTop);
                uvs[1] = new Vector2(uMax, vTop);
                break;
            case 2:
                uvs[3] = new Vector2(uMin, vBottom);
                uvs[2] = new Vector2(uMax, vBottom);
                uvs[1] = new Vector2(uMin, vTop);
                uvs[0] = new Vector2(uMax, vTop);
                break;
            default:
                uvs[1] = new Vector2(uMin, vBottom);
                uvs[3] = new Vector2(uMax, vBottom);
                uvs[0] = new Vector2(uMin, vTop);
                uvs[2] = new Vector2(uMax, vTop);
                break;
        }
        itsMesh.uv = uvs;
    }
}
