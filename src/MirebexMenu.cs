/*
 * Base for every screen: initMenuBase registers child MirebexControls with MenuManager under this
 * menu's type, then initMenu runs initControl, initOther and initBind in that order, so getControl
 * lookups in initControl find registered controls. show toggles the GameObject and, for
 * Independent menus, wraps it with load and clean. The Mirebex Reset command repeats both steps
 * and logs field declarations and an initControl body built from the named controls.
 */
using UnityEngine;
using System.Collections.Generic;
//组成Menu的基本元素是HeiControl
//MirebexMenu只处理 control 不能处理 node
public abstract class MirebexMenu : MonoBehaviour
{
		[SerializeField]
		protected List<MirebexControl> controlList = new List<MirebexControl> ();
		[SerializeField]
		private bool _independent;

		/// <summary>
		/// When true, show calls load before activating and clean after deactivating.
		/// </summary>
		public bool Independent {
				get {
						return _independent;
				}
				set {
						_independent = value;
				}
		}

		protected abstract void initControl ();

		protected abstract void initOther ();

		protected abstract void initBind ();
	
		/// <summary>
		/// Lookup goes through MenuManager keyed by this menu's runtime type and the control name.
		/// </summary>
		public  T getControl<T> (string _name)where T:MirebexControl
		{
				return Singleton<MenuManager>.Instance.getControl<T> (GetType (), _name);
		}

		private  void addControl (MirebexControl control)
		{

				Singleton<MenuManager>.Instance.addControl (GetType (), control);
		}
		/// <summary>
		/// Output holds one SerializeField declaration and one getControl line per named control,
		/// field names from MirebexTool.get_name; unnamed controls are skipped.
		/// </summary>
		[ContextMenu("Mirebex Reset")]
		protected void DoSomething ()
		{
				initMenuBase ();
				initMenu ();
				#region 生成HeiControl声明部分
				string _val = "\t#region 声明HeiControls\n";
				foreach (MirebexControl control in controlList) {
					
						if ((control.NameControl == null) || control.NameControl.Equals (string.Empty))
								continue;
						_val += "\t[SerializeField]\n";
						_val += "\tprivate " + control.GetType () + " " + MirebexTool.get_name (control.name) + ";\n";
				}
				_val += "\t#endregion\n";
				#endregion
				#region  生成接口实现部分
				_val += "\t#region 实现abstract方法\n";
				_val += "\t// ①初始化Hei控件\n";
				_val += "\tprotected override void initControl ()\n\t{\n";
				foreach (MirebexControl control in controlList) {
						if ((control.NameControl == null) || control.NameControl.Equals (string.Empty))
								continue;
						_val += "\t\t" + MirebexTool.get_name (control.name) + " = getControl<" + control.GetType () + "> (\"" + control.NameControl + "\");\n"; 
				}

				_val += "\t}"; 
		
				#endregion
				_val += "\n\n\n";
				Debug.Log (_val);
		}




		#region 初始化
		public void initMenuBase ()
		{
				initControlBase ();
		}
		public void initMenu ()
		{
				initControl ();
				initOther ();
				initBind ();
		}
		/**
	 * 1 MirebexControl init 基础方法
	 * 2 如果是处理特定事件或                     外部接口 <------ 
	 *3 如果nameControl 是具体的按键 放到MenuMager的buttonDic
	 *4 MirebexControl 加入controlList
	 **/
		private void initControlBase ()
		{
				
				controlList.Clear ();
				MirebexTool.getChild<MirebexControl> (transform, controlList);
				// Every child is initialised; labels register whatever their name, named controls
				// register by type and name, buttons also join the button table, and unnamed ones
				// leave controlList. Type checks are exact, so subclasses are not registered as
				// labels or buttons.
				for (int i = 0; i < controlList.Count; i++) {
						controlList [i].init ();
						System.Type type = controlList [i].GetType ();
						//type_label
						if (type == (typeof(MirebexLabel))) {
								Singleton<MenuManager>.Instance.addLabel ((MirebexLabel)controlList [i]);
						}
						if (controlList [i].NameControl != null && !controlList [i].NameControl.Equals (string.Empty)) {
								addControl (controlList [i]);
								//添加对应hei控件 这样就能方便getControl
								if (type == typeof(MirebexButton)) {
										//           <-------- 特殊类型添加 可在HeiText 等等中增加 外部类添加方法
										Singleton<MenuManager>.Instance.addButton ((MirebexButton)controlList [i]);
								} else if (type == (typeof(PropUI))) {
								}
						} else {
								controlList.RemoveAt (i);
								// Stepping i back keeps the control shifted into slot i from being
								// skipped.
								i--;
						}
			
			
				}
		}
		#endregion
	
	
		public void show (bool show)
		{
		  
		
				if (Independent && show)
						load ();

				NGUITools.SetActiveSelf (gameObject, show);
				if (Independent && (!show))
						clean ();
				
		}
		public abstract void load ();
		public abstract void update ();
		public abstract void clean ();
	
}
