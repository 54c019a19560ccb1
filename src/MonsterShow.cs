/*
 * Base monster view driven by a Unity Animator. Each play method starts a named Animator state and
 * records it in monsterState, which PlayUnderAttackOver reads to decide whether to return to
 * Stand. Skill start and death smoke are handed to battleMoster, so the hidden fields must be set
 * before these methods run.
 */
using UnityEngine;
using Spine;

/// <summary>
/// 怪物动画
/// </summary>
public class MonsterShow : MonoBehaviour
{

    /// <summary>
    /// 怪物当前动画状态
    /// </summary>
    public enum MONSTER_ANI_STATE
    {
        ATTACK,
        STAND,
        UNDER
    }

    public SpriteRenderer[] sprites;

    /// <summary>
    /// Layer index for this monster's sprites, used by InitSpriteRender.
    /// </summary>
    public int indexSpr;
    [HideInInspector]
    public Animator animator;

    [HideInInspector]
    public bool del;                                /*外部传入的参数 是否怪物在动画播放完成后删除*/
    [HideInInspector]               
    public Transform particleTrans;                 /*怪物受到攻击后身上的烟雾特效*/

    [HideInInspector]
    public ParticleSystem particleBeAttack;         /*怪物身上被攻击的粒子效果*/
    [HideInInspector]
    public Transform particleDelTrans;              /*怪物死时候的烟雾特效*/
    [HideInInspector]
    public ParticleSystem particleDel;              /*怪物死时候的粒子效果*/
    [HideInInspector]
    public BattleMoster battleMoster;
    [HideInInspector]
    public Transform SkillVec3Trans;                /*怪物技能施放的目标*/

    public BattleMosterData battleMosterData;

    /// <summary>
    /// Starts at STAND; in this class only the three play methods change it.
    /// </summary>
    public MONSTER_ANI_STATE monsterState = MONSTER_ANI_STATE.STAND;


    // Use this for initialization
    void Start()
    {
    }

    void Awake()
    {

        animator = transform.GetComponent<Animator>();
    }

    public virtual void InitSpriteRender()
    {
        // Each call adds 100 × indexSpr to every sprite's order, e.g. indexSpr 2 turns order 5
        // into 205. A second call adds another 200, so it should run once per monster.
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].sortingOrder = sprites[i].sortingOrder + 100 * indexSpr;
        }
    }

    public virtual void PlayStandBaseLayer()
    {   
        WelrotroLog.Debug("PlayStandBaseLayer");
        animator.Play("standbaselayer");
        monsterState = MONSTER_ANI_STATE.STAND;
    }

    public virtual void PlayUnderAttackBaseLayer()
    {
        animator.Play("underAttackbaselayer");
        
        monsterState = MONSTER_ANI_STATE.UNDER;
    }

    public virtual void PlayAttackBaseLayer()
    {
        WelrotroLog.Debug("PlayAttackBaseLayer");
        animator.Play("attackbaselayer");
        monsterState = MONSTER_ANI_STATE.ATTACK;
    }

    public virtual void PlayUnderAttackOver()
    {
        bool turnStand = false;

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

    public virtual void PlayUnderAttackParticle()
    {
        // Uses particleTrans without a null check; the Spine subclass checks it first.
        particleTrans.gameObject.SetActive(true);
        MonsterUnderAttackSmoke smokeParticle = particleTrans.GetComponent<MonsterUnderAttackSmoke>();
        smokeParticle.CreateSmokeAni();
        smokeParticle.CreatMuncherLight();
    }

    public virtual void StartCreateAttackBlock()
    {
        battleMoster.MosterStartSkill(battleMosterData);
    }

    public virtual void MosterDel()
    {
        if (del)
        {
            battleMoster.ShowDieSmoke();
            HidMyself(); 
        }
    }

    public virtual void HidMyself()
    {
        // Hides the parent, so the whole monster object goes, not just this view.
        transform.parent.gameObject.SetActive(false);
    }
}
