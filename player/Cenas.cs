using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's two scenes in code, as Unity's scene files would hold them: the objects, their
/// components in the order the game needs them to start (GameGlobals last), named children and
/// inspector values. Art and sound are blank placeholders. Each part of "Main" is in its own file.
/// </summary>
public static partial class Cenas
{
	public static void Registrar()
	{
		Host.RegisterScene("Loader", CenaLoader);
		Host.RegisterScene("Main", CenaMain);
	}

	static void CenaMain()
	{
		CameraPrincipal();
		MainNucleo();
		MainHud();
		MainMenu();
		MainLojas();
		MainAtores();
		MainServicos();
		MainGlobais();
	}

	// ---- helpers for the builders ----

	/// <summary>A plain object at a local position under a parent.</summary>
	public static GameObject Obj(string nome, Transform pai = null, float x = 0, float y = 0, bool ativo = true)
	{
		GameObject g = new GameObject(nome);
		if (pai != null) g.transform.SetParent(pai, false);
		g.transform.localPosition = new Vector3(x, y, 0);
		g.SetActive(ativo);
		return g;
	}

	/// <summary>A UI object (RectTransform) under a parent.</summary>
	public static GameObject Ui(string nome, Transform pai, bool ativo = true)
	{
		GameObject g = new GameObject(nome, typeof(RectTransform));
		if (pai != null) g.transform.SetParent(pai, false);
		g.SetActive(ativo);
		return g;
	}

	public static Text Texto(string nome, Transform pai, string texto = "")
	{
		Text t = Ui(nome, pai).AddComponent<Text>();
		t.text = texto;
		return t;
	}

	public static Image Imagem(string nome, Transform pai, bool ativo = true)
	{
		Image i = Ui(nome, pai, ativo).AddComponent<Image>();
		i.sprite = Arte(nome);
		return i;
	}

	/// <summary>A button with an Image and a child Text, wired as the inspector would wire it.</summary>
	public static Button Botao(string nome, Transform pai, UnityAction acao = null, bool ativo = true)
	{
		GameObject g = Ui(nome, pai, ativo);
		g.AddComponent<Image>().sprite = Arte(nome);
		Button b = g.AddComponent<Button>();
		if (acao != null) b.onClick.AddListener(acao);
		Texto("Text", g.transform);
		return b;
	}

	/// <summary>A blank sprite placeholder: the art is missing.</summary>
	public static Sprite Arte(string nome) => new Sprite { name = nome };

	public static Sprite[] Artes(string nome, int n)
	{
		Sprite[] s = new Sprite[n];
		for (int i = 0; i < n; i++) s[i] = Arte(nome + i);
		return s;
	}

	/// <summary>A blank sound placeholder with a length in seconds.</summary>
	public static AudioClip Clip(string nome, float duracao = 1f) => AudioClip.Create(nome, duracao);

	public static AudioSource Som(GameObject g, string nome = null, float duracao = 1f)
	{
		AudioSource a = g.AddComponent<AudioSource>();
		a.clip = Clip(nome ?? g.name, duracao);
		return a;
	}

	public static BoxCollider2D Caixa(GameObject g, float largura, float altura)
	{
		BoxCollider2D c = g.AddComponent<BoxCollider2D>();
		c.size = new Vector2(largura, altura);
		return c;
	}

	/// <summary>A template outside the scene (a prefab asset).</summary>
	public static GameObject Prefab(GameObject g) => Host.Prefab(g);

	// ---- the parts' shared objects ----
	public static Camera camera;
	public static Transform canvas;
	public static GameController gc;
	public static GameObject[] cenarios = new GameObject[5], pools = new GameObject[5];
	public static Transform hud, popupsRaiz;

	static void CameraPrincipal()
	{
		GameObject c = Obj("Main Camera", null, 0, 0);
		c.tag = "MainCamera";
		c.transform.localPosition = new Vector3(0, 0, -10);
		camera = c.AddComponent<Camera>();
		camera.orthographicSize = 6.4f;
		canvas = Ui("Canvas", null).transform;
	}
}
