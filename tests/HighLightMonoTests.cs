/*
 * xUnit checks of HighLightMono's static helpers, run on the stub engine. Set and Reverse tint or
 * restore an object's Image or RawImage at once, and with the flag its active children as well.
 * ToHighLight, FromTo and ToReverse step the tint over frames played through Engine.PlayFrame or
 * Host.Frames. Each test builds its own objects, and AssertTint reads the colour of the graphic's
 * material.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HighLightMonoTests
{
	/// <summary>
	/// Red, green and blue must each equal value to 4 decimal places, and alpha must stay exactly
	/// 1, so a tint never touches transparency.
	/// </summary>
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

	[Fact]
	public void SetPrefersTheImageAndSkipsInactiveChildren()
	{
		GameObject both = new GameObject("Both", typeof(Image), typeof(RawImage));
		GameObject hidden = new GameObject("Hidden", typeof(Image));
		hidden.transform.parent = both.transform;
		hidden.SetActive(false);
		HighLightMono.Set(both, 0.7f, false);
		AssertTint(both.GetComponent<Image>(), 0.7f);
		// The stub getter hands back the shared default only while no material has been set, so
		// this shows the RawImage was left alone when the flag was false and the Image was
		// present.
		Assert.Same(Graphic.defaultGraphicMaterial, both.GetComponent<RawImage>().material);
		HighLightMono.Set(both, 0.2f, true);
		AssertTint(both.GetComponent<RawImage>(), 0.2f);
		// Hidden was deactivated before either Set call, and GetComponentsInChildren skips
		// inactive objects, so even the children pass leaves it untouched.
		Assert.Same(Graphic.defaultGraphicMaterial, hidden.GetComponent<Image>().material);
	}

	[Fact]
	public void NoSpeedAppliesAtOnceAndNoGraphicChangesNothing()
	{
		GameObject icon = new GameObject("Icon", typeof(Image));
		HighLightMono.ToHighLight(icon, 0.6f, 0);
		AssertTint(icon.GetComponent<Image>(), 0.6f);
		GameObject empty = new GameObject("Empty");
		HighLightMono.FromTo(empty, 0.1f, 0.9f, 0);
		HighLightMono.ToHighLight(empty, 0.1f, 0.5f);
		Host.Frames(2, 0.05f);
		// Two frames later the icon still reads 0.6, so the calls on the object with no graphic
		// started nothing that changed it.
		AssertTint(icon.GetComponent<Image>(), 0.6f);
	}

	[Fact]
	public void ToHighLightStepsEvery50MillisecondsAndStopsOnTheTarget()
	{
		GameObject icon = new GameObject("Icon", typeof(Image));
		HighLightMono.ToHighLight(icon, 0.5f, 0.2f);
		HighLightMono tint = icon.GetComponent<HighLightMono>();
		// The first frame's 0.03 s is short of 50 ms, so no step is taken. After 0.06 s one step
		// of 0.2 has been taken. The three 0.05 s frames then carry it to 0.4 and on to 0.5, where
		// it stays.
		Engine.PlayFrame(0.03f);
		Assert.Equal(0f, tint.fValue);
		Engine.PlayFrame(0.03f);
		Assert.Equal(0.2f, tint.fValue, 4);
		Host.Frames(3, 0.05f);
		Assert.Equal(0.5f, tint.fValue);
		AssertTint(icon.GetComponent<Image>(), 0.5f);
	}

	[Fact]
	public void FromToStepsDownOnItsOwnMaterial()
	{
		GameObject icon = new GameObject("Icon", typeof(Image));
		// The object is inactive, so Awake of the added behaviour waits, per the stub, until
		// SetActive(true). That lets bUseCommonMat be set false before Awake runs.
		icon.SetActive(false);
		HighLightMono tint = icon.AddComponent<HighLightMono>();
		tint.bUseCommonMat = false;
		icon.SetActive(true);
		GameObject other = new GameObject("Other", typeof(Image));
		HighLightMono.Set(other, 0.3f, false);
		tint.FromTo(1f, 0.5f, 0.2f);
		Host.Frames(4, 0.05f);
		Assert.Equal(0.5f, tint.fValue);
		AssertTint(icon.GetComponent<Image>(), 0.5f);
		// Other keeps its 0.3 while the icon moved to 0.5, so the icon's stepping used its own
		// material and not one shared with other.
		AssertTint(other.GetComponent<Image>(), 0.3f);
	}

	[Fact]
	public void ReverseAndToReverseUndoTheTint()
	{
		GameObject panel = new GameObject("Panel", typeof(Image));
		new GameObject("Photo", typeof(RawImage)).transform.parent = panel.transform;
		HighLightMono.Set(panel, 0.4f, true);
		HighLightMono.Reverse(panel, true);
		Assert.Same(Graphic.defaultGraphicMaterial, panel.GetComponent<Image>().material);
		Assert.Same(Graphic.defaultGraphicMaterial, panel.GetComponentsInChildren<RawImage>()[0].material);
		GameObject icon = new GameObject("Icon", typeof(Image));
		HighLightMono.ToHighLight(icon, 0.4f, 0);
		// Three 0.05 s frames bring the 0.4 tint back to 1, and the Image then reads the default
		// material again.
		HighLightMono.ToReverse(icon, 0.3f);
		Host.Frames(3, 0.05f);
		AssertTint(icon.GetComponent<Image>(), 1f);
		Assert.Same(Graphic.defaultGraphicMaterial, icon.GetComponent<Image>().material);
	}
}
