/*
 * Screen whose constructor and every hook are empty, so showing or hiding it only toggles its
 * GameObject.
 */
using UnityEngine;
public class LanguageMenu:MirebexMenu
{
		public LanguageMenu()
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
