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

	/// <summary>
	/// Stretches the sprite to fill the whole view. Aspect is not kept, and this runs only once, in
	/// Start.
	/// </summary>
	private void Resize()
	{
		SpriteRenderer component = GetComponent<SpriteRenderer>();
		if (!(component == null))
		{
			base.transform.localScale = new Vector3(1f, 1f, 1f);
			float x = component.sprite.bounds.size.x;
			float y = component.sprite.bounds.size.y;
			float num = Camera.main.orthographicSize * 2f;
			// The view width follows the screen aspect. Size 5 on a 1920x1080 screen gives 10 /
			// 1080 * 1920 ≈ 17.78 units.
			float num2 = num / (float)Screen.height * (float)Screen.width;
			Vector3 localScale = base.transform.localScale;
			localScale.x = num2 / x;
			base.transform.localScale = localScale;
			Vector3 localScale2 = base.transform.localScale;
			localScale2.y = num / y;
			base.transform.localScale = localScale2;
		}
	}
}
