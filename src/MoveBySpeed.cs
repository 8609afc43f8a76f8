/*
 * Moves the object along direction at speed units per second, starting from startPos. It can wrap
 * back to startPos after lengthToRestar units for a looping strip. SetSpeedSmoothly ramps speed
 * linearly to a target over the given seconds, and SetPause stops both movement and ramping
 * without losing the position.
 */
using UnityEngine;
using DG.Tweening;
using SLua;

// 长图滚动，每帧计算动态效果，挂到View上
[CustomLuaClass]
public class MoveBySpeed : MonoBehaviour {
    public Vector3 direction = Vector3.right;//移动方向
    public float speed = 0;//速度
    public float lengthToRestar = 0;//是否循环运动，如果只运动一次则设置为0，否则值为循环长度
    public Vector3 startPos = Vector3.zero;//初始位置

    bool isPause = false;
    float totalMoved = 0;

    float tmpStep = 0;

	void Start () 
	{
        transform.localPosition = startPos;
	}

	void Update () 
	{
        // GetSpeed treats a negative speed as 0, so it moves nothing unless a smooth change ramps it.
        if (isPause || (GetSpeed() < 0.001f && !bChangeSmoothly))
        {
            return;
        }

        if (bChangeSmoothly)
        {
            if (finalSpeed > speed)
            {
                // Min and Max clamp the last frame exactly onto finalSpeed, which lets the
                // equality check below end the ramp.
                speed = Mathf.Min(finalSpeed, speed + changeStep * Time.deltaTime);
            }
            else
            {
                speed = Mathf.Max(finalSpeed, speed + changeStep * Time.deltaTime);
            }
            if (speed == finalSpeed)
            {
                bChangeSmoothly = false;
            }
        }

        tmpStep = GetSpeed() * Time.deltaTime;

        // E.g. lengthToRestar 10, totalMoved 9.8 and a step of 0.5 give 10.3, then 0.3; the
        // position resets to startPos and moves 0.3, so the leftover distance carries over.
        if (lengthToRestar != 0)
        {
            totalMoved += tmpStep;
            if (totalMoved > lengthToRestar)
            {
                totalMoved -= lengthToRestar;
                tmpStep = totalMoved;
                transform.localPosition = startPos;
            }
        }

        transform.localPosition += tmpStep * direction;

	}

    public float GetSpeed()
    {
        return (speed > 0 ? speed : 0);
    }

    public void SetPause(bool bSwitch)
    {
        isPause = bSwitch;
    }

    public void SetSpeed(float newSpeed)
    {
        speed = newSpeed;
    }

    float changeStep = 0;
    float finalSpeed = 0;
    bool bChangeSmoothly = false;
    public void SetSpeedSmoothly(float newSpeed, float time)
    {
        bChangeSmoothly = true;
        finalSpeed = newSpeed;
        // changeStep is in speed units per second; e.g. speed 2 to 8 over 3 s gives 2 per second,
        // and Update stops the ramp on reaching 8.
        changeStep = (newSpeed - speed) / time;
    }
}
