/*
 * Plays one-shot board effects. Each public method picks a prefab name and a position.
 * CreateEffect then loads that prefab from Resources, places it under blockManager.blocksParent,
 * plays its animation once and destroys it on completion.
 */
using UnityEngine;

/// <summary>
/// Spawns the item and effect animations on the board (Prefabs/Effect/…); each goes when it
/// has played.
/// </summary>
public class ParticleManager : MonoBehaviour
{
    public Transform mengHeiTransform;
    public BlockManager blockManager;

    public SkeletonAnimation CreateRefreshTransform()
    {
        // Refresh and BreakShield play at the origin of blocksParent rather than at a block.
        return CreateEffect("Refresh", Vector3.zero);
    }

    public SkeletonAnimation CreateHammerTransform(Block block)
    {
        return CreateEffect("Hammer", block.transform.localPosition);
    }

    public SkeletonAnimation CreateBreakShieldTransform()
    {
        return CreateEffect("BreakShield", Vector3.zero);
    }

    public SkeletonAnimation CreateColorConvertTransform(Block block)
    {
        return CreateEffect("ColorConvert", block.transform.localPosition);
    }

    public void CreateBombCenterTransform(Block block)
    {
        // Unlike the others, this one gives the caller no handle to the animation.
        CreateEffect("BombCenter", block.transform.localPosition);
    }

    private SkeletonAnimation CreateEffect(string name, Vector3 localPosition)
    {
        GameObject effect = Instantiate(Resources.Load("Prefabs/Effect/" + name)) as GameObject;
        // The effect takes the block's localPosition, so it lands on the block when the block is
        // also a direct child of blocksParent.
        effect.transform.SetParent(blockManager.blocksParent, false);
        effect.transform.localPosition = localPosition;
        SkeletonAnimation animation = effect.GetComponent<SkeletonAnimation>();
        animation.loop = false;
        animation.AnimationName = "animation";
        // The lambda holds the effect and destroys that GameObject once the single pass completes.
        animation.state.Complete += (state, trackIndex, loopCount) => Destroy(effect);
        return animation;
    }
}
