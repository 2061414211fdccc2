/*
 * Fits one camera's viewport inside the design area that ScreenManager computes. Awake keeps the
 * camera's starting rect as a base. Start and ScreenManager's later ChangeAspect calls rebuild the
 * viewport from the aspect scale. ChangeRect swaps in a new base and reapplies the current scale.
 */
using System;
using UnityEngine;

[Serializable]
public class ScreenManagerCamera : MonoBehaviour
{
    private Camera itsCamera;

    private Rect itsCameraRect;

    private Rect itsBaseRect;

    private float itsAspectScale;

    public virtual void Awake()
    {
        itsCamera = GetComponent<Camera>();
        itsCameraRect = itsCamera.rect;
        itsBaseRect = itsCameraRect;
    }

    public virtual void Start()
    {
        itsAspectScale = ScreenManager.GetAspectScale();
        ChangeAspect(itsAspectScale);
    }

    public virtual void ChangeRect(Rect theValue)
    {
        itsBaseRect = theValue;
        ChangeAspect(itsAspectScale);
    }

    public virtual void ChangeAspect(float theScale)
    {
        itsAspectScale = theScale;
        if (itsAspectScale == 1f)
        {
            itsCameraRect = itsBaseRect;
            itsCamera.rect = itsCameraRect;
            return;
        }
        // For a wider window, the width is 1/scale and centred; at scale 1.333 that gives width
        // 0.75 at x 0.125.
        if (!(1f >= itsAspectScale))
        {
            itsCameraRect.y = 0f;
            itsCameraRect.height = 1f;
            itsCameraRect.width = 1f / itsAspectScale;
            itsCameraRect.x = (1f - itsCameraRect.width) / 2f;
        }
        else
        {
            itsCameraRect.x = 0f;
            itsCameraRect.width = 1f;
            itsCameraRect.height = itsAspectScale;
            itsCameraRect.y = (1f - itsCameraRect.height) / 2f;
        }
        // A base other than the full screen is placed inside the fitted area, in fractions of that
        // area.
        if (itsBaseRect != new Rect(0f, 0f, 1f, 1f))
        {
            itsCameraRect.x += itsBaseRect.x * itsCameraRect.width;
            itsCameraRect.y += itsBaseRect.y * itsCameraRect.height;
            itsCameraRect.width *= itsBaseRect.width;
            itsCameraRect.height *= itsBaseRect.height;
        }
        itsCamera.rect = itsCameraRect;
    }
}
