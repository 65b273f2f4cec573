/*
 * Replaces the main camera's projection with a fixed orthographic box: half-height 7.68 and
 * half-width 7.68 × 1.33333 ≈ 10.24 by default, with clip planes taken from this object's camera.
 */
using UnityEngine;

public class ResizeCamera : MonoBehaviour
{
	public float orthographicSize = 7.68f;
	public float aspect = 1.33333f;
	// Use this for initialization


	void Start () 
	{
			Camera.main.projectionMatrix = Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect, -orthographicSize, orthographicSize, GetComponent<Camera>().nearClipPlane, GetComponent<Camera>().farClipPlane);
	}
}
