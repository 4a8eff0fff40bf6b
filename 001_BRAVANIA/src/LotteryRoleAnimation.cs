/*
 * Plays a character's Animation, found on a child, as an intro chain followed by an endless
 * weighted-random loop. Play finds the Animation, sums the weights and starts the _Play coroutine,
 * which cross-fades firstPlayAnimNames in order and then keeps picking from randomPlayAnimNames by
 * weight. Each wait lasts the clip length minus fadeLength, so the next cross-fade begins before
 * the current clip ends. The loop stops only when a chosen clip is missing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LotteryRoleAnimation : MonoBehaviour {

    private Animation anim;

    public List<string> firstPlayAnimNames = new List<string>();
    public List<string> randomPlayAnimNames = new List<string>();
    /// <summary>
    /// Parallel to randomPlayAnimNames: weight i belongs to name i.
    /// </summary>
    public List<float> randomPlayAnimWeights = new List<float>();
    public float fadeLength = 0.3f;
    private float totalWeight;
    
	public void Play(bool bIgnoreFirstPlayAnim) {
        anim = GetComponentInChildren<Animation>();
        if (null == anim)
        {
            return;
        }
        anim.wrapMode = WrapMode.Loop;

        for (int i = 0; i < randomPlayAnimWeights.Count; i++)
        {
            totalWeight += randomPlayAnimWeights[i];
        }
        StartCoroutine(_Play(bIgnoreFirstPlayAnim));
    }

    private IEnumerator _Play(bool bIgnoreFirstPlayAnim)
    {
        if (!bIgnoreFirstPlayAnim && firstPlayAnimNames.Count > 0)
        {
            if (null != anim[firstPlayAnimNames[0]])
            {
                // The first clip cross-fades directly, and each later clip is queued behind the
                // one before.
                anim.CrossFade(firstPlayAnimNames[0], fadeLength);
                yield return new WaitForSeconds(anim[firstPlayAnimNames[0]].length - fadeLength);
            }
            for (int i = 1; i < firstPlayAnimNames.Count; i++)
            {
                if (null != anim[firstPlayAnimNames[i]])
                {
                    anim.CrossFadeQueued(firstPlayAnimNames[i], fadeLength);
                    yield return new WaitForSeconds(anim[firstPlayAnimNames[i]].length - fadeLength);
                }
            }
        }
        // Declared outside the loop, so a roll that matches no range reuses the previous pick.
        int animIndex = 0;
        while (true)
        {
            // For example, weights 1 and 3 give a total of 4, and a roll of 2.5 falls in [1, 4)
            // and selects index 1.
            float destPos = Random.Range(0, totalWeight);
            float currentPos = 0f;
            for (int i = 0; i < randomPlayAnimWeights.Count; i++)
            {
                float nextPos = currentPos + randomPlayAnimWeights[i];
                if (destPos >= currentPos && destPos < nextPos)
                {
                    animIndex = i;
                    break;
                }
                currentPos = nextPos;
            }
            if (null != anim[randomPlayAnimNames[animIndex]])
            {
                anim.CrossFadeQueued(randomPlayAnimNames[animIndex], fadeLength);
                yield return new WaitForSeconds(anim[randomPlayAnimNames[animIndex]].length - fadeLength);
            }
            else
            {
                Debug.LogError(string.Format("can not find aninmation clip \"{0}\" in GameObject \"{1}\"",
                                             randomPlayAnimNames[animIndex], this.gameObject.name));
                // A missing clip ends the coroutine, and the random loop with it.
                break;
            }
        }
    }
}
