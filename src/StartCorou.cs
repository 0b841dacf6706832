/*
 * Shows the quest-complete UI for a reward ten seconds after StarCo is called, using a coroutine;
 * Awake stores this instance in a static field.
 */
using System;
using System.Collections;
using Game.GlobalComponent.Config;
using Game.GlobalComponent.Qwest;
using Game.UI;
using UnityEngine;

public class StartCorou : MonoBehaviour
{
    public static StartCorou instance;

    private IEnumerator WaitTime(float time, Action action)
    {
        // Real time is used, so the delay still elapses when Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(time);
        action();
    }

    public void StarCo(UniversalReward reward)
    {
        StartCoroutine(WaitTime(10f, () =>
        {
            UIGame.Instance.questCompleteUI.Show(reward);
        }));
    }

    private void Awake()
    {
        instance = this;
    }
}
