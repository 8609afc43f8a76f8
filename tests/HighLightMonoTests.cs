using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HighLightMonoTests
{
	static void AssertTint(Graphic graphic, float value)
	{
		Color color = graphic.material.color;
		Assert.Equal(value, color.r, 4);
		Assert.Equal(value, color.g, 4);
		Assert.Equal(value, color.b, 4);
		Assert.Equal(1f, color.a);
	}

	[Fact]
	public void SetTintsTheObjectAndItsChildrenAtOnce()
	{
		GameObject panel = new GameObject("Panel", typeof(Image));
		GameObject photo = new GameObject("Photo", typeof(RawImage));
		photo.transform.parent = panel.transform;
		HighLightMono.Set(panel, 0.3f, true);
		AssertTint(panel.GetComponent<Image>(), 0.3f);
		AssertTint(photo.GetComponent<RawImage>(), 0.3f);
	}
}
