/*
 * Runs a queue of up to nine mine carts. InstanciaCarro builds one cart per timer cycle, slides it
 * into the next slot and records its cart type in indices, kept in the same order as listaAtivos.
 * A click on any cart, or the timer in Update, releases the head cart: MoveCarroPosSpawn drives it
 * off while AnimaPlayerSpawn swaps its rider for a miner from GameController. Then indices shifts
 * left, clicks grows and AtualizaCarros slides the allCars container down one slot. total and
 * clicks together decide where a new cart lands. StartDelay rebuilds the saved queue from
 * totalSaved and indices before production starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EntregadorMiner : MonoBehaviour {

    //Controller
    public static EntregadorMiner entregaController;

    //Variaveis 
    public int tempoEntregaMineiros = 10; //sem upgrades
    /// <summary>
    /// Count of carts ever created; MoveCarro raises each new cart's target by espacamento per unit
    /// of total, in allCars local space.
    /// </summary>
    [SerializeField] int total;
    /// <summary>
    /// Count of carts released; AtualizaCarros lowers allCars by espacamento per click. A new
    /// cart's visible slot is therefore total minus clicks: with total 5 and clicks 3 it sits 2
    /// slots, 102 units, above posFinal.
    /// </summary>
    [SerializeField] int clicks;


    //Referencias 
    public Transform allCars;
    public Transform paiCars;
    public Transform posMorte;
    public Transform entregador;

    //Listas
    public GameObject[] listaMasculina = new GameObject[5];
    public GameObject[] listaFeminina = new GameObject[5];
    public int indice;
    /// <summary>
    /// Cart type of each queued cart, in listaAtivos order; AnimaPlayerSpawn reads entry 0 for the
    /// miner it creates.
    /// </summary>
    public int[] indices = new int[9]; //9 valores é o padrão
    public List<GameObject> listaAtivos = new List<GameObject>();

    //Movimentacao
    public Transform posInicial;
    public Transform posFinal;
    public int espacamento = 51;
    public float velocidadeCarrinho;
    public float[] posicoesY = new float[9];


    //Spawn mineiro no pool
    public int segundos = 10;
    public bool contando;

    //Books
    public int totalSaved;
    /// <summary>
    /// Handed out by AtualizaLayersCarros three at a time and counting down, so each newer cart
    /// draws behind the older ones.
    /// </summary>
    public int layerInicial = 1000;

    //Carros upgrades
    public int maiorLevel = 1;

    //Liberacao automatica
    public bool liberacaoAutomatica;
    public float segundosLiberacao = 40;
    /// <summary>
    /// Seconds since the last automatic release, compared against segundosLiberacao.
    /// </summary>
    public float contador;
    private bool prontoLiberacao;

    
    void Start () {
        entregaController = this;

        StartCoroutine(StartDelay());
    }

    IEnumerator StartDelay()
    {
        yield return new WaitForSeconds(0.1f);

        if (!GameController.controllerScript.tutorial)
        {
            // Outside the tutorial, each saved cart i of type indices[i] is placed straight into
            // slot i, with no animation; total grows once per cart.
            if(totalSaved > 0)
            {
                for(int i = 0; i < totalSaved; i++)
                {
                    EntregaSimplesCarrinho(indices[i], i);
                }
            }
            // Started after the restore, so it only fills the slots left up to nine.
            StartCoroutine(InstanciaCarro());
        }

    }

    void Update () {

        if(listaAtivos.Count > 0)
        {
            ConfereClick();
        }

        if (liberacaoAutomatica)
        {
            // contador keeps growing past segundosLiberacao while the head cart is not in place or
            // the pool is full. The release happens on the first frame when both hold.
            contador += Time.deltaTime;
            if (contador >= segundosLiberacao)
            {
                prontoLiberacao = true;
                if (CheckDisponivelParaLiberacao())
                {
                    prontoLiberacao = false;
                    contador = 0;
                    // Must start before AjustaIndices: AnimaPlayerSpawn reads indices[0]
                    // synchronously, before its first yield, so it still sees the released cart's
                    // type.
                    StartCoroutine(MoveCarroPosSpawn(listaAtivos[0]));
                    listaAtivos.Remove(listaAtivos[0]);
                    AjustaIndices();
                    clicks++;
                    // Restarts the slide by name, as ConfereClick does, so it aims at the new
                    // offset, not the stale one of a slide still running.
                    StopCoroutine("AtualizaCarros");
                    StartCoroutine("AtualizaCarros");
                    // Restarts production only if it had stopped at nine carts; a running
                    // InstanciaCarro already loops until the queue is full again.
                    if (!contando && !GameController.controllerScript.tutorial)
                    {
                        StartCoroutine(InstanciaCarro());
                    }
                    SoundsBehaviour.instance.PlayRandomSomSaindoCarrinho();
                    
                    if(!GameGlobals.globalScript.loading)
                        SaveLoad.saveLoadScript.Save();
                }
            }
            else
            {
                prontoLiberacao = false;
            }

        }
    }

    //Checa se pode liberar automatico (tem que terta pertinho da posicao, 
    //no maximo no mesmo lugar)
    public bool CheckDisponivelParaLiberacao()
    {

        // Needs at least one cart and room in pool 0, as GameGlobals reports it.
        if (listaAtivos.Count > 0  && GameGlobals.globalScript.GetPlayersInPool(0) < GameGlobals.globalScript.GetNumeroPlayerPorPool())
        {
            // The difference is signed, so a head cart level with or below posFinal qualifies, and
            // one still more than 0.09 units above it does not.
            if (listaAtivos[0].transform.position.y - posFinal.position.y < 0.09f)
                return true;
        }

        return false;
    }

    //criar os carros com uma dependencia de segundos
    public IEnumerator InstanciaCarro()
    {
        int indiceTemporario = 0;
        int i = 0;
        // Marks production as running, so releases don't start a second loop.
        contando = true;

        // Loops while fewer than nine carts exist; if nine are already queued it only resets the
        // UI and ends.
        while (listaAtivos.Count < 9) {


            UIBehaviour.uiController.StopCoroutine("BalancaCarrinho");
            // Ten UI steps make one cart, so each cart takes segundos seconds: segundos 10 waits 1
            // s per step, and segundos 7 waits 0.7 s.
            float secImage = (float)segundos / 10;

            yield return new WaitForSeconds(secImage);
            
            // Receives 0 to 9, one value per step; 9 is also set when the queue is full.
            UIBehaviour.uiController.MudaUiCarrinho(i);
            i++;

            if (i == 10)
            {
                i = 0;
                indiceTemporario = ContagemCarrosRandom();

                GameObject carro;

                if (GameGlobals.globalScript.sexoMasc)
                    carro = Instantiate(listaMasculina[indiceTemporario], posInicial.position, Quaternion.identity)
                        as GameObject;
                else
                    carro = Instantiate(listaFeminina[indiceTemporario], posInicial.position, Quaternion.identity)
                        as GameObject;

                AtualizaLayersCarros(carro);
                carro.transform.parent = allCars;
                // Index 0 puts the new cart first among allCars' children.
                carro.transform.SetSiblingIndex(0);
                carro.transform.localScale = posInicial.localScale;

                // Written before Add, so indices[k] stays aligned with listaAtivos[k]. The loop
                // condition keeps Count below nine, so the index is in range.
                indices[listaAtivos.Count] = indiceTemporario;

                listaAtivos.Add(carro);

                // MoveCarro reads total before its first yield, so it sees the value from before
                // the increment below.
                StartCoroutine(MoveCarro(carro, indiceTemporario));

                total++;
                if (!GameGlobals.globalScript.loading)
                    SaveLoad.saveLoadScript.Save();

            }

        }

        UIBehaviour.uiController.MudaUiCarrinho(9);
        UIBehaviour.uiController.StartCoroutine("BalancaCarrinho");
        contando = false;
    }

    /// <summary>
    /// Any maiorLevel above 5 keeps the initial 0, as level 1 does.
    /// </summary>
    public int ContagemCarrosRandom()
    {
        int carrinho = 0;

        if(maiorLevel > 1)
        {
            // With int bounds the upper bound is excluded, so valor is 0 to 100, 101 values. Level
            // 2 gives type 0 for 81 of them and type 1 for 20. Level 3 splits 51, 35 and 15 across
            // types 0 to 2. Level 4 splits 27, 8, 52 and 14 across types 0 to 3.
            int valor = Random.Range(0, 101);

            if(maiorLevel == 2)
            {
                if(valor <= 80)
                    carrinho = 0;
                else if(valor > 80)
                    carrinho = 1;
            }
            else if(maiorLevel == 3)
            {
                if(valor <= 50)
                    carrinho = 0;
                else if(valor <= 85)
                    carrinho = 1;
                else if(valor > 85)
                    carrinho = 2;
            }
            else if(maiorLevel == 4)
            {
                if(valor <= 26)
                    carrinho = 0;
                else if(valor <= 34)
                    carrinho = 1;
                else if(valor <= 86)
                    carrinho = 2;
                else if(valor > 86)
                    carrinho = 3;
            }
            else if(maiorLevel == 5)
            {
                // Uniform over 0 to 4, one value per entry of the five-slot prefab lists.
                carrinho = Random.Range(0, 5);
            }
        }
        else
        {
            carrinho = 0;
        }
 

        return carrinho;
    }

    //Move no pool antes de solta
    public IEnumerator MoveCarro(GameObject carro, int indice)
    {
        // Target in allCars local space: posFinal's local position raised total slots. With
        // espacamento 51 and total 4, that is 204 units above it.
        Vector3 destino = posFinal.localPosition;

        if (total != 0)
        {
            destino.y += (espacamento) * total;
        }

        Transform carroTransform = carro.transform;
        AudioSource audio = carroTransform.gameObject.GetComponent<AudioSource>();

        if (MenuBehaviour.menuScript.CheckSomEffeitos()
            && audio.isActiveAndEnabled)
            audio.Play();

        // Moves 150 local units per second and snaps to the exact target once within 2.5 units.
        while (Vector3.Distance(carroTransform.localPosition, destino) > 2.5f)
        {
                carroTransform.localPosition = Vector3.MoveTowards(carroTransform.localPosition, 
                destino, Time.deltaTime * 150f);
            yield return 0;
        }

        carroTransform.localPosition = destino;
        audio.Pause();

        yield return null;
    }

    //Click dos carrinhos
    public void ConfereClick()
    {
        GameStates actualGameState = GameStates.INGAME;

        if (Input.GetMouseButtonDown(0) &&
                actualGameState == GameController.controllerScript.GetGameState()
                && allCars.gameObject.activeSelf && !POPUPManager.instance.PopUpAtivo)
        {
            // A zero-length ray from the cursor's world point returns the collider under the
            // cursor.
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, 15);

            if (
                (hit.collider != null))
            {
                // Any cart tag releases the head cart, listaAtivos[0], not the one clicked. Update
                // calls this method only while the list is not empty.
                if (hit.collider.gameObject.CompareTag("Carrinho"))
                {
                    if (GameGlobals.globalScript.GetPlayersInPool(0) < GameGlobals.globalScript.GetNumeroPlayerPorPool())
                    {
                        // The head cart must be below world y 3.5; a cart still sliding in higher
                        // up ignores the click.
                        if (listaAtivos[0].transform.position.y < 3.5f)
                        {
                            // Starts before AjustaIndices for the same reason as in Update: the
                            // rider swap reads indices[0] at once.
                            StartCoroutine(MoveCarroPosSpawn(listaAtivos[0]));
                            listaAtivos.Remove(listaAtivos[0]);
                            AjustaIndices();
                            clicks++;
                            // Stopping and starting by name replaces a slide still running with
                            // one aimed at the new clicks offset.
                            StopCoroutine("AtualizaCarros");
                            StartCoroutine("AtualizaCarros");
                            if (!contando && !GameController.controllerScript.tutorial)
                            {
                                StartCoroutine(InstanciaCarro());
                            }

                            SoundsBehaviour.instance.PlayRandomSomSaindoCarrinho();

                            if (GameController.controllerScript.tutorial && 
                                TutorialManager.instance.indiceTutorial <= 0)
                            {
                                TutorialManager.instance.ConfirmaTuto(0);
                            }

                            if (!GameGlobals.globalScript.loading)
                                SaveLoad.saveLoadScript.StatusSave();
                        }
                    }
                    else //aparece pop de caminho cheio
                    {
                        POPUPManager.instance.AtivarPopUpSemEspaco();
                    }
                }
            }


        }
    }

    public void AjustaIndices()
    {
        // Shifts every entry left by one and zeroes the last: [2,1,0,…] becomes [1,0,…,0].
        for(int i = 0; i < indices.Length; i++)
        {
            if (i != (indices.Length - 1))
            {
                indices[i] = indices[i + 1];
            }
            else
            {
                indices[indices.Length - 1] = 0;
            }
        }
        
    }

    //Atualiza a posicao dos carros ao soltar no mundo
    public IEnumerator AtualizaCarros()
    {
        Vector3 destino = Vector3.zero;
        // One slot down per release: clicks 3 gives y −153 with espacamento 51.
        destino.y -= (espacamento) * clicks;

        while (Vector2.Distance(allCars.localPosition, destino) > 0.2f)
        {
            allCars.localPosition = Vector3.MoveTowards(allCars.localPosition, 
                destino, 88.23529f * Time.deltaTime);
            yield return 0;
        }

        yield return null;
    }

    //Ajusta layers
    public void AtualizaLayersCarros(GameObject carro)
    {

        // Expects at least three children with a SpriteRenderer; child 1 is the rider used by
        // MoveCarroPosSpawn.
        for(int i= 0; i < 3; i++)
        {
            SpriteRenderer back = carro.transform.GetChild(i).gameObject.GetComponent<SpriteRenderer>();
            // The first cart gets 1000, 999 and 998, and the next one gets 997 to 995.
            back.sortingOrder = layerInicial;

            layerInicial--;
        }
       
    }

    //Movimenta o carrinho quando ele dorpa do carrinho
    public IEnumerator MoveCarroPosSpawn(GameObject carro)
    {
        Transform carroTransform = carro.transform;
        // AnimaPlayerSpawn destroys this child and puts a miner from GameController in its place.
        Transform spritePlayer = carro.transform.GetChild(1);

        StartCoroutine(AnimaPlayerSpawn(spritePlayer));

        float contador = 0f;
        float tempoMax = 2f;

        MenuBehaviour.menuScript.AddMinersSoltoConquista();

        // Stops on reaching posMorte within 0.3 units, after 2 seconds, or once the cart is more
        // than 4.5 units from the world origin or above y 3.7.
        while (Vector2.Distance(carroTransform.position, posMorte.position) > 0.3f && 
            contador < tempoMax)
        {
            contador += Time.deltaTime;

            if (Vector2.Distance(carroTransform.position, Vector2.zero) > 4.5f ||
                carroTransform.position.y > 3.7f)
                break;

            carroTransform.localPosition = Vector2.MoveTowards(carroTransform.localPosition, posMorte.localPosition, 
                150f * Time.deltaTime);
            yield return 0;
        }

        // Hidden at once and destroyed 10 seconds later.
        carro.SetActive(false);
        yield return new WaitForSeconds(10f);
        Destroy(carro);
    }

    #region Blueprints

    public void SetSegundos(float sec)
    {
        // The fraction is truncated, so 7.9 gives 7; zero or less restores 10.
        if (sec > 0)
            segundos = (int)sec;
        else
            segundos = 10;
    }


    //Animar o player quando sair do carrinho
    public IEnumerator AnimaPlayerSpawn(Transform playerPos)
    {
        Vector3 destino = playerPos.position;
        // The miner walks one unit left of where the rider stood.
        destino.x -= 1; 

        Transform novoPlayer = GameController.controllerScript.EntregaMinerInPos(indices[0], playerPos);
        Destroy(playerPos.gameObject);

        PersonagensBehaviour playerScript = novoPlayer.gameObject.GetComponent<PersonagensBehaviour>();
        playerScript.SetInicioContador(false);
        playerScript.AnimarMinerando(false);
        playerScript.AnimarAndando(true);
        playerScript.Flip(false);
        playerScript.spawnando = true;
        // Counted here, so the first merge into it is counted too.
        playerScript.spawnando1 = false;

        MenuBehaviour.menuScript.AddMinerListaIndice(playerScript.level - 1);


        if(!GameGlobals.globalScript.loading)
            SaveLoad.saveLoadScript.StatusSave();

        // While the scene is still: in scene 0 the miner walks at 2 units per second with y held;
        // elsewhere it is dropped at a random spot. While the scene moves: in scene 0
        // AguardaTerminoCenarioParaMover takes over; elsewhere this loop just waits frames.
        while(Vector3.Distance(novoPlayer.position, destino) > 0.2)
            {
            if (!GameController.controllerScript.GetMovendoCenario())
            {
                if (GameController.controllerScript.GetCenarioAtual() == 0)
                {
                    Vector3 temp = Vector3.MoveTowards(novoPlayer.position, destino, 2f * Time.deltaTime);
                    temp.y = destino.y;
                    novoPlayer.position = temp;
                }
                else//aparece em qualquer lugar do chao
                {
                    SpawnaPlayerRandomPosOutroCenario(novoPlayer, playerScript);
                    break;
                }
            }
            else if (GameController.controllerScript.GetCenarioAtual() == 0)
            {
                StartCoroutine(AguardaTerminoCenarioParaMover(novoPlayer, playerScript));
                break;
            }


            yield return 0;
        }

        // Every exit, the breaks included, ends here: after 0.2 s spawnando clears and
        // AndandoReset sends the miner toward a random point.
        yield return new WaitForSeconds(0.2f);
        playerScript.spawnando = false;
        playerScript.AndandoReset(ScreenClass.screen.GetVetorRandom(), 2);


        yield return null;
    }

    /// <summary>
    /// Polls each frame until the scene stops, then starts the walk again from the miner's current
    /// spot.
    /// </summary>
    public IEnumerator AguardaTerminoCenarioParaMover(Transform playerPos, PersonagensBehaviour playerScript)
    {
        while (GameController.controllerScript.GetMovendoCenario())
        {
            yield return 0;
        }
            
        StartCoroutine(AnimaPlayerSpawnAposCenario(playerPos, playerScript));
    }

    public IEnumerator AnimaPlayerSpawnAposCenario(Transform playerPos, 
        PersonagensBehaviour playerScript)
    {
     
        Vector3 destino = playerPos.position;
        destino.x -= 1;

        playerScript.Flip(false);

        // Walks one unit left at 2 units per second and gives up if the scene starts moving again;
        // spawnando clears either way.
        while (Vector3.Distance(playerPos.position, destino) > 0.2)
        {
            if (!GameController.controllerScript.GetMovendoCenario())
            {
                Vector3 temp = Vector3.MoveTowards(playerPos.position, destino, 2f * Time.deltaTime);
                temp.y = destino.y;
                playerPos.position = temp;
            }
            else
            {
                break;
            }

            yield return 0;
        }

        playerScript.spawnando = false;
    }

    public void SpawnaPlayerRandomPosOutroCenario(Transform playerPos, PersonagensBehaviour playerScript)
    {
        // Uses local position, so the random point is relative to the miner's parent.
        playerPos.localPosition = ScreenClass.screen.GetVetorRandom();
        playerScript.spawnando = false;
    }

    #endregion

    public bool CheckIfCheio()
    {
        // Full from nine carts, the same limit that InstanciaCarro fills to.
        if (listaAtivos.Count >= 9)
        {
            return true;
        }
        else if(listaAtivos.Count < 9)
        {
            return false;
        }

        return true;
    }

    public void SpawnaCarrinhoPos(int pos)
    {
        if(pos == 0)
        {

        }
    }

    //Entrega carrinho de forma simples, sem animacoes e tals, so soltando no mundo
    public void EntregaSimplesCarrinho(int indiceCarro)
    {
        // Places the cart at posFinal's world position with no slot offset; assigning parent keeps
        // that world position. Neither overload writes indices.
        GameObject carro;

        if (GameGlobals.globalScript.sexoMasc)
            carro = Instantiate(listaMasculina[indiceCarro], posFinal.position, Quaternion.identity)
                as GameObject;
        else
            carro = Instantiate(listaFeminina[indiceCarro], posFinal.position, Quaternion.identity)
                as GameObject;

        AtualizaLayersCarros(carro);

        carro.transform.parent = allCars;
        carro.transform.SetSiblingIndex(0);
        carro.transform.localScale = posFinal.localScale;

        listaAtivos.Add(carro);

        total++;

        if(!GameGlobals.globalScript.loading)
            SaveLoad.saveLoadScript.Save();
    }

    /// <summary>
    /// Puts the cart straight into slot pos, espacamento units per slot above posFinal in allCars
    /// local space. StartDelay uses it to restore saved carts.
    /// </summary>
    public void EntregaSimplesCarrinho(int indiceCarro, int pos)
    {
        GameObject carro;

        if (GameGlobals.globalScript.sexoMasc)
            carro = Instantiate(listaMasculina[indiceCarro], posFinal.position, Quaternion.identity)
                as GameObject;
        else
            carro = Instantiate(listaFeminina[indiceCarro], posFinal.position, Quaternion.identity)
                as GameObject;

        AtualizaLayersCarros(carro);

        carro.transform.parent = allCars;
        carro.transform.SetSiblingIndex(0);
        Vector3 destino = posFinal.localPosition;
        destino.y += (espacamento) * pos;
        carro.transform.localPosition = destino;
        carro.transform.localScale = posFinal.localScale;

        listaAtivos.Add(carro);

        total++;

        if (!GameGlobals.globalScript.loading)
            SaveLoad.saveLoadScript.Save();
    }

    public void ComecaCarroContagem()
    {
        // Starts production without checking contando.
        StartCoroutine(InstanciaCarro());
    }

    public void ResetLista()
    {
        // Clears only the list; the cart objects, indices, total and clicks stay as they are.
        listaAtivos.Clear();
    }

}
