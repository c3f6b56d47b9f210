/*
 * Fills the game menu with item sprites chosen at random and laid out in columns that run down
 * from the top-left anchor. Reset destroys every item and calls CreateAllMeiObj, which makes
 * _maxObjNum main items, normal or special, and passes each to MeiObjSort. MeiObjSort stacks each
 * item below the previous one and opens a new column once the down anchor would be crossed. Before
 * a column closes, the gap under it gets a filler sized by GetMeiObjBySize. The cursor fields xx,
 * yy, lastyy and maxW and the current column list are shared across these calls, so items are
 * sorted one at a time in creation order, after init and ScreenFit have run.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MeiObjManager : Singleton<MeiObjManager>
{
   
    /// <summary>
    /// 最大数量
    /// </summary>
    const int _maxObjNum = 100;
    /// <summary>
    /// 游戏途径数量 最小位置
    /// </summary>
    const int _sItemIndexMin = 3;
    /// <summary>
    /// 游戏途径数量 最大位置
    /// </summary>
    const int _sItemIndexMax = 5;
    [SerializeField]
    MirebexMenu _parentObj;
    /// <summary>
    /// Anchors fetched from AnchorMenu in init; ScreenFit copies each into _up2, _down2 and _left2,
    /// and the local positions of those copies bound the layout.
    /// </summary>
    [SerializeField]
    public Transform _up;
    [SerializeField]
    public Transform _down;
    [SerializeField]
    public Transform _left;
    [SerializeField]
    public Transform _up2;
    [SerializeField]
    public Transform _down2;
    [SerializeField]
    public Transform _left2;

    
    [SerializeField]
    List<MirebexControl> _posMaskList = new List<MirebexControl>();


    [SerializeField]
    MeiObjUI _baseObj;
    /// <summary>
    /// Running maximum, measured by getMostX, of a column's right edge in world x less
    /// ScaleStart.x; Reset sets it to 0.
    /// </summary>
    public float mostObjX;
    /// <summary>
    /// Helper control that getMostX moves to turn a local point into a world position.
    /// </summary>
    public MirebexControl mostObjTest;

    public MultiDictionary<string, UIAtlas> atlasDic = new MultiDictionary<string, UIAtlas>();
    public MultiDictionary<string, UIAtlas> atlasOtherDic = new MultiDictionary<string, UIAtlas>();



    /// <summary>
    /// Main items made since Reset; it is also the slot counter compared with RandX.Index and the
    /// limit checked before a filler is added.
    /// </summary>
    int coutItem;
    /// <summary>
    /// Normal items and fillers.
    /// </summary>
    public List<ObjLogic> TotalObjList = new List<ObjLogic>();
    /// <summary>
    /// Special items whose slots come from getRandXList.
    /// </summary>
    public List<ObjLogic> sTotalObjList = new List<ObjLogic>();
    /// <summary>
    /// Every item in either list; Reset destroys the GameObjects through this list, so each new
    /// item is added here too.
    /// </summary>
    public List<ObjLogic> AllTotalObjList = new List<ObjLogic>();
    [SerializeField]
    ObjLogic _lastMaxObj;
    [SerializeField]
    List<ObjLogic> _lastColumnList = new List<ObjLogic>();

   [SerializeField]
    ObjLogic _lastObj;

    /// <summary>
    /// Layout cursor: yy is the centre y of the last placed item, xx the centre x of the current
    /// column, lastyy the last item's height, maxW the widest OW in the column and indexLie the
    /// number of columns closed.
    /// </summary>
    float yy;
    float xx;
    float lastyy;
    float maxW;
    int indexLie = 0;






    /// <summary>
    /// Loads every UIAtlas under the two Resources folders and files each under its asset name;
    /// getAtlas reads the first set and getOtherAtlas the second.
    /// </summary>
    public void init_atlas()
    {
        UnityEngine.Object[] o = Resources.LoadAll("Prefab/Item", typeof(UIAtlas));
        for (int i = 0; i < o.Length;i++ )
        {
            UIAtlas atlas = o[i] as UIAtlas;
            atlasDic.Add(atlas.name, atlas);
        }

        UnityEngine.Object[] o2 = Resources.LoadAll("Prefab/OtherAll", typeof(UIAtlas));
        for (int i = 0; i < o2.Length; i++)
        {
            UIAtlas atlas = o2[i] as UIAtlas;
            atlasOtherDic.Add(atlas.name, atlas);
        }
    }

    public UIAtlas getAtlas(string _name_tuji)
    {
        return atlasDic.FindOne(_name_tuji);
    }
    public UIAtlas getOtherAtlas(string _name_tuji)
    {
        return atlasOtherDic.FindOne(_name_tuji);
    }

   

    /// <summary>
    /// Local positions of the anchor copies in _parentObj's space; the copies exist only after
    /// ScreenFit.
    /// </summary>
    public Vector3 GetLeft2Pos()
    { return _left2.transform.localPosition; }

    public Vector3 GetUp2Pos()
    { return _up2.transform.localPosition; }

    public Vector3 GetDown2Pos()
    { return _down2.transform.localPosition; }

    /// <summary>
    /// Loads the atlases, then fetches from MenuManager's registry the markers named 点0 to 点3, the
    /// parent menu, the template child named item, the three anchors and the test control; Reset
    /// relies on all of them.
    /// </summary>
    public void init()
    {
        init_atlas();

        for (int i = 0; i < 4; i++)
        {
            MirebexControl child = Singleton<MenuManager>.Instance.getControl<MirebexControl>(typeof(GameMenu), "点"+i);
            _posMaskList.Add(child);
        }
        _parentObj = Singleton<MenuManager>.Instance.getMenu<GameMenu>();
        _baseObj = MirebexTool.getChild<MeiObjUI>(Singleton<MenuManager>.Instance.getMenu<GameMenu>().transform, "item");
        _up = Singleton<MenuManager>.Instance.getControl<MirebexControl>(typeof(AnchorMenu), "锚点up").transform;
        _left = Singleton<MenuManager>.Instance.getControl<MirebexControl>(typeof(AnchorMenu), "锚点left").transform;
        _down = Singleton<MenuManager>.Instance.getControl<MirebexControl>(typeof(AnchorMenu), "锚点down").transform;

        mostObjTest = Singleton<MenuManager>.Instance.getControl<MirebexControl>(typeof(GameMenu), "test");
    }

    /// <summary>
    ///  过程max
    /// </summary>
    public float getMostX(ObjLogic mostObj)
    {
        // Moves the helper to the right edge of the item's column slot (its x plus half of MaxW),
        // in the item's own parent space, so its world x can be read next.
        mostObjTest.transform.localPosition = new Vector3(mostObj.ObjUI.transform.localPosition.x + mostObj.MaxW / 2, mostObj.ObjUI.transform.localPosition.y, mostObj.ObjUI.transform.localPosition.z);
        float xxx = mostObjTest.transform.position.x - Singleton<MenuManager>.Instance.ScaleStart.x;
        // The value only grows: a smaller edge returns the stored mostObjX.
        return (xxx<mostObjX)?mostObjX:xxx;
    }

    /// <summary>
    /// 4点初始化
    /// </summary>
    public void initDian4(ObjLogic mObj)
    {

        // Markers are attached to the item with identity rotation and unit scale, so the corners
        // set below are in the item's unscaled, unrotated frame.
        for (int i = 0; i < _posMaskList.Count; i++)
        {
          
                _posMaskList[i].transform.parent = mObj.ObjUI.transform;
                _posMaskList[i].transform.localRotation = Quaternion.identity;
                _posMaskList[i].transform.localScale = Vector3.one;
           
        }

        // OX and OY are the sprite's local scale, taken as the unrotated size.
        mObj.OX = mObj.ObjUI.sprite.transform.localScale.x;
        mObj.OY = mObj.ObjUI.sprite.transform.localScale.y;

        _posMaskList[0].transform.localPosition = new Vector3(-mObj.OX / 2, mObj.OY / 2);
        _posMaskList[1].transform.localPosition = new Vector3(mObj.OX / 2, mObj.OY / 2);
        _posMaskList[2].transform.localPosition = new Vector3(-mObj.OX / 2, -mObj.OY / 2);
        _posMaskList[3].transform.localPosition = new Vector3(mObj.OX / 2, -mObj.OY / 2);


        // Scale and rotation are applied while the markers are attached, so the markers turn and
        // grow with the item.
        mObj.ObjUI.transform.localScale = new Vector3(mObj.Sca,mObj.Sca,1f);
        mObj.ObjUI.transform.rotation = Quaternion.Euler(new Vector3(0,0, mObj.Rot));

        // Unity's parent setter keeps world position, so once the markers are back under
        // _parentObj their local positions are the rotated, scaled corners in layout space.
        for (int i = 0; i < _posMaskList.Count; i++)
        {
                _posMaskList[i].transform.parent = _parentObj.transform;
        }


        // OW and OH are the axis-aligned extent of the four corners. Example, with an unrotated
        // parent: OX 100, OY 50, Sca 1 and Rot 90 put the corners at x ±25 and y ±50 around the
        // item, so OW is 50 and OH is 100.
        float X1, X2, Y1, Y2;
        X1 = _posMaskList[0].transform.localPosition.x;
        X2 = _posMaskList[0].transform.localPosition.x;
        Y1 = _posMaskList[0].transform.localPosition.y;
        Y2 = _posMaskList[0].transform.localPosition.y;

        for (int i = 1; i < _posMaskList.Count; i++)
        {
            X1 = Mathf.Min(X1, _posMaskList[i].transform.localPosition.x);
            X2 = Mathf.Max(X2, _posMaskList[i].transform.localPosition.x);

            Y1 = Mathf.Min(Y1, _posMaskList[i].transform.localPosition.y);
            Y2 = Mathf.Max(Y2, _posMaskList[i].transform.localPosition.y);
        }
        mObj.OW = X2-X1;
        mObj.OH = Y2-Y1;
    }

    /// <summary>
    /// Builds copies of the three anchors that live under _parentObj, so the layout bounds are read
    /// in the same space as the items. MenuManager.shiying calls this after a scale change.
    /// </summary>
    public void ScreenFit()
    {
        if (_up2 == null)
        {
            _up2 = UnityEngine.Object.Instantiate(_up) as Transform;
        }
        // The copy first takes the anchor's local pose under the anchor's own parent, and only
        // then is moved to _parentObj. The move keeps world position, so the copy's local position
        // becomes the anchor expressed in layout space.
        _up2.transform.parent = _up.transform.parent;
        _up2.transform.localPosition = _up.transform.localPosition;
        _up2.transform.localRotation = _up.transform.localRotation;
        _up2.transform.localScale = _up.transform.localScale;
        _up2.transform.parent = Singleton<MeiObjManager>.Instance._parentObj.transform;

        Debug.Log(Singleton<MeiObjManager>.Instance._up.transform.position + "+ " + Singleton<MeiObjManager>.Instance._up2.transform.position);

        if (_down2 == null)
        {
            _down2 = UnityEngine.Object.Instantiate(_down) as Transform;
        }
        _down2.transform.parent = _down.transform.parent;
        _down2.transform.localPosition = _down.transform.localPosition;
        _down2.transform.localRotation = _down.transform.localRotation;
        _down2.transform.localScale = _down.transform.localScale;
        _down2.transform.parent = Singleton<MeiObjManager>.Instance._parentObj.transform;

        if (_left2 == null)
        {
            _left2 = UnityEngine.Object.Instantiate(_left) as Transform;
        }
        _left2.transform.parent = _left.transform.parent;
        _left2.transform.localPosition = _left.transform.localPosition;
        _left2.transform.localRotation = _left.transform.localRotation;
        _left2.transform.localScale = _left.transform.localScale;
        _left2.transform.parent = Singleton<MeiObjManager>.Instance._parentObj.transform;

    }

    /// <summary>
    /// Puts the cursor back at the left and up anchors, destroys all items and rebuilds. Items are
    /// destroyed before the lists are cleared, because the lists are the only way to reach them.
    /// </summary>
    public void Reset()
    {
        xx = GetLeft2Pos().x;
        yy = GetUp2Pos().y;
        _lastColumnList.Clear();
        foreach(ObjLogic item in  AllTotalObjList)
        {
            UnityEngine.Object.Destroy(item.ObjUI.gameObject);
        }
        TotalObjList.Clear();
        sTotalObjList.Clear();
        AllTotalObjList.Clear();
        _lastMaxObj = null;
        mostObjX = 0;
        maxW = 0;
        lastyy = 0;
        indexLie = 0;
        _lastObj = null;
        coutItem = 0;
        // Reads the anchor copies through the cursor set above, so ScreenFit must have run first.
        CreateAllMeiObj(_maxObjNum);
       

    }

    /// <summary>
    /// 根据尺寸最大的Item
    /// </summary>
    private ObjLogic GetMeiObjBySize(float maxw, float maxh)
    {

        float OW = 0;
        float OH = 0;
        float sca = 0;
        float rot = 0;
        List<string> StrOW = new List<string>();

        List<UIAtlas> list = atlasDic.ValueOneList;
        for (int j = 0; j < list.Count; j++)
        {
            for (int i = 0; i < list[j].spriteList.Count; i++)
            {
                sca = 0.7f;
                OW = list[j].spriteList[i].outer.width*sca;
                OH = list[j].spriteList[i].outer.height*sca;

                // A sprite's outer size at 0.7 scale must fit long side to long side and short
                // side to short side, so either orientation passes here.
                if (Mathf.Max(maxw, maxh) >= Mathf.Max(OW, OH) && Mathf.Min(maxw, maxh) >= Mathf.Min(OW, OH))
                {
                     StrOW.Add(list[j].spriteList[i].name);
                }
            }
        }

        // Null when no sprite fits; callers then add nothing.
        if (StrOW.Count == 0)
        {
            return null;
        }
        int index1 = UnityEngine.Random.Range(0, StrOW.Count);
        // Fillers come from MeiObjFactory like normal items, and the sprite is a random pick from
        // all fitting sprites across atlases.
        ObjLogic mObj = SingletonManager<MeiObjFactory>.Instance.GetObjLogic(Clone(_baseObj));

        mObj.ObjUI.name += mObj.ObjUI.GetInstanceID();
        mObj.changeSprite(StrOW[index1]);
        mObj.MaxW = maxw;
        mObj.MaxH = maxh;
        OW = mObj.ObjUI.sprite.transform.localScale.x;
        OH = mObj.ObjUI.sprite.transform.localScale.y;

        // A portrait slot with a portrait sprite, or a landscape slot with a landscape sprite,
        // keeps rotation 0 (a ratio of exactly 1 counts as portrait). Otherwise the item gets a
        // random quarter turn either way, and width and height are swapped.
        if ((maxw / maxh <= 1 && OW / OH <= 1) || (maxw / maxh > 1 && (OW / OH) > 1))
        {

        }
        else
        {
            int index2 = UnityEngine.Random.Range(0, 2);

            if (index2 == 0)
            {
                rot = 90;
            }
            else
            {
                rot = -90;
            }

            OW = mObj.ObjUI.sprite.transform.localScale.y;
            OH = mObj.ObjUI.sprite.transform.localScale.x;
        }

        // sca is the largest factor, at most 1, that fits both sides. Slot 200×100 with item
        // 300×100: 200/300 × 100/100 = 0.67, which is not above 1, so the item becomes 200×67.
        // With item 150×120: 1.33 × 1.2 exceeds 1, so sca = 100/120 and the item becomes 125×100.
        if (Mathf.Max(maxw, maxh) / Mathf.Max(OW, OH) * Mathf.Min(OW, OH) / Mathf.Min(maxw, maxh) <= 1)
        {
            float bl = Mathf.Max(maxw, maxh) / Mathf.Max(OW, OH);
            if (bl >= 1) { bl = 1; }
            sca = bl;
        }
        else
        {
            float bl = Mathf.Min(maxw, maxh) / Mathf.Min(OW, OH);
            if (bl >= 1) { bl = 1; }
            sca = bl;
        }

        if (sca < 0.7f)
        {
            Debug.Log(mObj.ObjUI.name + "  sca :" + sca);
        }

        OW = OW * sca;
        OH = OH * sca;

        // If the diagonal fits within the slot's short side, any rotation fits. Otherwise the tilt
        // is limited to plus or minus the angle left over by the two angles below; dividing by
        // Mathf.Deg2Rad converts radians to degrees.
        if((OW*OW+OH*OH)<= Mathf.Min(maxw,maxh)*Mathf.Min(maxw, maxh))
        {
            // The int overload of Random.Range excludes its top, so 0 to 359 degrees are added to
            // any quarter turn.
            rot += UnityEngine.Random.Range(0, 360);
        }
        else
        {
            //斜边
            float xbn = Mathf.Asin(Mathf.Min(OW, OH) / Mathf.Sqrt(OW * OW + OH * OH)) / Mathf.Deg2Rad;
            //夹角
            float jj = Mathf.Acos(Mathf.Min(maxw, maxh) / Mathf.Sqrt(OW * OW + OH * OH)) / Mathf.Deg2Rad;
            //剩余角度
            float sheng = 90 - (xbn + jj);

            // Example: OW 80, OH 60 and a slot short side of 90 give a diagonal of 100, xbn =
            // asin(0.6) = 36.87 and jj = acos(0.9) = 25.84. So sheng is 27.29 and the tilt is
            // drawn from -27.29 to 27.29.
            rot += UnityEngine.Random.Range(-sheng, sheng);
        }

        // Only Sca and Rot are stored; the caller then calls init and sets the position.
        mObj.Sca = sca;
        mObj.Rot = rot;

        return mObj;
    }

    /// <summary>
    /// Places one item, using its OW and OH as its footprint. It goes directly below the last item
    /// of the current column, or into a new column to the right if it would cross the down anchor.
    /// </summary>
    public void MeiObjSort(ObjLogic mObj)
    {
        float xx2;
        // The left side is the new item's bottom edge: the last centre, less half the last height,
        // less the new height.
        if (yy - mObj.OH -lastyy/2 < GetDown2Pos().y)
        {


            indexLie++;
            _lastObj.IsDi = true;
            // The filler gets the gap from the last item's bottom edge down to the anchor. It must
            // be made here, while yy, xx and maxW still describe the closing column, because it
            // reads them.
            CreateOneMeiObj(xx, yy, maxW, yy -lastyy/2- GetDown2Pos().y);


            // A new column starts top-aligned at the up anchor, just right of the widest item of
            // the closing column, with no random x offset.
            yy = GetUp2Pos().y - mObj.OH/2;
            xx = MaxObjctX().ObjUI.transform.localPosition.x+MaxObjctX().OW/2+mObj.OW/2;
            xx2 = xx;

            maxW = mObj.OW;
            mObj.MaxW = maxW;

            // _lastMaxObj is recorded before the column list is emptied, because MaxObjctX reads
            // that list.
            _lastMaxObj = MaxObjctX();
            _lastColumnList.Clear();
        }
        else 
        {
            // Example: with the up anchor at 300, the first item (OH 100, lastyy 0) lands at 250;
            // a second item of OH 60 lands at 250 - 30 - 50 = 170, so its top meets the first
            // item's bottom at 200.
            yy = yy - mObj.OH / 2 - lastyy /2;
            // A wider item widens the column, so earlier items of the column are re-centred on the
            // new x, which is based on the previous column's widest item, or on the left anchor for
            // the first column.
            if (maxW < mObj.OW)
            {
                maxW = mObj.OW;

                for (int i = 0; i < _lastColumnList.Count;i++ )
                {
                    if (_lastMaxObj != null || indexLie == 0)
                    {
                        xx = (_lastMaxObj != null ? _lastMaxObj.ObjUI.transform.localPosition.x + _lastMaxObj.OW / 2 : GetLeft2Pos().x) + maxW / 2;
                        _lastColumnList[i].Rx = xx;
                        xx2 = UnityEngine.Random.Range(xx - mObj.MaxW / 2 + mObj.OW / 2, xx + mObj.MaxW / 2 - mObj.OW / 2);
                        _lastColumnList[i].ObjUI.transform.localPosition = new Vector3(xx, _lastColumnList[i].ObjUI.transform.localPosition.y, 0);
                        _lastColumnList[i].MaxW = maxW;
                    }
                }
            }
            // Only the very first item after Reset takes this step: xx moves from the left anchor
            // to that item's centre.
            if (_lastColumnList.Count == 0 && indexLie == 0)//第一
            {
                xx = xx + mObj.OW / 2;
                xx2 = xx;

            }
            mObj.MaxW = maxW;
            // The random x keeps the item inside the column width, in the range xx ± (MaxW -
            // OW)/2; for the widest item this is just xx.
            xx2 = UnityEngine.Random.Range(xx - mObj.MaxW / 2 + mObj.OW / 2, xx + mObj.MaxW / 2 - mObj.OW / 2);
        }

       
      
        // lastyy and _lastObj feed the next call, and Rx records the column centre that
        // CreateOneMeiObj later uses for refills.
        lastyy = mObj.OH;
        _lastColumnList.Add(mObj);

        mObj.Rx = xx;
        mObj.MaxH = mObj.OH;
        _lastObj = mObj;


        mObj.ObjUI.transform.localPosition = new Vector3(xx2, yy, 0);


        // Called after the item is positioned, since getMostX reads its local position.
        mostObjX = getMostX(mObj);
    }

    /// <summary>
    /// Zero-pads to four digits: 7 gives 0007, 42 gives 0042, 123 gives 0123; numbers of 1000 and
    /// above are used as they are.
    /// </summary>
    public string getSpriteName(int i)
    {
        string name = null;
        if (i < 10)
        {
            name = "000" + i;
        }
        else if (i >= 10 && i < 100)
        {
            name = "00" + i;
        }
        else if (i >= 100 && i < 1000)
        {
            name = "0" + i;
        }
        else
        {
            name = i+"";
        }

        return name;
    }

    /// <summary>
    /// 游戏途径物体
    /// </summary>
    public string getSpriteSName(int i)
    {
        string name = null;
        if (i < 10)
        {
            name = "900" + i+"_1";
        }
        else if (i >= 10 && i < 100)
        {
            name = "90" + i + "_1";
        }
        else if (i >= 100 && i < 1000)
        {
            name = "9" + i + "_1";
        }
        else
        {
            name = i + "";
        }

        return name;
    }

    /// <summary>
    /// 生成一个list SItem 在Item中的位置
    /// </summary>
    List<RandX> getRandXList(int n)
    {
        List<RandX> list = new List<RandX>();
        for (int i = 0; i < Configur.sItemDic.Count; i++)
        {
            int count = MirebexTool.range(_sItemIndexMin, _sItemIndexMax);
            for (int j = 0; j < count; j++)
            {
                RandX randX = new RandX();
                randX.Type = (Enum_MeiObj)i;
                randX.NameSprite = getSpriteSName(i);
                list.Add(randX);
            }
        }

        // indexList must hold at least list.Count values, which are read in order, one per entry.
        List<int> indexList = MirebexTool.range(1, n - 1, list.Count);


        for (int i = 0; i < list.Count; i++)
        {
            list[i].Index = indexList[i];
        }
        return list;
    }
    /// <summary>
    /// 生成全部的Item
    /// </summary>
    public void CreateAllMeiObj(int n)
    {
        List<RandX> list = getRandXList(n);
        bool isRand = true;

        while (coutItem < n)
        {
            isRand = true;
            ObjLogic mObj = null;

            // Slot number coutItem + 1 is looked up among the special entries. If several entries
            // hold it, only the first is made; a slot with no entry gets a normal item.
            for (int i = 0; i < list.Count; i++)
            {
                if (coutItem + 1 == list[i].Index)
                {
                    isRand = false;
                    mObj = SingletonManager<SMeiObjFactory>.Instance.GetObjLogic( Clone(_baseObj));
                    mObj.changeSprite(list[i].NameSprite);
                    sTotalObjList.Add(mObj);
                    AllTotalObjList.Add(mObj);
                    break;
                }
            }
            if (isRand)
            {
                mObj = SingletonManager<MeiObjFactory>.Instance.GetObjLogic(Clone(_baseObj));
                // The int overload excludes its top, so the sprite number runs from 1 to
                // itemDic.Count.
                int index1 = UnityEngine.Random.Range(1, Configur.itemDic.Count+1);
                mObj.changeSprite(getSpriteName(index1));
                TotalObjList.Add(mObj);
                AllTotalObjList.Add(mObj);

                // Each normal item registers every value of its MeiObjData with GameQuestManager;
                // special items register none here.
                for (int i = 0; i < (mObj.ObjDat as MeiObjData).ValueList.Count; i++)
                {
                    Singleton<GameQuestManager>.Instance.AddQuest((mObj.ObjDat as MeiObjData).ValueList[i]);
                }
            }

            // Counted before sorting, so a filler made inside MeiObjSort sees the updated count.
            coutItem++;

            // Appending the instance id makes every item name unique.
            mObj.ObjUI.name += mObj.ObjUI.GetInstanceID();
            MeiObjSort(mObj);
        }
    }


    /// <summary>
    /// Adds a second item inside the space of an existing one, within its column width around its
    /// Rx. For an IsDi item the slot runs from its top edge down to the down anchor and is centred
    /// in that span; otherwise it is the item's own height at its y. Example: y -100, OH 80, anchor
    /// -300 give maxh 240 and a centre at -180.
    /// </summary>
    public void CreateOneMeiObj(ObjLogic mObj)
    {
        float OH = mObj.OH;
        float yy = mObj.ObjUI.transform.localPosition.y;
        if (mObj.IsDi)
        {
            float maxh = mObj.ObjUI.transform.localPosition.y + mObj.OH/2  - GetDown2Pos().y;
            mObj.MaxH = maxh;

            yy = mObj.ObjUI.transform.localPosition.y + mObj.OH / 2  - maxh / 2;
        }
        else
        {
            mObj.MaxH = OH;
        }


        ObjLogic mObj2 = GetMeiObjBySize(mObj.MaxW, mObj.MaxH);

        // Nothing is added when no sprite fits.
        if(mObj2!=null )
        {
            mObj2.Rx = mObj.Rx;
            mObj2.init();
            float xx = UnityEngine.Random.Range(mObj.Rx - mObj.MaxW / 2 + mObj2.OW / 2, mObj.Rx + mObj.MaxW / 2 - mObj2.OW / 2);

            mObj2.ObjUI.transform.localPosition = new Vector3(xx, yy, mObj.ObjUI.transform.localPosition.z);
            TotalObjList.Add(mObj2);
            AllTotalObjList.Add(mObj2);
            for (int i = 0; i < (mObj2.ObjDat as MeiObjData).ValueList.Count; i++)
            {
                Singleton<GameQuestManager>.Instance.AddQuest((mObj2.ObjDat as MeiObjData).ValueList[i]);
            }
        }
    }

    /// <summary>
    /// Fills the gap under _lastObj as the current column closes, with a slot w wide and h high.
    /// </summary>
    private void CreateOneMeiObj(float x, float y, float w, float h)
    {
        // No filler once _maxObjNum main items are placed. A filler takes no slot number of the
        // main items, so no special item's slot is skipped.
        if (coutItem < _maxObjNum)
        {
            ObjLogic mObj = GetMeiObjBySize(w, h);

            if (mObj != null)
            {
                // The bottom flag moves from the last sorted item to the filler, which sits
                // directly under it, at yy less half of each height.
                _lastObj.IsDi = false;
                mObj.IsDi = true;
                mObj.Rx = xx;
                mObj.init();
                float xx2 = UnityEngine.Random.Range(xx - w / 2 + mObj.OW / 2, xx + w / 2 - mObj.OW / 2);
                mObj.ObjUI.transform.localPosition = new Vector3(xx2, yy - _lastObj.OH / 2 - mObj.OH / 2, mObj.ObjUI.transform.localPosition.z);
                TotalObjList.Add(mObj);
                AllTotalObjList.Add(mObj);
                for (int i = 0; i < (mObj.ObjDat as MeiObjData).ValueList.Count; i++)
                {
                    Singleton<GameQuestManager>.Instance.AddQuest((mObj.ObjDat as MeiObjData).ValueList[i]);
                }
            }
        }
    }

    /// <summary>
    /// Widest item of the current column by OW; on a tie the earlier item wins, and the result is
    /// null when the column is empty.
    /// </summary>
    public ObjLogic MaxObjctX()
    {
        float maxX = 0;
        int maxIndex = 0;
        for (int i = 0; i < _lastColumnList.Count; i++)
        {
            if (maxX < _lastColumnList[i].OW)
            {
                maxX = _lastColumnList[i].OW;
                maxIndex = i;
            }
        }
        if (_lastColumnList.Count == 0)
        {
            return null;
        }
        return _lastColumnList[maxIndex];
    }


    /// <summary>
    /// The parent setter keeps world scale, so the local scale is reset to one after reparenting;
    /// the clone is also set active.
    /// </summary>
    public MeiObjUI Clone(MeiObjUI srcObj)
    {
        MeiObjUI dstObj = MirebexTool.Clone(srcObj);

        dstObj.gameObject.SetActive(true);
        dstObj.transform.parent = Singleton<MeiObjManager>.Instance._parentObj.transform;
        dstObj.transform.localScale = Vector3.one;

        return dstObj;
    }

    /// <summary>
    /// Removes the item from all three lists before destroying it; the column list and the layout
    /// cursor are left unchanged.
    /// </summary>
    public void RemoveMeiObj(ObjLogic o)
    {
        TotalObjList.Remove(o);
        sTotalObjList.Remove(o);
        AllTotalObjList.Remove(o);
        UnityEngine.Object.Destroy(o.ObjUI.gameObject);
    }
}

/// <summary>
/// One special item to make: the main-item slot it takes (matched against coutItem + 1), its type
/// and its sprite name.
/// </summary>
[System.Serializable]
public class RandX
{
    [SerializeField]
    int _index;
    [SerializeField]
    Enum_MeiObj _type;
    [SerializeField]
    string _nameSprite;

    public string NameSprite
    {
        get { return _nameSprite; }
        set { this._nameSprite = value; }
    }

    public int Index
    {
        get { return _index; }
        set { this._index = value; }
    }

    public Enum_MeiObj Type
    {
        get { return _type; }
        set { this._type = value; }
    }
}
