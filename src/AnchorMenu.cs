/*
 * Screen whose constructor and every MirebexMenu hook are empty, so showing it only toggles its
 * GameObject.
 */
using UnityEngine;

public class AnchorMenu : MirebexMenu {
	public AnchorMenu()
	{

	}
	protected override void initControl()
	{
	}
	protected override void initOther() 
	{
	}
	protected override void initBind()
	{
	}
	public override void load()
	{
	}
	public override void update()
	{
	}
	public override void clean()
	{
	}
}
