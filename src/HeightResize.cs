using UnityEngine;

public class HeightResize : MonoBehaviour
{
	private void Start()
	{
		ResizeHeight();
	}

	private void ResizeHeight()
	{
		SpriteRenderer component = GetComponent<SpriteRenderer>();
		if (!(component == null))
		{
			// Resetting first leaves x and z at 1 after the resize.
			base.transform.localScale = new Vector3(1f, 1f, 1f);
			float y = component.sprite.bounds.size.y;
			float num = Camera.main.orthographicSize * 2f;
			Vector3 localScale = base.transform.localScale;
			// For example, orthographicSize 5 gives a view 10 units tall. A 2.5-unit sprite then
			// gets y scale 4.
			localScale.y = num / y;
			base.transform.localScale = localScale;
		}
	}
}
