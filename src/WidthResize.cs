/*
 * Stretches the sprite horizontally at start to span the main orthographic camera's view width,
 * leaving the y and z scale at 1.
 */
using UnityEngine;

public class WidthResize : MonoBehaviour
{
	private void Start()
	{
		ResizeWidth();
	}

	private void ResizeWidth()
	{
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		if (spriteRenderer != null)
		{
			transform.localScale = new Vector3(1f, 1f, 1f);
			float x = spriteRenderer.sprite.bounds.size.x;
			float viewHeight = Camera.main.orthographicSize * 2f;
			// Converts the view height into a width using the screen's aspect ratio.
			float viewWidth = viewHeight / Screen.height * Screen.width;
			Vector3 localScale = transform.localScale;
			localScale.x = viewWidth / x;
			transform.localScale = localScale;
		}
	}
}
