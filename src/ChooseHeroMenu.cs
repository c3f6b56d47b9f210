/*
 * Hero selection screen: on a ChooseHeroOK message the index of the first active marker among four
 * picks a hero ID, which becomes the main character before the menu moves on to SingleMenu.
 */
using UnityEngine;
using System.Collections.Generic;
public class ChooseHeroMenu:MirebexMenu
{
		[SerializeField]
		private List<MirebexControl>tip4ChooseHero = new List<MirebexControl>();
		public ChooseHeroMenu()
		{

		}
		protected override void initControl ()
		{
				tip4ChooseHero.Clear ();
				// Markers are looked up by name with suffixes 0 to 3, so their list order is the
				// hero index.
				for (int i = 0; i < 4; i++) {
						tip4ChooseHero.Add (getControl<MirebexControl> ("选人标识" + i));
				}
		}
		protected override void initOther ()
		{
	
		}

		protected override void initBind ()
		{
				Messager.AddListener (MainEType.ChooseHeroOK.ToString (), () => chooseHeroOK ());
				
		}
		private void chooseHeroOK ()
		{
				// -1 when no marker is active: no hero is chosen, and the first play stays.
				int index = getChooseHeroID ();
				if (index < 0) {
						return;
				}
				// Marker index 0 to 3 maps to hero IDs 1 to 4; the character gets the network
				// account id, the menu switches, then a local update and a server sync with no
				// signal are broadcast.
				SingletonT<GameSave>.Instance.IsFirstPlay=false;
				#region 创建角色
				int[] IDS = new int[]{1,2,3,4};
				MainCharacter.create (IDS [index], true);
				MainCharacter.Instance.UlongID = CNetClient.accid;
				Singleton<MenuManager>.Instance.setState<SingleMenu> ();
				MainCharacter.Instance.refreshFBInfo ();
				#region 本地更新数据消息
				Messager.Broadcast (MainEType.DataNeedUpdate.ToString ());
				#endregion
				#region 服务器更新数据消息
				Messager.Broadcast<MainNetData.UpdateSingal> (MainEType.DataSynStart.ToString (), MainNetData.UpdateSingal.None);
				#endregion
				#endregion

		}

		#region 功能
		private int getChooseHeroID ()
		{
				// With several markers active, the lowest index wins.
				for (int i = 0; i < tip4ChooseHero.Count; i++) {
						if (tip4ChooseHero [i].gameObject.activeSelf) {
								return i;
						}
				}
				return -1;
		}
		#endregion
	
		public override void load ()
		{
				// Entering this screen sets MirebexButton.isSynToServer to false.
				MirebexButton.isSynToServer=false;
		}
		public override void update ()
		{
		}
		public override void clean ()
		{
		}
}
