/*
 * Loading screen whose single label shows whatever string a TipTrick message carries; load asks
 * GameLogic.setTipTrick, and the label changes only through that listener.
 */
using UnityEngine;
public class LoadingMenu:MirebexMenu
{
		[SerializeField]
		private MirebexLabel tipTrick;

		public LoadingMenu ()
		{

		}
		protected override void initControl ()
		{
				tipTrick = getControl<MirebexLabel> ("tip技巧");
		}
		protected override void initOther ()
		{

		}

		protected override void initBind ()
		{
				#region 更新 trick
				Messager.AddListener<string>(MainEType.TipTrick.ToString(),(val)=>{
						tipTrick.setTxt(val);
				});
				#endregion
		}
		public override void load ()
		{
		
				Singleton<GameLogic>.Instance.setTipTrick();
		}
		public override void update ()
		{
		}
		public override void clean ()
		{
		}
}
