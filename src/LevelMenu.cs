/*
 * Drives the level-select map: one LevelUI per level button, the player's rabbit marker, friends'
 * head icons beside their stages, and pinch zoom of the map camera. Nearly all work arrives
 * through Messager listeners registered in initBind, which index lButton_l by level id, so
 * initControl must fill that list first. Friend heads come in two sets, headFBDic keyed by uid for
 * MainCharStage and newHeadFBDic keyed by stage for UpdateAllStage; both clone HeadFBBase and sit
 * 60 units right of a button. Rabbit jumps and unlock effects run as coroutines on the GameApp
 * singleton.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelMenu : MirebexMenu {
	/// <summary>
	/// The player's own head, shown in place of the rabbit when a head for the player's uid is set
	/// or on FBLogin true.
	/// </summary>
	[SerializeField]
	private MyHeadFB 	mtHeadFB;
	/// <summary>
	/// Template cloned for every friend icon; clones take its parent.
	/// </summary>
	[SerializeField]
	private HeadFB 		HeadFBBase;
	[SerializeField]
	private Camera myCamera;
	[SerializeField]
	private UIDraggableCamera dCamera;
	/// <summary>
	/// Progress of the release snap-back, advanced by Time.deltaTime / TimeLive, so the snap takes
	/// about TimeLive seconds.
	/// </summary>
	private float DeltaTime;
	private float Size;
	/// <summary>
	/// Finger positions from the previous pinch frame, compared with the current ones in isEnlarge.
	/// </summary>
	private Vector2 oldPosition1;
	private Vector2 oldPosition2;
	[SerializeField]
	private List<HeadFB> headFBList = new List<HeadFB> ();
	/// <summary>
	/// Friend heads from MainCharStage, keyed by uid so a friend's icon is reused when that friend
	/// reaches another stage.
	/// </summary>
	private MultiDictionary<string,HeadFB> headFBDic = new MultiDictionary<string, HeadFB> ();
	/// <summary>
	/// Friend heads from UpdateAllStage, keyed by stage index and reconciled in _cbUpdateAllStage.
	/// </summary>
	private MultiDictionary<int,HeadFB> newHeadFBDic = new MultiDictionary<int, HeadFB> ();
	[SerializeField]
	private List<LevelUI> lButton_l = new List<LevelUI> ();
	private const float TimeLive = 1;
	/// <summary>
	/// Pinch moves the orthographic size between yMinLimit2 (720) and yMaxLimit2 (1520); after
	/// release it eases back into yMinLimit (800) to yMaxLimit (1440), e.g. released at 1520 it
	/// glides to 1440.
	/// </summary>
	private const int yMinLimit = 800;
	private const int yMinLimit2 = 720;
	private const float yMaxLimit = 1440;
	private const int yMaxLimit2 = 1520;
	
	
	//battle
	[SerializeField]
	private MirebexSprite rabbit;
	[SerializeField]
	private TweenPosition rabbitPar;



	
		

		
		#region 初始化
		protected override   void initControl ()
		{
				// Lists are cleared so a repeated initControl adds no duplicates; setIndex gives
				// each button its list position, the index the listeners use as level id.
				headFBList.Clear ();
				lButton_l.Clear ();
				MirebexTool.getChild<LevelUI> (transform, lButton_l);
				for (int i = 0; i < lButton_l.Count; i++) {
						lButton_l [i].setIndex (i);
				}
				// Rabbit sprite and its moving parent are found by child name; the tween on the
				// parent carries the jumps.
				rabbit = MirebexTool.getChild<MirebexSprite> (transform, "rabbit");
				rabbitPar = MirebexTool.getChild<TweenPosition> (transform, "Rolemove");
				// dCamera stays unset when no camera is assigned in the inspector.
				if (myCamera != null) {
						dCamera = myCamera.GetComponent<UIDraggableCamera> ();
				}
				mtHeadFB = getControl<MyHeadFB> ("myheadFB");
				HeadFBBase = getControl<HeadFB> ("headFBBase");		
		}
		protected override void initOther ()
		{

		}
		protected override void initBind ()
		{
				#region 关卡Star

				Messager.AddListener<LevelLogic> (MainEType.UpdateLevelStar.ToString (), (val) => {

						// Ids past the last button are dropped.
						if (val.Id >= lButton_l.Count)
								return;
						CallbackUpdateLevelStar (val);

				});
				#endregion
				#region 紫气

				Messager.AddListener<int> (MainEType.UpdateLevelRabbit.ToString (), (val) => {

						// A value one past the last button is pulled back onto the last button.
						if (val >= lButton_l.Count)
								val--;
						CallbackUpdateLevelRabbit (val);

				});
				#endregion
				#region  小兔跳跃 bindFinish

				Messager.AddListener<int> (MainEType.UpdateLevelRabbitMove.ToString (), (val) => {
						
						if (val >= lButton_l.Count)
								return;
						CallWhenFinished.Instance.isPass = false;
						CallbackUpdateLevelRabbitMove (val);
							
				});
				#endregion
				#region  关卡按键updata
				Messager.AddListener<int> (MainEType.UpdateLevelButton.ToString (), (val) => {
						// Progress past the last button shows the fixed tip text through
						// ShowTipMenu, then the last button is used.
						if (val >= lButton_l.Count) {
								
								MultiDictionary<string,object> md=new MultiDictionary<string, object> ();
								md.Add("val","您实在太厉害了,简直不敢想像怎么做到的,期待你在新的版本再接再厉!!!");
								Messager.Broadcast<MultiDictionary<string,object>> (MainEType.ShowTipMenu.ToString (), md);
								val--;
						}
						CallbackUpdateLevelButton (val);
				});
				#endregion
				#region 关卡Icon

				Messager.AddListener<int,bool> (MainEType.lButtonChange.ToString (), (index, val) => {

						if (index >= lButton_l.Count)
								return;
						lButton_l [index].change (val);
				});
				#endregion
				#region UpdateOtherRabbitInit bindInit
				/**初始化其他人----**/

				Messager.AddListener<MultiDictionary<ulong,uint>> (MainEType.MainCharStage.ToString (), (val) => {
					 
						CallbackFriendNextStage (val);

				});
				#endregion
				#region ICON ADD/DELETE  bindInit
				Messager.AddListener<MultiDictionary<int,ProtoCmd.ResponseFriendStage.FriendStage>>(MainEType.UpdateAllStage.ToString(),_cbUpdateAllStage);
				#endregion
				
				#region 个性头 FOR TEST FB ADD ONE
				Messager.AddListener<string> (MainEType.SetHead.ToString (), (val) => {
						setHead (val);
				});
				#endregion
				//玩级死 按键全部显示ask
				#region  关卡按键updata
				Messager.AddListener<int> (MainEType.MainHp.ToString (), (val) => {
						
			
						// Positive hp shows each button's level label; zero or below swaps every
						// label for its ask marker.
						if (val > 0) {
								setLevelButtonFailure (false);
						} else {
								setLevelButtonFailure (true);
						}
				});
				#endregion
				
				#region  关卡按键updata
				Messager.AddListener<PropData> (MainEType.UpdateLocalHead.ToString (), (pd) => {
						rabbit.changeOtherObjSprite (pd.NameLvAtlas, pd.NameLvSprite);
				});
				#endregion
				#region 保存level
				Messager.AddListener (MainEType.SaveLevel.ToString (), () => {
						
						saveLevel ();
				});
				#endregion
				#region 给关卡按键 初始化 绑定 星星 能量条
				Messager.AddListener<LevelLogic> (MainEType.LevelLogicInitBind.ToString (), (ll) => {
						// No range check here: the LevelLogic id must be a valid button index.
						ll.initBind (lButton_l [ll.Id]);
				});
				#endregion
				// Login hides the rabbit and shows the player's head; logout reverses that, and
				// hideAllFriendHeads acts only on logout.
				Messager.AddListener<bool> (MainEType.FBLogin.ToString (), (val) => {
						rabbit.show (!val);
						mtHeadFB.clean (val);
						mtHeadFB.show (val);
						hideAllFriendHeads (val);
				});

		}


		#endregion
		#region bind	CB
		private void _updateStageIcon (List<ProtoCmd.ResponseFriendStage.FriendStage> newData, HeadFB oldData)
		{
				oldData.setHead (newData);
		}

		/// <summary>
		/// Hiding keeps the icon in newHeadFBDic, so later data for that stage takes the update
		/// path instead of cloning again.
		/// </summary>
		private void _delStageIcon (int index, HeadFB oldData)
		{
				oldData.show (false);
		}

		private void _addStageIcon (List<ProtoCmd.ResponseFriendStage.FriendStage> newData)
		{
				// The first entry after SortRF, the earliest time, decides the stage the clone
				// sits beside.
				if (newData.Count == 0)
						return;
				ProtoCmd.ResponseFriendStage.FriendStage fd=newData[0];
				 
			
				Vector3 v3 = lButton_l [fd.nextStageID].transform.localPosition;
				HeadFB hfb = MirebexTool.Clone<HeadFB> (HeadFBBase);
			
				hfb.transform.parent = HeadFBBase.transform.parent;
				hfb.transform.localScale = Vector3.one;
				hfb.transform.localPosition = new Vector3 (v3.x + 60, v3.y, v3.z);
				
				hfb.setHead (newData);
					headFBList.Add (hfb);
				newHeadFBDic.Add(fd.nextStageID,hfb);
				hfb.show (true);
		}
		/**以时间为第一排序 相同时包含自己**/
		private static int SortRF(ProtoCmd.ResponseFriendStage.FriendStage a1,ProtoCmd.ResponseFriendStage.FriendStage a2){
			
				// Ascending: earlier lastStageTime first, equal times fall back to uid order.
				if(a1.lastStageTime.CompareTo(a2.lastStageTime)!=0){
						return a1.lastStageTime.CompareTo(a2.lastStageTime);
				}
				return a1.uid.CompareTo(a2.uid);
			
		}
		/// <summary>
		/// Per stage index: data and icon updates, icon only hides, data only adds a clone, neither
		/// does nothing. Example: stage 3 with data and no icon gets a new clone.
		/// </summary>
		private void _cbUpdateAllStage(MultiDictionary<int,ProtoCmd.ResponseFriendStage.FriendStage> datas){
				//遍历所有关卡
				for(int i=0;i<lButton_l.Count;i++){

						List<ProtoCmd.ResponseFriendStage.FriendStage> ds = datas.Find(i);  //关卡数据
						if(ds!=null){
							ds.Sort(SortRF);		
						}
						HeadFB fb= newHeadFBDic.FindOne(i);							//头像obj
						//都存在 更新
						if(ds!=null&&fb!=null){
								_updateStageIcon(ds,fb);
						}
						//旧在 新不在 删除
						else if(ds==null&&fb!=null){
								_delStageIcon(i,fb);
						}
						//新在 旧不在 添加
						else if(ds!=null&&fb==null){
								_addStageIcon(ds);
						}else{
						}
			
				}
		}
		#endregion
		
		//读取所有关卡
		private void saveLevel ()
		{

				// Runs only while the save table is empty, creating one LevelLogic per button
				// keyed by its Id.
				if (MainCharacter.Instance.levelSaveDic.Count == 0) {
						for (int i = 0; i < lButton_l.Count; i++) {
								LevelLogic ll = LevelLogic.create (i);
								MainCharacter.Instance.levelSaveDic.Add (ll.Id, ll);
					
						}
				}
		}

		#region 隐藏所有头像
		private void hideAllFriendHeads(bool b)
		{
			// Only logout does work: social state is reset and each stage icon is cleaned and
			// hidden; heads in headFBDic are untouched.
			if(b==false){
				Singleton<FBSocial>.Instance.reset();
				foreach(HeadFB hf in newHeadFBDic.ValueOneList){
					hf.clean();
					hf.show(false);
				}
			}

		}
		#endregion
		
		private void CallbackFriendNextStage (MultiDictionary<ulong,uint> val)
		{

				// Each friend uid gets a head picture request, from GameTest on the debug platform
				// and FBUtils otherwise, then an icon at its stage.
				foreach (ulong key in val.KeyList) {
					if(MirebexTool.isDebugPlat()){
						Singleton<GameTest>.Instance.loadhead(key.ToString());

					}else{
						//更新其它人
						FBUtils.updateHeadPic (key.ToString ()); 
					}
					int lv=(int)val.FindOne(key);
					Debug.Log("添加关卡头像 "+key.ToString()+" 关卡索引 "+lv);
					addHead(key.ToString(),lv-1);//从0开始所以减一
				}

		}

		#region 头像
		private void addHead (string uid, int lv)
		{
				// Negative levels clamp to the first button; the player's own uid is skipped, and
				// a friend already in headFBDic reuses its clone and is only moved.
				if (lv < 0) {
						lv = 0;
				}
				Vector3 v3 = lButton_l [lv].transform.localPosition;
				if (uid.Equals (MainCharacter.uid))
						return;
				HeadFB hfb = headFBDic.FindOne (uid);
				if (hfb == null) {
						hfb = MirebexTool.Clone<HeadFB> (HeadFBBase);
						headFBList.Add (hfb);
				}
				
				hfb.transform.parent = HeadFBBase.transform.parent;
				hfb.transform.localScale = Vector3.one;
				hfb.transform.localPosition = new Vector3 (v3.x + 60, v3.y, v3.z);
				headFBDic.Add (uid, hfb);
				hfb.show (true);

				
		}

		/// <summary>
		/// uid "0" brings back the rabbit; the player's own uid sets and shows that head, hides the
		/// rabbit and sends the atlas and uid on UpdateScoreHead; any other uid changes nothing.
		/// </summary>
		private void setHead (string uid)
		{
			
				//reset
				if (uid == "0") {
						mtHeadFB.show (false);
						rabbit.show (true);
						
				} else if (uid == MainCharacter.uid) {
						mtHeadFB.setHead (uid);
						mtHeadFB.show (true);
						
						rabbit.show (false);
						Messager.Broadcast<UIAtlas,string>(MainEType.UpdateScoreHead.ToString(),Singleton<ImageLoader>.Instance.atlasFBHead,uid);
				}
				
		}
		#endregion

		#region  关卡星星
		private void CallbackUpdateLevelStar (LevelLogic ls)
		{

				// lv_kind_02 when the level data has Anger above zero, lv_kind_01 otherwise, also
				// when LevelData is null.
				lButton_l [ls.Id].showStar (ls.Star);
				if ((ls.LevelData != null) && (ls.LevelData.Anger > 0)) {
						lButton_l [ls.Id].bg.changeSprite ("lv_kind_02");
				} else {
						lButton_l [ls.Id].bg.changeSprite ("lv_kind_01");
				}
		
		}
		#endregion
		#region 自己头像小兔
		private void CallbackUpdateLevelRabbit (int process)
		{
				
		
				// Puts the rabbit 70 left of and 30 above the button, keeping its z, and stores
				// that as the tween start so the next jump begins here.
				rabbitPar.transform.localPosition = new Vector3 (lButton_l [process].transform.localPosition.x - 70, lButton_l [process].transform.localPosition.y + 30, rabbit.transform.localPosition.z);
				rabbitPar.from = rabbitPar.transform.localPosition;
				showCircle (process);
				// The camera first follows the rabbit's world y, then its local y is floored at
				// 108597.9.
				dCamera.transform.position = new Vector3 (dCamera.transform.position.x, rabbitPar.transform.position.y, dCamera.transform.position.z);
		
				float value = rabbitPar.transform.localPosition.y < 108597.9f ? 108597.9f : rabbitPar.transform.localPosition.y;
				dCamera.transform.localPosition = new Vector3 (dCamera.transform.localPosition.x, value, dCamera.transform.localPosition.z);
		}
		#endregion
		#region 小兔跳跃
		private IEnumerator IECallbackUpdateLevelRabbitMove (int process)
		{
				// After 0.95 s, footsteps and the move animation start and the tween runs from the
				// previous button to this one with the same offset; process must be at least 1, as
				// the previous button is read.
				yield return new WaitForSeconds (0.95f);
				Singleton<SoundManager>.Instance.PlayLoopSound ("sound_footsteps", 1);
				showCircle (process);
				rabbit.animation.Play ("roleMove");
				rabbitPar.Reset ();
				rabbitPar.from = new Vector3 (lButton_l [process - 1].transform.localPosition.x - 70, lButton_l [process - 1].transform.localPosition.y + 30, rabbitPar.transform.localPosition.z);
				rabbitPar.to = new Vector3 (lButton_l [process].transform.localPosition.x - 70, lButton_l [process].transform.localPosition.y + 30, rabbitPar.transform.localPosition.z);
				rabbitPar.enabled = true;
		}

		private void CallbackUpdateLevelRabbitMove (int process)
		{
				// Runs on the GameApp singleton, so GameMenu.load's StopAllCoroutines there also
				// ends a pending jump.
				Singleton<GameApp>.Instance.StartCoroutine (IECallbackUpdateLevelRabbitMove (process));
		}
		#endregion
		#region 关卡按键ui updata
		private void setLevelButtonFailure (bool ask)
		{
				for (int i = 0; i < lButton_l.Count; i++) {
						
						// ask true shows every button's ask marker and hides its lvv label; false
						// does the reverse.
						NGUITools.SetActiveSelf (lButton_l [i].ask.gameObject, ask);
						NGUITools.SetActiveSelf (lButton_l [i].lvv.gameObject, !ask);
				}
		}
		private void CallbackUpdateLevelButton (int process)
		{
				// Buttons up to and including process are unlocked, the rest locked, and only
				// process's circle stays shown; e.g. process 2 unlocks 0, 1 and 2. At 0 the rabbit
				// is placed directly, as there is no previous button to jump from.
				for (int i = 0; i < lButton_l.Count; i++) {
						if (i <= process)
								lButton_l [i].change (true);
						else
								lButton_l [i].change (false);
						lButton_l [i].circle.show (false);
				}
				lButton_l [process].circle.show (true);
				if (process == 0)
						CallbackUpdateLevelRabbit (process);
				
		}
	
		//隐藏/显示所有circle
		private void showCircle (int process)
		{
		
				// Exactly one circle, at process, stays visible; an out-of-range process hides
				// them all.
				for (int i = 0; i < lButton_l.Count; i++) {
						if (i == process)
								lButton_l [i].circle.show (true);
						else
								lButton_l [i].circle.show (false);
				}
		}
		#endregion
		#region battle
		/// <summary>
		/// Ends a jump: stops the animation, makes the current spot the next tween start, unlocks
		/// the button at LevelProcess with sound and fireworks, and after one second sends it a
		/// simulated OnClick when asked.
		/// </summary>
		private IEnumerator IErabbitMove (bool OnClick)
		{

				rabbit.animation.Stop ("roleMove");
				rabbitPar.from = rabbitPar.transform.localPosition;
				lButton_l [MainCharacter.Instance.LevelProcess].change (true);
				Singleton<SoundManager>.Instance.PlaySound ("sound_ui_lvOpen");
				EffectTool.creatEffect (lButton_l [MainCharacter.Instance.LevelProcess].transform.position, Enum_Effect.FireWork);
				yield return new WaitForSeconds (1);
				if (OnClick) {
						UICamera.Notify (lButton_l [MainCharacter.Instance.LevelProcess].button.gameObject, "OnClick", null);
				}	
				
		}
		private void RabbitMove ()
		{
				// Click choice comes from CallWhenFinished.Instance.isRabbitMoveClick.
				rabbitMove (CallWhenFinished.Instance.isRabbitMoveClick);
		}
		private void rabbitMove (bool OnClick)
		{
		
				Singleton<GameApp>.Instance.StartCoroutine (IErabbitMove (OnClick));
		}
		#endregion
		#region 外部接口
		/// <summary>
		/// Menu hooks do nothing here; the per-frame work is in Unity's own Update below.
		/// </summary>
		public override void load ()
		{
		}
		public override void update ()
		{
		}
		public override void clean ()
		{
		}
		#endregion

		#region 缩放

	
	private void Update ()
	{
		// With exactly one touch neither branch runs, so the size stays where it is.
		if (Input.touchCount > 1) {
			// A new pinch starts from where its fingers land, not where the last one ended.
			if (Input.GetTouch (0).phase == TouchPhase.Began || Input.GetTouch (1).phase == TouchPhase.Began) {
				oldPosition1 = Input.GetTouch (0).position;
				oldPosition2 = Input.GetTouch (1).position;
			}
			if (Input.GetTouch (0).phase == TouchPhase.Moved || Input.GetTouch (1).phase == TouchPhase.Moved) {
				Vector2 nP1 = Input.GetTouch (0).position;
				Vector2 nP2 = Input.GetTouch (1).position;
				// Result 0 lowers the size by 50 down to 720, result 1 raises it by 50 up to 1520,
				// -1 leaves it; e.g. 760 minus 50 gives 710, clamped to 720.
				if (isEnlarge (oldPosition1, oldPosition2, nP1, nP2) == 0) {
					if (myCamera.orthographicSize > yMinLimit2) {
						myCamera.orthographicSize -= 50;
						if (myCamera.orthographicSize < yMinLimit2) {
							myCamera.orthographicSize = yMinLimit2;
						}
					}
			
				} else if (isEnlarge (oldPosition1, oldPosition2, nP1, nP2) == 1) {
					if (myCamera.orthographicSize < yMaxLimit2) {
						myCamera.orthographicSize += 50;
						if (myCamera.orthographicSize > yMaxLimit2) {
							myCamera.orthographicSize = yMaxLimit2;
						}
					}
				}
				// Stored as the start of the snap-back once the fingers lift, which then starts over.
				Size = myCamera.orthographicSize;
				DeltaTime = 0;
			
				dCamera.scale = new Vector2 (Size, Size);
				oldPosition1 = nP1;
				oldPosition2 = nP2;
			}
		}
		// With no fingers down a size outside 800 to 1440 eases to the nearer limit; e.g. Size
		// 1520, after half a second DeltaTime is 0.5 and Lerp gives 1480.
		if (Input.touchCount == 0) {
			if (myCamera.orthographicSize > yMaxLimit) {
				DeltaTime += Time.deltaTime / TimeLive;
				myCamera.orthographicSize = Mathf.Lerp (Size, yMaxLimit, DeltaTime);
				Debug.Log (myCamera.orthographicSize);
				// DeltaTime resets once the exact limit is hit, which Lerp gives when DeltaTime
				// reaches 1, or when a pinch moves again.
				if (myCamera.orthographicSize == yMaxLimit) {
					DeltaTime = 0;
				}
			}
			if (myCamera.orthographicSize < yMinLimit) {
				DeltaTime += Time.deltaTime / TimeLive;
				myCamera.orthographicSize = Mathf.Lerp (Size, yMinLimit, DeltaTime);
				Debug.Log (myCamera.orthographicSize);
				if (myCamera.orthographicSize == yMinLimit) {
					DeltaTime = 0;
				}
			}
	
		}
		// Current size is written to GameApp.debug every frame.
		GameApp.debug = "x" + myCamera.orthographicSize;
	}

	/// <returns>0:缩小 1:放大 -1:位置基本不变化</returns>
	private int isEnlarge (Vector2 oP1, Vector2 oP2, Vector2 nP1, Vector2 nP2)
	{

		// Compares finger gaps before and after with a 10 pixel dead zone: gap 100 then 115 gives
		// -15, so 0; 100 then 95 gives -1.
		float leng1 = Mathf.Sqrt ((oP1.x - oP2.x) * (oP1.x - oP2.x) + (oP1.y - oP2.y) * (oP1.y - oP2.y));
		float leng2 = Mathf.Sqrt ((nP1.x - nP2.x) * (nP1.x - nP2.x) + (nP1.y - nP2.y) * (nP1.y - nP2.y));
		if (leng1 - leng2 < -10) {
			return 0;
		} else if (leng1 - leng2 > 10) {
			return 1;
		} else {
			return -1;
		}
	}
	
	

	#endregion

}
