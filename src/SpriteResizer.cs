/*
 * Scales the sprite once at start to cover the main orthographic camera's whole view, stretching
 * each axis separately.
 */
using UnityEngine;

public class SpriteResizer : MonoBehaviour
{
	private void Start()
	{
		Resize();
	}

	private void Update()
	{
	}

	private void Resize()
	{
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		if (spriteRenderer != null)
		{
			transform.localScale = new Vector3(1f, 1f, 1f);
			float x = spriteRenderer.sprite.bounds.size.x;
			float y = spriteRenderer.sprite.bounds.size.y;
			float viewHeight = Camera.main.orthographicSize * 2f;
			// Width is height times the screen aspect: a view 10 units high on a 1920x1080 screen
			// is about 17.8 units wide.
			float viewWidth = viewHeight / Screen.height * Screen.width;
			Vector3 localScale = transform.localScale;
			localScale.x = viewWidth / x;
			localScale.y = viewHeight / y;
			transform.localScale = localScale;
		}
	}
}
