/*
 * Plays the game's music and sound effects from one scene object that other code reaches through
 * the static instance. Start stores that instance, gathers the AudioSources on supremosGOBJ as a
 * second music layer, and starts Comeco, which begins the main track once any RecriarManager is
 * gone. Most effect methods check MenuBehaviour's effects switch, set the source's volume from
 * GetVolumeSonsSistema and play it, and some add a small random pitch. Music moves between bg_Som
 * and the bgSupremos layer through fades driven by volumeMaximo, velocidadeMute and
 * velocidadeVoltaMute, and mudandoSomGod tells a running fade-in to stop. Scenario 4 uses the
 * bgSupremos layer and gets a looping coroutine that keeps two crowd shouts going.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundsBehaviour : MonoBehaviour
{

    /// <summary>
    /// Set in Start, so it is still null for any caller that runs before this object's Start.
    /// </summary>
    public static SoundsBehaviour instance;
    public AudioSource[] introNewPlayer; // 0 - Masc     1 - Fem
    /// <summary>
    /// Uses the same 0/1 split as introNewPlayer, chosen by GameGlobals.globalScript.sexoMasc in
    /// PlayPowerFever and MutaSomPowerFever.
    /// </summary>
    public AudioSource[] powerFever;
    public AudioSource JesusBatidaGod;
    public AudioSource puloJesus;
    public AudioSource batidaDeus;
    public AudioSource whooshSamu;
    public AudioSource desembainhar;
    public AudioSource capaThor;
    public AudioSource[] duendeHit = new AudioSource[3];
    public AudioSource[] saindoCarrinho = new AudioSource[2];
    /// <summary>
    /// The initializer sizes are only defaults. PlaySomClickGanesh reads index 2 and
    /// PlaySomRandomVozGanesh reads 3 or 4, so the array needs at least five entries set in the
    /// scene.
    /// </summary>
    public AudioSource[] GaneshBatidaGod = new AudioSource[2];
    public AudioSource[] impactoJesus = new AudioSource[2];
    public AudioSource[] impactoDeus = new AudioSource[2];
    public AudioSource[] impactoSamu = new AudioSource[2];
    /// <summary>
    /// Filled in Start from every AudioSource on supremosGOBJ. TrocaVolumeBG and DesativaSomBG
    /// index [0] and [1] directly, so that object needs at least two sources.
    /// </summary>
    private AudioSource[] bgSupremos;
    public AudioSource cenarioDown;
    public AudioSource cenarioUp;
    public AudioSource descobertaSupremo;
    public AudioSource ima;
    public AudioSource policiaMineira;
    public AudioSource mergeSom;
    public AudioSource duendeRindo;
    public AudioSource GodLevelUp;
    public AudioSource clickIcon;
    public AudioSource ativaPopUp;
    public AudioSource fecharJanela;
    public AudioSource ferreiroOK;
    public AudioSource bg_Som;
    public AudioSource buzzSound;
    /// <summary>
    /// PlaySomSemGold picks indices 0 to 3 by sex, so four entries must be assigned in the scene.
    /// </summary>
    public AudioSource[] POPUPSemGold = new AudioSource[2];
    public AudioSource letsGold;
    public AudioSource pepita;
    public AudioSource esmeralda;

    public AudioSource cliquesRapidosSom;

    /// <summary>
    /// Target level for the bg_Som fades. The bgSupremos layer runs at twice this value, and
    /// TrocaVolumeBG overwrites it.
    /// </summary>
    public float volumeMaximo = 0.5f;

    //AUDIO DECIDADE//

    public AudioSource[] gritos_Cidade = new AudioSource[4];
    /// <summary>
    /// One flag per gritos_Cidade entry, set by CheckaSom while it has that shout playing.
    /// </summary>
    public bool[] audios_tocando_GritosCidade = new bool[4];
    public AudioSource conquista;

    // Use this for initialization
    void Start()
    {
        instance = this;
        // bgSupremos must be filled before TrocaVolumeBG, DesativaSomBG or the layer fades run.
        bgSupremos = supremosGOBJ.GetComponents<AudioSource>();
        StartCoroutine(Comeco());
    }

    public GameObject supremosGOBJ;

    /// <summary>
    /// Waits 0.2 s, then plays bg_Som if the "BG" preference is above 0 and the menu is not
    /// recreating. A missing key is first stored as 4 and counts as on. While
    /// RecriarManager.instance exists, it waits one frame at a time.
    /// </summary>
    public IEnumerator Comeco()
    {
        yield return new WaitForSeconds(0.2f);
        if (PlayerPrefs.HasKey("BG"))
        {
            if (PlayerPrefs.GetInt("BG") > 0 && !MenuBehaviour.menuScript._statusRecriando)
            {
                while (RecriarManager.instance != null)
                {
                    yield return 0;
                }
                bg_Som.Play();
            }
        }
        else
        {
            PlayerPrefs.SetInt("BG", 4);
            if (!MenuBehaviour.menuScript._statusRecriando)
            {
                while (RecriarManager.instance != null)
                {
                    yield return 0;
                }
                bg_Som.Play();
            }
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (!fadeInBG)
        {
        }
    }


    /// <summary>
    /// In scenario 4 only the bgSupremos layer sounds, at double the value: valor 0.3 gives 0.6 on
    /// each layer source and 0 on bg_Som. In any other scenario bg_Som gets the value and the layer
    /// is silenced. A target that is not playing is started: bg_Som directly, the layer through the
    /// fade-in.
    /// </summary>
    public void TrocaVolumeBG(float valor)
    {
        if (GameController.controllerScript.GetCenarioAtual() != 4)
        {
            bg_Som.volume = valor;
            bgSupremos[0].volume = 0;
            bgSupremos[1].volume = 0;
            volumeMaximo = valor;
            if (!bg_Som.isPlaying)
            {
                JustPlaySomBG();
            }
        }
        else
        {
            bg_Som.volume = 0;
            bgSupremos[0].volume = valor * 2;
            bgSupremos[1].volume = valor * 2;
            volumeMaximo = valor;
            if (!bgSupremos[0].isPlaying && !bgSupremos[1].isPlaying)
            {
                StartFadeInSupremos();
            }
        }
        volumeMaximo = valor;

    }

    /// <summary>
    /// Pauses all three music sources whatever the menu switches say, and leaves volumeMaximo
    /// unchanged.
    /// </summary>
    public void DesativaSomBG()
    {
        bg_Som.Pause();
        bgSupremos[0].Pause();
        bgSupremos[1].Pause();
    }

    public void PlaySomBG()
    {
        bg_Som.volume = volumeMaximo;
        bg_Som.Play();
    }

    /// <summary>
    /// Only fades bg_Som to 0 and does not pause it, so the track keeps running silently.
    /// </summary>
    public void MutaSomBG()
    {
       StartCoroutine(BgFadeOut());
    }

    /// <summary>
    /// True while BgFadeIn is raising bg_Som's volume.
    /// </summary>
    public bool fadeInBG;

    /// <summary>
    /// Fades only when the menu's music switch is on. It restarts from 0 and climbs
    /// velocidadeVoltaMute per second, so 0.5 at 0.25 per second takes 2 s, then snaps to
    /// volumeMaximo to drop the last step's overshoot. velocidadeVoltaMute must be positive for the
    /// loop to finish.
    /// </summary>
    public IEnumerator BgFadeIn()
    {
        if (MenuBehaviour.menuScript.CheckSomBG())
        {
            fadeInBG = true;
            bg_Som.volume = 0;
            while (bg_Som.volume < volumeMaximo)
            {
                bg_Som.volume += velocidadeVoltaMute * Time.deltaTime;
                yield return null;
            }
            bg_Som.volume = volumeMaximo;
        }
        fadeInBG = false;
    }

    /// <summary>
    /// Jumps to volumeMaximo first, then falls velocidadeMute per second to 0, without checking the
    /// music switch. velocidadeMute must be positive for the loop to end.
    /// </summary>
    public IEnumerator BgFadeOut()
    {
        bg_Som.volume = volumeMaximo;
        while (bg_Som.volume > 0)
        {
            bg_Som.volume -= velocidadeMute * Time.deltaTime;
            yield return null;
        }
        bg_Som.volume = 0;
    }

    public void VoltaSomBG()
    {
        StartCoroutine(BgFadeIn());
    }
    /// <summary>
    /// Same steps as PlaySomBG. TrocaVolumeBG calls this one when bg_Som is not playing.
    /// </summary>
    public void JustPlaySomBG()
    {
        bg_Som.volume = volumeMaximo;
        bg_Som.Play();
    }

    public void PlaySomNewPlayer()
    {

        // The volume is read from the menu on each call, so a changed setting applies to the next
        // play.
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            if (GameGlobals.globalScript.sexoMasc)
            {
                introNewPlayer[0].volume = GetVolumeSonsSistema();
                introNewPlayer[0].Play();
            }
            else
            {
                introNewPlayer[1].volume = GetVolumeSonsSistema();
                introNewPlayer[1].Play();
            }
        }

    }
    public void PlayBuzzSound()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            buzzSound.volume = GetVolumeSonsSistema();
            buzzSound.Play();
        }

    }

    /// <summary>
    /// A coroutine whose body runs only when passed to StartCoroutine. Calling it without that
    /// plays nothing. It ends one frame after playing.
    /// </summary>
    public IEnumerator PlayPowerFever()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            if (GameGlobals.globalScript.sexoMasc)
            {
                powerFever[0].volume = GetVolumeSonsSistema();
                powerFever[0].Play();
            }
            else
            {
                powerFever[1].volume = GetVolumeSonsSistema();
                powerFever[1].Play();
            }
        }
        yield return null;
    }

    /// <summary>
    /// Fades the voice for the current sex to 0 at velocidadeMute per second, waits 8 s, and
    /// restores the volume from GetVolumeSonsSistema without replaying it. It does not check the
    /// effects switch.
    /// </summary>
    public IEnumerator MutaSomPowerFever()
    {
        int indice = 0;

        if (GameGlobals.globalScript.sexoMasc)
        {
            indice = 0;
        }
        else
        {
            indice = 1;
        }
        while (powerFever[indice].volume > 0)
        {
            powerFever[indice].volume -= velocidadeMute * Time.deltaTime;
            yield return null;
        }
        yield return new WaitForSeconds(8);
        powerFever[indice].volume = GetVolumeSonsSistema();
    }


    public void PlayRandomSomDuendeHit()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            // The integer Random.Range excludes its maximum, so any index from 0 to Length - 1 can
            // come out.
            int indice = Random.Range(0, duendeHit.Length);
            duendeHit[indice].volume = GetVolumeSonsSistema();
            duendeHit[indice].Play();
        }
    }
    public void PlayRandomSomSaindoCarrinho()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            int indice = Random.Range(0, saindoCarrinho.Length);
            saindoCarrinho[indice].volume = GetVolumeSonsSistema();
            saindoCarrinho[indice].Play();
        }

    }

    public void PlaySomClickIcon()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            clickIcon.volume = GetVolumeSonsSistema();
            clickIcon.Play();
        }
    }
    public void PlaySomMerge()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            mergeSom.volume = GetVolumeSonsSistema();
            mergeSom.Play();
        }
    }

    public void PlaySomCenarioUP()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            cenarioUp.volume = GetVolumeSonsSistema();
            cenarioUp.Play();
        }
    }
    public void PlaySomCenarioDown()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            cenarioDown.volume = GetVolumeSonsSistema();
            cenarioDown.Play();
        }
    }
    public void PlaySomPOPUP()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            ativaPopUp.volume = GetVolumeSonsSistema();
            ativaPopUp.Play();
        }
    }
    public void PlaySomFecharJanela()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            fecharJanela.volume = GetVolumeSonsSistema();
            fecharJanela.Play();
        }
    }

    public void PlaySomFerreiro()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            ferreiroOK.volume = GetVolumeSonsSistema();
            ferreiroOK.Play();
        }
    }

    public void PlaySomGodMinerFundir()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            GodLevelUp.volume = GetVolumeSonsSistema();
            GodLevelUp.Play();
        }
    }
    public void PlaySomNovoGodDescoberto()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            descobertaSupremo.volume = GetVolumeSonsSistema();
            descobertaSupremo.Play();
        }
    }

    public void PlaySomRandomGanesh()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            // Range(0, 2) yields only 0 or 1. Higher entries are left for the click and voice
            // methods.
            int indice = Random.Range(0, 2);
            GaneshBatidaGod[indice].volume = GetVolumeSonsSistema();
            // RandomPitch adds -0.04 to 0.04, so repeated hits play at pitch 0.96 to 1.04.
            GaneshBatidaGod[indice].pitch = 1 + RandomPitch();
            GaneshBatidaGod[indice].Play();
        }
    }

    public void PlaySomBatidaJesus()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            JesusBatidaGod.volume = GetVolumeSonsSistema();
            JesusBatidaGod.pitch = 1 + RandomPitch();
            JesusBatidaGod.Play();
        }
    }

    public void PlaySomClickGanesh()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            GaneshBatidaGod[2].volume = GetVolumeSonsSistema();
            GaneshBatidaGod[2].pitch = 1 + RandomPitch();
            GaneshBatidaGod[2].Play();
        }
    }

    public void PlaySomImpactoJesus()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            int indice = Random.Range(0, impactoJesus.Length);
            impactoJesus[indice].volume = GetVolumeSonsSistema();
            impactoJesus[indice].pitch = 1 + RandomPitch();
            impactoJesus[indice].Play();
        }
    }
    public void PlaySomImpactoDeus()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            int indice = Random.Range(0, impactoDeus.Length);
            impactoDeus[indice].volume = GetVolumeSonsSistema();
            impactoDeus[indice].pitch = 1 + RandomPitch();
            impactoDeus[indice].Play();
        }
    }

    public void PlaySomBatidaDeus()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            batidaDeus.volume = GetVolumeSonsSistema();
            batidaDeus.pitch = 1 + RandomPitch();
            batidaDeus.Play();
        }
    }

    public void PlaySomWhooshSamurai()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            whooshSamu.volume = GetVolumeSonsSistema();
            whooshSamu.pitch = 1 + RandomPitch();
            whooshSamu.Play();
        }
    }
    public void PlaySomDesembainhar()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            desembainhar.volume = GetVolumeSonsSistema();
            desembainhar.pitch = 1 + RandomPitch();
            desembainhar.Play();
        }
    }
    public void PlaySomBatidaSamu()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            // The index is fixed at 0, so only impactoSamu[0] is played here.
            int indice = 0;
            impactoSamu[indice].volume = GetVolumeSonsSistema();
            impactoSamu[indice].pitch = 1 + RandomPitch();
            impactoSamu[indice].Play();
        }
    }
    public void PlaySomCapaThor()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            capaThor.volume = GetVolumeSonsSistema();
            capaThor.pitch = 1+RandomPitch();
            capaThor.Play();
        }
    }
    public void PlaySomPuloJesus()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            puloJesus.volume = GetVolumeSonsSistema();
            puloJesus.pitch = 1+RandomPitch();
            puloJesus.Play();
        }
    }
    public void PlaySomRandomVozGanesh()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            // Picks entry 3 or 4. Its pitch offset of -0.04 to 0.1 is wider upward than
            // RandomPitch's, giving 0.96 to 1.1.
            int indice = Random.Range(3, 5);
            float pitch = Random.Range(-0.04f, 0.1f);
            GaneshBatidaGod[indice].volume = GetVolumeSonsSistema();
            GaneshBatidaGod[indice].pitch = 1 + pitch;
            GaneshBatidaGod[indice].Play();
        }
    }

    public float RandomPitch()
    {
        float indice = Random.Range(-0.04f, 0.04f);
        return indice;
    }

    /// <summary>
    /// With IN true, it fades bg_Song out, starts the layer at 0 and raises it 0.1 per second
    /// toward volumeMaximo * 2; volumeMaximo 0.5 means a target of 1, reached in about 10 s. If
    /// mudandoSomGod turns true, the loop ends and the final level is not set. With IN false, it
    /// starts the bg_Som fade-in and lowers the layer. When the music switch is off, the layer is
    /// only paused.
    /// </summary>
    public IEnumerator FadeSomBGSupremos(bool IN)
    {
        if (MenuBehaviour.menuScript.CheckSomBG())
        {
            float offset = 0;
            if (IN)
            {
                float volumeTemp = 0;
                // This local shadows the velocidadeMute field, so the fade-in speed ignores the
                // inspector value.
                float velocidadeMute = .1f;
                MutaSomBG();
                SetVolumeSonsBGSupremos(0);
                PlaySonsBGSupremos();
                while (volumeTemp < volumeMaximo * 2 && !mudandoSomGod)
                {
                    offset = velocidadeMute * Time.deltaTime;
                    volumeTemp += offset;
                    SetVolumeSonsBGSupremos(volumeTemp);
                    yield return 0;
                }
                if (!mudandoSomGod)
                {
                    SetVolumeSonsBGSupremos(volumeMaximo * 2);
                }
            }
            else
            {

                // The countdown starts from 1 whatever level the layer had, so it always lasts
                // about 1 / 1.5 ≈ 0.67 s.
                float volumeTemp = 1;
                float velocidadeDesMute = 1.5f;
                SetVolumeSonsBGSupremos(volumeMaximo * 2);
                VoltaSomBG();
                while (volumeTemp > 0)
                {
                    // Held true on every frame of the fade-out, so a fade-in loop running at the
                    // same time exits.
                    mudandoSomGod = true;
                    offset = velocidadeDesMute * Time.deltaTime;
                    volumeTemp -= offset;
                    SetVolumeSonsBGSupremos(volumeTemp);
                    yield return 0;
                }
                SetVolumeSonsBGSupremos(0);
                // Cleared so a later fade-in can run to its full level.
                mudandoSomGod = false;
            }

        }
        else
        {
            for (int a = 0; a < bgSupremos.Length; a++)
            {
                bgSupremos[a].Pause();
            }
        }

    }

    public void StartFadeInSupremos()
    {
        StartCoroutine(FadeSomBGSupremos(true));
    }
    public void PlaySonsBGSupremos()
    {

        // Starts the layer only when the music switch is on. SetVolumeSonsBGSupremos still changes
        // volumes either way.
        if (MenuBehaviour.menuScript.CheckSomBG())
        {
            for (int a = 0; a < bgSupremos.Length; a++)
            {
                bgSupremos[a].Play();
            }
        }
    }

    public void SetVolumeSonsBGSupremos(float temp)
    {
        for (int a = 0; a < bgSupremos.Length; a++)
        {
            bgSupremos[a].volume = temp;
        }
    }
    public void MutaSomBGSupremo()
    {
        StartCoroutine(FadeSomBGSupremos(false));
    }

    public void PlaySomDuendeRindo()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            duendeRindo.volume = GetVolumeSonsSistema();
            // Stopping first restarts the laugh from the beginning even if it is already playing.
            duendeRindo.Stop();
            duendeRindo.Play();
        }
    }
    public void PausaSomDuendeRindo()
    {
        duendeRindo.Stop();
    }

    /// <summary>
    /// Male voices use 0 or 1 and female voices use 2 or 3, each chosen at random.
    /// </summary>
    public void PlaySomSemGold()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            int indice = 0;
            if (GameGlobals.globalScript.sexoMasc)
            {
                indice = Random.Range(0, 2);
            }
            else
            {
                indice = Random.Range(2, 4);
            }
            POPUPSemGold[indice].volume = GetVolumeSonsSistema();
            POPUPSemGold[indice].Play();
        }
    }

    /// <summary>
    /// The parameter shadows the esmeralda field, which is why the field is reached through this.
    /// </summary>
    public void PlaySomProp(bool esmeralda)
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            if (esmeralda)
            {
                this.esmeralda.volume = GetVolumeSonsSistema();
                this.esmeralda.Play();
            }
            else
            {
                pepita.volume = GetVolumeSonsSistema();
                pepita.Play();
            }
        }
    }

    /// <summary>
    /// Picks two different shouts, trying up to 100 times for a second index unlike the first. With
    /// a single entry, both indices end up the same. CheckaSom then keeps them going.
    /// </summary>
    public void PlaySomInicialGritosCidade()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            int inicial1 = Random.Range(0, gritos_Cidade.Length);
            int inicial2 = 0;

            for (int a = 0; a < 100; a++)
            {
                inicial2 = Random.Range(0, gritos_Cidade.Length);
                if (inicial2 != inicial1)
                {
                    break;
                }
            }
            StartCoroutine(CheckaSom(inicial1, inicial2));

        }
    }

    public void PlaySomAudioCidade()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            int uma = -1;
            int duas = -1;
            for (int a = 0; a < audios_tocando_GritosCidade.Length; a++)
            {

                if (gritos_Cidade[a].isPlaying)
                {
                    if (uma >= 0)
                    {
                        uma = a;
                    }
                    else
                    {
                        duas = a;
                    }

                }
            }
        }
    }

    /// <summary>
    /// Resets every shout to volume 0.3 and stops it, plays the first, then the second after 0 to 1
    /// s. While the scenario is 4, it replaces whichever shout has ended with an index that differs
    /// from both current ones, after a 0 to 0.35 s pause and with a fresh pitch. Leaving scenario 4
    /// ends the loop but stops no sound; DesativaGritosCidade fades them out.
    /// </summary>
    public IEnumerator CheckaSom(int inicial1, int inicial2)
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            for (int a = 0; a < audios_tocando_GritosCidade.Length; a++)
            {
                audios_tocando_GritosCidade[a] = false;

                gritos_Cidade[a].volume = .3f;
                gritos_Cidade[a].Stop();
            }

            float random = Random.Range(0, 1f);
            gritos_Cidade[inicial1].Play();
            yield return new WaitForSeconds(random);
            gritos_Cidade[inicial2].Play();


            audios_tocando_GritosCidade[inicial1] = true;
            audios_tocando_GritosCidade[inicial2] = true;

            while (GameController.controllerScript.GetCenarioAtual() == 4)
            {
                if (!gritos_Cidade[inicial1].isPlaying)
                {
                    audios_tocando_GritosCidade[inicial1] = false;

                    inicial1 = NovoRandomGrito(inicial1, inicial2);
                    random = Random.Range(0f, .35f);
                    yield return new WaitForSeconds(random);
                    gritos_Cidade[inicial1].pitch = 1f + RandomPitch();
                    // The effects switch is checked again because it can change during the loop.
                    // The flag below is set even when nothing plays.
                    if (MenuBehaviour.menuScript.CheckSomEffeitos())
                    {
                        gritos_Cidade[inicial1].Play();
                    }
                    audios_tocando_GritosCidade[inicial1] = true;

                }
                if (!gritos_Cidade[inicial2].isPlaying)
                {
                    audios_tocando_GritosCidade[inicial2] = false;

                    // Receives the already replaced inicial1, so the new index avoids both shouts
                    // now in use.
                    inicial2 = NovoRandomGrito(inicial1, inicial2);
                    random = Random.Range(0, .35f);
                    yield return new WaitForSeconds(random);
                    gritos_Cidade[inicial2].pitch = 1 +RandomPitch();
                    if (MenuBehaviour.menuScript.CheckSomEffeitos())
                    {
                        gritos_Cidade[inicial2].Play();
                    }
                    audios_tocando_GritosCidade[inicial2] = true;
                }

                yield return 0;
            }
        }
    }

    /// <summary>
    /// Tries up to 10000 random indices for one that differs from both arguments. With four
    /// entries, two of them qualify on each try. With fewer than three entries none can qualify,
    /// and 0 is returned.
    /// </summary>
    public int NovoRandomGrito(int indisponivel1, int indisponivel2)
    {
        int random = 0;
        for (int a = 0; a < 10000; a++)
        {
            random = Random.Range(0, gritos_Cidade.Length);
            if (random != indisponivel1 && random != indisponivel2)
            {
                return random;
            }
        }

        return 0;
    }

    /// <summary>
    /// Started by its name string, so StopCoroutine with the same name can end it.
    /// </summary>
    public void DesativaGritosCidade()
    {
        StartCoroutine("MuteGrito");
    }

    /// <summary>
    /// Lowers all shouts together from 0.3 at 2 per second, about 0.15 s. The sources are silenced,
    /// not stopped, and CheckaSom sets them back to 0.3 on its next start.
    /// </summary>
    public IEnumerator MuteGrito()
    {
        float volumeTemp = .3f;
        while (volumeTemp > 0)
        {
            volumeTemp -= Time.deltaTime * 2;
            for (int a = 0; a < gritos_Cidade.Length; a++)
            {
                gritos_Cidade[a].volume = volumeTemp;
            }
            yield return 0;
        }
    }

    public void PlaySomIma()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            // The magnet sound is suppressed while the game state is NOVO_PERSONAGEM.
            if (GameController.controllerScript.GetGameState() != GameStates.NOVO_PERSONAGEM)
            {
                ima.volume = GetVolumeSonsSistema();
                ima.Play();
            }
        }
    }
    public void PlaySomPoliciaTimeTravel()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            policiaMineira.volume = GetVolumeSonsSistema();
            policiaMineira.Play();
        }
    }
    public void PararSomPoliciaTimeTravel()
    {
        // Pauses without checking the effects switch, so it works even after sounds were turned
        // off.
        policiaMineira.Pause();
    }
    /// <summary>
    /// Returns 0 while MenuBehaviour.menuScript is null, so anything played then is silent.
    /// </summary>
    public float GetVolumeSonsSistema()
    {
        if (MenuBehaviour.menuScript != null)
        {
            return MenuBehaviour.menuScript.GetVolumeSonsSistema();
        }
        else
        {
            return 0f;
        }
    }

    public float velocidadeMute;
    public float velocidadeVoltaMute;

    /// <summary>
    /// Stops the sound and resets pitch to 1 even when effects are off. The pitch then rises 0.125
    /// per step from 0.8: indice 0 gives 0.8 and indice 4 gives 1.3. The volume is not set here, so
    /// the source keeps its current value.
    /// </summary>
    public void PlaySomCLiquesRapidos(int indice)
    {
        cliquesRapidosSom.pitch = 1f;
        cliquesRapidosSom.Stop();
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            float pitch = 0.8f;
            cliquesRapidosSom.pitch = pitch + (.125f * (float)indice);
            if (cliquesRapidosSom.pitch < 0.3f)
            {
            }
            cliquesRapidosSom.Play();
        }

    }

    public void PlaySomConquista()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            conquista.volume = GetVolumeSonsSistema();
            conquista.Play();
        }
    }

    /// <summary>
    /// Set by the fade-out branch of FadeSomBGSupremos to cut short a fade-in that is still
    /// running.
    /// </summary>
    public bool mudandoSomGod;

    private float contador;

    public float contadorMaximoSom;

}
