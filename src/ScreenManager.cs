/*
 * Fits a fixed design resolution into the current window size. Awake stores the design size, and a
 * coroutine checks the screen every tenth of a second. When the size changes, SetupAspect
 * recomputes the static scale, offset and view values. Every ScreenManagerCamera then gets the new
 * aspect scale, and every ScreenManagerGui gets a fresh GUI matrix. Other scripts read those
 * shared statics through GetAspectScale and GetGuiMatrix.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ScreenManager : MonoBehaviour
{
    public int itsStandardWidth;

    public int itsStandardHeight;

    [NonSerialized]
    private static float itsAspectScale;

    [NonSerialized]
    private static float itsGuiScale;

    [NonSerialized]
    private static Vector2 itsGuiOffset;

    [NonSerialized]
    private static Vector2 itsGuiView;

    [NonSerialized]
    private static Vector2 itsStandardSize;

    [NonSerialized]
    private static Vector2 itsCurrentSize;

    private Camera itsCamera;

    private int itsCurrentWidth;

    private int itsCurrentHeight;

    private float itsCurrentAspect;

    private float itsStandardAspect;

    public virtual void Awake()
    {
        itsCamera = GetComponent<Camera>();
        itsStandardSize = new Vector2(itsStandardWidth, itsStandardHeight);
        // The factor 90 cancels in the ratio SetupAspect takes, so only width over height matters.
        itsStandardAspect = (90f * itsStandardWidth) / itsStandardHeight;
        // Starting from the design size makes Awake's SetupAspect yield scale 1, and lets the
        // first Start pass catch any real difference from Screen.
        itsCurrentWidth = itsStandardWidth;
        itsCurrentHeight = itsStandardHeight;
        SetupAspect();
    }

    public virtual IEnumerator Start()
    {
        ScreenManagerCamera[] cameras;
        ScreenManagerCamera screenManagerCamera;
        ScreenManagerGui[] guis;
        while (true)
        {
            if (itsCurrentWidth != Screen.width || itsCurrentHeight != Screen.height)
            {
                itsCurrentWidth = Screen.width;
                itsCurrentHeight = Screen.height;
                SetupAspect();
                cameras = (ScreenManagerCamera[])FindObjectsOfType(typeof(ScreenManagerCamera));
                if (cameras != null)
                {
                    IEnumerator enumerator = ((IEnumerable)cameras).GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        screenManagerCamera = (ScreenManagerCamera)enumerator.Current;
                        screenManagerCamera.ChangeAspect(itsAspectScale);
                    }
                }
                guis = (ScreenManagerGui[])FindObjectsOfType(typeof(ScreenManagerGui));
                if (guis != null)
                {
                    int index = 0;
                    while (index < guis.Length)
                    {
                        // Each GUI gets the base matrix: origin, unit size, no rotation.
                        guis[index].ChangeMatrix(GetGuiMatrix(Vector2.zero, 1, 0));
                        index++;
                    }
                }
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    private void SetupAspect()
    {
        float viewFraction;
        itsCurrentAspect = (90f * itsCurrentWidth) / itsCurrentHeight;
        itsAspectScale = itsCurrentAspect / itsStandardAspect;
        itsCurrentSize = new Vector2(itsCurrentWidth, itsCurrentHeight);
        if (itsAspectScale == 1f)
        {
            if (itsCamera)
            {
                itsCamera.enabled = false;
            }
            itsGuiScale = (1f * itsCurrentWidth) / itsStandardWidth;
            itsGuiOffset = Vector2.zero;
            itsGuiView = Vector2.one;
        }
        else
        {
            if (itsCamera)
            {
                itsCamera.enabled = true;
            }
            // When the window is wider, height limits the scale and the design area is centred
            // horizontally. For an 800x600 design in 1920x1080, the scale is 1080/600 = 1.8,
            // viewFraction is 1440/1920 = 0.75, and the offset x is 0.125.
            if (!(1f >= itsAspectScale))
            {
                itsGuiScale = (1f * itsCurrentHeight) / itsStandardHeight;
                viewFraction = (itsStandardWidth * itsGuiScale) / itsCurrentWidth;
                itsGuiOffset = new Vector2((1f - viewFraction) / 2f, 0f);
                itsGuiView = new Vector2(viewFraction, 1f);
            }
            else
            {
                // When the window is taller, width limits the scale and the area is centred
                // vertically.
                itsGuiScale = (1f * itsCurrentWidth) / itsStandardWidth;
                viewFraction = (itsStandardHeight * itsGuiScale) / itsCurrentHeight;
                itsGuiOffset = new Vector2(0f, (1f - viewFraction) / 2f);
                itsGuiView = new Vector2(1f, viewFraction);
            }
        }
    }

    public static float GetAspectScale()
    {
        return itsAspectScale;
    }

    public static Matrix4x4 GetGuiMatrix(Vector2 thePosition, float theSize, float theAngle)
    {
        Vector3 position;
        Quaternion rotation;
        Vector3 scale;
        if (!(0f >= itsGuiScale))
        {
            // thePosition is a 0..1 point inside the design area; it is mapped into the view and
            // then into pixels. In the example above, (0,0) lands at x = 0.125 * 1920 = 240.
            position = Vector3.Scale(itsCurrentSize, itsGuiOffset + Vector2.Scale(thePosition, itsGuiView));
            rotation = Quaternion.Euler(0f, 0f, theAngle);
            scale = new Vector3(itsGuiScale, itsGuiScale, 1f) * theSize;
        }
        else
        {
            // Without a positive GUI scale, each axis is stretched separately from design size to
            // Screen size, with no offset.
            position = Vector3.zero;
            rotation = Quaternion.Euler(0f, 0f, theAngle);
            scale = new Vector3((1f * Screen.width) / itsStandardSize.x, (1f * Screen.height) / itsStandardSize.y, 1f) * theSize;
        }
        return Matrix4x4.TRS(position, rotation, scale);
    }
}
