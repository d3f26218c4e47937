/*
 * Runs a 6×6 merge board whose cubes are children of MaxtixItemsObj, each named after its grid
 * cell, so that looking up a child by name stands in for a board array. Cells 1–6 form the board,
 * and rows and columns -1 and 8 hold one waiting feeder cube per line. A swipe locks input, slides
 * every line toward the swipe, pushes that line's feeder in and spawns a new feeder, then starts
 * clearTheSameColorCubes. That coroutine flood-fills same-tag groups of three or more, shrinks
 * them away while upgrading one cube to the doubled value, and after any merge compacts again with
 * fixtheMarix and rescans. When a scan finds nothing it unlocks input, saves the board and step
 * count, and checks level, empty board and game over, while item buttons either act at once or
 * switch mgameType so Update turns the next click into a removal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins.Core;

public class CubeMatrixController : MonoBehaviour {
    /// <summary>
    /// World distance between neighbouring cells: cell (m,n) sits at ((m-4)*0.54+0.3,
    /// (n-4)*0.54+0.3), so column 1 is at x=-1.32 and feeder column 8 at x=2.46.
    /// </summary>
    private  float movestep = 0.54f;
    /// <summary>
    /// Each tween lasts 0.1 s, and a moved cube keeps its old cell name until its move tween ends,
    /// so lookups made inside that window still see the old layout.
    /// </summary>
    private  float creattime = 0.1f;
    private  float movetime = 0.1f;
    private  float removetime = 0.1f;
    /// <summary>
    /// The scan coroutine waits 0.25 s and the compaction 0.125 s. Both exceed the 0.1 s move and
    /// remove tweens, so moved cubes already carry their new names and shrunk cubes are destroyed;
    /// the rescan also outlasts a compaction started with it (0.125 + 0.1 = 0.225).
    /// </summary>
    private  float waittime = 0.25f;

    /// <summary>
    /// Minimum flood-fill group size that triggers a merge.
    /// </summary>
    private int gameRemovedType = 3;
    /// <summary>
    /// Not assigned anywhere in this class, so it stays 0 and creatFromNewGame starts the step
    /// counter at 0.
    /// </summary>
    private int gameInitStep;//游戏初始步骤
    
    /// <summary>
    /// Prefabs indexed by value: index 0 is used for nodetype_2 and each next index for the next
    /// doubling, up to 16 for nodetype_131072; random spawns use only indices 0–2.
    /// </summary>
    public GameObject[] mNodeTypeList;//立方体素材类型
    public GameObject mNodeBase;
    
    public lblManager               m_lblManager;
    public FontsManager             m_fontsManager;
    
    public GameObject               gameoverLayer;
    public GameObject               levelpassedLayer;
    public GameObject               levelpassedLayer2;
    public GameObject               pauseLayer;
    public GameObject               BombLayer;//炸弹道具Layer
    public GameObject               BrushLayer;//通用工具道具Layer
    public GameObject               ShopLayer;//商店Layer
    public GameObject               AchievementsLayer;//成就Layer
    public GameObject               RewardLayer;//元旦奖励Layer

    public GameObject               GetRewardLayer;

    public GameObject               btnItem01;
    public GameObject               btnItem02;
    public GameObject               btnItem03;
    public GameObject               btnReward;
    public GameObject               btnAchievements;//成就按钮
    
    private int layerInt;
    /// <summary>
    /// Shared scratch list filled by getSameColorNeighborCube; clearTheSameColorCubes clears it
    /// before each cell's flood fill, so it holds only the group found from the last cell scanned.
    /// </summary>
    private List<GameObject> SameColorNeighborCubeList = new List<GameObject>();
    private lblTipsController mtipscontroller;
    
    
    /// <summary>
    /// Set by OnSwipe before moving and read later by fixtheMarix, so each cascade compaction after
    /// a merge pulls cubes toward the direction of the swipe that started it.
    /// </summary>
    public swipeDirc mSwipeDirc;
    /// <summary>
    /// gameType01 is normal swiping; gameType02 and gameType03 are set by the item 2 and item 3
    /// buttons and make Update treat the next click as a 3×3 or single-cube removal, after which it
    /// returns to gameType01.
    /// </summary>
    public gameType mgameType;
    public brushType mbrushType;
    public enum gameType
	{
        gameType01,
        gameType02,
        gameType03,
	}
    public enum swipeDirc
    {
		swipeUp,//向上滑动
		swipeDown,//向下滑动
		swipeLeft,//向左滑动
		swipeRight,//向右滑动

	}
    public enum brushType
    {
        brushType01,
        brushType02,
        brushType03,
        brushType04,

    }
	
    /// <summary>
    /// Spawns a random cube at cell (m,n) from the first three prefabs (integer Random.Range
    /// excludes the upper bound 3, giving index 0, 1 or 2), the same prefabs the tag overload uses
    /// for nodetype_2, _4 and _8.
    /// </summary>
    public GameObject creatAcubeAt(int m,int n){
		GameObject cubeType;//立方体素材类型
		int mCubeTypeAmount  = 3;
        cubeType  = mNodeTypeList[UnityEngine.Random.Range(0,mCubeTypeAmount)];
		
		// The prefab itself is renamed so that Instantiate's clone is called cube_(_m_n_)(Clone);
		// cells are looked up by that exact name, and splitting it on '_' gives m at index 2 and n
		// at index 3 (cube_(_-1_3_)(Clone) gives -1 and 3).
		cubeType.name = "cube_(_"+m+"_"+n+"_)";
		// Shifted by 4 before scaling so cell 4 lands at 0.3; cell 1 gives -3*0.54+0.3 = -1.32 and
		// feeder cell -1 gives -5*0.54+0.3 = -2.4.
		m=m-4;
		n=n-4;
		Vector2 pos = new  Vector2(m*movestep+0.3f,n*movestep+0.3f);
		GameObject newcube = Instantiate(cubeType,pos,Quaternion.identity);
        // Being a child of MaxtixItemsObj is what makes the cube visible to isHaveCubeAt and to
        // findAllChildren when saving.
        newcube.transform.SetParent(MaxtixItemsObj.transform);
		// Starts at scale 0.1 and grows to 1.2 over creattime; the remove and upgrade tweens later
		// shrink it back to 0.1.
		newcube.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
		HOTween.To(newcube.transform,
			 creattime,
			 new TweenParms().
			 Prop("localScale",new Vector3(1.2f,1.2f,1.2f)).Ease(EaseType.EaseInOutSine)
		     );
		return newcube;
	}

    /// <summary>
    /// Creates the cube for a given value tag when loading a save, upgrading a merged group or
    /// using item 1; the new cube's tag comes from the chosen prefab, not from tagColor.
    /// </summary>
    public GameObject creatAcubeAt(int m ,int n ,string tagColor)
    { 
        int cubeTypeIndex = 0;
        switch (tagColor)
		{
           case "nodetype_2":
                cubeTypeIndex = 0;
                break;
            case "nodetype_4":
                cubeTypeIndex = 1;
                break;
            case "nodetype_8":
                cubeTypeIndex = 2;
                break;
            case "nodetype_16":
                cubeTypeIndex = 3;
                break;
            case "nodetype_32":
                cubeTypeIndex = 4;
                break;
            case "nodetype_64":
                cubeTypeIndex = 5;
                break;
            case "nodetype_128":
                cubeTypeIndex = 6;
                break;
            case "nodetype_256":
                cubeTypeIndex = 7;
                break;
            case "nodetype_512":
                cubeTypeIndex = 8;
                break;
            case "nodetype_1024":
                cubeTypeIndex = 9;
                break;
            case "nodetype_2048":
                cubeTypeIndex = 10;
                break;
            case "nodetype_4096":
                cubeTypeIndex = 11;
                break;
            case "nodetype_8192":
                cubeTypeIndex = 12;
                break;
            case "nodetype_16384":
                cubeTypeIndex = 13;
                break;
            case "nodetype_32768":
                cubeTypeIndex = 14;
                break;
            case "nodetype_65536":
                cubeTypeIndex = 15;
                break;
            case "nodetype_131072":
                cubeTypeIndex = 16;
                break;
            // Unknown tags, including any value above 131072 such as the 262144 produced by
            // upgrading a 131072, fall back to the last prefab, index 16.
            default:
                cubeTypeIndex = 16;
                break; 
		}

        GameObject cubeType = mNodeTypeList[cubeTypeIndex];

        cubeType.name = "cube_(_" + m + "_" + n + "_)";
        m = m - 4;
        n = n - 4;
        Vector2 pos = new Vector2(m * movestep + 0.3f, n * movestep + 0.3f);
        GameObject newcube = Instantiate(cubeType, pos, Quaternion.identity);
        newcube.transform.SetParent(MaxtixItemsObj.transform);
        newcube.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        HOTween.To(newcube.transform,
             creattime,
             new TweenParms().
             Prop("localScale", new Vector3(1.2f, 1.2f, 1.2f)).Ease(EaseType.EaseInOutSine)
             );
        return newcube;
    }

    /// <summary>
    /// Rebuilds the board from the saved list: each entry's key_cube is a cube name whose '_'-split
    /// parts 2 and 3 give the cell, and value_cube_tag picks the prefab, so saved feeder cubes at
    /// -1 and 8 come back too.
    /// </summary>
    public void creatFromSavedJson() {
        int CubeCount = DataManager.instance.StringToCubeJson().Count;

        for(int i =0 ; i < CubeCount;i++)
        {
            string key = DataManager.instance.StringToCubeJson()[i].key_cube;
            string tag = DataManager.instance.StringToCubeJson()[i].value_cube_tag;

            // For a key like cube_(_3_-1_)(Clone), parts 2 and 3 are 3 and -1.
            string Xpos = key.Split('_')[2];
            string Ypos = key.Split('_')[3];

            creatAcubeAt(int.Parse(Xpos) ,int.Parse(Ypos),tag);
        }

        m_fontsManager.update_lblScore();
        // Restores the step counter from the value saved after the last settled swipe.
        GameController.instance.m_step = DataManager.instance.getStepLeft();

    }
    /// <summary>
    /// Parent of every board cube; its children, found by name, are the whole board state.
    /// </summary>
    public GameObject MaxtixItemsObj;

    /// <summary>
    /// Places six random cubes on the diagonal (1,1) to (6,6), both for a new game and to refill an
    /// inner board that has been emptied; the extra SetParent repeats what creatAcubeAt already
    /// did.
    /// </summary>
    private void creatNcubes() {
        for(int i=1;i<7;i++){
            for(int j=1;j<7;j++){
                if(i==j){
                    GameObject phcube = creatAcubeAt(i,j);
                    phcube.transform.SetParent(MaxtixItemsObj.transform);
                }
            }
        }
    }

    /// <summary>
    /// Starts the shrink-and-destroy tween on every inner cell 1..6; feeder cubes at -1 and 8 are
    /// left alone.
    /// </summary>
    private void clearAllCubes() {
        for(int i=1;i<7;i++){
            for(int j=1;j<7;j++){
                removeCubeAt(i,j);
            }
        }
    }

    /// <summary>
    /// Resets score to 0 and level to 1, then lays down the diagonal and 24 feeder cubes, one at
    /// each end of every row and column.
    /// </summary>
    public void creatFromNewGame() {

        creatNcubes();

        DataManager.instance.setNowScore(0);
        m_fontsManager.update_lblScore();
        DataManager.instance.level_set(1); 
        GameController.instance.m_step = gameInitStep;

        // Feeders sit in row 8 above and row -1 below each column, and in column -1 left and
        // column 8 right of each row. Cells 0 and 7 stay empty, so feeders are never 4-neighbours
        // of board cubes and never join a match.
        for(int i =1 ;i <7;i++)
        { 
            GameObject cube01 = creatAcubeAt(i,8);
            cube01.transform.SetParent(MaxtixItemsObj.transform); 
        }

        for(int i =1 ;i <7;i++)
        { 
            GameObject cube01 = creatAcubeAt(i,-1);
            cube01.transform.SetParent(MaxtixItemsObj.transform); 
        }

        for(int i=1;i<7;i++)
        {
            GameObject cube01 = creatAcubeAt(-1,i);
            cube01.transform.SetParent(MaxtixItemsObj.transform);
            
        }

        for(int i=1;i<7;i++)
        {
            GameObject cube01 = creatAcubeAt(8,i);
            cube01.transform.SetParent(MaxtixItemsObj.transform); 
        } 
    }
    ///初始化游戏    
    void initGame() {
        // A new game also resets the daily item reward, while a continued game restores cubes and
        // steps from DataManager; either way the labels below are then refreshed.
        if(GameController.instance.isGameStartWithNewGame())
        {
            creatFromNewGame();

            //每日更新三个toos 每次玩游戏的时候都刷新一下看看
            DataManager.instance.reset_allitem_reword();
            
        }
        else{  
            creatFromSavedJson();
        }


        m_lblManager.updatelblBestTips();
        m_lblManager.updateStep();
        m_lblManager.updateLevel();
        m_lblManager.updateTarget();

        m_lblManager.update_lbltxtitem01();
        m_lblManager.update_lbltxtitem02();
        m_lblManager.update_lbltxtitem03();



        m_lblManager.setCombo();
        m_lblManager.setlblAddScore(0);


        mtipscontroller.setText(mtipscontroller.basicControl);
    }
    /// /根据滑动设置方块移动 
    void OnSwipe(SwipeGesture gesture)
    {
        // Swipes are ignored while a move or merge cascade holds the lock or while an overlay is
        // shown, and then the step counter is not increased.
        if( GameController.instance.isLocked() ||  levelpassedLayer.activeSelf ||  levelpassedLayer2.activeSelf || gameoverLayer.activeSelf || ShopLayer.activeSelf || BombLayer.activeSelf ){
			
			SoundManager.instance.effect_swipeSourceDisable();
			return;
		} 
		
        //get the swipe angle 
        float angle = Mathf.Atan2(gesture.Move.normalized.y, gesture.Move.normalized.x) * Mathf.Rad2Deg;  
        
        // Each 90° sector picks one direction, with left split across both ends of the range; a
        // move of (-1,-0.2) gives about -169°, which is left.
        if(angle > -180 && angle<= -135){ //left
            mSwipeDirc = swipeDirc.swipeLeft;
      		// Input stays locked from here until clearTheSameColorCubes finds no more groups and
      		// calls movingUnlock.
      		GameController.instance.movingLock();
            OnSwipeLeft();
		}else if(angle > -135 && angle<= -45){  //down
            mSwipeDirc = swipeDirc.swipeDown;
			GameController.instance.movingLock();
            OnSwipeDown();
		}else if(angle > -45 && angle<= 45){ //right
            mSwipeDirc = swipeDirc.swipeRight;
			GameController.instance.movingLock();
            OnSwipeRight();
		}else if(angle > 45 && angle<= 135){ //up
            mSwipeDirc = swipeDirc.swipeUp;
			GameController.instance.movingLock();
            OnSwipeUp();
		}else if(angle > 135 && angle <= 180){ //left
            mSwipeDirc = swipeDirc.swipeLeft;
			GameController.instance.movingLock();
            OnSwipeLeft();
		}
		
		// Counts every accepted swipe; the value is saved with setStepLeft once the board settles.
		GameController.instance.m_step++;
		m_lblManager.updateStep();
		SoundManager.instance.effect_swipeSource();
    }
	///根据选取的坐标判定是否有方块
	private bool isHaveCubeAt(int m, int n){
        // Looks the cell up by child name; a cube being moved answers at its old cell until its
        // tween ends, and a cube being removed still answers until it is destroyed.
        Transform Obj = MaxtixItemsObj.transform.Find("cube_(_"+m+"_"+n+"_)(Clone)");
        if (Obj == null)
        {
            return false;
        }
        return true;
    }

    private GameObject returnCubeAt(int m, int n)
    {
        if (isHaveCubeAt(m, n))
        {
            return MaxtixItemsObj.transform.Find("cube_(_"+m+"_"+n+"_)(Clone)").gameObject;
        }
        return null;
    }

	//删除
    private bool removeCubeAt(int m, int n)
    {
            // Shrinks the cube to 0.1 over removetime and destroys it in complateRemoveCubeAt,
            // returning false for an empty cell; the cube stays a child under the same name for
            // the whole tween.
            var gObj = returnCubeAt(m, n);
            if (gObj !=null)
            {
                HOTween.To(gObj.transform,
             removetime,
            new TweenParms().Prop("localScale", new Vector3(0.1f, 0.1f, 0.1f)).Ease(EaseType.EaseInOutSine).Delay(0f)
            .OnComplete(complateRemoveCubeAt, new object[] { gObj })
            );

                return true;
            }
            return false;
    }

    //删除
    private void complateRemoveCubeAt(TweenEvent data)
    {
        
		GameObject gObj = (data.parms[0] as GameObject);
        Destroy(gObj);
    }




	
	//移动到坐标
	private GameObject moveTo(GameObject obj, int m, int n){
        // Returns null without tweening when there is no cube, so callers can pass returnCubeAt of
        // an empty cell.
        if((obj == null)){
            return null;
        }
		// The offset coordinates go to the completion callback, which adds 4 back to rebuild the
		// cell name.
		m=m-4;
		n=n-4;
		// Tweens the world position; the cube is renamed only in complateMoveTo, when the tween
		// ends.
		HOTween.To(obj.transform,
			 movetime,
			 new TweenParms().
			 Prop("position",new Vector3(m*movestep+0.3f,n*movestep+0.3f,0)).Ease(EaseType.EaseInOutSine).Delay(0f)
             .OnComplete(complateMoveTo,new object[] {obj,m,n})
		     );

		return obj;
	}

    private void complateMoveTo(TweenEvent data) {
        // The params hold boxed ints that are read back through ToString and Parse; a target cell
        // 6 arrives as 2 and becomes 6 again.
        int m = int.Parse( (data.parms[1].ToString()))+4;
        int n = int.Parse( (data.parms[2].ToString()) )+4;

        GameObject obj =  (data.parms[0] as GameObject); 
        obj.name = "cube_(_"+m+"_"+n+"_)(Clone)";
    }

	//找到一个点四周的方块
	private List<GameObject> findneighborCube(int m ,int n){
		// Collects up to four orthogonal neighbours in the order right, left, up, down. That order
		// sets the order of the flood-fill list and so decides which cube sits in its middle.
		List<GameObject> returnobjList = new List<GameObject>();
		//(m+1 ,n)
		var obj1 = returnCubeAt(m+1 ,n);
		if(obj1 != null){
			returnobjList.Add(obj1);
		}
		//(m-1 ,n)
		var obj2 = returnCubeAt(m-1 ,n);
		if(obj2 != null){
			returnobjList.Add(obj2);
		}
		//(m ,n+1)
		var obj3 = returnCubeAt(m ,n+1);
		if(obj3 != null){
			returnobjList.Add(obj3);
		}
		//(m ,n-1)
		var obj4 = returnCubeAt(m ,n-1);
		if(obj4 != null){
			returnobjList.Add(obj4);
		}
		return returnobjList;
	}

	//验证两个方块的颜色是否一致
	private void getSameColorNeighborCube(int m, int n){
		// Recursive flood fill over same-tag 4-neighbours into SameColorNeighborCubeList. The
		// start cube is added only when a neighbour leads back to it, so a lone cube yields an
		// empty list and two touching cubes yield two entries; the Contains check stops revisits.
		var mObj = returnCubeAt(m, n);
        if (mObj == null)
        {
            return;
        }
		foreach (GameObject obj in findneighborCube(m,n))
		{
			// With the same tag at (1,1), (2,1) and (3,1) and a start at (1,1), the fill adds
			// (2,1) and recurses. From there it adds (3,1), whose only match is already listed,
			// then (1,1), giving [(2,1),(3,1),(1,1)].
			if(mObj.tag == obj.tag && !SameColorNeighborCubeList.Contains(obj)){
				SameColorNeighborCubeList.Add(obj);
				string mx = obj.name.Split( '_' )[2];
				string my = obj.name.Split( '_' )[3];
				getSameColorNeighborCube(int.Parse(mx), int.Parse(my));
		    }
		}
	}


    //根据用户的上下左右滑动把矩阵上点拉回来
    IEnumerator fixtheMarix(List<GameObject> objList)
    {
		// The half wait lets removed cubes finish their 0.1 s shrink and be destroyed, so their
		// cells read as empty.
		yield return new WaitForSeconds(waittime/2);
        switch (mSwipeDirc)
        {
            case swipeDirc.swipeUp://向上滑动
                // Each column is scanned top down while counting empty cells, and each cube moves
                // up by the gaps seen above it. With cubes at rows 5 and 2, row 6 is a gap so 5
                // moves to 6, then rows 4 and 3 are gaps so 2 moves to 5; names change only when
                // tweens end, so the scan reads the layout from before the loop.
                for (int i = 1; i < 7; i++)
                {
                    int recordCubeIsNotExistNum = 0;
                    for (int j = 6; j >0; j--)
                    {
                        if (isHaveCubeAt(i, j))
                        {
                            if (recordCubeIsNotExistNum != 0)
                            {
                                moveTo(returnCubeAt(i, j), i, j + recordCubeIsNotExistNum);
                            }
                        }
                        else
                        {
                            recordCubeIsNotExistNum++;
							 
                        }
                    }
                }
                break;
            // Mirror of the up case: scan bottom up and move each cube down by the gaps below it.
            case swipeDirc.swipeDown:
                for (int i = 1; i < 7; i++)
                {
                    int recordCubeIsNotExistNum = 0;
                    for (int j = 1; j <7; j++)
                    {
                        if (isHaveCubeAt(i, j))
                        {
                            if (recordCubeIsNotExistNum != 0)
                            {
                                moveTo(returnCubeAt(i, j), i, j - recordCubeIsNotExistNum);
                            }
                        }
                        else
                        {
                            recordCubeIsNotExistNum++;
                        }
                    }
                }
                break;
            // Rows: scan left to right and move each cube left by the gaps to its left.
            case swipeDirc.swipeLeft:
                for (int j = 1; j < 7; j++)
                {
                    int recordCubeIsNotExistNum = 0;
                    for (int i = 1; i <7; i++)
                    {
                        if (isHaveCubeAt(i, j))
                        {
                            if (recordCubeIsNotExistNum != 0)
                            {
                                moveTo(returnCubeAt(i, j), i - recordCubeIsNotExistNum, j);
                            }
                        }
                        else
                        {
                            recordCubeIsNotExistNum++;
                        }
                    }
                }
                break;
            // Rows: scan right to left and move each cube right by the gaps to its right.
            case swipeDirc.swipeRight:
                for (int j = 1; j < 7; j++)
                {
                    int recordCubeIsNotExistNum = 0;
                    for (int i = 6; i >0; i--)
                    {
                        if (isHaveCubeAt(i, j))
                        {
                            if (recordCubeIsNotExistNum != 0)
                            {
                                moveTo(returnCubeAt(i, j), i + recordCubeIsNotExistNum, j);
                            }
                        }
                        else
                        {
                            recordCubeIsNotExistNum++;
                        }
                    }
                }
                break;
            default:
                break;
        }
    }

	
//----------------------- 清理消除方块 ---------------------------------------------------
    //遍历整颗矩阵进行检测消除
    IEnumerator clearTheSameColorCubes()
    {
		// Runs after each swipe and after each merge round; the 0.25 s wait covers the slide
		// tweens so cube names match their new cells.
		yield return new WaitForSeconds(waittime);
		bool bNeed = false;
		// Sum of the values of every cube merged this round across all groups, shown by
		// setlblAddScore.
		int totle =0;
		
		// Each group is found again from every one of its cells, since its cubes are still
		// children while shrinking. This list makes sure each cube is scored and removed or
		// upgraded once, by the first start cell that reaches its group.
		List<GameObject> SameColorNeighborCubeDone = new List<GameObject>(); 
		for (int i = 1; i < 7; i++)
        {
            for (int j = 1; j < 7; j++)
            {
				SameColorNeighborCubeList.Clear();
				getSameColorNeighborCube(i ,j);
				// Groups of at least gameRemovedType (3) cubes merge; a pair gives a count of 2
				// and is left.
				if(SameColorNeighborCubeList.Count >=gameRemovedType ){
					bNeed = true;
					foreach(GameObject oneSameCube in SameColorNeighborCubeList){
						if(SameColorNeighborCubeDone.Contains(oneSameCube)){continue;}
						// A tag such as nodetype_8 splits into the value 8, used both for scoring
						// and for the upgrade.
						int whichCube_num = int.Parse(oneSameCube.tag.Split( '_' )[1]);
        				//累计分数
                        m_fontsManager.addScore(whichCube_num ,oneSameCube);
						SoundManager.instance.effect_mergeSource(GameController.instance.m_round);
						string mx = oneSameCube.name.Split( '_' )[2];
						string my = oneSameCube.name.Split( '_' )[3];
						
						// The cube at index Count/2 is upgraded and all others shrink away. In the
						// [(2,1),(3,1),(1,1)] example index 1 picks (3,1), which becomes the tag
						// of twice its value.
						if( returnMiddleObjInList(SameColorNeighborCubeList) != oneSameCube ){
							//remove
							removeCubeAt(int.Parse(mx), int.Parse(my));
						}else{
							//升级
							upGradeCubeAt(int.Parse(mx), int.Parse(my));
						}
						SameColorNeighborCubeDone.Add(oneSameCube);
						
						totle+= whichCube_num;
							
					}
					
					// Shows the running total, so later groups in the same round add to the figure
					// of earlier ones.
					m_lblManager.setlblAddScore(totle);
				}
            }
        }
		// After a merge this counts one more combo round, compacts toward the last swipe direction
		// and rescans. The rescan repeats this until a scan finds no group, which gives chain
		// merges.
		if(bNeed){
			GameController.instance.m_round++;
			m_lblManager.setCombo();
           
            StartCoroutine(fixtheMarix(SameColorNeighborCubeList));
            StartCoroutine(clearTheSameColorCubes());
			
		}else{
			// Once the board has settled this unlocks input and saves every child of
			// MaxtixItemsObj, feeders included, along with the step count. It records the round
			// count as a possible best combo, then resets it.
			GameController.instance.movingUnlock();
			
		    DataManager.instance.CubeToStringJson(findAllChildren());
			DataManager.instance.setStepLeft(GameController.instance.m_step);
			DataManager.instance.BestComboChangeOrNot(GameController.instance.m_round);
			GameController.instance.m_round = 0;
			levelCheckTime();
			//检验是否需要补充方块
			if (checkIsEmptyCube())
            {
                // An inner board without cubes is refilled with a new diagonal of six.
                creatNcubes();
            }
			// 36 inner cubes, every cell of the 6×6 board occupied, ends the game.
			if(checkIsFullCube()){
                Debug.Log("Game Over");
				gameover();
			} 
			 
		}
    }
	
	//方块升级
	private void upGradeCubeAt(int m,int n){
        // Shrinks the cube like removeCubeAt, passing its value and cell to the completion
        // overload, which replaces it with the next value up.
        GameObject gObj = returnCubeAt(m, n);
        int whichCube_num = int.Parse(gObj.tag.Split( '_' )[1]);
        if (gObj !=null)
        {
            HOTween.To(gObj.transform,
             removetime,
            new TweenParms().Prop("localScale", new Vector3(0.1f, 0.1f, 0.1f)).Ease(EaseType.EaseInOutSine).Delay(0f)
            .OnComplete(upGradeCubeAt, new object[] { gObj,whichCube_num,m,n })
            );
        }
	}

    /// <summary>
    /// Completion of the upgrade shrink: destroys the old cube and spawns the doubled value at the
    /// same cell (value 256 gives nodetype_512), then reports milestone values.
    /// </summary>
    private void upGradeCubeAt(TweenEvent data)
    {
		GameObject gObj = (data.parms[0] as GameObject);
        Destroy(gObj);
        int whichCube_num = int.Parse(data.parms[1].ToString());
        int m = int.Parse(data.parms[2].ToString()); 
        int n = int.Parse(data.parms[3].ToString());
        int CubeIndex = whichCube_num * 2;
        creatAcubeAt(m, n, "nodetype_" + CubeIndex);
        NoticeRecord(CubeIndex);
    }

    /// <summary>
    /// Reacts to an upgraded value. A 512 or 1024 made while its stored flag is not "true" sets the
    /// flag and sends an analytics event, and later ones fall into the else branch. From 2048 up,
    /// each doubling through 65536 adds achievement 1 to 6 and sends an event with the value.
    /// </summary>
    private void NoticeRecord(int c_whichCube) {
        if(c_whichCube == 512 && DataManager.instance.get512Showed() != "true")
        {
            DataManager.instance.set512Showed("true");

            //发送友盟统计
            Umeng.Analytics.Event("512");

        }else if(c_whichCube == 1024 && DataManager.instance.get1024Showed() != "true")
        {
            DataManager.instance.set1024Showed("true");

            Umeng.Analytics.Event("1024");
        }
        else
        {
            int CubeNum = 2048;
            if (c_whichCube == CubeNum)
            {
                DataManager.instance.AddAAchieve(1);
            }
            else if (c_whichCube == CubeNum * 2)
            {
                DataManager.instance.AddAAchieve(2);
            }
            else if (c_whichCube == CubeNum * 4)
            {
                DataManager.instance.AddAAchieve(3);
            }
            else if (c_whichCube == CubeNum * 8)
            {
                DataManager.instance.AddAAchieve(4);
            }
            else if (c_whichCube == CubeNum * 16)
            {
                DataManager.instance.AddAAchieve(5);
            }
            else if (c_whichCube == CubeNum * 32)
            {
                DataManager.instance.AddAAchieve(6);
                // 65536 (2048*32) also opens the level-passed layer, and 131072 (2048*64) opens
                // the second one without an achievement.
                levelpassedLayer.SetActive(true);
            }
            else if (c_whichCube == CubeNum * 64)
            {
                levelpassedLayer2.SetActive(true);
            }
            else
            {
                // Any other value, including repeat 512 and 1024, sends nothing.
                return;
            }
            Umeng.Analytics.Event(c_whichCube + "");

        }
    }

    /// <summary>
    /// Count/2 rounds down, so 3 entries give index 1 and 4 give index 2; the method is only called
    /// with at least three entries.
    /// </summary>
    private GameObject returnMiddleObjInList(List<GameObject> c_list){
		int haftindex = c_list.Count/2;
		return c_list[haftindex];
    }

    /// <summary>
    /// Called whenever the board settles; DataManager decides whether the level target is met.
    /// </summary>
    public void levelCheckTime() {

        if (DataManager.instance.isLevelPassed())
        {

            m_lblManager.updateLevel();
            m_lblManager.updateTarget();
            levelPassed();
        }
    }

    /// <summary>
    /// Swipe up compacts each column upward like fixtheMarix, then feeds it from its bottom feeder
    /// at row -1 and spawns a new feeder there before the match scan starts.
    /// </summary>
    private void OnSwipeUp()
    {
		

        for (int i = 1; i < 7; i++)
        {
            int recordCubeIsNotExistNum = 0;
			bool IsHaveInSideMaitx = false;
            for (int j = 6; j > 0; j--)
            {
                if (isHaveCubeAt(i, j))
                {
					IsHaveInSideMaitx = true;
                    if (recordCubeIsNotExistNum != 0)
                    {
                        moveTo(returnCubeAt(i, j), i, j + recordCubeIsNotExistNum);
                    }
                }
                else
                {
                    recordCubeIsNotExistNum++;
                }
            }
			// An empty column lets the bottom feeder slide all the way to row 8, becoming the top
			// feeder in place of the one removed there.
			if(!IsHaveInSideMaitx){
				removeCubeAt(i ,8);
                moveTo(returnCubeAt(i,-1) ,i  ,8);
				
                //新加矩阵
                GameObject cube = creatAcubeAt(i, -1);
                cube.transform.SetParent(MaxtixItemsObj.transform);
			}else{
				// After compaction rows 1..gaps are empty, and the feeder moves only into row
				// gaps, right under the stack, leaving lower rows empty. With 2 gaps, cubes fill
				// rows 3–6 and the feeder lands in row 2; a full column keeps its feeder.
				if(recordCubeIsNotExistNum>=1){
                    //新加矩阵
                    moveTo(returnCubeAt(i,-1) ,i  ,recordCubeIsNotExistNum);

                    GameObject cube = creatAcubeAt(i, -1);
                    cube.transform.SetParent(MaxtixItemsObj.transform);
				}
			}
        }
        
       
        
        
        StartCoroutine(clearTheSameColorCubes());
    }

    /// <summary>
    /// Mirror of OnSwipeUp: columns compact downward and the top feeder at row 8 enters.
    /// </summary>
    private void OnSwipeDown()
	{
        for (int i = 1; i < 7; i++)
        {
            int recordCubeIsNotExistNum = 0;
			bool IsHaveInSideMaitx = false;
            for (int j = 1; j < 7; j++)
            {
                if (isHaveCubeAt(i, j))
                {
					IsHaveInSideMaitx = true;
                    if (recordCubeIsNotExistNum != 0)
                    {
                        moveTo(returnCubeAt(i, j), i, j - recordCubeIsNotExistNum);
                    }
                }
                else
                {
                    recordCubeIsNotExistNum++;
                }
            }
			// An empty column sends the top feeder down to row -1, replacing the bottom feeder.
			if(!IsHaveInSideMaitx){
				removeCubeAt(i ,-1);
                moveTo(returnCubeAt(i,8) ,i  ,-1);
                //新加矩阵
                GameObject cube = creatAcubeAt(i, 8);
                cube.transform.SetParent(MaxtixItemsObj.transform);
			}else{
				// With k gaps the stack fills rows 1..6-k and the feeder takes row 7-k, so k=2
				// puts it at row 5.
				if(recordCubeIsNotExistNum>=1){
					//新加矩阵
                    moveTo(returnCubeAt(i,8) ,i  ,7 - recordCubeIsNotExistNum);

                    GameObject cube = creatAcubeAt(i, 8);
                    cube.transform.SetParent(MaxtixItemsObj.transform);
				}
			}  
        }
        StartCoroutine(clearTheSameColorCubes());
    }

    /// <summary>
    /// Rows compact leftward, with i as the row and j as the column, and the right feeder at column
    /// 8 enters.
    /// </summary>
    private void OnSwipeLeft()
	{
        for (int i = 1; i < 7; i++)
        {
            int recordCubeIsNotExistNum = 0;
			bool IsHaveInSideMaitx = false;
            for (int j = 1; j < 7; j++)
            {
                if (isHaveCubeAt(j, i))
                {
					IsHaveInSideMaitx = true;
                    if (recordCubeIsNotExistNum != 0)
                    {
                        moveTo(returnCubeAt(j, i), j - recordCubeIsNotExistNum, i);
                    }
                }
                else
                {
                    recordCubeIsNotExistNum++;
                }
            }
			if(!IsHaveInSideMaitx){
				removeCubeAt(-1 ,i);
                moveTo(returnCubeAt(8,i) ,-1  ,i);
                //新加矩阵
                GameObject cube = creatAcubeAt(8, i);
                cube.transform.SetParent(MaxtixItemsObj.transform);
			}else{
				// The feeder lands at column 7-gaps, just right of the stack; an empty row sends
				// it to column -1 instead.
				if(recordCubeIsNotExistNum>=1){
					//新加矩阵
                     moveTo(returnCubeAt(8,i) , 7- recordCubeIsNotExistNum ,i);

                    GameObject cube = creatAcubeAt(8, i);
                    cube.transform.SetParent(MaxtixItemsObj.transform);
				}
			}
			
        }
        StartCoroutine(clearTheSameColorCubes());
    }

    /// <summary>
    /// Rows compact rightward and the left feeder at column -1 enters.
    /// </summary>
    private void OnSwipeRight()
	{
        for (int i = 1; i < 7; i++)
        {
            int recordCubeIsNotExistNum = 0; 
			bool IsHaveInSideMaitx = false;
            for (int j = 6; j > 0; j--)
            {
                if (isHaveCubeAt(j, i))
                {
					IsHaveInSideMaitx = true;
                    if (recordCubeIsNotExistNum != 0)
                    {
                        moveTo(returnCubeAt(j, i), j + recordCubeIsNotExistNum, i);
                    }
                }
                else
                {
                    recordCubeIsNotExistNum++;
                }
            }
			if(!IsHaveInSideMaitx){
				removeCubeAt(8 ,i);
                moveTo(returnCubeAt(-1,i) ,8  ,i);
                //新加矩阵
                GameObject cube = creatAcubeAt(-1, i);
                cube.transform.SetParent(MaxtixItemsObj.transform);
			}else{
				// The feeder lands at column gaps, just left of the stack; 3 gaps put it at column
				// 3 with cubes in columns 4–6.
				if(recordCubeIsNotExistNum>=1){
					//新加矩阵
                    moveTo(returnCubeAt(-1,i) ,recordCubeIsNotExistNum  ,i);

                    GameObject cube = creatAcubeAt(-1, i);
                    cube.transform.SetParent(MaxtixItemsObj.transform);
				}
			}
        }
        StartCoroutine(clearTheSameColorCubes());
    }


    /// <summary>
    /// Sets normal mode and the Cube layer before initGame builds the board.
    /// </summary>
    void Start() {
        ShowBtnReward();

        //开启引导状态
        if (DataManager.instance.getHelpShowed() == "false")
        {
            DataManager.instance.setHelpShowed("true");
        }

        
        mgameType = gameType.gameType01;

        mbrushType = brushType.brushType01;

		// Layer index of the Cube layer; Update shifts it into a bitmask so raycasts hit only
		// cubes.
		layerInt = LayerMask.NameToLayer("Cube");

		mtipscontroller = m_lblManager.lblTips.GetComponent<lblTipsController>();

		initGame();


       
    }

    /// <summary>
    /// Finds the button by path under Canvas/ButtonGroup and activates it; the local lookup, not
    /// the btnReward field, is what gets shown.
    /// </summary>
    public void ShowBtnReward()
    {
        GameObject ButtonGroup = GameObject.Find("Canvas/ButtonGroup");
       var btnReward =  ButtonGroup.transform.Find("btnReward");
        btnReward.gameObject.SetActive(true);
    }


    /// <summary>
    /// Acts only in the item modes gameType02 and gameType03, where swipes are locked, turning the
    /// next click into the item effect.
    /// </summary>
    void Update()
    {
		if(mgameType == gameType.gameType02){
			
			//鼠标按下
			if(Input.GetMouseButtonDown(0)){
				//摄像机发射射线 
				Ray mousePositionRay = Camera.main.ScreenPointToRay (Input.mousePosition); 
				
				//射线碰撞目标 
				RaycastHit mraycastHit; 
				
				// Casts a ray of up to 20 units against the Cube layer only; on a miss the hit has
				// no collider, so the test below fails and the mode resets.
				Physics.Raycast (mousePositionRay, out mraycastHit,20, (1 << layerInt));
				
				if(mraycastHit.collider && mraycastHit.collider.GetComponent<BoxCollider>())
				{ 
				    GameObject gObj = mraycastHit.transform.gameObject;
                    string mx = gObj.name.Split( '_' )[2];
                    string my = gObj.name.Split( '_' )[3]; 
                    int intMx = int.Parse(mx);
                    int intMy = int.Parse(my);
                    // Clicks on feeder cubes return early, so the mode, the lock and the button's
                    // selected state all stay until a board cube or empty space is clicked.
                    if(intMx == -1 || intMx ==8  || intMy == -1  || intMy ==8 ){
						return;
					}
                    item02effect(intMx,intMy);
					SoundManager.instance.effect_mergeSource(GameController.instance.m_round);
					
					mgameType = gameType.gameType01;
					GameController.instance.movingUnlock();
				}else{
					// A click on empty space cancels the item without using it.
					mgameType = gameType.gameType01;
					GameController.instance.movingUnlock();
				} 
				btnItem02.GetComponent<btnController>().StopSelectedState();
				
			}	
		}else if(mgameType == gameType.gameType03){
			 //鼠标按下
			if(Input.GetMouseButtonDown(0)){
				//摄像机发射射线 
				Ray mousePositionRay = Camera.main.ScreenPointToRay (Input.mousePosition); 
				
				//射线碰撞目标 
				RaycastHit mraycastHit; 
				
				// Same click handling as gameType02, applying the single-cube removal instead.
				Physics.Raycast (mousePositionRay, out mraycastHit,20, (1 << layerInt));
				
				if(mraycastHit.collider && mraycastHit.collider.GetComponent<BoxCollider>())
				{ 
				    GameObject gObj = mraycastHit.transform.gameObject;
                    string mx = gObj.name.Split( '_' )[2];
                    string my = gObj.name.Split( '_' )[3]; 
                    int intMx = int.Parse(mx);
                    int intMy = int.Parse(my);
                    if(intMx == -1 || intMx ==8  || intMy == -1  || intMy ==8 ){
						return;
					}


                    item03effect(intMx,intMy);

					SoundManager.instance.effect_mergeSource(GameController.instance.m_round);
					
					mgameType = gameType.gameType01;
					GameController.instance.movingUnlock();
				}else{
					mgameType = gameType.gameType01;
					GameController.instance.movingUnlock();
				} 
				btnItem03.GetComponent<btnController>().StopSelectedState();
			}
		}
    }

    /// <summary>
    /// Returns every child, including feeders and cubes still shrinking toward removal; this is the
    /// list handed to DataManager for saving.
    /// </summary>
    private List<GameObject> findAllChildren(){
        int mChildCount = MaxtixItemsObj.transform.childCount;

        List<GameObject> reslut = new List<GameObject>();
        for (int i = 0; i < mChildCount; i++)
        {
            reslut.Add(MaxtixItemsObj.transform.GetChild(i).gameObject);
        }
        return reslut;
    } 

    /// <summary>
    /// True when no child lies in the inner cells 1..6; feeder cubes at -1 and 8 are skipped.
    /// </summary>
    private bool checkIsEmptyCube()
    {
        bool reslut = false;
        int mChildCount = MaxtixItemsObj.transform.childCount;
        
        List<GameObject> reslutList = new List<GameObject>();
        for (int i = 0; i < mChildCount; i++)
        {
            string mx = MaxtixItemsObj.transform.GetChild(i).gameObject.name.Split('_')[2];
            string my = MaxtixItemsObj.transform.GetChild(i).gameObject.name.Split('_')[3];
            int intMx = int.Parse(mx);
            int intMy = int.Parse(my);
            if (intMx == -1 || intMx == 8 || intMy == -1 || intMy == 8)
            {
                continue;
            }
            reslutList.Add(MaxtixItemsObj.transform.GetChild(i).gameObject);
        }

        if (reslutList.Count == 0) {
            reslut = true;
        }
        
        return reslut;
    }

    /// <summary>  
    /// 满了就GG
    /// </summary>  
    /// <returns></returns>  
    private bool checkIsFullCube() { 
        // Counts inner cubes the same way; exactly 36 means all 6×6 cells are filled.
        bool reslut = false; 
        int mChildCount = MaxtixItemsObj.transform.childCount;

        List<GameObject> reslutList = new List<GameObject>();
        for (int i = 0; i < mChildCount; i++)
        {
            string mx = MaxtixItemsObj.transform.GetChild(i).gameObject.name.Split('_')[2];
            string my = MaxtixItemsObj.transform.GetChild(i).gameObject.name.Split('_')[3];

            int intMx = int.Parse(mx);
            int intMy = int.Parse(my);
            if (intMx == -1 || intMx ==8  || intMy == -1  || intMy ==8 ){
				continue;
			}
            reslutList.Add(MaxtixItemsObj.transform.GetChild(i).gameObject);
        }
        if (reslutList.Count == 36) {
            reslut = true;
        }

        return reslut;
    }

    /// <summary>
    /// Does nothing while a level-passed layer is shown; otherwise locks input and shows the
    /// game-over layer.
    /// </summary>
    public void gameover() {
        if (levelpassedLayer.activeSelf) {
            return;
        }

        if (levelpassedLayer2.activeSelf)
        {
            return;
        }
		GameController.instance.movingLock();
		gameoverLayer.SetActive(true);
	}
	
	
	///appstore成就上传
	private void appstoreChengjiuUpload(){
		// Uploads only the highest tier reached by the best combo: 11+ gives reword05, 9–10
		// reword04, and so on down to 3–4 for reword01; below 3 nothing is sent.
		int bestcombo = DataManager.instance.getBestCombo();

		if( bestcombo >= 11){
			IOSManager.instance.uploadChengJiu(IOSManager.instance.reword05,100,null);
		}else if(bestcombo >= 9){
			IOSManager.instance.uploadChengJiu(IOSManager.instance.reword04,100,null);
		}else if(bestcombo >= 7){
			IOSManager.instance.uploadChengJiu(IOSManager.instance.reword03,100,null);
		}else if(bestcombo >= 5){
			IOSManager.instance.uploadChengJiu(IOSManager.instance.reword02,100,null);
		}else if(bestcombo >= 3){
			IOSManager.instance.uploadChengJiu(IOSManager.instance.reword01,100,null);
		}
	}
	
	/// <summary>
	/// Locks input under the level-passed layer and refreshes the target label found by name in the
	/// scene.
	/// </summary>
	private void levelPassed(){ 
		GameController.instance.movingLock();
		levelpassedLayer.SetActive(true);

		m_lblManager.updatelblLevelTips();

		GameObject targetObj = GameObject.Find("lblTargetvalue");
		targetObj.GetComponent<lbltargetValue>().updateValue();
	}

    /// <summary>
    /// Item 1 turns every inner 4, 8 and 16 into a 2 at once, saves, and uses one item; with none
    /// left it only shows a tip.
    /// </summary>
    public void btnitem01callback()
	{
		if(DataManager.instance.getItemNum01()==0){
			mtipscontroller.setText(mtipscontroller.item04Tips);
			return ;
		}
		
        for (int i = 1; i <= 6; i++)
        {
            for (int j = 1; j <= 6; j++)
            {
                if (isHaveCubeAt(i, j))
                {
                    GameObject needCheckObj = returnCubeAt(i, j);
                    // The old cube shrinks while its replacement is created at the same cell right
                    // away, so for removetime both carry the same name.
                    if (needCheckObj.tag == "nodetype_4" || needCheckObj.tag == "nodetype_8" || needCheckObj.tag == "nodetype_16")
                    {
                        removeCubeAt(i, j);
                        creatAcubeAt(i, j, "nodetype_2");
                    }
                }
            }
        }

        // No match scan runs here, so any new groups of 2s are merged by the scan after the next
        // swipe.
        DataManager.instance.CubeToStringJson(findAllChildren());
		mtipscontroller.setText(mtipscontroller.item01Tips);
		DataManager.instance.item01_used();
		m_lblManager.update_lbltxtitem01();
	}

    /// <summary>
    /// Item 2 only arms the mode; the lock stops swipes until Update handles the next click.
    /// </summary>
    public void btnitem02callback()
	{
		if(DataManager.instance.getItemNum02()==0){
			mtipscontroller.setText(mtipscontroller.item04Tips);
			return ;
		}
		mgameType = gameType.gameType02;
		mtipscontroller.setText(mtipscontroller.item02Tips);
		GameController.instance.movingLock();
	}

    /// <summary>
    /// Removes the clicked cube and up to eight surrounding cubes, a 3×3 block. No compaction or
    /// match scan follows, so the gaps stay until the next swipe.
    /// </summary>
    public void item02effect(int m, int n) { 
        if (!isHaveCubeAt(m, n)) { return; }
		
		//开始消除
        GameObject centerObj = returnCubeAt(m, n);
        removeCubeAt(m, n);
        List<GameObject> around = findaroundCube(m, n);
        foreach (GameObject mgobj in around)
        {
            string mx = mgobj.name.Split('_')[2];
            string my = mgobj.name.Split('_')[3];
            removeCubeAt(int.Parse(mx), int.Parse(my));
        }

        

		//消除中的方块还在矩阵里, 不存
		List<GameObject> cubes = findAllChildren();
		cubes.RemoveAll(c => c == centerObj || around.Contains(c));
		DataManager.instance.CubeToStringJson(cubes);
		DataManager.instance.item02_used();
		m_lblManager.update_lbltxtitem02();
    }

    /// <summary>
    /// The eight cells around (m,n), diagonals first and then the four sides, with empty cells
    /// skipped. Feeders are two cells from the board, so they are never included.
    /// </summary>
    private List<GameObject> findaroundCube(int m, int n)
    {
        List<GameObject> reslut = new List<GameObject>();
        //cube_(_1_2_)(Clone)

        GameObject upRightObj = returnCubeAt(m + 1, n + 1);
        if (upRightObj != null)
        {
            reslut.Add(upRightObj);
        }

        GameObject downLeftObj = returnCubeAt(m - 1, n - 1);
        if (downLeftObj != null)
        {
            reslut.Add(downLeftObj);
        }

        GameObject downRightObj = returnCubeAt(m + 1, n - 1);
        if (downRightObj != null)
        {
            reslut.Add(downRightObj);
        }

        GameObject upLeftObj = returnCubeAt(m - 1, n + 1);
        if (upLeftObj != null)
        {
            reslut.Add(upLeftObj);
        }

        GameObject rightObj = returnCubeAt(m + 1, n);
        if (rightObj != null)
        {
            reslut.Add(rightObj);
        }

        GameObject leftObj = returnCubeAt(m - 1, n);
        if (leftObj != null)
        {
            reslut.Add(leftObj);
        }

        GameObject upObj = returnCubeAt(m, n + 1);
        if (upObj != null)
        {
            reslut.Add(upObj);
        }

        GameObject downObj = returnCubeAt(m, n - 1);
        if (downObj != null)
        {
            reslut.Add(downObj);
        }

        return reslut;
    }

    /// <summary>
    /// Item 3 arms single-cube removal for the next click, like item 2.
    /// </summary>
    public void btnitem03callback()
	{
		if(DataManager.instance.getItemNum03()==0){
			mtipscontroller.setText(mtipscontroller.item04Tips);
			return ;
		}
		mgameType = gameType.gameType03;
		mtipscontroller.setText(mtipscontroller.item03Tips);
		GameController.instance.movingLock();
	}
    /// <summary>
    /// Removes the one clicked cube and saves the board without it, since it is still a child while
    /// it shrinks.
    /// </summary>
    public void item03effect(int m, int n)
    {
        if (!isHaveCubeAt(m, n)) { return; }

        GameObject removedObj = returnCubeAt(m, n);
        removeCubeAt(m, n);
        List<GameObject> cubes = findAllChildren();
        cubes.Remove(removedObj);
        DataManager.instance.CubeToStringJson(cubes);
	
		DataManager.instance.item03_used();
		m_lblManager.update_lbltxtitem03();
    }
}
