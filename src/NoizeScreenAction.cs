/*
 * While the renderer is enabled, each frame shows a random 0.8-sized UV window offset by up to 0.2
 * on each axis, with a random second argument.
 */
using UnityEngine;
using System;

[Serializable]
public class NoizeScreenAction : MonoBehaviour
{
	private Renderer itsRenderer;

	private UnitPlaneUtil itsNoizePlane;

	public virtual void Awake()
	{
		itsRenderer = GetComponent<Renderer>();
		itsNoizePlane = (UnitPlaneUtil)GetComponent(typeof(UnitPlaneUtil));
	}

	public virtual void Update()
	{
		if (itsRenderer.enabled)
		{
			// Flooring Range(0, 3.99) gives an integer from 0 to 3.
			itsNoizePlane.SetUV(new Rect(UnityEngine.Random.Range(0f, 0.2f), UnityEngine.Random.Range(0f, 0.2f), 0.8f, 0.8f), Mathf.FloorToInt(UnityEngine.Random.Range(0f, 3.99f)));
		}
	}
}
