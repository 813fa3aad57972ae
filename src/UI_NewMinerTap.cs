/*
 * Controls the AudioSource of the new-miner tap animation: it starts disabled, TocaAudioTrue
 * enables it only when sound effects are on, and UIBehaviour.AnimaMinerandoNovoPlayer switches
 * volume between 1 and 0.5 and looping off or on.
 */
using UnityEngine;

public class UI_NewMinerTap : MonoBehaviour {

    public bool tocaAudio;
    private AudioSource audioSource;

	// Use this for initialization
	void Start () {
        audioSource = this.gameObject.GetComponent<AudioSource>();
        audioSource.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void TocaAudioTrue () {
        if (MenuBehaviour.menuScript.CheckSomEffeitos()) {
            tocaAudio = true;
            audioSource.enabled = true;
        }

    }

    public void TocaAudioFalse() {
        tocaAudio = false;
        audioSource.enabled = false;
    }

    public void DobraVolume() {
        audioSource.volume = 1;
    }

    public void VoltaVolume() {
        audioSource.volume = 0.5f;
    }

    public void SetMaisRapido(bool temp) {
        audioSource.loop = !temp;
    }

}
