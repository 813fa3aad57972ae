/*
 * Runs a falling shower of nugget sprites taken from this object's children. While the
 * controller's power bar moves, SpawnPepita places one child per frame at a random x, and
 * CaidaPepita slides the whole container down at 13 units per second. Start collects the children
 * and starts both coroutines; OnEnable restarts them on later activations. The object turns itself
 * off when spawning ends or after 14 seconds of activity, and OnDisable resets the counters and
 * stops the coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PepitaPoolFever : MonoBehaviour {

	public static PepitaPoolFever instance;

	public List<GameObject> filhosPepita = new List<GameObject>();

	public Vector3 posInicial;
	private Transform myTransform;

	public float tempoCadaPepita = 0.2f;
	/// <summary>
	/// Number of nuggets placed per loop of SpawnPepita, one per frame.
	/// </summary>
	public int pepitasPorTempo = 4;

	public int indicePepita;

	/// <summary>
	/// Lets OnEnable skip the first activation, because Start starts the coroutines then.
	/// </summary>
	public bool inicial = true;


	private float contadorSeguranca;

	void Start () {
		instance = this;
		myTransform = this.transform;
		filhosPepita.Clear();
		for(int i = 0; i < myTransform.childCount; i++){
			filhosPepita.Add(myTransform.GetChild(i).gameObject);
		}


		StartCoroutine (SpawnPepita ());
		StartCoroutine (CaidaPepita ());
	}

	/// <summary>
	/// Safety timer: after 14 seconds of activity the shower resets and turns itself off, whatever
	/// the power bar is doing.
	/// </summary>
	void Update () {

		if (contadorSeguranca < 14f) {
			contadorSeguranca += Time.deltaTime;
		} else {
			indicePepita = 0;
			contadorSeguranca = 0;

			StopAllCoroutines ();
			
			gameObject.SetActive (false);
			
		}
	}

	void OnEnable(){
		if (!inicial) {
			StartCoroutine (SpawnPepita ());
			StartCoroutine (CaidaPepita ());
		} else {
			inicial = false;
		}
	}

	void OnDisable(){
		indicePepita = 0;
		contadorSeguranca = 0;

		StopAllCoroutines ();
	}

	public IEnumerator CaidaPepita(){
		while (true) {
			Vector3 temp = Vector3.zero;
			// Scaled by frame time, so the container moves about 13 units per second; the children
			// move with it.
			temp.y = 13f * Time.deltaTime;

			myTransform.position -= temp;

			yield return 0;
		}
	}


	public IEnumerator SpawnPepita(){
		while (GameController.controllerScript.movendoPowerBar) {

			for(int i = 0; i < pepitasPorTempo; i++){
				AddPepitaCaindoRandom ();
				yield return 0;
			}
		}

		// After the bar stops, waits one second, then puts every child back at posInicial and
		// deactivates the object.
		yield return new WaitForSeconds(1);

		for(int i = 0; i < filhosPepita.Count; i++){
			filhosPepita[i].transform.position = posInicial;
		} 

		indicePepita = 0;
		contadorSeguranca = 0;
		
		gameObject.SetActive (false);
	}

	public void AddPepitaCaindoRandom(){
		float posicaoXRange = Random.Range(-3.0f, 3.0f);
		float scaleRandomRange = Random.Range(0.3f, 0.8f);
		// The integer overload is used here, so angles are whole degrees from -180 to 179.
		float rotRandomRange = Random.Range(-180, 180);


		Vector3 posX = posInicial;
		posX.z = 1;
		posX.x = posicaoXRange;
		
		Vector3 scaleRandom = Vector3.one;
		scaleRandom.x = scaleRandomRange;
		scaleRandom.y = scaleRandomRange;

		Vector3 rotEuler = Vector3.zero;
		rotEuler.z = rotRandomRange;

		// Ring of 90 slots, so at least 90 children are needed: after index 89 the index wraps
		// back to 0. Scale and rotation apply to the index after the increment, so they land on
		// the next nugget rather than the one just placed.
		filhosPepita [indicePepita].transform.position = posX;
		indicePepita = (indicePepita + 1) % 90;

		filhosPepita[indicePepita].transform.localScale = scaleRandom;
		filhosPepita [indicePepita].transform.eulerAngles = rotEuler;
	}
}
