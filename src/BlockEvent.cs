/*
 * Turns touch or mouse drags over a block grid into grid cells and passes them to
 * BlockManager.AddLinkBlocks, while a shield and a hint sprite follow the finger. Update polls
 * input each frame. Move converts the screen point into the blocks' local space, which is the
 * camera world point minus the parent offset, and TouchByTrend chooses the next cell from the
 * drag's direction and distance away from the last linked cell. CheckBlockSize must run before any
 * touch, because beginPos, endPos, blockSize and pos_change feed every conversion. Link rules live
 * in CanLink and its twin; trigger lists filled by other code can block or redirect touches, and
 * all of them are reset when the finger lifts.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BlockEvent : MonoBehaviour {
    /// <summary>
    /// Camera used for ScreenToWorldPoint; screen positions from Input are turned into world points
    /// through it.
    /// </summary>
    public Camera blocksCamera;
    /// <summary>
    /// Shield object shown, hidden and moved under the touch; ChangeShieldPos places it relative to
    /// the touch point.
    /// </summary>
    public Transform ShieldTrans;
    /// <summary>
    /// Hint object; its local scale is also read by ChangeShieldPos to lift the shield above it.
    /// </summary>
    public Transform BlockTishi;
    /// <summary>
    /// Corner marker whose local position becomes beginPos, the grid origin, in CheckBlockSize.
    /// </summary>
    public Transform beginPosTransForm;
    /// <summary>
    /// Opposite corner marker whose local position becomes endPos in CheckBlockSize.
    /// </summary>
    public Transform EndPosTransForm;

    /// <summary>
    /// Offset subtracted from every world point so touches line up with the blocks' parent; it is
    /// copied from blocksParent.position in CheckBlockSize.
    /// </summary>
    public Vector3 pos_change;
    /// <summary>
    /// Grid origin in local space. Cell indexes are counted from here in whole multiples of
    /// blockSize.
    /// </summary>
    public Vector2 beginPos;
    public Vector2 endPos;
    /// <summary>
    /// Width and height of one cell, derived in CheckBlockSize; it is zero until that method runs,
    /// and the cell math divides by it.
    /// </summary>
    public Vector2 blockSize;

    public BlockManager blockManager;
    /// <summary>
    /// Cell most recently sent to AddLinkBlocks, or (-1,-1) when a new touch begins; a repeated
    /// cell is skipped by comparing against it.
    /// </summary>
    public Vector2 lastTouch_blockPos;

    public Text testPosText;

    public MapLevelWin mapLevelWin;

    [HideInInspector]
    public bool touchIn;

    /// <summary>
    /// Last screen position given to Move, so an unchanged pointer does no work.
    /// </summary>
    private Vector3 lastPos;
    /// <summary>
    /// Centre of the last linked cell, measured from beginPos by GetBlockCenterPos;
    /// DragTouchOfPosByTrend measures drag distance and angle from it.
    /// </summary>
    private Vector3 lastPosTrend;
    /// <summary>
    /// Local touch point at the moment the last cell was linked; DragTouchOfPosByTrend ignores
    /// moves within 0.1 of it on both axes.
    /// </summary>
    private Vector3 lastPosWorld;

    //Record smartLineTriggerDatas
    public ArrayList triggerBlocks = new ArrayList();

    //Record unlegalArea
    public ArrayList unTriggerBlocks = new ArrayList();

    //Record unLinkTriggerArea
    public ArrayList unLinkRemoveTriggerBlocks = new ArrayList();

    //Record surround sanx
    ArrayList surroundCenterPosList = new ArrayList();

    /// <summary>
    /// Set by DragTouchOfPos when a trigger area picked the cell, then passed to AddLinkBlocks as
    /// the smart-link flag; only TouchOnPosOptimised resets it.
    /// </summary>
    private bool isSmartlink = false;

    public TestChangeSpriteASD canvas;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Touch and mouse share one path; when both are active, touch 0 wins.
        if (Input.touchCount > 0 || Input.GetMouseButton(0)) {
            // First frame of a press: clear the last cell so the first cell touched is never
            // treated as a repeat.
            if (!touchIn) {
                // The Vector3 literal is converted implicitly to Vector2 (-1,-1), which no real
                // cell matches.
                lastTouch_blockPos = new Vector3(-1, -1);
            }
            Vector3 postion;
            if (Input.touchCount > 0) {
                // The touch position is pushed ahead by this frame's delta, so the point used sits
                // one frame's movement past the reported position.
                Vector2 pos = Input.GetTouch(0).position + Input.GetTouch(0).deltaPosition;
                postion = new Vector3(pos.x, pos.y, 0);
                Move(postion);
            }
            else {
                Move(Input.mousePosition);
            }
            touchIn = true;
        }

        // Runs only on the first frame with nothing held, because touchIn was true. It ends the
        // chain, hides the hint and drops all trigger data so the next drag starts empty.
        if (Input.touchCount <= 0 && !Input.GetMouseButton(0) && touchIn) {
            touchIn = false;
            this.blockManager.LinkOver();

            this.HiddenTishi();

            //Clear TriggerDatas
            ClearTriggerBlock();
            ClearUnTriggerRect();
            ClearUnLinkRemoveTriggerBlocks();
        }
    }
    //*************************************************************
    // Vector analysis 1_left_up
    public static Vector2 right_add = new Vector2(1, 0);
    /// <summary>
    /// The eight neighbour offsets, with x to the right and y up. DragTouchOfPosByTrend adds one of
    /// them to lastTouch_blockPos, picked by the 45-degree sector of the drag angle.
    /// </summary>
    public static Vector2 up_right_add = new Vector2(1, 1);
    public static Vector2 up_add = new Vector2(0, 1);
    public static Vector2 up_left_add = new Vector2(-1, 1);
    public static Vector2 left_add = new Vector2(-1, 0);
    public static Vector2 down_left_add = new Vector2(-1, -1);
    public static Vector2 down_add = new Vector2(0, -1);
    public static Vector2 down_right_add = new Vector2(1, -1);

    public void ShowShield() {
        ShieldTrans.gameObject.SetActive(true);
    }
    public void ShowTishi() {
        BlockTishi.gameObject.SetActive(true);
    }
    public void HiddenShield() {
        ShieldTrans.gameObject.SetActive(false);
    }
    public void HiddenTishi() {
        BlockTishi.gameObject.SetActive(false);
        // Hiding also resets the scale to 0.5, and because ChangeShieldPos reads this scale, the
        // shield returns to its base offset of 0.4 * 0.5 + 1.31 = 1.51.
        this.BlockTishi.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
    }
    public void ScaleTishi(float value) {
        // Only the upper bound is clamped: values above 2 become 2, while zero or negative values
        // are applied as given.
        if (value >= 2) {
            value = 2;
        }
        this.BlockTishi.gameObject.transform.localScale = new Vector3(value, value, value);
    }
    public void ChangeShieldPos(Vector3 postions) {
        if (this.ShieldTrans != null) {
            // Keeps the shield above the hint: at hint scale 1 it sits 1.71 above the touch, at
            // scale 2 it sits 2.11 above. z is kept unchanged.
            ShieldTrans.localPosition = new Vector3(postions.x, postions.y + 0.4f* this.BlockTishi.transform.localScale.y + 1.31f, ShieldTrans.localPosition.z);

        }
        
    }
    public void ChangeTishiPos(Vector3 postions) {
        if (this.BlockTishi != null) {
            // The hint sits 0.12 above the touch point, and its own z is kept.
            BlockTishi.localPosition = new Vector3(postions.x, postions.y + 0.12f, BlockTishi.localPosition.z);
        }
       
    }

    /// <summary>
    /// Must run before any touch handling. It measures the grid rectangle between the two markers
    /// and splits it into BattleLogic.MAP_SIZE_X by MAP_SIZE_Y cells; for example, a 6 by 8 span
    /// over 6 columns and 8 rows gives 1 by 1 cells.
    /// </summary>
    public void CheckBlockSize() {
        beginPos = new Vector2(this.beginPosTransForm.transform.localPosition.x, beginPosTransForm.localPosition.y);
        endPos = new Vector2(this.EndPosTransForm.transform.localPosition.x, EndPosTransForm.localPosition.y);

        Vector2 mapSize = new Vector2(endPos.x - beginPos.x, endPos.y - beginPos.y);

        blockSize = new Vector2(mapSize.x / BattleLogic.MAP_SIZE_X, mapSize.y / BattleLogic.MAP_SIZE_Y);
        // Captured once here; if blocksParent moves later, touches stay offset until this method
        // is called again.
        pos_change = blockManager.blocksParent.position;
    }

    /// <summary>
    /// Per-frame entry from Update. The steps are to skip an unchanged screen point, convert it
    /// into local grid space, move both sprites, then try to link a cell by direction.
    /// </summary>
    public void Move(Vector3 postions) {
        if (postions == lastPos) {
            return;
        }
        lastPos = postions;
        Vector3 wp = ScreenToWorld(postions);

        wp -= pos_change;

        ChangeShieldPos(wp);
        ChangeTishiPos(wp);
        TouchByTrend((Vector2)wp);
    }

    /// <summary>
    /// Same conversion as Update plus Move, but it returns the point without linking anything.
    /// Vector3.zero means no touch, which can't be told apart from a real touch at the local
    /// origin.
    /// </summary>
    public Vector3 GetTouchPos() {
        if (Input.touchCount > 0 || Input.GetMouseButton(0)) {
            Vector3 postion = Vector3.zero;
            if (Input.touchCount > 0) {
                Vector2 pos = Input.GetTouch(0).position + Input.GetTouch(0).deltaPosition;
                postion = new Vector3(pos.x, pos.y, 0);
            }
            else {
                postion = Input.mousePosition;
            }

            Vector3 wp = ScreenToWorld(postion);

            wp -= pos_change;
            return wp;
        }

        return Vector3.zero;
    }

    private Vector3 ScreenToWorld(Vector3 postion) {
        return blocksCamera.ScreenToWorldPoint(postion);
    }

    /// <summary>
    /// Centre of a cell in the same local space as beginPos: with beginPos (-3,-4) and 1 by 1
    /// cells, cell (2,1) gives (-0.5,-2.5).
    /// </summary>
    public Vector2 GetPositionOfBlockPosition(Vector2 blockPos) {
        Vector2 newPos = new Vector2((blockPos.x + 0.5f) * blockSize.x+beginPos.x, (blockPos.y + 0.5f) * blockSize.y + beginPos.y);
        return newPos;
    }

    #region PositionGetting 
    /// <summary>
    /// Lower-left corner of cell (x,y) rather than its centre, with z fixed at 1; cell (2,1) on the
    /// grid above gives (-1,-3,1).
    /// </summary>
    public Vector3 GetPositionOfConerPosition(int x,int y) {
        Vector3 newPos = new Vector3((x ) * blockSize.x + beginPos.x, (y) * blockSize.y + beginPos.y,1);
        return newPos;
    }

    /// <summary>
    /// Direct-hit variant: it links whatever cell CheckTouchBlock resolves, always with the
    /// smart-link flag false. Out-of-grid results and a repeat of the last cell are dropped.
    /// </summary>
    public void TouchOnPos(Vector2 pos) {
        Vector2 posBlockPos = CheckTouchBlock(pos);

        if (posBlockPos.x < 0 || posBlockPos.y < 0 || posBlockPos.x >= BattleLogic.MAP_SIZE_X || posBlockPos.y >= BattleLogic.MAP_SIZE_Y) {
            return;
        }

        if ((int)posBlockPos.x == (int)(lastTouch_blockPos.x) && (int)posBlockPos.y == (int)(lastTouch_blockPos.y)) {
            return;
        }

        lastTouch_blockPos = posBlockPos;
        this.blockManager.AddLinkBlocks(posBlockPos, false);
    }


    /// <summary>
    /// Drag path used by Move. On a new cell it stores that cell's centre as the base for later
    /// direction checks and empties the neighbour-radius cache before linking. Only the grid bounds
    /// and the repeat check stand between CheckTouchBlockByTrend and AddLinkBlocks here.
    /// </summary>
    public void TouchByTrend(Vector2 pos) {
        Vector2 posBlockPos = CheckTouchBlockByTrend(pos);
        if (posBlockPos.x < 0 || posBlockPos.y < 0 || posBlockPos.x >= BattleLogic.MAP_SIZE_X || posBlockPos.y >= BattleLogic.MAP_SIZE_Y) {
            return;
        }

        if ((int)posBlockPos.x == (int)(lastTouch_blockPos.x) && (int)posBlockPos.y == (int)(lastTouch_blockPos.y)) {
            return;
        }
        lastPosTrend = GetBlockCenterPos(posBlockPos);
        lastTouch_blockPos = posBlockPos;
        // The neighbours' radii are computed again for the new last block.
        this.surroundCenterPosList.Clear();

        // The raw local touch point at link time, compared by DragTouchOfPosByTrend to filter out
        // jitter on the spot.
        lastPosWorld = (Vector3)pos;
        this.blockManager.AddLinkBlocks(posBlockPos, isSmartlink);
    }

    /// <summary>
    /// Direct-hit variant with a back-track guard. When the finger rests on the last linked block
    /// of a chain longer than one, nothing is linked; if smart-link mode was on, it is switched
    /// off, its records cleared and the chain rechecked.
    /// </summary>
    public void TouchOnPosOptimised(Vector2 pos) {
        // Truncating cast, so points just left of or below the grid also give index 0;
        // GetBlockOfPos receives this without a bounds check.
        Vector2 touchBlockPos = new Vector2((int)((pos.x - beginPos.x) / blockSize.x), (int)((pos.y - beginPos.y) / blockSize.y));
        Block _onPosBlock = this.blockManager.GetBlockOfPos((int)(touchBlockPos.x), (int)(touchBlockPos.y));

        if ((_onPosBlock != null) && blockManager.linkBlocks.Contains(_onPosBlock)
            && this.blockManager.linkBlocks.Count > 1 && ((Block)this.blockManager.linkBlocks[this.blockManager.linkBlocks.Count - 1]) == _onPosBlock) {
            //*******************冲突检查********************
            if (this.blockManager.isSmartLink) {//如果当前是属于智能连线模式 就取消智能连线
                ClearSmartRecord();
                this.blockManager.isSmartLink = false;
                this.blockManager.CheckBlocksLink();
            }
            return;
        }

        Vector2 posBlockPos = CheckTouchBlock(pos);
        if (posBlockPos.x < 0 || posBlockPos.y < 0 || posBlockPos.x >= BattleLogic.MAP_SIZE_X || posBlockPos.y >= BattleLogic.MAP_SIZE_Y) {
            return;
        }

        if ((int)posBlockPos.x == (int)(lastTouch_blockPos.x) && (int)posBlockPos.y == (int)(lastTouch_blockPos.y)) {
            return;
        }

        lastTouch_blockPos = posBlockPos;
        this.blockManager.AddLinkBlocks(posBlockPos, isSmartlink);
        // The smart flag is used for one link only, then reset.
        isSmartlink = false;
    }

    /// <summary>
    /// Rules are inverted for an occupied cell: a cell with no block counts as legal, and a block
    /// is legal only if it is unlinked, allowed by the guide, of a different category from the
    /// chain, not colour-changing, and linkable to lastLinkBlock.
    /// </summary>
    public bool CheckIsInLegalArea(Vector2 pos,Block lastLinkBlock) {
        if (pos.x < 0 || pos.y < 0 || pos.x >= BattleLogic.MAP_SIZE_X || pos.y >= BattleLogic.MAP_SIZE_Y) {
            return false;
        }

        Block _onPosBlock = this.blockManager.GetBlockOfPos((int)(pos.x), (int)(pos.y));
        if (_onPosBlock == null) {
            return true;
        }
        if (blockManager.blockGuide != null && !blockManager.blockGuide.BlockGuideEnable(pos)) {
            return false;
        }
        if (blockManager.linkBlocks.Contains(_onPosBlock)) {
            return false;
        }

        // The category test is skipped for an empty chain or a colour-change chain. A block's
        // LinkCategory takes precedence and falls back to its category when it is BlockNone.
        if (blockManager.linkBlocks.Count > 0 && blockManager.linkCategory != BlockData.BlockCategory.BlockColorChange) {
            var blockCategory = _onPosBlock.blockData.LinkCategory;
            if (blockCategory == BlockData.BlockCategory.BlockNone) {
                blockCategory = _onPosBlock.blockData.category;
            }
            if (blockCategory == blockManager.linkCategory || _onPosBlock.blockData.changeColor) { return false; }
        }
        if (!blockManager.LinkEnableBetweenTwoBlock(_onPosBlock, lastLinkBlock)) {
            return false;
        }
        return true;
    }

    //获取最后连接块附近的圆左上右下
    public ArrayList GetSurroundBlocksNearByLastLinkBlock(Vector2 _lastLinkBlockVector2) {
        // Lists the in-bounds, linkable neighbour cells around the given cell. The order is x-1
        // (y, y-1, y+1), then x+1 (y, y-1, y+1), then (x, y+1) and (x, y-1); entries are Vector2
        // cells.
        ArrayList arrayList = new ArrayList();
        Vector2 Left = new Vector2(_lastLinkBlockVector2.x - 1, _lastLinkBlockVector2.y);
        Vector2 LeftUp = new Vector2(_lastLinkBlockVector2.x - 1, _lastLinkBlockVector2.y - 1);
        Vector2 LeftDw = new Vector2(_lastLinkBlockVector2.x - 1, _lastLinkBlockVector2.y + 1);
        Vector2 Right = new Vector2(_lastLinkBlockVector2.x + 1, _lastLinkBlockVector2.y);
        Vector2 RightUp = new Vector2(_lastLinkBlockVector2.x + 1, _lastLinkBlockVector2.y - 1);
        Vector2 RightDw = new Vector2(_lastLinkBlockVector2.x + 1, _lastLinkBlockVector2.y + 1);
        Vector2 UP = new Vector2(_lastLinkBlockVector2.x, _lastLinkBlockVector2.y + 1);
        Vector2 Dw = new Vector2(_lastLinkBlockVector2.x, _lastLinkBlockVector2.y - 1);

        if (CheckPositionLegal(Left)) {
            arrayList.Add(Left);
        }
        if (CheckPositionLegal(LeftUp)) {
            arrayList.Add(LeftUp);
        }
        if (CheckPositionLegal(LeftDw)) {
            arrayList.Add(LeftDw);
        }
        if (CheckPositionLegal(Right)) {
            arrayList.Add(Right);
        }
        if (CheckPositionLegal(RightUp)) {
            arrayList.Add(RightUp);
        }
        if (CheckPositionLegal(RightDw)) {
            arrayList.Add(RightDw);
        }
        if (CheckPositionLegal(UP)) {
            arrayList.Add(UP);
        }
        if (CheckPositionLegal(Dw)) {
            arrayList.Add(Dw);
        }
        return arrayList;
    }

    //Check if the block position is legal.
    public bool CheckPositionLegal(Vector2 _vect) {
        // A neighbour qualifies when it is on the grid, is not the cell last touched, and passes
        // CanLinkWithOutUnLink.
        if (_vect.x < 0 || _vect.y < 0 || _vect.x >= BattleLogic.MAP_SIZE_X || _vect.y >= BattleLogic.MAP_SIZE_Y) {
            return false;
        }

        if ((int)_vect.x == (int)(lastTouch_blockPos.x) && (int)_vect.y == (int)(lastTouch_blockPos.y)) {
            return false;
        }
        if (!CanLinkWithOutUnLink(_vect)) { return false; }
        return true;
    }

    /// <summary>
    /// Decides whether the block at blockPos may join the chain next. A missing block, a guide
    /// refusal or disabled events reject it. An already linked block passes only if it is second
    /// from the end of the chain.
    /// </summary>
    public bool CanLink(Vector2 blockPos) {
        if (!this.blockManager.EventEnable) {
            return false;
        }

        Block _onPosBlock = this.blockManager.GetBlockOfPos((int)(blockPos.x), (int)(blockPos.y));
        if (_onPosBlock == null) {
            return false;
        }
        if (blockManager.blockGuide != null && !blockManager.blockGuide.BlockGuideEnable(blockPos)) {
            return false;
        }
        if (blockManager.linkBlocks.Contains(_onPosBlock)) {
            // In a chain A,B,C only B passes here; A and C are refused.
            if (this.blockManager.linkBlocks.Count > 1 && ((Block)this.blockManager.linkBlocks[this.blockManager.linkBlocks.Count - 2]) == _onPosBlock) {
                return true;
            }
            else {
                return false;
            }
        }

        // Same category resolution as CheckIsInLegalArea, with the opposite outcome: the block
        // must match the chain's category unless it is colour-changing or the chain is a
        // colour-change chain.
        if (blockManager.linkBlocks.Count > 0 && blockManager.linkCategory != BlockData.BlockCategory.BlockColorChange) {
            var blockCategory = _onPosBlock.blockData.LinkCategory;
            if (blockCategory == BlockData.BlockCategory.BlockNone) {
                blockCategory = _onPosBlock.blockData.category;
            }
            if (blockCategory != blockManager.linkCategory && !_onPosBlock.blockData.changeColor) { return false; }
        }

        // The first block of a chain only needs FirstSelectEnable; every later block needs
        // LinkEnable and the pairwise rule against the current last block.
        if (blockManager.LinkBlocksEmpty()) {
            if (!_onPosBlock.FirstSelectEnable) {
                return false;
            }
        }
        else {
            if (!_onPosBlock.LinkEnable || !blockManager.LinkEnableBetweenTwoBlock(_onPosBlock, (Block)this.blockManager.linkBlocks[this.blockManager.linkBlocks.Count - 1])) {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Runs the same checks as CanLink, in the same order and with the same results; it is what
    /// CheckPositionLegal uses to filter neighbour cells.
    /// </summary>
    public bool CanLinkWithOutUnLink(Vector2 blockPos) {
        if (!this.blockManager.EventEnable) {
            return false;
        }

        Block _onPosBlock = this.blockManager.GetBlockOfPos((int)(blockPos.x), (int)(blockPos.y));
        if (_onPosBlock == null) {
            return false;
        }
        if (blockManager.blockGuide != null && !blockManager.blockGuide.BlockGuideEnable(blockPos)) {
            return false;
        }
        if (blockManager.linkBlocks.Contains(_onPosBlock)) {
            if (this.blockManager.linkBlocks.Count > 1 && ((Block)this.blockManager.linkBlocks[this.blockManager.linkBlocks.Count - 2]) == _onPosBlock) {
                return true;
            }
            else {
                return false;
            }
        }

        if (blockManager.linkBlocks.Count > 0 && blockManager.linkCategory != BlockData.BlockCategory.BlockColorChange) {
            var blockCategory = _onPosBlock.blockData.LinkCategory;
            if (blockCategory == BlockData.BlockCategory.BlockNone) {
                blockCategory = _onPosBlock.blockData.category;
            }
            if (blockCategory != blockManager.linkCategory && !_onPosBlock.blockData.changeColor) { return false; }
        }

        if (blockManager.LinkBlocksEmpty()) {
            if (!_onPosBlock.FirstSelectEnable) {
                return false;
            }
        }
        else {
            if (!_onPosBlock.LinkEnable || !blockManager.LinkEnableBetweenTwoBlock(_onPosBlock, (Block)this.blockManager.linkBlocks[this.blockManager.linkBlocks.Count - 1])) {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Despite the name, returns true only for the block second from the end of a chain of two or
    /// more; the actual last block and unlinked blocks give false.
    /// </summary>
    public bool IsLastLinkBlock(Vector2 blockPos) {
        Block _onPosBlock = this.blockManager.GetBlockOfPos((int)(blockPos.x), (int)(blockPos.y));
        if (_onPosBlock == null) {
            return false;
        }
        if (blockManager.linkBlocks.Contains(_onPosBlock)) {
            if (this.blockManager.linkBlocks.Count > 1 && ((Block)this.blockManager.linkBlocks[this.blockManager.linkBlocks.Count - 2]) == _onPosBlock) {
                return true;
            }
            else {
                return false;
            }
        }

        return false;
    }

    /// <summary>
    /// Bounds are inclusive: a point exactly on endPos passes and yields index MAP_SIZE, which
    /// callers then reject with their own range checks. An empty chain uses plain cell lookup,
    /// while a chain in progress goes through the trigger-aware DragTouchOfPos.
    /// </summary>
    public Vector2 CheckTouchBlock(Vector2 pos) {
        if (pos.x < this.beginPos.x || pos.x > this.endPos.x || pos.y < this.beginPos.y || pos.y > this.endPos.y) {
            return new Vector2(-1, -1);
        }

        Vector2 posBlockPos = new Vector2(-1, -1);
        //首恶发起的情况
        if (this.blockManager.LinkBlocksEmpty()) {
            posBlockPos = FirstTouchOfPos(pos);
        }
        else {//如果有连线块
            posBlockPos = DragTouchOfPos(pos);
        }
        return posBlockPos;
    }

    /// <summary>
    /// Same as CheckTouchBlock, except a chain in progress is extended by drag direction through
    /// DragTouchOfPosByTrend.
    /// </summary>
    public Vector2 CheckTouchBlockByTrend(Vector2 pos) {
        if (pos.x < this.beginPos.x || pos.x > this.endPos.x || pos.y < this.beginPos.y || pos.y > this.endPos.y) {
            return new Vector2(-1, -1);
        }

        Vector2 posBlockPos = new Vector2(-1, -1);
        //首恶发起的情况
        if (this.blockManager.LinkBlocksEmpty()) {
            posBlockPos = FirstTouchOfPos(pos);
        }
        else {//如果有连线块
            posBlockPos = DragTouchOfPosByTrend(pos);
        }
        return posBlockPos;
    }

    /// <summary>
    /// Same corner as GetPositionOfConerPosition, as a Vector2 without the z value.
    /// </summary>
    public Vector2 GetWorldVector2Pos(Vector2 _pos) {
        Vector2 worldPos = new Vector2(beginPos.x + _pos.x * blockSize.x, beginPos.y + _pos.y * blockSize.y);
        return worldPos;
    }
    public Vector2 FirstTouchOfPos(Vector2 pos) {
        // Truncates the offset from beginPos: with beginPos (-3,-4), 1 by 1 cells and point
        // (0.7,-1.2), this gives cell (3,2).
        Vector2 posBlockPos = new Vector2((int)((pos.x - beginPos.x) / blockSize.x), (int)((pos.y - beginPos.y) / blockSize.y));

        return posBlockPos;
    }

    /// <summary>
    /// Returns the direction from 'from' to 'to' in degrees, 0 to 360, counter-clockwise from +x.
    /// Atan only covers -90 to 90, so a negative result with x &gt; 0 gets a full turn added, and
    /// any x &lt; 0 gets half a turn: (1,-1) gives 315 and (-1,-1) gives 225.
    /// </summary>
    private float VectorAngle(Vector2 from, Vector2 to) {
        Vector2 v = to - from;
        float ang = Mathf.Atan(v.y / v.x);//atan求的是象限角（锐角），这样算的话均落在了1，4象限。第3象限的值为负的锐角

        // A vertical vector is settled before the Atan result is used, since y/0 gives infinity or
        // NaN. A zero-length vector falls into the 270 branch.
        if (v.x == 0) {
            if (v.y > 0) {
                return 90;
            }
            else {
                return 270;
            }
        }
        else if (v.x > 0) {
            if (ang < 0) {
                ang += 2 * Mathf.PI;
            }
        }
        else if (v.x < 0) {
            ang += Mathf.PI;
        }
        return ang * 180 / Mathf.PI;//把弧度角转化为标准的角度
    }

    //Check if the triggerArea line cover the player
    public bool IsOutOfUnLegalArea(Vector2 pos) {
        // Point made relative to beginPos and lowered by 0.834, the same shift DragTouchOfPos and
        // DragTouchOfPosByTrend apply; trigger shapes are expressed in this space.
        Vector2 wP = new Vector2(pos.x - beginPos.x, pos.y - beginPos.y - 0.834f);
        // Returns false as soon as the point lies in any blocked trigger shape, and true for an
        // empty list. Only entries whose first enter list holds exactly three Vector2 values are
        // tested.
        for (int i = 0; i < this.unTriggerBlocks.Count; i++) {
            SmartLineTriggerData _smartTriggerData = (SmartLineTriggerData)this.unTriggerBlocks[i];
            ArrayList _triggerLineArrayList = (ArrayList)_smartTriggerData.triggerEnterList[0];

            int triggerType = _smartTriggerData.triggerType;
            if (_triggerLineArrayList.Count == 3) {
                Vector2 v1 = (Vector2)_triggerLineArrayList[0];
                Vector2 v2 = (Vector2)_triggerLineArrayList[1];
                Vector2 v3 = (Vector2)_triggerLineArrayList[2];
                Block _onPosBlock = this.blockManager.GetBlockOfPos((int)(v3.x), (int)(v3.y));

                float edgeY = 0;
                //**********
                if (triggerType == 0) {//方块
                    if (wP.x >= v1.x && wP.x <= v2.x && wP.y <= v1.y && wP.y >= v2.y) {
                        return false;
                    }
                }
                else if (triggerType == 1) {//底
                    if (wP.x >= v1.x && wP.x <= v2.x && wP.y <= v1.y && wP.y >= v2.y) {
                        edgeY = v1.y - (wP.x - v1.x);
                        if (edgeY <= wP.y) {
                            return false;
                        }

                    }
                }
                else if (triggerType == 2) {//顶
                    if (wP.x >= v1.x && wP.x <= v2.x && wP.y >= v1.y && wP.y <= v2.y) {
                        edgeY = v1.y + (wP.x - v1.x);
                        if (edgeY >= wP.y) {
                            return false;
                        }
                    }
                }
                else if (triggerType == 3) {//左
                    if (wP.x >= v1.x && wP.x <= v2.x && wP.y <= v1.y && wP.y >= v2.y) {
                        edgeY = v2.y + (v2.x - wP.x);
                        if (edgeY >= wP.y) {
                            return false;
                        }
                    }
                }
                else if (triggerType == 4) {//右
                    if (wP.x >= v1.x && wP.x <= v2.x && wP.y <= v1.y && wP.y >= v2.y) {
                        edgeY = v2.y + (wP.x - v1.x);
                        if (edgeY <= wP.y) {
                            return false;
                        }
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Resolves a drag point while a chain exists. Points inside a blocked area give (-1,-1), and a
    /// directly linkable cell is returned as is. Otherwise the first trigger shape containing the
    /// point supplies its third vector's block as the target, all trigger records are cleared and
    /// the next link is flagged as smart.
    /// </summary>
    public Vector2 DragTouchOfPos(Vector2 pos) {
        Vector2 posBlockPos = new Vector2((int)((pos.x - beginPos.x) / blockSize.x), (int)((pos.y - beginPos.y) / blockSize.y));
        Vector2 blockCenter = new Vector2((posBlockPos.x + 0.5f) * blockSize.x + beginPos.x, (posBlockPos.y + 0.5f) * blockSize.y + beginPos.y);

        if (!IsOutOfUnLegalArea(pos)) {
            return new Vector2(-1, -1);
        }

        // A plain hit takes priority, so trigger areas only act when the touched cell itself can't
        // be linked.
        if (CanLink(posBlockPos)) {
            return posBlockPos;
        }

        Vector2 wP = new Vector2(pos.x - beginPos.x, pos.y - beginPos.y - 0.834f);

        int i = 0;
        Vector2 returnValue = new Vector2(-1, -1);
        bool receiveALine = false;
        //Check if isCanTriged
        for (i = 0; i < this.triggerBlocks.Count; i++) {
            SmartLineTriggerData _smartTriggerData = (SmartLineTriggerData)this.triggerBlocks[i];
            ArrayList _triggerLineArrayList = (ArrayList)_smartTriggerData.triggerEnterList[0];

            int triggerType = _smartTriggerData.triggerType;
            if (_triggerLineArrayList.Count == 3) {
                Vector2 v1 = (Vector2)_triggerLineArrayList[0];
                Vector2 v2 = (Vector2)_triggerLineArrayList[1];
                Vector2 v3 = (Vector2)_triggerLineArrayList[2];
                Block _onPosBlock = this.blockManager.GetBlockOfPos((int)(v3.x), (int)(v3.y));

                float edgeY = 0;
                //**********
                if (triggerType == 0) {//方块
                    if (wP.x >= v1.x && wP.x <= v2.x && wP.y <= v1.y && wP.y >= v2.y) {

                        // The returned cell comes from the block found at v3, not from the touch;
                        // this is how a trigger redirects the link.
                        returnValue = new Vector2(_onPosBlock.blockPosition_X, _onPosBlock.blockPosition_Y);
                        receiveALine = true;
                        break;
                    }
                }
                else if (triggerType == 1) {//底
                    if (wP.x >= v1.x && wP.x <= v2.x && wP.y <= v1.y && wP.y >= v2.y) {
                        edgeY = v1.y - (wP.x - v1.x);
                        if (edgeY <= wP.y) {
                            returnValue = new Vector2(_onPosBlock.blockPosition_X, _onPosBlock.blockPosition_Y);
                            receiveALine = true;
                            break;
                        }

                    }
                }
                else if (triggerType == 2) {//顶
                    if (wP.x >= v1.x && wP.x <= v2.x && wP.y >= v1.y && wP.y <= v2.y) {
                        edgeY = v1.y + (wP.x - v1.x);
                        if (edgeY >= wP.y) {
                            returnValue = new Vector2(_onPosBlock.blockPosition_X, _onPosBlock.blockPosition_Y);
                            receiveALine = true;
                            break;
                        }
                    }
                }
                else if (triggerType == 3) {//左
                    if (wP.x >= v1.x && wP.x <= v2.x && wP.y <= v1.y && wP.y >= v2.y) {
                        edgeY = v2.y + (v2.x - wP.x);
                        if (edgeY >= wP.y) {
                            returnValue = new Vector2(_onPosBlock.blockPosition_X, _onPosBlock.blockPosition_Y);
                            receiveALine = true;
                            break;
                        }
                    }
                }
                else if (triggerType == 4) {//右
                    if (wP.x >= v1.x && wP.x <= v2.x && wP.y <= v1.y && wP.y >= v2.y) {
                        edgeY = v2.y + (wP.x - v1.x);
                        if (edgeY <= wP.y) {
                            returnValue = new Vector2(_onPosBlock.blockPosition_X, _onPosBlock.blockPosition_Y);
                            receiveALine = true;
                            break;
                        }
                    }
                }
            }
        }

        // Records are cleared only on a match, so the redirect used here can't fire again from
        // stale data.
        if (receiveALine) {
            //******清除所有的ENTER记录
            ClearSmartRecord();
            //******
            isSmartlink = true;
            return returnValue;
        }
        else {
            return new Vector2(-1, -1);
        }

    }

    //获取圆相关 并得出圆心距离。
    public ArrayList GetSurroundBlockRadiosPos(Vector2 _lastLinkBlockVector2) {
        // Same neighbour set and order as GetSurroundBlocksNearByLastLinkBlock, but it stores the
        // centre-to-centre distance of each one. With 1 by 1 cells, straight neighbours give 1 and
        // diagonals about 1.414.
        ArrayList arrayList = new ArrayList();
        Vector2 Left = new Vector2(_lastLinkBlockVector2.x - 1, _lastLinkBlockVector2.y);
        Vector2 LeftUp = new Vector2(_lastLinkBlockVector2.x - 1, _lastLinkBlockVector2.y - 1);
        Vector2 LeftDw = new Vector2(_lastLinkBlockVector2.x - 1, _lastLinkBlockVector2.y + 1);
        Vector2 Right = new Vector2(_lastLinkBlockVector2.x + 1, _lastLinkBlockVector2.y);
        Vector2 RightUp = new Vector2(_lastLinkBlockVector2.x + 1, _lastLinkBlockVector2.y - 1);
        Vector2 RightDw = new Vector2(_lastLinkBlockVector2.x + 1, _lastLinkBlockVector2.y + 1);
        Vector2 UP = new Vector2(_lastLinkBlockVector2.x, _lastLinkBlockVector2.y + 1);
        Vector2 Dw = new Vector2(_lastLinkBlockVector2.x, _lastLinkBlockVector2.y - 1);

        if (CheckPositionLegal(Left)) {
            Debug.Log("XDXDXD111111111111");
            arrayList.Add(GetRadiosDistance(Left, _lastLinkBlockVector2));
        }
        if (CheckPositionLegal(LeftUp)) {
            Debug.Log("XDXDXD22222222222");
            arrayList.Add(GetRadiosDistance(LeftUp, _lastLinkBlockVector2));
        }
        if (CheckPositionLegal(LeftDw)) {
            Debug.Log("XDXDXD3333333333");
            arrayList.Add(GetRadiosDistance(LeftDw, _lastLinkBlockVector2));
        }
        if (CheckPositionLegal(Right)) {
            Debug.Log("XDXDXD444444444444");
            arrayList.Add(GetRadiosDistance(Right, _lastLinkBlockVector2));
        }
        if (CheckPositionLegal(RightUp)) {
            Debug.Log("XDXDXD5555555");
            arrayList.Add(GetRadiosDistance(RightUp, _lastLinkBlockVector2));
        }
        if (CheckPositionLegal(RightDw)) {
            Debug.Log("XDXDXD66666666666");
            arrayList.Add(GetRadiosDistance(RightDw, _lastLinkBlockVector2));
        }
        if (CheckPositionLegal(UP)) {
            Debug.Log("XDXDXD7777777");
            arrayList.Add(GetRadiosDistance(UP, _lastLinkBlockVector2));
        }
        if (CheckPositionLegal(Dw)) {
            Debug.Log("XDXDXD8888888");
            arrayList.Add(GetRadiosDistance(Dw, _lastLinkBlockVector2));
        }

        return arrayList;
    }


    /// <summary>
    /// Centre measured from beginPos, with y taken half a cell below the row line: cell (2,3) with
    /// 1 by 1 cells gives (2.5, 2.5).
    /// </summary>
    private Vector2 GetBlockCenterPos(Vector2 blockPos) {
        Vector2 newPos = new Vector2((blockPos.x * blockSize.x + blockSize.x / 2), (blockPos.y * blockSize.y - blockSize.y / 2));
        return newPos;
    }

    /// <summary>
    /// Both centres use the same formula, so the offsets cancel and the result is just the cell
    /// step scaled by blockSize.
    /// </summary>
    private float GetRadiosDistance(Vector2 firstBlockPos, Vector2 secondBlockPos) {
        Vector2 firstPos = GetBlockCenterPos(firstBlockPos);
        Vector2 secondPos = GetBlockCenterPos(secondBlockPos);
        return Vector2.Distance(firstPos, secondPos);
    }

    //Check if the transition pos in block area
    private bool CheckIsInBlockArea(Vector2 _vect2, Vector2 lastPosTrend) {
        Vector2 v1 = new Vector2(_vect2.x * blockSize.x, _vect2.y * blockSize.y);
        Vector2 v2 = new Vector2(_vect2.x * blockSize.x + blockSize.x, _vect2.y * blockSize.y - blockSize.y);

        if (lastPosTrend.x >= v1.x && lastPosTrend.x <= v2.x && lastPosTrend.y >= v2.y && lastPosTrend.y <= v1.y) {
            return true;
        }

        return false;
    }

    //想法 物体从未知内区域中的中心点位置 触发之后再用向量触发移动。
    public Vector2 DragTouchOfPosByTrend(Vector2 pos) {
        Vector2 posBlockPos = new Vector2((int)((pos.x - beginPos.x) / blockSize.x), (int)((pos.y - beginPos.y) / blockSize.y));
        var centerX = (posBlockPos.x + 0.5f) * blockSize.x + beginPos.x;
        var centerY = (posBlockPos.y + 0.5f) * blockSize.y + beginPos.y;
        Vector2 blockCenter = new Vector2(centerX, centerY);

        Vector2 wP = new Vector2(pos.x - beginPos.x, pos.y - beginPos.y - 0.834f);
        //运动状态方向判断
        float distance = Vector2.Distance(wP, (Vector2)lastPosTrend);
        //Create Surround position by last position.
        if (this.surroundCenterPosList.Count == 0) {
            this.surroundCenterPosList = GetSurroundBlockRadiosPos(new Vector2(lastTouch_blockPos.x, lastTouch_blockPos.y));
        }

        // The loop stops at the first radius the drag exceeds, so with mixed 1 and 1.414 radii the
        // first entry in neighbour order decides. An empty list, such as when no neighbour is
        // linkable, always gives (-1,-1).
        foreach (float radius in this.surroundCenterPosList) {
            float _distanceLimit = LinesDefine.DistanceLimit;
            float angle = VectorAngle((Vector2)lastPosTrend, wP);

            // Diagonal sectors use 0.72 of the radius, and every other direction uses
            // LinesDefine.DistanceLimit.
            if (angle > 22.5f && angle <= 67.5f) {
                _distanceLimit = 0.72f;
            }
            else if (angle > 112.5f && angle <= 157.5f) {
                _distanceLimit = 0.72f;
            }
            else if (angle > 202.5f && angle <= 247.5f) {
                _distanceLimit = 0.72f;
            }
            else if (angle > 292.5f && angle <= 337.5f) {
                _distanceLimit = 0.72f;
            }

            Vector2 returnValue = new Vector2(-1, -1);

            // Eight 45-degree sectors centred on 0, 45, ..., 315: with last cell (2,3), an angle
            // of 100 picks up, giving (2,4), and 200 picks left, giving (1,3).
            if (distance >= radius * _distanceLimit) {
                if (angle > 337.5f || angle <= 22.5f) {
                    WelrotroLog.Debug("right");
                    returnValue = lastTouch_blockPos + right_add;
                }
                else if (angle > 22.5f && angle <= 67.5f) {
                    WelrotroLog.Debug("up-right");
                    returnValue = lastTouch_blockPos + up_right_add;
                }
                else if (angle > 67.5f && angle <= 112.5f) {
                    WelrotroLog.Debug("UP");
                    returnValue = lastTouch_blockPos + up_add;
                }
                else if (angle > 112.5f && angle <= 157.5f) {
                    WelrotroLog.Debug("up-left");
                    returnValue = lastTouch_blockPos + up_left_add;
                }
                else if (angle > 157.5f && angle <= 202.5f) {
                    WelrotroLog.Debug("left");
                    returnValue = lastTouch_blockPos + left_add;
                }
                else if (angle > 202.5f && angle <= 247.5f) {
                    WelrotroLog.Debug("down-left");
                    returnValue = lastTouch_blockPos + down_left_add;
                }
                else if (angle > 247.5f && angle <= 292.5f) {
                    WelrotroLog.Debug("down");
                    returnValue = lastTouch_blockPos + down_add;
                }
                else if (angle > 292.5f && angle <= 337.5f) {
                    WelrotroLog.Debug("down-right");
                    returnValue = lastTouch_blockPos + down_right_add;
                }
                //*************重叠误判
                if (Mathf.Abs(lastPosWorld.x - pos.x) < 0.1f && Mathf.Abs(lastPosWorld.y - pos.y) < 0.1f) {
                    return new Vector2(-1, -1);
                }
                else {
                    return returnValue;
                }

            }
        }
        return new Vector2(-1, -1);
    }

    //Clear All SmartLineTriggerDatas to ArrayList.
    private void ClearSmartRecord() {
        // Enter lists are cleared on each trigger entry before the lists are replaced.
        foreach (SmartLineTriggerData _sm in triggerBlocks) {
            _sm.ClearEnterList();
        }

        ClearTriggerBlock();
        ClearUnTriggerRect();
        ClearUnLinkRemoveTriggerBlocks();
    }
    //*******************
    //Add Datas to ArrayList/Triggers
    public void AddTriggerBlock(SmartLineTriggerData _smartLineTriggerData) {
        this.triggerBlocks.Add(_smartLineTriggerData);
    }
    public void ClearTriggerBlock() {
        // Each Clear method assigns a new ArrayList instead of emptying the old one, so any
        // outside reference to the previous list keeps its entries.
        this.triggerBlocks = new ArrayList();
    }
    public void AddUnTriggerRect(SmartLineTriggerData _smartLineTriggerData) {
        // Entries here are read only by IsOutOfUnLegalArea, which blocks touches inside their
        // shapes.
        this.unTriggerBlocks.Add(_smartLineTriggerData);
    }
    public void ClearUnTriggerRect() {
        this.unTriggerBlocks = new ArrayList();
    }

    //UnLink SmartLineTriggers ***Preprocessed***
    public void ClearUnLinkRemoveTriggerBlocks() {
        this.unLinkRemoveTriggerBlocks = new ArrayList();
    }
    public void AddUnLinkRemoveTriggerBlocks(SmartLineTriggerData _smartLineTriggerData) {
        // Entries added here are dropped by the clear methods and by ClearSmartRecord; no shown
        // method reads them.
        this.unLinkRemoveTriggerBlocks.Add(_smartLineTriggerData);
    }
    #endregion
}
