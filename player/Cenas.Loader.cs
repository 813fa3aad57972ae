/*
 * Builds the loading scene in code: a camera, then a Loader whose logo starts fully transparent
 * and whose loading text and two splash screens start inactive, given the two splash sprites and
 * five tips in each language.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Cenas
{
	/// <summary>The loading scene: logo, two splash screens, and the tips in both languages.</summary>
	static void CenaLoader()
	{
		CameraPrincipal();
		Loader loader = Obj("Loader").AddComponent<Loader>();
		loader.logo8e7 = Imagem("Logo", canvas);
		loader.logo8e7.color = Color.clear;
		loader.textoLoading = Texto("TextoLoading", canvas);
		loader.textoLoading.gameObject.SetActive(false);
		loader.splash = new[] { Imagem("Splash0", canvas, false).gameObject, Imagem("Splash1", canvas, false).gameObject };
		loader.splashSprites = Artes("Splash4x3_", 2);
		// Each English tip sits at the same index as its Portuguese original, so edit the two
		// arrays in step.
		loader.textos = new[] { "Arraste um mineiro sobre outro igual para fundi-los", "Toque nos carrinhos para liberar novos mineiros", "Toque no duende para espantá-lo", "Compre seguranças para proteger seu ouro", "Faça 50 fusões para ativar o Power Fever" };
		loader.textosING = new[] { "Drag a miner onto an equal one to merge them", "Tap the carts to release new miners", "Tap the elf to scare it away", "Buy guards to protect your gold", "Make 50 merges to start the Power Fever" };
	}
}
