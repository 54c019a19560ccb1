/*
 * Builds the battle's row of pets and lets them cast. Start goes through the five colours in turn,
 * takes the first character of each colour that the player owns and has fighting, and adds it to
 * petSkill.petList with the skill and skill block count read at its owned star level. SkillPropVec
 * and RandomPetReleaseSkillByItem each pick a random pet from that list and a centre block.
 * ReleaseSkill then recolours the nearest eligible blocks and sets BattleItemLogic.IsPetFlyAni.
 * Both casts rely on Start having filled the list; while it is empty, nothing is cast.
 */
using System.Collections.Generic;
using UnityEngine;
using WelroTro.Data.CharacterData;
using WelroTro.Data.PlayerData;

/// <summary>
/// The pets fighting in the battle: the player's fighting characters, one per colour. A pet's
/// skill turns blocks around a cell into blocks of its colour.
/// </summary>
public class BattlePet : MonoBehaviour
{
    public BlockManager blockManager;
    public PetSkill petSkill;

    void Start()
    {
        foreach (BlockColorType.BLOCK_COLOR color in new[] { BlockColorType.BLOCK_COLOR.PURPLE, BlockColorType.BLOCK_COLOR.RED, BlockColorType.BLOCK_COLOR.BLUE, BlockColorType.BLOCK_COLOR.GREEN, BlockColorType.BLOCK_COLOR.YELLOW })
        {
            foreach (CharacterBasicData basic in CharacterBasicList.instance.getListByColor(color))
            {
                PlayerCharacterData owned = PlayerInfo.instance.characterList.getOneByID(basic.id);
                if (owned == null || !owned.isFighting)
                {
                    continue;
                }
                BattlePetData pet = new BattlePetData();
                pet.basicData = basic;
                pet.skillData = CharacterSkillList.GetInstance().GetPetSkill(CharacterBasicList.instance.getSkillIDById(basic.id, owned.starLevel));
                pet.skillBlockNum = CharacterBasicList.instance.getSkillShowNumById(basic.id, owned.starLevel);
                CharacterAvatarData avatar = CharacterAvatarList.GetInstance().GetCharacterAvatarDataById(basic.avatarId);
                GameObject show = Instantiate(PackAgeKeyDataList.GetInstance().GetPetPrefabsObjet(avatar.PetPrefab)) as GameObject;
                show.AddComponent<PetAnmitionNew>();
                show.transform.SetParent(transform, false);
                // Pets are spaced 1.2 apart in list order: the first at -2.4 and the fifth at 2.4,
                // so a full row of five is centred on this object.
                show.transform.localPosition = new Vector3(petSkill.petList.Count * 1.2f - 2.4f, 0, 0);
                pet.skillTrans = show.transform;
                petSkill.petList.Add(pet);
                // One pet per colour: once one is added, the rest of this colour's characters are
                // skipped.
                break;
            }
        }
    }

    public void SetPetWin()
    {
        foreach (BattlePetData pet in petSkill.petList)
        {
            pet.GetPetAnmitionr().PlayWinAnimation();
        }
    }

    /// <summary>
    /// The pet-skill prop dropped on a board point: a random pet casts there. Off the board, or
    /// with no pet, nothing is cast and the fail callback runs.
    /// </summary>
    public bool SkillPropVec(Vector2 pos, PublicPopUpBoxOneBtn.Sure failCallBack)
    {
        // The point becomes cell coordinates through the block event; a cell with no block fails
        // the same way as an empty pet list.
        Vector2 cell = blockManager.blockEvent.FirstTouchOfPos(pos);
        Block block = blockManager.GetBlockOfPos((int)cell.x, (int)cell.y);
        if (block == null || petSkill.petList.Count == 0)
        {
            failCallBack();
            return false;
        }
        ReleaseSkill(petSkill.petList[Random.Range(0, petSkill.petList.Count)], block);
        return true;
    }

    public void RandomPetReleaseSkillByItem()
    {
        // Only a colour block can be the centre here; with none, or with no pet, nothing happens
        // and the fly flag stays unset.
        List<Block> colorBlocks = new List<Block>(blockManager.blocks).FindAll(b => b != null && b.blockData.ColorBlock());
        if (petSkill.petList.Count > 0 && colorBlocks.Count > 0)
        {
            ReleaseSkill(petSkill.petList[Random.Range(0, petSkill.petList.Count)], colorBlocks[Random.Range(0, colorBlocks.Count)]);
        }
    }

    /// <summary>
    /// The pet's skill blocks replace the colour blocks nearest the centre, the centre first.
    /// </summary>
    private void ReleaseSkill(BattlePetData pet, Block center)
    {
        // Blocks carrying an attachment are never recoloured, so a centre with an attachment is
        // not replaced itself.
        List<Block> targets = new List<Block>(blockManager.blocks).FindAll(b => b != null && b.blockData.ColorBlock() && b.attachments.Count == 0);
        // List.Sort is unstable, so blocks at equal distance come out in no set order.
        targets.Sort((a, b) => Distance(a, center).CompareTo(Distance(b, center)));
        // If there are fewer eligible blocks than skillBlockNum, all of them are recoloured.
        for (int i = 0; i < pet.skillBlockNum && i < targets.Count; i++)
        {
            targets[i].SetBlockData(pet.skillData.GetBlockData());
            targets[i].SetSkillFlagSprite(true);
        }
        BattleItemLogic.IsPetFlyAni = true;
    }

    /// <summary>
    /// Chebyshev distance: from (2,3) to (4,4) it is max(2,1) = 2, so all eight neighbours of the
    /// centre sit at 1 and are filled before any block at 2.
    /// </summary>
    private static int Distance(Block a, Block b)
    {
        return Mathf.Max(Mathf.Abs(a.blockPosition_X - b.blockPosition_X), Mathf.Abs(a.blockPosition_Y - b.blockPosition_Y));
    }
}
