using UnityEngine;

public class WidthResize : MonoBehaviour
{
	private void Start()
	{
		ResizeWidth();
	}

	private void ResizeWidth()
	{
		SpriteRenderer component = GetComponent<SpriteRenderer>();
		if (!(component == null))
		{
			base.transform.localScale = new Vector3(1f, 1f, 1f);
			float x = component.sprite.bounds.size.x;
			float num = Camera.main.orthographicSize * 2f;
			float num2 = num / (float)Screen.height * (float)Screen.width;
			Vector3 localScale = base.transform.localScale;
			// Only x is stretched. A 4-unit-wide sprite with a 17.78-unit view gets x scale of
			// about 4.44.
			localScale.x = num2 / x;
			base.transform.localScale = localScale;
		}
	}
}
