/*
 * Sends Unity Analytics custom events for purchases, discoveries and setting changes. Each method
 * fills a static dictionary kept for its event and passes it to Analytics.CustomEvent. Sending is
 * skipped in the Windows editor. The dictionaries are reused across calls, and each call
 * overwrites the same keys.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class UnityAnalytics : MonoBehaviour {
	public static UnityAnalytics instance;
	
	/// <summary>
	/// These are static, so every instance shares them. Each event writes the same fixed keys, so
	/// no dictionary grows past its first call.
	/// </summary>
	static Dictionary<string, object> _levelMineiro = new Dictionary<string, object>();
	static Dictionary<string, object> _segurancas = new Dictionary<string, object>();
	static Dictionary<string, object> _comprasCash = new Dictionary<string, object>();
	static Dictionary<string, object> _supremoDescoberto = new Dictionary<string, object>();
	static Dictionary<string, object> _comprasUpgrades = new Dictionary<string, object>();
	static Dictionary<string, object> _comprasProducao = new Dictionary<string, object>();
	static Dictionary<string, object> _trocaSexo = new Dictionary<string, object>();
	static Dictionary<string, object> _escolheSexo = new Dictionary<string, object>();
	static Dictionary<string, object> _trocaIdioma = new Dictionary<string, object>();
	static Dictionary<string, object> _ganhaEsmeralda = new Dictionary<string, object>();
	

	void Start () {
		// Each Start overwrites instance, so the last component to start is the one other code
		// reaches.
		instance = this;
	}

	public void AddEventoCompraMineiros(int level, string metodo){

		// Only WindowsEditor is checked, so the macOS and Linux editors still send events.
		if (Application.platform != RuntimePlatform.WindowsEditor){
			// Numbers are stored as text. For example, level 3 with metodo m sends Level "3" and
			// Moeda m.
			_levelMineiro["Level"] = level.ToString();
			_levelMineiro["Moeda"] = metodo;
			
			Analytics.CustomEvent("Mineiros Comprados", _levelMineiro);
		}
	}

	public void AddEventoCompraSeguranca(int horas, bool duende){

		if (Application.platform != RuntimePlatform.WindowsEditor){
			// This is the only method that also logs. Because the log sits inside the platform
			// check, it never shows in the Windows editor.
			Debug.Log("Comprou seguranca de " + horas + "\nDuende: " + duende);
			_segurancas["Horas"] = horas.ToString();
			// bool.ToString gives "True" or "False", so the flag is sent as text.
			_segurancas["Duende ativo"] = duende.ToString();
			
			Analytics.CustomEvent("Segurancas", _segurancas);
		}
	}

	public void AddEventoCompraItemReal(string item_ID){
	
		if (Application.platform != RuntimePlatform.WindowsEditor){
			_comprasCash["Item ID"] = item_ID;
			
			Analytics.CustomEvent("Compras Shop", _comprasCash);
		}
	}

	public void AddEventoDescobriuSupremo(string nome){
		if (Application.platform != RuntimePlatform.WindowsEditor){
			_supremoDescoberto["Nome"] = nome;
			
			Analytics.CustomEvent("Supremos", _supremoDescoberto);
		}
	}

	public void AddEventoCompraUpgrade(string nome, int level){
	
		if (Application.platform != RuntimePlatform.WindowsEditor){
			_comprasUpgrades["Nome"] = nome;
			_comprasUpgrades["Level Upgrade"] = level.ToString();
			
			Analytics.CustomEvent("Compras Upgrade", _comprasUpgrades);
		}
	}

	public void AddEventoCompraDobrarProducao(int horas){
		if (Application.platform != RuntimePlatform.WindowsEditor){
			_comprasProducao["Horas"] = horas.ToString();
			Analytics.CustomEvent("Dobrar Producao", _comprasProducao);
		}
	}

	public void AddEventoTrocaSexo(string sexoAtual){
		if (Application.platform != RuntimePlatform.WindowsEditor){
			_trocaSexo["Novo Genero"] = sexoAtual;
			
			Analytics.CustomEvent("Trocar Genero", _trocaSexo);
		}
	}

	public void AddEventoEscolherSexoPrimeiraVez(string sexoEscolhido){
	
		if (Application.platform != RuntimePlatform.WindowsEditor){
			_escolheSexo["Genero Escolhido"] = sexoEscolhido;
			
			Analytics.CustomEvent("Genero Escolhido", _escolheSexo);
		}
	}

	public void AddEventoTrocarIdioma(string novoIdioma){
		if (Application.platform != RuntimePlatform.WindowsEditor){
			_trocaIdioma["NovoIdioma"] = novoIdioma;
			
			Analytics.CustomEvent("Trocar Idioma", _trocaIdioma);
		}
	}

	public void AddEventoAssistiuAdEsmeralda(string metodo){
		if (Application.platform != RuntimePlatform.WindowsEditor){
			_ganhaEsmeralda["Provedor"] = metodo;
			
			Analytics.CustomEvent("Ad Esmeralda", _ganhaEsmeralda);
		}
	}
}
