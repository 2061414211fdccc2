using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

/// <summary>
/// Fits a fixed design resolution to any window. It polls the screen size, letterboxes
/// ScreenManagerCamera viewports and hands ScreenManagerGui objects a matching transform.
/// </summary>
[Serializable]
public class ScreenManager : MonoBehaviour
{
    public int itsStandardWidth;

    public int itsStandardHeight;

    /// <summary>
    /// These statics are shared by every instance; the last ScreenManager to run SetupAspect sets
    /// them for all.
    /// </summary>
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
        ScreenManager screenManager = this;
        screenManager.itsCamera = (Camera)screenManager.GetComponent<Camera>();
        itsStandardSize = new Vector2((float)itsStandardWidth, (float)itsStandardHeight);
        // The 90 factor cancels in the ratio itsCurrentAspect / itsStandardAspect, so only that
        // ratio matters. A zero itsStandardHeight gives an infinite or NaN aspect.
        screenManager.itsStandardAspect = (90f * (float)itsStandardWidth) / (float)itsStandardHeight;
        // Starting from the standard size makes the first poll in Start see a change whenever the
        // real screen differs, so cameras and GUIs get set up then.
        screenManager.itsCurrentWidth = itsStandardWidth;
        screenManager.itsCurrentHeight = itsStandardHeight;
        screenManager.SetupAspect();
    }

    public virtual IEnumerator Start()
    {
        ScreenManagerCamera[] cameras = default(ScreenManagerCamera[]);
        ScreenManagerCamera screenManagerCamera = default(ScreenManagerCamera);
        ScreenManagerGui[] guis = default(ScreenManagerGui[]);
        while (true)
        {
            // The screen size is polled every 0.1 s because nothing here reports a resize. Any
            // change in width or height recomputes the layout and pushes it out.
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
                        object current = enumerator.Current;
                        if (!(current is ScreenManagerCamera))
                        {
                            current = RuntimeServices.Coerce(current, typeof(ScreenManagerCamera));
                        }
                        screenManagerCamera = (ScreenManagerCamera)current;
                        // Cameras created after this pass pick the scale up in their own Start;
                        // this call only updates those that already exist.
                        screenManagerCamera.ChangeAspect(itsAspectScale);
                    }
                }
                guis = (ScreenManagerGui[])FindObjectsOfType(typeof(ScreenManagerGui));
                if (guis != null)
                {
                    int index = 0;
                    ScreenManagerGui[] guiList = guis;
                    int count = ((Array)guiList).Length;
                    while (index < count)
                    {
                        // Each GUI gets the base transform: origin at the top-left of the design
                        // area, unit size and no rotation.
                        guiList[index].ChangeMatrix(GetGuiMatrix(Vector2.zero, 1, 0));
                        index++;
                    }
                }
            }
            yield return (object)new WaitForSeconds(0.1f);
        }
    }

    private void SetupAspect()
    {
        float viewFraction = default(float);
        itsCurrentAspect = (90f * (float)itsCurrentWidth) / (float)itsCurrentHeight;
        // For a 1024x768 design on a 1920x1080 screen the scale is 1.778 / 1.333 = 1.333. A value
        // above 1 means the screen is wider than the design, below 1 taller.
        itsAspectScale = itsCurrentAspect / itsStandardAspect;
        itsCurrentSize = new Vector2((float)itsCurrentWidth, (float)itsCurrentHeight);
        // This is an exact float comparison. Only a matching aspect turns off this object's own
        // camera and skips letterboxing; a tiny rounding difference takes the letterbox branch.
        if (itsAspectScale == 1f)
        {
            if ((bool)itsCamera)
            {
                itsCamera.enabled = false;
            }
            itsGuiScale = (1f * (float)itsCurrentWidth) / (float)itsStandardWidth;
            itsGuiOffset = Vector2.zero;
            itsGuiView = Vector2.one;
        }
        else
        {
            if ((bool)itsCamera)
            {
                itsCamera.enabled = true;
            }
            if (!(1f >= itsAspectScale))
            {
                // Wider screen: fit to height and pillarbox. With the numbers above the scale is
                // 1080/768 = 1.406, viewFraction is 1024*1.406/1920 = 0.75, and the offset is
                // 0.125 on each side.
                itsGuiScale = (1f * (float)itsCurrentHeight) / (float)itsStandardHeight;
                viewFraction = ((float)itsStandardWidth * itsGuiScale) / (float)itsCurrentWidth;
                itsGuiOffset = new Vector2((1f - viewFraction) / 2f, 0f);
                itsGuiView = new Vector2(viewFraction, 1f);
            }
            else
            {
                // Taller screen: fit to width and letterbox top and bottom.
                itsGuiScale = (1f * (float)itsCurrentWidth) / (float)itsStandardWidth;
                viewFraction = ((float)itsStandardHeight * itsGuiScale) / (float)itsCurrentHeight;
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
        Vector3 position = default(Vector3);
        Quaternion rotation = default(Quaternion);
        Vector3 scale = default(Vector3);
        // itsGuiScale stays 0 until some SetupAspect has run. Until then the fallback stretches
        // the design size to the screen per axis, with no offset.
        if (!(0f >= itsGuiScale))
        {
            // thePosition is a fraction of the design area. It is mapped into the visible band,
            // then turned into pixels by the current screen size.
            position = Vector3.Scale(itsCurrentSize, itsGuiOffset + Vector2.Scale(thePosition, itsGuiView));
            rotation = Quaternion.Euler(0f, 0f, theAngle);
            scale = new Vector3(itsGuiScale, itsGuiScale, 1f) * theSize;
        }
        else
        {
            position = Vector3.zero;
            rotation = Quaternion.Euler(0f, 0f, theAngle);
            scale = new Vector3((1f * (float)Screen.width) / itsStandardSize.x, (1f * (float)Screen.height) / itsStandardSize.y, 1f) * theSize;
        }
        return Matrix4x4.TRS(position, rotation, scale);
    }
}
