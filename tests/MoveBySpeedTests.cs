/*
 * Plays frames on a MoveBySpeed view, checking how speed, smooth ramps, looping, pausing and
 * negative speeds change its position.
 */
using UnityEngine;
using Xunit;

public class MoveBySpeedTests
{
	[Fact]
	public void ViewMovesFromStartAndRampsToTheNewSpeed()
	{
		GameObject view = new GameObject("View");
		view.transform.localPosition = new Vector3(7, 7, 7);
		MoveBySpeed move = view.AddComponent<MoveBySpeed>();
		move.direction = new Vector3(0, 1, 0);
		move.startPos = new Vector3(5, 0, 0);
		move.SetSpeed(10);
		Engine.PlayFrame(0.5f);
		// The view moves from startPos, not from its own (7, 7, 7): 10 times 0.5 along y.
		Assert.Equal(new Vector3(5, 5, 0), view.transform.localPosition);
		move.SetSpeedSmoothly(20, 1);
		Engine.PlayFrame(0.5f);
		Assert.Equal(15f, move.GetSpeed());
		// Halfway up the ramp to 20, a speed of 15 moves the view 7.5 this frame.
		Assert.Equal(new Vector3(5, 12.5f, 0), view.transform.localPosition);
		Host.Frames(2, 0.5f);
		Assert.Equal(20f, move.GetSpeed());
		Assert.Equal(new Vector3(5, 32.5f, 0), view.transform.localPosition);
	}

	[Fact]
	public void LoopSnapsBackWithTheExcessAndPauseOrNegativeSpeedHolds()
	{
		GameObject view = new GameObject("View");
		MoveBySpeed move = view.AddComponent<MoveBySpeed>();
		move.speed = 40;
		move.lengthToRestar = 100;
		Host.Frames(6, 0.5f);
		// Six frames reach 120, past the loop length of 100, so the view snaps back and keeps the
		// excess 20.
		Assert.Equal(20f, view.transform.localPosition.x);
		move.SetPause(true);
		Engine.PlayFrame(0.5f);
		move.SetPause(false);
		move.SetSpeed(-5);
		Engine.PlayFrame(0.5f);
		Assert.Equal(20f, view.transform.localPosition.x);
		// A negative speed is held at 0.
		Assert.Equal(0f, move.GetSpeed());
		move.SetSpeed(40);
		move.SetSpeedSmoothly(10, 1);
		Host.Frames(3, 0.5f);
		Assert.Equal(10f, move.GetSpeed());
		move.SetSpeed(0);
		move.SetSpeedSmoothly(8, 1);
		Host.Frames(2, 0.5f);
		Assert.Equal(8f, move.GetSpeed());
	}
}
