/*
 * Sets a dial's ItemIndex and plays frames. The test expects the z angle to follow the curve, and
 * a second index to spin on from the angle already reached.
 */
using UnityEngine;
using Xunit;

public class ITweenDialTests
{
	[Fact]
	public void ItemIndexSpinsAlongTheCurveAndASecondSetSpinsOn()
	{
		ITweenDial dial = new GameObject("Dial").AddComponent<ITweenDial>();
		// Reaches the end of the 9.1 s timeline halfway through it.
		dial.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 1));
		dial.ItemIndex = 3;
		Engine.PlayFrame(0.02f);
		Assert.Equal(0f, dial.transform.localEulerAngles.z);
		Host.Frames(46, 0.1f);
		Assert.Equal(2641f, dial.transform.localEulerAngles.z);
		Host.Frames(46, 0.1f);
		dial.ItemIndex = 1;
		Host.Frames(92, 0.1f);
		// The second spin adds 2521 to the 2641 reached by the first.
		Assert.Equal(2641f + 2521f, dial.transform.localEulerAngles.z);
	}
}
