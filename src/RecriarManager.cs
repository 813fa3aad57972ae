/*
 * Keeps a single persistent object that plays the first clip while fading a white image in, then
 * loads Main in the background with activation held back. Update calls SaveLoad's RecriarUniverso
 * once loading reaches 0.9, then releases activation. When the first clip stops, it plays the
 * second and hides the fade image. When that clip stops too, the object destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class RecriarManager : MonoBehaviour {
	public static RecriarManager instance;
	public Image fadeBranco;
	public AsyncOperation sync;
	public float tempoMusica = 8.36f;
	public AudioClip[] sons;
	AudioSource _audio;
	public float contador;
	public bool troca;

	void Start () {
		if (instance == null) {
			instance = this;
		} else {
			// Duplicates destroy themselves before any audio or coroutine starts.
			Destroy (gameObject);
			return;
		}

        _audio = GetComponent<AudioSource>();
		DontDestroyOnLoad (gameObject);
		StartCoroutine (FadeInRecriar ());
	}
	
	void Update () {
		if (contador < tempoMusica) {
			contador += Time.deltaTime;
		} else{
		}

		// With allowSceneActivation false, progress stops at 0.9, so 0.9 means loading is
		// done, however long it took. The world is rebuilt once, just before activation.
		if (sync != null && sync.progress >= .9f && !sync.allowSceneActivation) {
			SaveLoad.saveLoadScript.RecriarUniverso ();
			sync.allowSceneActivation = true;
		}
		
		if (!_audio.isPlaying) {

			if (!troca) {
				troca = true;
				_audio.clip = sons[1];
				_audio.Play ();
				fadeBranco.gameObject.SetActive(false);
			} else {
				Destroy (gameObject);
			}
		}
	}

	public IEnumerator FadeInRecriar(){
		
		_audio.clip = sons [0];
		_audio.Play ();
	
		Color temp = Color.white;
		float alpha = 0;
		float velocidadeIn = .5f;
		temp.a = alpha;
		while (alpha < 1) {
			alpha += Time.deltaTime * velocidadeIn;
			temp.a = alpha;
			fadeBranco.color = temp;
			yield return 0;
		}

		sync = Application.LoadLevelAsync("Main");
		sync.allowSceneActivation = false;
		yield return sync;
	}
}
