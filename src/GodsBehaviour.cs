/*
 * Drives one selectable character on screen. It sets the character's localized name, loops a
 * mining animation, reacts to taps, plays sounds chosen by indice, and raises the character's
 * level while updating UI, the menu and the save. Start stores the instance in the static
 * godScript and starts Comeco, which waits a frame and then polls once per frame until the
 * Animator of scenario 4 is found for ExplodeCidade. Each frame, Update sets checkerFimAnim from
 * the animator state, and the AnimacaoMiner coroutine started in OnEnable reads that flag to
 * trigger mining again. The Toca* methods pick their sound by indice 0 to 4.
 */
using UnityEngine;
using System.Collections;

public class GodsBehaviour : MonoBehaviour 
{

    /// <summary>
    /// Holds the most recently started instance, because each Start overwrites it.
    /// </summary>
    public static GodsBehaviour godScript;
    public string nome;
    public string descricao;
    Animator _animator;
    /// <summary>
    /// Animator of entry 4 in the scenario list. It stays null until Comeco or ExplodeCidade finds
    /// it.
    /// </summary>
    Animator _cidadeAnim;
    public double GPS;
    public int levelAtual;
    public int indice;
    public Sprite idle;
    public AudioClip[] vozes;
    [HideInInspector]
    public bool iconesAtivado;
    /// <summary>
    /// True whenever the base layer is not in the Minerar state. Update writes it and AnimacaoMiner
    /// reads it.
    /// </summary>
    bool checkerFimAnim;
    /// <summary>
    /// Keeps AnimacaoMiner looping. OnDisable clears it and the coroutine started by the next
    /// OnEnable sets it again.
    /// </summary>
    bool tocarAnim = true;
    /// <summary>
    /// Flips on each TocaSomVoz call for indice 4, so the voice is tried only on every other call.
    /// </summary>
    bool tocasomVozJesus = true;
    public bool tocaSomBatida;
    public bool tocaSomClick;

    AudioSource _audio;

	void Start ()
    {
        godScript = this;
        _animator = GetComponent<Animator>();
        _audio = GetComponent<AudioSource>();
        StartCoroutine("Comeco");
	
	}


    public IEnumerator Comeco()
    {
        // Waiting until the end of the frame lets the other scene objects run Start first, so the
        // menu and controller singletons are set before they are read.
        yield return new WaitForEndOfFrame();

        // This sets the GameObject's name, not the nome field. An indice outside 0 to 4 keeps the
        // existing name, and GetNome repeats the same table.
        if (MenuBehaviour.menuScript.idiomaPort)
        {
            if (indice == 0)
                name = "Tina Mite";

            if (indice == 1)
                name = "Brito Pai";

            if (indice == 2)
                name = "Espadachina";

            if (indice == 3)
                name = "Guardi Ana";

            if (indice == 4)
                name = "Tatu Dobem";
        }
        else
        {
            if (indice == 0)
                name = "Dina Mite";

            if (indice == 1)
                name = "Jack, the Hammer";

            if (indice == 2)
                name = "Saminerai";

            if (indice == 3)
                name = "Guardi Ann";

            if (indice == 4)
                name = "Miner Dillo";
        }


        // GetComponent gives null while the scenario has no Animator, so the loop retries once per
        // frame. A missing list entry or controller throws instead of retrying.
        _cidadeAnim = GameController.controllerScript.GetCenariosLista()[4].GetComponent<Animator>();

        while (_cidadeAnim == null)
        {
            yield return null;

            _cidadeAnim = GameController.controllerScript.GetCenariosLista()[4].GetComponent<Animator>();

        }
        

        
    }

    void OnEnable()
    {
        // A new coroutine starts on each enable, because disabling the object stops its running
        // coroutines.
        StartCoroutine(AnimacaoMiner());
    }

    void OnDisable()
    {
        tocarAnim = false;
    }

    void Update()
    {
        ConfereClick();

      

        if (_animator.GetCurrentAnimatorStateInfo(0).IsName("Minerar"))
        {

            checkerFimAnim = false;

            
        }
        else
        {
            checkerFimAnim = true;
        }

        
    }

