/*
 * Thin wrappers over DOTween. Each method snaps a transform to a given start value, or uses its
 * current one, then starts a tween that keeps running after the call returns.
 */
using DG.Tweening;
using UnityEngine;

public class AnimationsHiLo
{
    public void flipCard(Transform card, Vector3 newRot, Vector3 startRot, float time)
    {
        card.eulerAngles = startRot;
        card.transform.DORotate(newRot, time);
    }

    public void MoveCardAnim(Transform card, Vector3 newPos, Vector3 startPos, float time)
    {
        card.transform.position = startPos;
        card.transform.DOMove(newPos, time);
    }

    public void flashResult(Transform result, float time)
    {
        result.DOPunchScale(new Vector3(0.5f, 0.5f, 0.5f), time, 0, 0);
    }

    public void onSubmitNotValid(Transform t)
    {
        t.DOPunchRotation(new Vector3(0, 0, 20), 1f, 6, 0.25f);
    }
}
