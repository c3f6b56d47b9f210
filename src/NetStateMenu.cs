/*
 * Network status overlay with four indicator objects, one per NetState value, found by name in
 * initControl. A NetState message with a state and a flag activates or deactivates only the
 * matching indicator; the other three keep their state, so several can be visible at once.
 */
using UnityEngine;
public class NetStateMenu:MirebexMenu
{
		public enum NetState{
				Working,
				Complete,
				Error,
				Warning
		}
		[SerializeField]
		private MirebexControl netWorking;
		[SerializeField]
		private MirebexControl netComplete;
		[SerializeField]
		private MirebexControl netError;
		[SerializeField]
		private MirebexControl netWarning;
		public NetStateMenu ()
		{

		}
		protected override void initControl ()
		{
				netWorking = getControl<MirebexControl> ("netWorking");
				netComplete = getControl<MirebexControl> ("netComplete");
				netError = getControl<MirebexControl> ("netError");
				netWarning = getControl<MirebexControl> ("netWarning");
		}
		protected override void initOther ()
		{
	
		}
		protected override void initBind ()
		{
				Messager.AddListener<NetState,bool>(MainEType.NetState.ToString(),(state,show)=>{

						// A missing indicator makes the listener return without change; e.g.
						// (Error, true) activates netError and leaves netWorking as it was.
						switch(state){
								case NetState.Working:
									if(netWorking==null) return;
									if(show){
										netWorking.gameObject.SetActive(true);
									}else{
										netWorking.gameObject.SetActive(false);
					
									}
									break;
								case NetState.Complete:
									if(netComplete==null) return;
									if(show){
											netComplete.gameObject.SetActive(true);
									}else{
											netComplete.gameObject.SetActive(false);
					
									}
									break;
								case NetState.Warning:
									if(netWarning==null) return;
									if(show){
											netWarning.gameObject.SetActive(true);
									}else{
											netWarning.gameObject.SetActive(false);
					
									}
									break;
								case NetState.Error:
									if(netError==null) return;
									if(show){
											netError.gameObject.SetActive(true);
									}else{
											netError.gameObject.SetActive(false);
					
									}
									break;
						}
			
				});
		}
		/// <summary>
		/// Menu hooks are empty; the indicators change only through the listener.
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
}
