/*
 * Makes a UI element bob and pulse while it is enabled. Two coroutines restart themselves in
 * endless loops: one tweens between the start local position and that position minus offset, the
 * other tweens scale between 1.1 and 0.9. Awake captures both positions once, and disabling stops
 * the loops and snaps the scale back to 0.9.
 */
using UnityEngine;
using System.Collections;

public class MovingText : GameMaster
{
    public Vector3 offset;
    Vector3 startPosition = new Vector3(0, 0, 0);
    Vector3 movePosition = new Vector3(0, 0, 0);

    void Awake()
    {
        startPosition = transform.localPosition;
        movePosition = transform.localPosition - offset;

    }

    void OnEnable()
    {
        // Clearing first keeps a re-enable from stacking a second pair of loops on the first.
        StopAllCoroutines();

        StartCoroutine(MoveText());
        StartCoroutine(ResizeText());
    }

    void OnDisable()
    {
        StopAllCoroutines();
        TweenScale.Begin(transform.gameObject, 0f, new Vector3(0.9f, 0.9f, 0.9f));
    }

    IEnumerator MoveText()
    {
        TweenPosition.Begin(transform.gameObject, 0.5f, startPosition);
        // Each 0.6 second wait outlasts its 0.5 second tween, so each move finishes before the
        // next starts.
        yield return new WaitForSeconds(0.6f);

        TweenPosition.Begin(transform.gameObject, 0.5f, movePosition);
        yield return new WaitForSeconds(0.6f);

        // Loops by starting a fresh copy of itself instead of using a while loop.
        StartCoroutine(MoveText());
    }

    IEnumerator ResizeText()
    {
        TweenScale.Begin(transform.gameObject, 0.3f, new Vector3(1.1f, 1.1f, 1.1f));
        yield return new WaitForSeconds(0.3f);

        TweenScale.Begin(transform.gameObject, 0.3f, new Vector3(0.9f, 0.9f, 0.9f));
        yield return new WaitForSeconds(0.3f);

        StartCoroutine(ResizeText());
    }
}
