/*
 * Busy overlay: a ShowBJuhua message sets its label to the language text for the given key and
 * shows it, then show applies the flag, so false still sets the text but hides the overlay.
 */
using UnityEngine;
public class MumMenu:MirebexMenu
{
		[SerializeField]
		private MirebexLabel mum;
		public MumMenu()
		{

		}
		protected override void initControl ()
		{
				mum=getControl<MirebexLabel>("菊花");
		}
		protected override void initOther ()
		{
	
		}
		protected override void initBind ()
		{
				#region 菊花
				Messager.AddListener<bool,string>(MainEType.ShowBJuhua.ToString(),(show,val)=>{
						showBJuhua(show,val);
				});
				#endregion
		}
		private void showMumMenu(string val){
				mum.setTxt(Configur.getLanguage(val));
				show(true);
		}
		private void showBJuhua(bool _show,string tip){
				showMumMenu(tip);
				show(_show);
		}
		public override void load ()
		{
		}
		public override void update ()
		{
		}
		public override void clean ()
		{
		}
}
