/*
 * Spins a wheel: setting ItemIndex starts a DOTween sequence that waits 0.1 s and then adds a Z
 * rotation over 9 s, eased by curve.
 */
using UnityEngine;
using DG.Tweening;
using sluaAux;

//摇奖转盘
public class ITweenDial : MonoBehaviour
{
    int itemIndex;

    public int ItemIndex
    {
        get
        {
            return itemIndex;
        }
        set
        {
            itemIndex = value;
            StartRotate();
        }
    }

    public AnimationCurve curve;
    void StartRotate()
    {
        Sequence sequence = DOTween.Sequence();

        sequence.AppendInterval(0.1f);

        // E.g. index 3 gives 60*2 + 2520 + 1 = 2641 degrees, which is seven full turns plus 121,
        // added to the current angle because LocalAxisAdd is relative.
        int angleZ = 60 * (ItemIndex-1) + 360 * 7 + 1;
        Vector3 angle = new Vector3(0, 0, angleZ);

        sequence.Append(transform.DORotate(angle, 9f, RotateMode.LocalAxisAdd)).SetEase(curve);

        sequence.Play();
    }

    void AnimationStart()
    {
        Debug.LogError("开始调用");
    }

    void AnimationEnd()
    {
        Debug.LogError("结束调用");
    }
}
