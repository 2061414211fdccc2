/*
 * Passes a GUI matrix to ChangeGuiMatrix on this object's components, with no error if none exist.
 */
using System;
using UnityEngine;

[Serializable]
public class ScreenManagerGui : MonoBehaviour
{
    public virtual void ChangeMatrix(Matrix4x4 theGuiMatrix)
    {
        SendMessage("ChangeGuiMatrix", theGuiMatrix, SendMessageOptions.DontRequireReceiver);
    }
}