    void ConfereClick()
    {

        GameStates estado = GameController.controllerScript.GetGameState();

        // Only the frame the left button goes down counts, and only in the INGAME state.
        if (Input.GetMouseButtonDown(0) && estado == GameStates.INGAME )
        {


            // A zero direction with distance 15 works as a point test at the touched world
            // position.
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, 15f);

            if (hit.collider != null && hit.collider.gameObject.CompareTag("God"))
            {

                _animator.SetTrigger("Scale");

            }
            

           
        }
    }

    public void AddLevel()
    {
        // Example: going from 2 to 3 lights balls 0 and 1. Going from 3 to 4 turns all balls gold,
        // enables recreating the universe and writes 3 in the level text.
        levelAtual = levelAtual + 1;
        GameController.controllerScript.levelGod = levelAtual;

        if (levelAtual > 3)
        {
            // muda sprites icones pra status de level máximo


            UIBehaviour.uiController.AtivaTodasBolasGold();
            UIBehaviour.uiController.AtivaRecriarUniverso(true);
            UIBehaviour.uiController.AtivaEscritaUILevelGod();
            UIBehaviour.uiController.AtualizaEscritoLevelsGod(levelAtual - 1);

        }
        else
        {
            for (int i = 0; i < (levelAtual - 1); i ++)
            {
                UIBehaviour.uiController.AtivaBolaGod(i);

            }
        }

        // New levels 1 to 4 each create another player controller god. Level 5 and above creates
        // none.
        if (levelAtual < 5)
        {
            GameController.controllerScript.NewPlayerControllerGod();

        }

      
        UIBehaviour.uiController.AtivaSetaBaixo();

        // Per-character counter in the menu, indexed by indice, so indice must fit that array.
        MenuBehaviour.menuScript._statusGods[indice]++;


        // Saving is skipped while loading, so restoring levels through this method does not write
        // a save in the middle of a load.
        if (!GameGlobals.globalScript.loading)
        {
            SaveLoad.saveLoadScript.Save(); //salva level do deus após add level
            SaveLoad.saveLoadScript.StatusSave();
        }
    }

    /// <summary>
    /// Rebuilds the level balls for a loaded level without saving or touching the controller. A
    /// level of 0 is raised to 1, and level 1 lights no balls.
    /// </summary>
    public void CarregaLevelNewPlayer()
    {
        if (levelAtual == 0)
        {
            levelAtual = levelAtual + 1;

        }

        if (levelAtual > 3)
        {
            // muda sprites icones pra status de level máximo


            UIBehaviour.uiController.AtivaTodasBolasGold();
            
        }
        else
        {
            for (int i = 0; i < (levelAtual - 1); i++)
            {
                UIBehaviour.uiController.AtivaBolaGod(i);

            }
        }

    }


    /// <summary>
    /// Waits before each trigger: 1.2 s for indices 0, 1 and 3, and 2.8 s for 2. Indice 4 waits 0
    /// but fires the trigger both before and after that wait. Any other indice waits 0 and fires
    /// once.
    /// </summary>
    public IEnumerator AnimacaoMiner()
    {
        tocarAnim = true;

        float segundos = 0;


        if (indice == 0)
            segundos = 1.2f;

        if (indice == 1)
            segundos = 1.2f;

        if (indice == 2)
            segundos = 2.8f;

        if (indice == 3)
            segundos = 1.2f;

        if (indice == 4)
            segundos = 0;



        while (tocarAnim)
        {
            // The flag is read before the wait, so the trigger after the wait fires whatever the
            // state has become in the meantime.
            if (checkerFimAnim) //se animação terminou
            {
                if (indice == 4)
                {
                    _animator.SetTrigger("Minerar");
                }

                yield return new WaitForSeconds(segundos);

                _animator.SetTrigger("Minerar");
            }

            // Yields one frame per pass so the loop never repeats within the same frame.
            yield return 0;
        }
    }

    public void TocaSomClick()
    {
        if (indice == 0)
        {
            SoundsBehaviour.instance.PlaySomClickGanesh();
        }

        if (indice == 4)
        {
            SoundsBehaviour.instance.PlaySomImpactoJesus();

        }

        if (indice == 1 || indice == 3)
        {
            SoundsBehaviour.instance.PlaySomImpactoDeus();

        }
        if (indice == 2)
        {
            SoundsBehaviour.instance.PlaySomDesembainhar();
        }
    }

    public void TocaSomBatida()
    {

        if (indice == 4)
        {
            SoundsBehaviour.instance.PlaySomBatidaJesus();
        }

        if (indice == 0)
        {
            SoundsBehaviour.instance.PlaySomRandomGanesh();

        }

        if (indice == 1 || indice == 3)
        {
            SoundsBehaviour.instance.PlaySomBatidaDeus();

        }
        if (indice == 2)
        {
            SoundsBehaviour.instance.PlaySomBatidaSamu();
        }
    }

    /// <summary>
    /// Plays only when sound effects are on. If the AudioSource is missing, the call only fetches
    /// it again and plays nothing this time.
    /// </summary>
    public void TocaSomVoz()
    {
        if (MenuBehaviour.menuScript.CheckSomEffeitos())
        {
            if (_audio != null)
            {
                bool tocaSom = false;

                if (indice == 4) //se for jesus toca uma vez sim outra não
                {
                    if (tocasomVozJesus)
                    {
                        tocasomVozJesus = false;


                        // The integer Range returns 0 to 100, so the test below always passes.
                        // Every other call for indice 4 therefore plays.
                        float chanceJesus = UnityEngine.Random.Range(0, 101);

                        if (chanceJesus <= 100) //pega a porcentagem das 100 de chance do som tocar ou não para o Jesus
                        {
                            tocaSom = true;
                        }
                    }
                    else
                    {
                        tocasomVozJesus = true;
                    }


                }

                if (indice != 4 || tocaSom)
                {

                    // With an empty vozes, Range returns 0 and the indexer throws.
                    int RandomIndex = UnityEngine.Random.Range(0, vozes.Length);

                    _audio.clip = vozes[RandomIndex];

                    // Pitch lands between 0.96 and 1.04, so repeated lines vary slightly.
                    float randomPitch = UnityEngine.Random.Range(-0.04f, 0.04f);

                    _audio.pitch = 1 + randomPitch;

                    _audio.Play();

                }
            }
            else
            {
                _audio = GetComponent<AudioSource>();

            }
        }
    }

    public void TocaSomPuloJesus()
    {
        if (indice == 4)
        {
            SoundsBehaviour.instance.PlaySomPuloJesus();
        }
	}

    public void ResetaGod()
    {
        Destroy(this.gameObject);
    }


    public void ExplodeCidade()
    {

        // While the animator is still unknown, this call only retries the lookup, and the city is
        // triggered on a later call.
        if (_cidadeAnim != null)
        {

            if (indice == 1)
            {
                // Multiplier is 2 for indice 1 and 1 for every other character.
                _cidadeAnim.SetFloat("Multiplier", 2f);
            }
            else
            {
                _cidadeAnim.SetFloat("Multiplier", 1f);
            }


            _cidadeAnim.SetTrigger("Ativar");
        }
        else
        {
            _cidadeAnim = GameController.controllerScript.GetCenariosLista()[4].GetComponent<Animator>();
        }


    }

    public void TocaSomWhoosh()
    {
        SoundsBehaviour.instance.PlaySomWhooshSamurai();
    }

    public void TocaSomCapa()
    {
        SoundsBehaviour.instance.PlaySomCapaThor();
    }

    /// <summary>
    /// Uses the same name table as Comeco but returns the name without renaming anything. An indice
    /// outside 0 to 4 returns an empty string.
    /// </summary>
    public string GetNome()
    {
        string nomeGod = string.Empty;

        if (MenuBehaviour.menuScript.idiomaPort)
        {
            if (indice == 0)
                nomeGod = ("Tina Mite");

            if (indice == 1)
                nomeGod = ("Brito Pai");

            if (indice == 2)
                nomeGod = ("Espadachina");

            if (indice == 3)
                nomeGod = ("Guardi Ana");

            if (indice == 4)
                nomeGod = ("Tatu Dobem");
        }
        else
        {
            if (indice == 0)
                nomeGod = ("Dina Mite");

            if (indice == 1)
                nomeGod = ("Jack, the Hammer");

            if (indice == 2)
                nomeGod = ("Saminerai");

            if (indice == 3)
                nomeGod = ("Guardi Ann");

            if (indice == 4)
                nomeGod = ("Miner Dillo");
        }

        return nomeGod;
    }
}
