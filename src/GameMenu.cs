/*
 * Gameplay screen: load announces GameStart, stops GameApp coroutines, starts a random looping
 * background track and shows the game menu, and update drives the game clock from a Timer built
 * with 1000.
 */
using UnityEngine;
public class GameMenu:MirebexMenu
{
		[SerializeField]
		private Timer	oneSec;
		public GameMenu ()
		{

		}
		protected override void initControl ()
		{
		}
		protected override void initOther ()
		{
				oneSec = new Timer (1000);
		}
		protected override void initBind ()
		{
		}
		public override void load ()
		{
				#region Broadcast
				Messager.Broadcast (MainEType.GameStart.ToString ());
				#endregion
				Singleton<GameApp>.Instance.StopAllCoroutines ();
				#region music
				// The chosen index is kept on GameLogic and appended to music_bg_rand_ to name the
				// track.
				Singleton<GameLogic>.Instance.soundBGIndex = MirebexTool.range (1, 6);

				Singleton<SoundManager>.Instance.PlayBGSound ("music_bg_rand_" + Singleton<GameLogic>.Instance.soundBGIndex, true);
				#endregion
				#region ui
				Singleton<MenuManager>.Instance.gameMenu.show (true);
				#endregion
				#region pve剧情
				// In PVE, level id 0 activates NPC 2 and level id 1 activates NPC 3; other levels
				// activate none.
				if (GameApp.Mode == GameMode.PVE) {
						if (Singleton<GameLogic>.Instance.LevelLog.Id == 0) {
								Messager.Broadcast<int> (MainEType.ActiveNpc.ToString (), 2);
						} else if (Singleton<GameLogic>.Instance.LevelLog.Id == 1) {
								Messager.Broadcast<int> (MainEType.ActiveNpc.ToString (), 3);
						}
				}
				#endregion
		}
		#region update
		/**1秒循环**/
		public override void update ()
		{
				// On each Timer tick, game time and characters advance only while GameLogic is not
				// stopped.
				if (oneSec.Check (ref GameApp.CurrentTime)) {
						if (!Singleton<GameLogic>.Instance.IsStop){
						Singleton<GameLogic>.Instance.setTimeGameUp ();
						CharacterManager.Instance.oneSecUpdate ();
						}
				}
		}
	
		#endregion
	
		public override void clean ()
		{
				// Hides the same game menu that load showed.
				Singleton<MenuManager>.Instance.gameMenu.show (false);
		}
}
