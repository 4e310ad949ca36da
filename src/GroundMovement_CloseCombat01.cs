/*
 * Walk movement for an AI_CloseCombat01 character: each DoMove step moves by input axis times a
 * monster speed and frame time, using the warning speed while IsWarning holds, then faces along
 * horizontal input.
 */
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class GroundMovement_CloseCombat01 : GroundMovement
{
    private AI_CloseCombat01 ai_CloseCombat01;

    public GroundMovement_CloseCombat01()
    {

    }

    public override AnimationState AnimationState
    {
        get
        {
            return AnimationState.Walk;
        }
    }

    public override Movement Init(Character character)
    {
        // Cached once here; DoMove reads it every step, so the component must be on the same
        // GameObject before Init runs.
        ai_CloseCombat01 = GetComponent<AI_CloseCombat01>();
        return base.Init(character);
    }

    public override void GainingControl()
    {
        base.GainingControl();
        
    }

    public override bool LosingControl()
    {
        return base.LosingControl();
    }

    public override bool DoMove()
    {
        if (ai_CloseCombat01.IsWarning)
        {
            // Example: speedwarning 3, Axis.x 0.5 and deltaTime 0.02 move the character 0.03 units
            // along x that frame.
            character.Translate(character.CharacterData.monsterData.speedwarning * character.Input.Axis.x * Time.deltaTime, character.CharacterData.monsterData.speedwarning * character.Input.Axis.y * Time.deltaTime);
        }
        else
        {
            character.Translate(character.CharacterData.monsterData.speedforward * character.Input.Axis.x * Time.deltaTime, character.CharacterData.monsterData.speedforward * character.Input.Axis.y * Time.deltaTime);
        }
        // An x of exactly 0 changes neither direction, so the character keeps its last facing.
        if (character.Input.Axis.x > 0)
        {
            character.SwitchDirection(1);
        }
        if(character.Input.Axis.x < 0)
        {
            character.SwitchDirection(-1);
        }
        return base.DoMove();
    }

    public override void Reset()
    {
        base.Reset();
    }
}
