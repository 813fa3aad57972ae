using UnityEngine;
using UnityEngine.UI;

public static partial class Cenas
{
	/// <summary>
	/// The store, ads, analytics, notifications, sharing and the aspect layout scripts. They start
	/// before GameGlobals, which reads PlayVideoZoneButton.adScript.
	/// </summary>
	static void MainServicos()
	{
		Obj("Loja").AddComponent<inicializador>();
		GameObject ads = Obj("Ads");
		ads.AddComponent<VungleComboUI>();
		ads.AddComponent<PlayVideoZoneButton>();
		ads.AddComponent<ChartboostExample>();
		Obj("UnityAnalytics").AddComponent<UnityAnalytics>();
		Obj("Notificacoes").AddComponent<NotificationTest>();
		Obj("Facebook").AddComponent<FacebookManager>();
		Obj("IDVerifiers").AddComponent<IDVerifiers>();
		// The aspect layout: UITESTE2 letterboxes the main camera to 2:3; UITEST adjusts the
		// layout for the aspect it then reads.
		camera.gameObject.AddComponent<UITESTE2>();
		Obj("UITEST").AddComponent<UITEST>().cenarioPai = gc.cenariosTransform.gameObject;
	}
}
