/*
 * Event handlers that pass app-wide events to the equipment screen: each Run walks from App.Scene
 * through Main and UIEquip down to the view it updates. Selection is cleared before package or
 * item slots are redrawn, so no highlight is left on a slot whose contents changed.
 */
using Hotfix.AppEvent.Main;
using Model;

namespace Hotfix
{
	public class OnClearEquipmentSelected: AEvent<ClearEquipmentSelected>
	{
		protected override void Run(ClearEquipmentSelected a)
		{
			App.Scene.GetComponent<Main>().GetComponent<UIEquip>().GetComponent<UIEquipPkg>().ClearSelected();
		}
	}
	
	public class OnUpdatePackage : AEvent<UpdatePackage>
	{
		protected override void Run(UpdatePackage a)
		{
			App.Scene.GetComponent<Main>().GetComponent<UIEquip>().GetComponent<UIEquipPkg>().ClearSelected();
			App.Scene.GetComponent<Main>().GetComponent<UIEquip>().GetComponent<UIEquipPkg>().RefreshPackages();
			App.Scene.GetComponent<Main>().GetComponent<UIEquip>().GetComponent<UIEquipPkg>().HandleHeroItems();
		}
	}

	public class OnUpdateItems : AEvent<UpdateItems>
	{
		protected override void Run(UpdateItems a)
		{
			App.Scene.GetComponent<Main>().GetComponent<UIEquip>().GetComponent<UIEquipPkg>().ClearSelected();
			App.Scene.GetComponent<Main>().GetComponent<UIEquip>().GetComponent<UIEquipPkg>().RefreshItems();
		}
	}
	
	public class OnWindowEquipInlayUpdate : AEvent<WindowEquipInlayUpdate>
	{
		protected override void Run(WindowEquipInlayUpdate a)
		{
			// The null-conditional call does nothing when no inlay window instance exists.
			WindowEquipInlay.Instance?.UpdateStatus();
		}
	}
}
