/*
 * Sets per-character time scale for both teams held by MonsterLoader. PauseWorld with a duration
 * freezes every character except the first one given. It also raises that character to the
 * ReleaseSkill sorting layer and shows the skill mask. A coroutine then restores all characters
 * after that many real seconds. The other PauseWorld and ResumeWorld set every character's scale
 * to 0 or 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class TimeController : MonoBehaviour
{
    /// <summary>
    /// Holds the most recently enabled instance; disabling any instance sets it to null.
    /// </summary>
    public static TimeController Instance;

    private void OnEnable()
    {
        Instance = this;
    }
    private void OnDisable()
    {
        Instance = null;
    }

    #region ...Logs

    /// <summary>
    /// 暂停时停某时长
    /// </summary>
    public void PauseWorld(float pauseTime, params Character[] character)
    {
        // At least one character must be passed; only the first is used.
        character[0].SkeletonController.SortingLayerName = "ReleaseSkill";
        FightSceneView.Instance.SkillMaskOn();

        ChangeWorldSpeed(0, character);
        // Cancelling the earlier restore restarts the timer: a 2s pause followed 1s later by
        // another 2s pause ends at 3s, not 2s.
        StopAllCoroutines();
        StartCoroutine(ReturnNormal(pauseTime));
    }

    public void PauseWorld()
    {
        for (int i = 0; i < MonsterLoader.Instance.PlayerTeamList.Count; i++)
        {
            MonsterLoader.Instance.PlayerTeamList[i].TimeScale = 0;
        }
        for (int i = 0; i < MonsterLoader.Instance.OpponentTeamList.Count; i++)
        {
            MonsterLoader.Instance.OpponentTeamList[i].TimeScale = 0;
        }
    }

    /// <summary>
    /// 恢复统一速度
    /// </summary>
    public void ResumeWorld()
    {
        for (int i = 0; i < MonsterLoader.Instance.PlayerTeamList.Count; i++)
        {
            MonsterLoader.Instance.PlayerTeamList[i].TimeScale = 1;
        }
        for (int i = 0; i < MonsterLoader.Instance.OpponentTeamList.Count; i++)
        {
            MonsterLoader.Instance.OpponentTeamList[i].TimeScale = 1;
        }
    }

    /// <summary>
    /// 改变大家的速度,可用于慢放
    /// </summary>
    /// <param name="newTimeScale"></param>
    /// <param name="character"></param>
    public void ChangeWorldSpeed(float newTimeScale, params Character[] character)
    {
        for (int i = 0; i < MonsterLoader.Instance.PlayerTeamList.Count; i++)
        {
            // Reference comparison skips the caster, so it keeps its current speed while others
            // change.
            if (MonsterLoader.Instance.PlayerTeamList[i] != character[0])
            {
                MonsterLoader.Instance.PlayerTeamList[i].TimeScale = newTimeScale;
            }
        }
        for (int i = 0; i < MonsterLoader.Instance.OpponentTeamList.Count; i++)
        {
            if (MonsterLoader.Instance.OpponentTeamList[i] != character[0])
            {
                MonsterLoader.Instance.OpponentTeamList[i].TimeScale = newTimeScale;
            }
        }
    }

    /// <summary>
    /// 滞空某段时间
    /// </summary>
    /// <param name="pauseTime"></param>
    /// <returns></returns>
    IEnumerator ReturnNormal(float pauseTime)
    {
        // A realtime wait, so the pause lasts pauseTime seconds no matter what Time.timeScale is.
        yield return new WaitForSecondsRealtime(pauseTime * 1f);
        FightSceneView.Instance.SkillMaskOff();
        // Everyone, including the caster, returns to speed 1, drops the skill flag and goes back
        // to the Monster layer.
        for (int i = 0; i < MonsterLoader.Instance.PlayerTeamList.Count; i++)
        {
            MonsterLoader.Instance.PlayerTeamList[i].TimeScale = 1;
            MonsterLoader.Instance.PlayerTeamList[i].IsUsingSkill = false;
            MonsterLoader.Instance.PlayerTeamList[i].SkeletonController.SortingLayerName = "Monster";
        }
        for (int i = 0; i < MonsterLoader.Instance.OpponentTeamList.Count; i++)
        {
            MonsterLoader.Instance.OpponentTeamList[i].TimeScale = 1;
            MonsterLoader.Instance.OpponentTeamList[i].IsUsingSkill = false;
            MonsterLoader.Instance.OpponentTeamList[i].SkeletonController.SortingLayerName = "Monster";
        }
    }
    #endregion

}
