/*
 * Drives a Spine skeleton for a monster in place of the Animator used by MonsterShow. Each play
 * method is overridden with a Spine animation name and updates monsterState as the base does.
 * Awake hooks the skeleton's keyframe and completion events: keyframes start the skill or the hit
 * smoke. Completions return the monster to Stand, or replay the hit animation while pets still
 * have attacks in flight.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Spine;

public class MonsterAnimationNew : MonsterShow
{
    [HideInInspector]
    public SkeletonAnimation animation;
    /// <summary>
    /// Counts hit replays in a row and is reset to 0 when the hit sequence ends.
    /// </summary>
    private int underAttackAniamtionCount = 0;      //怪物被攻击时候判断已经播了几个动画了

    void Awake()
    {
        animation = transform.GetComponent<SkeletonAnimation>();
        // Multiplies the prefab's own time scale by the global speed factor rather than replacing
        // it.
        animation.timeScale = animation.timeScale * LinesDefine.GAME_ANIMATION_SPEED;
        animation.loop = true;
        animation.state.Event += EventDelegate;
        animation.state.Complete += CompleteDelegate;
        PlayStandBaseLayer();
    }

    public override void PlayStandBaseLayer()
    {
        animation.loop = true;
        WelrotroLog.Debug("PlayStandBaseLayer");
        animation.AnimationName = "Stand";
        monsterState = MONSTER_ANI_STATE.STAND;
    }

    public override void PlayUnderAttackBaseLayer()
    {
        // Returns early when the skeleton is missing, e.g. if called before Awake has run.
        if (animation == null)
            return;
        // The hit animation is not looped, so its completion event fires and CompleteDelegate
        // decides what follows.
        animation.loop = false;
        animation.AnimationName = "UnderAttack";
        monsterState = MONSTER_ANI_STATE.UNDER;
    }

    public override void PlayAttackBaseLayer()
    {
        animation.loop = false;
        WelrotroLog.Debug("PlayAttackBaseLayer");
        animation.AnimationName = "Attack";
        monsterState = MONSTER_ANI_STATE.ATTACK;
    }

    public void PlayUnderDie()
    {
        WelrotroLog.Debug("PlayAttackBaseLayer");
        // Leaves monsterState unchanged, unlike the other play methods.
        animation.AnimationName = "UnderDie";
    }

    public override void PlayUnderAttackOver()
    {
        bool turnStand = false;

        // A hit that ends during an attack doesn't cut the attack short; the attack's own
        // completion returns the monster to Stand.
        if (monsterState == MONSTER_ANI_STATE.ATTACK)
        {
            turnStand = false;
        }
        else
        {
            turnStand = true;
        }

        if (turnStand)
        {
            PlayStandBaseLayer();
        }
    }

    public override void PlayUnderAttackParticle()
    {
        // Unlike the base version, a missing smoke transform is skipped.
        if (particleTrans != null)
        {
            particleTrans.gameObject.SetActive(true);
            MonsterUnderAttackSmoke smokeParticle = particleTrans.GetComponent<MonsterUnderAttackSmoke>();
            smokeParticle.CreateSmokeAni();
            smokeParticle.CreatMuncherLight();
        }
    }

    public override void StartCreateAttackBlock()
    {
        battleMoster.MosterStartSkill(battleMosterData);
    }

    public override void MosterDel()
    {
        if (del)
        {
            battleMoster.ShowDieSmoke();
            HidMyself();
        }
    }

    public override void HidMyself()
    {
        // Hides this object itself, whereas the base class hides the parent.
        transform.gameObject.SetActive(false);
    }

    /*******怪物每个动画结束时调用*********/
    public void CompleteDelegate(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        if (state.ToString().Equals("Stand"))
        {
            
        }

        if (state.ToString().Equals("Attack"))
        {
            PlayStandBaseLayer();
        }

        // When the state's text equals UnderAttack, the hit plays again as long as any pet still
        // holds a non-null transform in its attackList. This keeps the monster reacting while
        // attacks are still on their way.
        if (state.ToString().Equals("UnderAttack"))
        {
            bool isMore = true;

            List<BattlePetData> petList = PetSkill.GetInstance().petList;

            for (int i = 0; i < petList.Count; i++)
            {
                if (petList[i] == null)
                {
                    continue;
                }
                int smokeNum = 0;

                if (petList[i].attackList.Count > 0)
                {
                    foreach (Transform smoke in petList[i].attackList)
                    {
                        if (smoke != null)
                        {
                            smokeNum++;
                        }
                    }
                }

                if (smokeNum > 0)
                {
                    isMore = false;
                    break;
                }
            }

            // Caps the replays: counts 0 to 3 each allow one more, and at 4 the sequence ends and
            // the count resets, so at most four replays follow the first hit.
            if (underAttackAniamtionCount > 3)
            {
                isMore = true;
            }

            if (isMore)
            {
                PlayUnderAttackOver();
                underAttackAniamtionCount = 0;
            }
            else
            {
                // Switching to Stand first makes setting UnderAttack a change of name, so the hit
                // animation starts again from its beginning.
                PlayStandBaseLayer();
                PlayUnderAttackBaseLayer();
                underAttackAniamtionCount++;
            }
        }

        if (state.ToString().Equals("Stand1"))
        {

        }
    }

    /*******怪物每个动画播放过程中的关键帧中调用*********/
    public void EventDelegate(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // Event names are compared in lower case, so the keyframe's letter case doesn't matter;
        // createblock is the point where the skill starts.
        if (e.String.ToLower().Equals("createblock"))
        {
            StartCreateAttackBlock();
        }

        if (e.String.ToLower().Equals("underattackdie"))
        {

        }

        if (e.String.ToLower().Equals("underattackover"))
        {
            PlayUnderAttackParticle();
        }
    }
}
