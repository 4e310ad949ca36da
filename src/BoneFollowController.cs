/*
 * Switches every listed Spine SkeletonUtilityBone between modes, and can arm a one-shot reset.
 * After SwitchFollowMode is called with the flag set, the next ChangeMovement event from the
 * parent Character puts all bones back into Override and disarms itself. Start finds the Character
 * and subscribes, and OnDestroy unsubscribes.
 */
using UnityEngine;
using System;
using Spine.Unity;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class BoneFollowController : MonoBehaviour
{

    /// <summary>
    /// 骨骼接口
    /// </summary>
    public SkeletonUtilityBone[] skeletonUtilityBone;

    Character character;

    bool openListener;

    void Start()
    {
        // An empty array is treated as a setup error and throws.
        if (skeletonUtilityBone.Length == 0)
        {
            throw new MissingComponentException("BoneFollowController没发现SkeletonUtilityBone");
        }

        // This searches this object and then its parents; without a Character, the one-shot reset
        // never fires.
        character = this.GetComponentInParent<Character>();

        if (character == null)
        {
            Debugx.LogWarning("BoneFollowController 没发现 Character");
        }
        else
        {
            // Unsubscribed in OnDestroy.
            character.ChangeMovement += OnMovementChanged;
        }

        openListener = false;
    }

    void OnDestroy()
    {
        if (character != null)
        {
            character.ChangeMovement -= OnMovementChanged;
        }
    }

    /// <summary> 
    /// 角色切换状态时觉得是否返回跟踪模式 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void OnMovementChanged(object sender, EventArgs e)
    {
        // The reset fires at most once per arming: SwitchFollowMode(mode, true) followed by one
        // movement change leaves every bone in Override.
        if (openListener)
        {
            SwitchFollowMode(SkeletonUtilityBone.Mode.Override);
            openListener = false;
        }
    }

    /// <summary>
    /// 设置跟随模式
    /// </summary>
    /// <param name="mode">跟随或非跟随</param>
    /// <param name="beOverrideWhenMovementChange">角色状态改变时跟踪骨骼</param>
    public void SwitchFollowMode(SkeletonUtilityBone.Mode mode, bool beOverrideWhenMovementChange = false)
    {
        for (int i = 0; i < skeletonUtilityBone.Length; i++)
        {
            skeletonUtilityBone[i].mode = mode;
        }

        // Passing false does not clear a reset armed by an earlier call.
        if (beOverrideWhenMovementChange)
        {
            openListener = true;
        }
    }
}
