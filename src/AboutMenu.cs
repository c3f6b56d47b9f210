using UnityEngine;
/// <summary>
/// Screen with no controls, bindings or lifecycle work; every MirebexMenu hook is left empty.
/// </summary>
public class AboutMenu:MirebexMenu
{
		public AboutMenu ()
		{

		}
		protected override void initControl ()
		{
		}
		protected override void initOther ()
		{
	
		}
		protected override void initBind ()
		{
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
