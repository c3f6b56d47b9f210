/*
 * Pre-level countdown: load broadcasts Time321Start, which sets the count to 4 and fills the quest
 * tips, and each Timer tick in update broadcasts Time321, which lowers the count and shows it
 * until it drops below 1 and the menu switches to GameMenu.
 */
using UnityEngine;

using System.Collections.Generic;

public class Load321Menu:MirebexMenu
{

		[SerializeField]
		private float time321;
		[SerializeField]
		private Timer oneSec;
		[SerializeField]
		private MirebexLabel timer;
		[SerializeField]
		private List<MirebexLabel> tipList = new List<MirebexLabel> ();
		public Load321Menu()
	
		{

		}
		public float Time321 {
				get {

						return time321;
				}
				set {
						time321 = value;
				}
		}
		protected override void initControl ()
		{
				tipList.Clear ();
				// Tip labels are found by name with suffixes 0 to 2.
				for (int i = 0; i < 3; i++) {
						tipList.Add (getControl<MirebexLabel> ("提示" + i));
			
				}
				timer = getControl<MirebexLabel> ("倒计时");
				
		}
		protected override void initOther ()
		{
				oneSec = new Timer (1000);
		}
		protected override void initBind ()
		{

				#region 过关321倒数 event
				
		
				Messager.AddListener (MainEType.Time321Start.ToString (), () => {
						time321 = 4;
			
						timer.setTxt ((int)Time321);
			
						#region tip
						setTipList ();
						#endregion
				});
				#endregion
				#region 更新321倒数  event

				Messager.AddListener (MainEType.Time321.ToString (), () => {
						Singleton<SoundManager>.Instance.PlaySound ("sound_ui_begain");
			

						// Example: 4 shows at start, ticks show 3, 2, 1, and the fourth tick
						// reaches 0 and switches to GameMenu; the sound plays on that tick too.
						Time321--;
						if (Time321 >= 1) {
								timer.setTxt ((int)Time321);
					
						} else {
								Singleton<MenuManager>.Instance.setState<GameMenu> ();
						}
			
				});
				#endregion
				
		}
		private void setTipList ()
		{
				// At most three quests show; indices at or past getCountMax leave their label
				// empty.
				for (int i = 0; i < 3; i++) {
						if (i < Singleton<GameQuestManager>.Instance.getCountMax()) {
								tipList [i].setTxt (Singleton<GameQuestManager>.Instance.GetQuestAndNum (i));
						} else {
								tipList [i].setTxt (string.Empty);
						}		
				}
		}
		public override void load ()
		{
		
				Messager.Broadcast (MainEType.Time321Start.ToString ());
		}
		public override void update ()
		{
			
				if (oneSec.Check (ref GameApp.CurrentTime)) {
						Messager.Broadcast (MainEType.Time321.ToString ());
				}
		}
	
		public override void clean ()
		{
		}
	
}
