/*
 * Stretches the sprite vertically to fill the main orthographic camera's view. For example, a
 * camera size of 5 gives a view 10 units high, so a 2-unit sprite gets a y scale of 5.
 */
using UnityEngine;

public class HeightResize : MonoBehaviour
{
	private void Start()
	{
		ResizeHeight();
	}

	private void ResizeHeight()
	{
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		if (spriteRenderer != null)
		{
			transform.localScale = new Vector3(1f, 1f, 1f);
			float y = spriteRenderer.sprite.bounds.size.y;
			float viewHeight = Camera.main.orthographicSize * 2f;
			Vector3 localScale = transform.localScale;
			localScale.y = viewHeight / y;
			transform.localScale = localScale;
		}
	}
}
