/*
 * Keeps the running economy of an idle merge game: gold, gold per second, emeralds, per-character
 * prices and purchase counts, upgrade purchase counts, and the workers placed in the scenario
 * pools. Start loads the character data and the save, then starts coroutines that pay GPSTotal
 * into gold every second, refresh ultimoTempo, pay an offline bonus and move workers found in the
 * wrong pool. AtualizaGPS rebuilds mineirosLista and arrayPlayers from the pool children, then
 * recomputes GPSTotal from the workers, the god, both doubling flags, the elf and the recreation
 * count. The loading flag stays true until the save is confirmed about 1.5 s after Start; while it
 * is set, lifetime stats are not updated and several saves are held back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameGlobals : MonoBehaviour
{
    /// <summary>
    /// Static handle assigned in Start. Several methods here read loading through it, so it must be
    /// set before any of them run.
    /// </summary>
    public static GameGlobals globalScript;
    public GameObject recriarPrefab;

    #region variáveis
    /// <summary>
    /// Gold earned per second. CalculaGold adds it to GoldTotal every second, and GetGPSTotal
    /// halves it while the ad doubling is on.
    /// </summary>
    private double GPSTotal;
    private double GoldTotal;
    private int esmeraldasTotal;

    public int mergesAtuais;

    private bool duende;
    /// <summary>
    /// One row per character: column 0 holds the gold price and column 1 the emerald price.
    /// ResetPrecoPlayers fills both from the character list, which must have at most 40 entries.
    /// </summary>
    public float[,] precoPlayers = new float[40, 2];  // número máximo de personagens vão ter no jogo no final
    /// <summary>
    /// Purchase count for each character index. AddCompra sums every entry to decide the purchase
    /// achievements.
    /// </summary>
    private int[] numeroComprasPlayers = new int[40];
    /// <summary>
    /// Moment after which Comeco may show the rating popup again; AddHoraDepoisAddpRate sets it.
    /// </summary>
    public System.DateTime horaDepoisAppRate;
    #endregion

    #region GameOjbects
    private int numeroPlayersPorPool = 12;
    public float minutosEspera = 1;
    private int indiceIma;
    public bool delete;


    private GameObject[] cenariosGB;
    private int numeroPlayers;
    /// <summary>
    /// Number of workers at each level, stored at index level - 1. AtualizaPlayers rebuilds it, and
    /// CheckMergeBoolIma reads it.
    /// </summary>
    public int[] arrayPlayers = new int[25];
    /// <summary>
    /// For each level, the number of workers that play mining sounds. AtualizaIndices sets it and
    /// caps it at 4; VolumeToque picks a volume from it.
    /// </summary>
    public int[] playersTocando = new int[25];
    /// <summary>
    /// Workers whose indiceSom is below this value may play their sound (see CheckifPodeTocar).
    /// </summary>
    public int numeroTotalPlayersTocando = 4;
    public GameObject MineirosPool;
    public Transform Cenarios;
    #endregion
    /// <summary>
    /// Scenario pools whose children are the workers. AtualizaPlayers scans every pool except the
    /// last, and AtualizaGPS reads index 4 as the holder of the god.
    /// </summary>
    public GameObject[] listaPool = new GameObject[4];
    /// <summary>
    /// AtualizaPlayers rebuilds this list from scratch, so it only reflects the pools as they were
    /// at the last rebuild.
    /// </summary>
    public List<GameObject> mineirosLista = new List<GameObject>();
    private PersonagensContainer pc;
    public Loja_Personagens lojaPerso;
    public Loja_Upgrades lojaUpgrade;

    #region bool e float

    /// <summary>
    /// When true, the next ComecoBonus run skips the offline bonus and clears this flag.
    /// </summary>
    public bool pauseAd;
    private float contadorGold;

    /// <summary>
    /// Ad-based production doubling, switched on by DobraGPS and off by VoltaGPS.
    /// </summary>
    public bool dobro;
    /// <summary>
    /// Timed doubling upgrade that lasts until terminoDobraProducao; CheckTerminoDobro clears it.
    /// Together with dobro it multiplies GPS by 4.
    /// </summary>
    public bool dobroUpgrade;
    /// <summary>
    /// Together with contadorInicial and tempoMaximo, this forms a one-shot timer in Update that
    /// recomputes GPS once tempoMaximo seconds have passed.
    /// </summary>
    private bool comecaContagem;
    private float contadorInicial;

    public float tempoMaximo;

    #endregion

    #region Volume e Vozes
    public float segundosGold = 1;
    public bool sexoMasc = true;

    public float volumeParametro = 0.6f;
    public float volume_segundo = 0.50f;
    public float volume_terceiro = 0.40f;
    public float volume_quarto = 0.30f;

    public float medieval = 0.1f;
    public float surfista = 0.1f;

    #endregion

    #region XML
    /// <summary>
    /// Purchase count for each upgrade. ConfereIma treats index 6 as the magnet upgrade.
    /// </summary>
    public int[] comprasUpgrades = new int[11];

    #endregion

    /// <summary>
    /// Start clears this right after starting Comeco, so ComecoBonus always finds it false.
    /// </summary>
    public bool start = true;
    private UIBehaviour uiController;
    private GameController gameController;

    /// <summary>
    /// Last moment the game was known to be running. It is refreshed every 10 s and on pause, and
    /// CalculaBonusHora measures the offline period from it.
    /// </summary>
    public System.DateTime ultimoTempo;
    public System.DateTime inicioDobraProducao;
    public System.DateTime terminoDobraProducao;

    public bool cheat = true;
    /// <summary>
    /// True while the save is loading. While it is set, AddGold and AtualizaGPS leave the lifetime
    /// stats alone, and AddEsmeraldas, AddCompraUpgradeIndice, ConfereIma and AddMerges skip their
    /// saves.
    /// </summary>
    [HideInInspector]
    public bool loading = true;

    #region Start
    void Start()
    {
        Screen.fullScreen = true;
        // ResetPrecoPlayers and this reset both run before Load, so they only supply defaults that
        // Load runs after.
        comprasUpgrades = new int[11];
        globalScript = this;
        gameController = FindObjectOfType(typeof(GameController)) as GameController;
        uiController = FindObjectOfType(typeof(UIBehaviour)) as UIBehaviour;
        // pc must be loaded before ResetPrecoPlayers, because that method reads pc's character
        // list.
        pc = PersonagensContainer.CarregarPersonagem(gameController.GetCaminhoXml());
        ResetPrecoPlayers();
        // loading stays true until ComecoLoadingSave confirms the load.
        loading = true;
        SaveLoad.saveLoadScript.Load();
        Loja_Upgrades.upgradeScript.AtualizaCardSexoEscrito();
        PlayVideoZoneButton.adScript.CalculoPodeAssistir();
        //atualiza alguns dados
        UIBehaviour.uiController.AtivaSetas(true);
        UIBehaviour.uiController.TrocaImagemContrate(sexoMasc);
        cenariosGB = gameController.GetCenariosLista();
        // Arms the Update timer, which recomputes GPS once more after tempoMaximo seconds.
        comecaContagem = true;
        StartCoroutine(CalculaGold());
        AtualizaGPS();
        lojaPerso.gameObject.SetActive(true);
        lojaUpgrade.AtivaLojaUpgrades();
        AtualizaCardsUpdate();
        ConfereIma();
        // If dobroUpgrade is already true here, the watcher that clears it after
        // terminoDobraProducao is started. It is started by name, so it can also be stopped by
        // name.
        if (dobroUpgrade)
        {
            StartCoroutine("CheckTerminoDobro");
            UIBehaviour.uiController.AtivaDobrox2(true);
        }

        AtualizaIndicesAll();

        StartCoroutine(Comeco());
        // Cleared before ComecoBonus runs, so even the launch run of ComecoBonus pays the offline
        // bonus.
        start = false;

        StartCoroutine(ComecoBonus());

        StartCoroutine(AtualizaUltimoTempo());

        StartCoroutine(ComecoLoadingSave());

        StartCoroutine(VerificadorCenarios());
    }

    /// <summary>
    /// Waits 1.5 s for Load. If the save reports it is loaded, this ends the loading phase,
    /// recomputes GPS now that stats may be recorded, and saves both the data and the status.
    /// Otherwise loading stays true and only a log line is written.
    /// </summary>
    public IEnumerator ComecoLoadingSave()
    {
        yield return new WaitForSeconds(1.5f);
        
        if (SaveLoad.saveLoadScript.carregado)
        {
            loading = false;
            AtualizaGPS();   //atualiza os addgolds que ainda faltavam
            SaveLoad.saveLoadScript.Save();
            SaveLoad.saveLoadScript.StatusSave();
        }
        else
        {
            Debug.Log("Erro no jogo");
        }
    }

    /// <summary>
    /// Keeps ultimoTempo within about 10 s of the current time while the game runs.
    /// </summary>
    public IEnumerator AtualizaUltimoTempo()
    {
        while(true)
        {
            yield return new WaitForSeconds(10);
            ultimoTempo = System.DateTime.Now;
        }
    }

    /// <summary>
    /// Shows the rating popup after 0.8 s, and only if the app has not been rated. If the player
    /// chose to rate later, it waits until horaDepoisAppRate has passed and RecriarManager.instance
    /// is empty. Otherwise it shows variant 1 once the new-player level exceeds 8.
    /// </summary>
    public IEnumerator Comeco()
    {
        yield return new WaitForSeconds(0.8f);
        if (!MenuBehaviour.menuScript.avaliouApp)
        {
            if (MenuBehaviour.menuScript.depoisAppRate)
            {
                if (System.DateTime.Compare(System.DateTime.Now, horaDepoisAppRate) > 0)
                {
                    // Yields one frame at a time for as long as RecriarManager.instance is set.
                    while (RecriarManager.instance != null)
                    {
                        yield return 0;
                    }
                    POPUPManager.instance.AtivarPopUpAvalieApp();
                }
            }
            else if (GameController.controllerScript.GetLevelNewPlayer() > 8)
            {
                POPUPManager.instance.AtivarPopUpAvalieApp(1);
            }
        }
    }

    #endregion

    #region Update
    /// <summary>
    /// One-shot timer: adds frame time until tempoMaximo is reached, then recomputes GPS and
    /// disarms itself; SetInicioContagemGPS arms it again. For example, with tempoMaximo 2 it fires
    /// on the first frame after 2 s have built up.
    /// </summary>
    void Update()
    {
        if (comecaContagem)
        {
            if (contadorInicial < tempoMaximo)
            {
                contadorInicial += Time.deltaTime;
            }
            else
            {
                comecaContagem = false;
                contadorInicial = 0;
                AtualizaGPS();
            }
        }
    }
    #endregion

    #region função dos Player

    public float GetPrecoGoldPlayer(int i)
    {
        return precoPlayers[i, 0];
    }

    /// <summary>
    /// Pays GPSTotal at once and then every second. The amount paid is whatever AtualizaGPS last
    /// computed.
    /// </summary>
    IEnumerator CalculaGold()
    {
        while (true)
        {
            AddGold(GPSTotal);
            contadorGold = 0;
            yield return new WaitForSeconds(1);
        }
    }

    #endregion
    #region Gld, GPS, Gem

    /// <summary>
    /// Rebuilds mineirosLista and arrayPlayers from the children tagged Personagem in every pool
    /// except the last. arrayPlayers is zeroed first, then each worker of level 1 or more adds one
    /// at index level - 1. For example, two level-3 workers give arrayPlayers[2] = 2.
    /// </summary>
    public void AtualizaPlayers()
    {
        mineirosLista.Clear();
        for (int i = 0; i < arrayPlayers.Length; i++)
        {
            arrayPlayers[i] = 0;
        }
        for (int i = 0; i < listaPool.Length - 1; i++)
        {
            foreach (Transform child in listaPool[i].transform)
            {
                if (child.gameObject.CompareTag("Personagem"))
                {
                    mineirosLista.Add(child.gameObject);
                    PersonagensBehaviour temp = child.GetComponent<PersonagensBehaviour>();
                    if (temp != null)
                    {
                        if (temp.GetLevel() - 1 >= 0)
                        {
                            arrayPlayers[temp.GetLevel() - 1]++;
                        }
                    }
                }
            }
        }

        numeroPlayers = mineirosLista.Count;
    }

    /// <summary>
    /// Recomputes GPSTotal and writes it to the UI. It returns unchanged when there is no elf
    /// controller, and does nothing while the game state is MOVENDO. Otherwise it sums each
    /// worker's GetGPS, adds the god's GPS × 1.5 × its level, doubles once per active doubling
    /// flag, takes 20% off when the elf is active, and adds 0.10 per recreation. Example: workers
    /// give 30, a god with GPS 4 at level 2 adds 12, the ad doubling makes 84, the elf leaves 67.2,
    /// and 3 recreations give 67.5.
    /// </summary>
    public void AtualizaGPS()
    {
        try
        {
            if (DuendeBehaviour.duendeController != null)
            {
                duende = DuendeBehaviour.duendeController.ativado;
            }
            else
            {
                duende = false;
                return;
            }
            if (gameController.GetGameState() != GameStates.MOVENDO)
            {
                AtualizaPlayers();
                GPSTotal = 0;
                int i = 0; 
                foreach (GameObject mineiro in mineirosLista)
                {
                    // Reads through counter i, which only advances when the component is found. A
                    // worker without PersonagensBehaviour ends the recompute before the UI is
                    // written.
                    PersonagensBehaviour temp = mineirosLista[i].GetComponent<PersonagensBehaviour>();
                    if (temp != null)
                    {
                        GPSTotal += temp.GetGPS();
                        i++;
                    }
                    else
                    {
                        return;
                    }

                }

                if (GameController.controllerScript != null)
                {
                    if (GameController.controllerScript.temGod)
                    {
                        // The god, if present, is the first child of listaPool[4] and must carry
                        // the God tag.
                        if (listaPool[4].transform.childCount > 0)
                        {
                            GameObject god = listaPool[4].transform.GetChild(0).gameObject;
                            if (god.CompareTag("God"))
                            {
                                GPSTotal += (god.GetComponent<GodsBehaviour>().GPS) * 1.5f * god.GetComponent<GodsBehaviour>().levelAtual;
                            }
                        }
                    }
                }
                else
                {
                    return;
                }

                if(dobro)
                {
                    GPSTotal *= 2;
                }
                if (dobroUpgrade)
                {
                    GPSTotal *= 2;
                }

                // The elf penalty is applied after both doublings, so it removes 20% of the
                // doubled rate.
                double tempDuende = GPSTotal * 0.20;
                if (duende)
                {
                    GPSTotal -= tempDuende;
                }

                if(MenuBehaviour.menuScript != null)
                {
                    if (MenuBehaviour.menuScript._statusRecriado > 0)
                    {
                        // Each recreation adds a flat 0.10 GPS rather than a percentage: 5
                        // recreations add 0.5.
                        float valorRecriar = MenuBehaviour.menuScript._statusRecriado * 0.10f;
                        GPSTotal = GPSTotal + valorRecriar;
                        if(GPSTotal < 0)
                        {
                            GPSTotal = -GPSTotal;
                        }
                    }
                }
                else
                {
                    return;
                }

                uiController.EscreveGPS(GPSTotal);
                if(MenuBehaviour.menuScript != null)
                {
                    // _statusGPS holds the highest GPS reached outside loading, and the status is
                    // saved each time it rises.
                    if (GPSTotal > MenuBehaviour.menuScript._statusGPS && !loading)
                    {
                        MenuBehaviour.menuScript._statusGPS = GPSTotal;
                        SaveLoad.saveLoadScript.StatusSave();
                    }
                }
                else
                {
                    return;
                }
            }
        }
        catch
        {
            if (!POPUPManager.instance.bugCrash)
            {
                string txt = string.Empty;
                if(sexoMasc)
                {
                    txt = "Xiii, Deu erro! :( Clique em OK para chamar o mineiro da informática.";
                }
                else
                {
                    txt = "Xiii, Deu erro! :( Clique em OK para chamar a mineira da informática.";
                }
                POPUPManager.instance.bugCrash = true;
                POPUPManager.instance.AtivaPopUpOpsGeral(txt);
            }
        }
    }

    /// <summary>
    /// Adds quantidade to GoldTotal. Only positive amounts outside loading go into the lifetime
    /// gold stat and trigger a status save. If GoldTotal ends up negative it is made positive
    /// before the UI shows it, so -30 becomes 30.
    /// </summary>
    public void AddGold(double quantidade)
    {
        GoldTotal += quantidade;
        if ((quantidade > 0) && (!loading))
        {
            MenuBehaviour.menuScript._statusGold +=quantidade;
            SaveLoad.saveLoadScript.StatusSave();
        }
        if(GoldTotal < 0)
        {
            GoldTotal = -GoldTotal;
        }
        uiController.EscreveGold(GoldTotal);
    }

    public void SetInicioContagemGPS(bool temp)
    {
        comecaContagem = temp;
    }

    /// <summary>
    /// Restarts mining on every tagged worker in the given pool; each of them must have a
    /// PersonagensBehaviour.
    /// </summary>
    public void AtivaAnimacaoMinerarListaPool(int indice)
    {
        GameObject tempPool = listaPool[indice];
        foreach (Transform child in tempPool.transform)
        {
            if (child.gameObject.CompareTag("Personagem"))
            {
                PersonagensBehaviour temp = child.GetComponent<PersonagensBehaviour>();
                temp.ResetMineracao();
                temp.AnimarMinerando(true);
            }
        }
    }

    // Botao Anuncio Produção dobra
    public void DobraGPS()
    {
        // The doubling takes effect at once through AtualizaGPS; VoltaGPS undoes it the same way.
        dobro = true;
        AtualizaGPS();
    }

    public void VoltaGPS()
    {
        dobro = false;
        AtualizaGPS();
    }

    public bool GetDobro()
    {
        return dobro;
    }

    public int GetNumeroCompras(int indice)
    {
        int ret = numeroComprasPlayers[indice];
        return ret;
    }

    /// <summary>
    /// Records a purchase of character indice, then checks the total across all characters. A total
    /// from 100 to 499 grants achievement 17 and 500 or more grants 18, on every purchase within
    /// those ranges. For example, a total of 250 grants 17.
    /// </summary>
    public void AddCompra(int indice)
    {
        numeroComprasPlayers[indice]++;
        int quantidadeCompras = 0;
        for(int i = 0; i < numeroComprasPlayers.Length; i++)
        {
            quantidadeCompras += numeroComprasPlayers[i];
        }
        if (quantidadeCompras >= 100 && quantidadeCompras < 500)
        {
            AchievementsManager.instance.AddConquistaFeita(17);
        }
        else if (quantidadeCompras >= 500)
        {
            AchievementsManager.instance.AddConquistaFeita(18);
        }
    }



    /// <summary>
    /// Each call raises the gold price by 15% of its current value: 100 becomes 115, then 132.25.
    /// </summary>
    public void AumentaPrecoGoldPlayer(int i)       // Usa pra aumentar o rpeco dos players
    {
        precoPlayers[i, 0] = precoPlayers[i, 0] + (precoPlayers[i, 0] * 0.15f);
    }

    #endregion

    #region esmeralda
    public float GetPrecoEsmeraldaPlayer(int indice)
    {
        return precoPlayers[indice, 1];
    }

    public int GetEsmeraldasTotal()
    {
        return esmeraldasTotal;
    }

    /// <summary>
    /// Changes the emerald count and refreshes the UI. Positive amounts also add to the lifetime
    /// count. Once that count reaches 100, achievement 20 is granted unless RecriarManager.instance
    /// is set, and the status is saved unless loading.
    /// </summary>
    public void AddEsmeraldas(int valor)
    {
        esmeraldasTotal += valor;
        uiController.EscreveEsmeraldas();
        if(valor > 0)
        {
            MenuBehaviour.menuScript._statusEsmeraldas += valor;
            //verificar se alguma possivel conquista, Esmeraldas
            if(MenuBehaviour.menuScript._statusEsmeraldas >= 100)
            {
                if(RecriarManager.instance == null)
                {
                    AchievementsManager.instance.AddConquistaFeita(20);
                }
            }
            if (!globalScript.loading)
            {
                SaveLoad.saveLoadScript.StatusSave();
            }
        }
    }
    #endregion

    public GameObject GetPoolIndice(int indice)
    {
        return listaPool[indice];
    }

    /// <summary>
    /// Counts every child of the pool, whether tagged Personagem or not.
    /// </summary>
    public int GetPlayersInPool(int indicePool)
    {
        int numeroPlayersTemp = 0;
        GameObject tempPool = listaPool[indicePool];
        foreach(Transform child in tempPool.transform)
        {
            numeroPlayersTemp++;
        }
        return numeroPlayersTemp;
    }

    public void SetNumeroPlayerPorPool(int temp)
    {
        numeroPlayersPorPool = temp;
    }

    public int GetNumeroPlayerPorPool()
    {
        return numeroPlayersPorPool;
    }

    /// <summary>
    /// Removes the ad doubling from the reported rate, so 80 with dobro on returns 40. The upgrade
    /// doubling and the elf penalty stay in. ComecoBonus pays offline gold at this rate.
    /// </summary>
    public double GetGPSTotal()
    {
        if(dobro)
        {
            return GPSTotal/2;
        }
        return GPSTotal;
    }
    /// <summary>
    /// Sets GPSTotal without recomputing it or updating the UI.
    /// </summary>
    public void SetSaveGPSTotal(double temp)
    {
        GPSTotal = temp;
    }

    public double GetGoldTotal()
    {
        return GoldTotal;
    }

    /// <summary>
    /// Unlike SetGoldTotal, this also refreshes the gold label.
    /// </summary>
    public void SetSaveGoldTotal(double temp)
    {
        GoldTotal = temp;
        uiController.EscreveGold(GoldTotal);
    }

    public void SetEsmeraldasTotal(int temp)
    {
        esmeraldasTotal = temp;
        uiController.EscreveEsmeraldas();
    }

    #region Calculo do Tempo Atual
    public int GetHoraFInal(System.DateTime tempo)
    {
        return tempo.Hour;
    }

    public int GetMinutoFinal(System.DateTime tempo)
    {
        return tempo.Minute;
    }

    /// <summary>
    /// Pays gold for time spent away. The time since ultimoTempo is capped at the upgrade's allowed
    /// hours and paid at savedGPS per second; nothing is paid below minutosEspera minutes or when
    /// no hours are allowed. The amount from CalculoDescontoDuende is then subtracted. Example:
    /// with 2 allowed hours, 3 h away at 10 GPS pays 7200 × 10 = 72000 before deductions.
    /// </summary>
    public void CalculaBonusHora(System.DateTime ultimoTempo, double savedGPS)
    {
        this.ultimoTempo = ultimoTempo;
        System.DateTime atual = System.DateTime.Now;
        System.TimeSpan ts = atual.Subtract(ultimoTempo);
        double value = 0;
        double desconto = DuendeBehaviour.duendeController.CalculoDescontoDuende(ultimoTempo, savedGPS);
        float maxHoras = Loja_Upgrades.upgradeScript.GetHorasPermitidas();
        double valorDobraProducao = 0;
        if (maxHoras > 0)
        {
            if (ts.TotalHours > maxHoras)
            {
                value = maxHoras * 3600 * savedGPS;
            }
            else if (ts.TotalMinutes >= minutosEspera)
            {
                value = ts.TotalSeconds * savedGPS;
            }

            if (dobroUpgrade)
            {
                double difHoras;
                // Seconds after the upgrade ended were earned at single rate, so half the saved
                // GPS is removed for each of them, no more than the seconds paid: 100 s past the
                // end at 10 GPS removes 500.
                if (System.DateTime.Compare(atual, terminoDobraProducao) > 0)
                {
                    System.DateTime ts1 = atual;
                    System.TimeSpan ts2 = ts1.Subtract(terminoDobraProducao);
                    difHoras = System.Math.Min(ts2.TotalSeconds, value / savedGPS);
                    valorDobraProducao = (savedGPS / 2) * difHoras;
                }
            }

            if (value > 0)
            {
                // The paid amount can come out below zero after the elf deduction;
                // AddGold then flips GoldTotal's sign if it goes negative.
                AddGold(value - desconto - (valorDobraProducao));
                POPUPManager.instance.AtivarPopUpGoldBonus(value - desconto - (valorDobraProducao));
            }
        }

    }
    #endregion

    #region Save_Load Botão de salvar
    /// <summary>
    /// Recounts the pools first so the saved counts match the current workers. The returned array
    /// is the live field itself.
    /// </summary>
    public int[] GetPlayersArray()
    {
        AtualizaPlayers();
        return arrayPlayers;
    }

    /// <summary>
    /// Adopts the saved per-level counts as arrayPlayers and calls EntregaMiner once per worker
    /// with the level index. For example, [0, 2] spawns two workers at index 1.
    /// </summary>
    public void SpawnaPlayersSalvos(int[] playersArray)
    {
        arrayPlayers = playersArray;
        for(int i = 0; i < arrayPlayers.Length; i++)
        {
            if(arrayPlayers[i] > 0)
            {
                for(int j = 0; j < arrayPlayers[i]; j++)
                {
                    GameController.controllerScript.EntregaMiner(i, true);
                }
            }
        }
    }

    public int[] GetNumeroCompraPlayers()
    {
        return numeroComprasPlayers;
    }

    public void SetNumeroCompraPlayers(int[] temp)
    {
        numeroComprasPlayers = temp;
    }

    public float[,] GetPrecoPlayers()
    {
        return precoPlayers;
    }

    public void SetPrecoPlayers(float[,] temp)
    {
        precoPlayers = temp;
    }

    /// <summary>
    /// Zeroes the purchase counts and loads each character's starting gold and emerald prices from
    /// pc. pc must be loaded first, and rows beyond its count are left as they were.
    /// </summary>
    public void ResetPrecoPlayers()
    {
        for(int i = 0; i < pc.listaPersonagens.Count; i++)
        {
            numeroComprasPlayers[i] = 0; //Inicia o comprador
        }
        for (int i = 0; i < pc.listaPersonagens.Count; i++)
        {
            precoPlayers[i, 0] = pc.listaPersonagens[i].custoInicial;
            precoPlayers[i, 1] = pc.listaPersonagens[i].valor_diamantes;
        }
    }

    public void SetGoldTotal(double temp)
    {
        GoldTotal = temp;
    }


    #endregion

    #region Upgrades

    /// <summary>
    /// Replaces the upgrade counts and refreshes the upgrade cards.
    /// </summary>
    public void SetNumeroComprasUpgrades(int[] temp)
    {
        comprasUpgrades = temp;
        AtualizaCardsUpdate();
    }

    public int[] GetNumeroComprasUpgrades()
    {
        return comprasUpgrades;
    }

    public int GetNumeroCompraUpgradesIndice(int indice)
    {
        return comprasUpgrades[indice];
    }

    /// <summary>
    /// Saves the whole game after each upgrade purchase unless loading.
    /// </summary>
    public void AddCompraUpgradeIndice(int i)
    {
        comprasUpgrades[i]++;
        if(!globalScript.loading)
        {
            SaveLoad.saveLoadScript.Save();
        }
    }

    /// <summary>
    /// Zeroes the counts in place; the cards are not refreshed here.
    /// </summary>
    public void ResetPrecoUpgrades()
    {
        for (int i = 0; i < comprasUpgrades.Length; i++)
        {
            comprasUpgrades[i] = 0;
        }
    }

    public void AtualizaCardsUpdate()
    {
        Loja_Upgrades.upgradeScript.AtualizaCards();
    }

    #endregion

    #region Ima

    /// <summary>
    /// Picks a block of six levels from levelAtual (0 gives 0–5, 1 gives 6–11, 2 gives 12–17, 3
    /// gives 18–23, any other value 0–5). It scans arrayPlayers from the top of that block down for
    /// a level with at least two workers and keeps the first hit in indiceIma for GetLevelMergeIma.
    /// Example: levelAtual 1 with arrayPlayers[9] = 3 stores 9 if indices 10 and 11 hold at most
    /// one worker each.
    /// </summary>
    public bool CheckMergeBoolIma(int levelAtual)
    {
        int i = 0;
        int y= 0;
        if(levelAtual == 3)
        {
            y = 18;
        }
        else if(levelAtual == 2)
        {
            y = 12;
        }
        else if(levelAtual == 1)
        {
            y = 6;
        }
        else if(levelAtual == 0)
        {
            y = 0;
        }
        i = y + 5;
        for (int j = i; j>= y; j--)
        {
            if(arrayPlayers[j] > 1)
            {
                indiceIma = j;
                return true;
            }
        }
        return false;
    }

    public int GetLevelMergeIma()
    {
        return indiceIma;
    }

    /// <summary>
    /// Outside MOVENDO, finds the first two workers of level levelMerge + 1 in the pool allowed for
    /// that level and sends both toward one random screen point with z set to 1. The magnet sprite
    /// and sound play even when no pair is found, and the workers only move if both are active.
    /// </summary>
    public void FundirComIma(int levelMerge)        // levelMerge é o level atual
    {
        if(gameController.GetGameState() != GameStates.MOVENDO)
        {
            int numeroCount = 0;
            PersonagensBehaviour mineiroIma = null, mineiroImaSegundo = null;
            GameObject cenarioCorreto = listaPool[UIBehaviour.uiController.GetCenarioPermitido(false, (levelMerge + 1))];
            for (int i = 0; i < cenarioCorreto.transform.childCount; i++)
            {
                if (cenarioCorreto.transform.GetChild(i).gameObject.CompareTag("Personagem"))
                {
                    PersonagensBehaviour temp = cenarioCorreto.transform.GetChild(i).gameObject.GetComponent<PersonagensBehaviour>();
                    if (temp.GetLevel() - 1 == levelMerge)
                    {
                        numeroCount++;
                        if (mineiroIma == null)
                        {
                            mineiroIma = temp;
                        }
                        else
                        {
                            mineiroImaSegundo = temp;
                            break;
                        }

                    }
                }
            }
            Vector3 pos = ScreenClass.screen.GetVetorRandom();
            pos.z = 1;
            uiController.StopCoroutine("AtivaSpriteIma");
            uiController.StartCoroutine("AtivaSpriteIma", pos);
            SoundsBehaviour.instance.PlaySomIma();
            if (mineiroIma != null && mineiroImaSegundo != null)
            {
                if (mineiroIma.gameObject.activeSelf && mineiroImaSegundo.gameObject.activeSelf)
                {
                    mineiroIma.DefineOndeIr(pos);
                    mineiroImaSegundo.DefineOndeIr(pos);

                }
            }
        }

    }

    /// <summary>
    /// Applies the magnet upgrade, index 6 of comprasUpgrades. If it was bought, the magnet is
    /// enabled, and AtivaIma with its active UI is restarted when imaAtivo is set or stopped
    /// otherwise. If it was not bought, the icon is hidden and all three magnet flags are cleared.
    /// Afterwards the game is saved unless loading.
    /// </summary>
    public void ConfereIma()
    {
        if (comprasUpgrades[6] > 0)
        {
            gameController.ima = true;
            if (gameController.imaAtivo)
            {
                UIBehaviour.uiController.AtivaImaUI(true, true);
                gameController.StopCoroutine("AtivaIma");
                gameController.StartCoroutine("AtivaIma");
                GameController.controllerScript.ima = true;
                GameController.controllerScript.imaAtivo = true;
                GameController.controllerScript.imaEstavaAtivado = true;
            }
            else
            {
                UIBehaviour.uiController.AtivaImaUI(true, false);
                gameController.StopCoroutine("AtivaIma");
                GameController.controllerScript.imaEstavaAtivado = false;
            }
        }
        else
        {
            UIBehaviour.uiController.imagemIma.SetActive(false);
            GameController.controllerScript.ima = false;
            GameController.controllerScript.imaAtivo = false;
            GameController.controllerScript.imaEstavaAtivado = false;
        }
        if (!globalScript.loading)
        {
            SaveLoad.saveLoadScript.Save();
        }
    }

    /// <summary>
    /// mergesAtuais rises by one on every call, while the lifetime merge stat rises by temp only
    /// when temp is positive. Reaching 100 grants achievement 13 once, and the game is saved unless
    /// loading.
    /// </summary>
    public void AddMerges(int temp)
    {
        mergesAtuais++;
        if(temp > 0)
        {
            MenuBehaviour.menuScript._statusMerge += temp;

            if (MenuBehaviour.menuScript._statusMerge >= 100)
            {
                if (!AchievementsManager.instance.GetConquistaFeita(13))
                {
                    AchievementsManager.instance.AddConquistaFeita(13);
                }
                
            }
            if(!globalScript.loading)
            {
                SaveLoad.saveLoadScript.Save();
            }
        }
    }
    #endregion

    #region GAMBIARRA
    /// <summary>
    /// Returns worker counts per character index, sized to the character list, using each worker's
    /// level - 1 after a fresh pool scan.
    /// </summary>
    public int[] AjustaMinersListaStats()
    {
        int[] guardaMinerios = new int[pc.listaPersonagens.Count];
        AtualizaPlayers();
        for (int i = 0; i < mineirosLista.Count; i++)
        {
            PersonagensBehaviour temp = mineirosLista[i].GetComponent<PersonagensBehaviour>();
            guardaMinerios[temp.level - 1]++;
        }
        
        return guardaMinerios;
    }
    #endregion

    #region Tutorial
    /// <summary>
    /// Returns the positions of the first two children of pool 0 when they share a level, and null
    /// when there are fewer than two children or their levels differ.
    /// </summary>
    public Vector3[] GetPositionMinersTutorial()
    {
        Vector3[] tempPositions = new Vector3[2];
        if (listaPool[0].transform.childCount >= 2)
        {
            tempPositions[0] = listaPool[0].transform.GetChild(0).transform.position;
            tempPositions[1] = listaPool[0].transform.GetChild(1).transform.position;
        }
        else
        {
            return null;
        }
        PersonagensBehaviour temp = listaPool[0].transform.GetChild(0).GetComponent<PersonagensBehaviour>();
        PersonagensBehaviour temp2 = listaPool[0].transform.GetChild(1).GetComponent<PersonagensBehaviour>();
        
        if (temp.level == temp2.level)
        {
            return tempPositions;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Makes the same check as GetPositionMinersTutorial but returns the transforms; the catch
    /// turns a missing child or component into null.
    /// </summary>
    public Transform[] GetTransformMinersTutorial()
    {
        Transform[] tempPositions = new Transform[2];
        if (listaPool[0].transform.childCount >= 2)
        {
            tempPositions[0] = listaPool[0].transform.GetChild(0).transform;
            tempPositions[1] = listaPool[0].transform.GetChild(1).transform;
        }
        PersonagensBehaviour temp = null;
        PersonagensBehaviour temp2 = null;
        try
        {
            temp = listaPool[0].transform.GetChild(0).GetComponent<PersonagensBehaviour>();
            temp2 = listaPool[0].transform.GetChild(1).GetComponent<PersonagensBehaviour>();

            if (temp.level == temp2.level)
            {
                return tempPositions;
            }
            else
            {
                return null;
            }
        }
        catch
        {
            return null;
        }
    }
    #endregion

    /// <summary>
    /// Passes speed only to the tagged workers in the current scenario's pool; workers in other
    /// pools keep their speed.
    /// </summary>
    public void DobraVelocidadeMineracao(int speed)
    {
        int indicePool = gameController.GetCenarioAtual();
        GameObject tempPool = listaPool[indicePool];
        for(int i = 0; i < tempPool.transform.childCount; i++)
        {
            GameObject child = tempPool.transform.GetChild(i).gameObject;
            if (child != null)
            {
                if (child.CompareTag("Personagem"))
                {
                    child.GetComponent<PersonagensBehaviour>().MultiplicarAnimacao(speed);
                }
            }
        }
    }

    /// <summary>
    /// Checks every 2 s while dobroUpgrade is set. Once the clock passes terminoDobraProducao, it
    /// clears the flag, hides the x2 icon and recomputes GPS, which ends the loop.
    /// </summary>
    public IEnumerator CheckTerminoDobro()
    {
        while(dobroUpgrade)
        {
            yield return new WaitForSeconds(2);
            System.DateTime atual = System.DateTime.Now;
            if (System.DateTime.Compare(atual, terminoDobraProducao) > 0)
            {
                dobroUpgrade = false;
                UIBehaviour.uiController.AtivaDobrox2(false);
                AtualizaGPS();
            }
        }
    }

    /// <summary>
    /// The recreation count rises and the status is saved before SaveLoad.RecriarUniverso runs, and
    /// recriarPrefab is created last. Each recreation adds 0.10 GPS in AtualizaGPS.
    /// </summary>
    public void RecriarUniverso()
    {
        MenuBehaviour.menuScript._statusRecriando = true;
        POPUPManager.instance.DesativarPopUpRecriarUniverso();
        SoundsBehaviour.instance.DesativaSomBG();
        MenuBehaviour.menuScript._statusRecriado++;
        SaveLoad.saveLoadScript.StatusSave();
        SaveLoad.saveLoadScript.RecriarUniverso();
        GameObject a = Instantiate(recriarPrefab);    
    }

    #region BonusOffline


    /// <summary>
    /// On pause, unless delete is set, this schedules a return notification, stamps ultimoTempo and
    /// saves. On resume, ComecoBonus pays offline gold and any pending store-return popup is shown.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            if (!delete)
            {
                float horasAtivadas = Loja_Upgrades.upgradeScript.GetHorasPermitidas();
                if (horasAtivadas > 0)
                {
                    // The notification fires 6 min before the offline cap runs out: 2 allowed
                    // hours give 114 min, or 6840 s.
                    System.DateTime tempTime2 = System.DateTime.Now;
                    tempTime2 = tempTime2.AddHours(horasAtivadas);
                    tempTime2 = tempTime2.AddMinutes(-6);
                    int id = MenuBehaviour.menuScript.idNotificacao;
                    System.TimeSpan ts = tempTime2.Subtract(System.DateTime.Now);
                    NotificationTest.instance.SetNotificacaoBolsaOuro(id, (long)ts.TotalSeconds);
                }
                else
                {
                    // Without the upgrade the reminder is fixed at 45 min, or 2700 s.
                    System.DateTime tempTime2 = System.DateTime.Now;
                    tempTime2 = tempTime2.AddMinutes(45);
                    System.TimeSpan ts = tempTime2.Subtract(System.DateTime.Now);
                    int id = MenuBehaviour.menuScript.idNotificacao;
                    NotificationTest.instance.SetNotificacaoSemBolsaOuro(id, (long)ts.TotalSeconds);
                }
                ultimoTempo = System.DateTime.Now;
                if (SaveLoad.saveLoadScript != null)
                {
                    SaveLoad.saveLoadScript.Save();
                    SaveLoad.saveLoadScript.StatusSave();
                }
            }
        }
        else
        {
            StartCoroutine(ComecoBonus());
            if(POPUPManager.instance != null)
            {
                
                if(POPUPManager.instance.saiuPOPUPLoja)
                {
                    POPUPManager.instance.saiuPOPUPLoja = false;
                    string txt;
                    if (MenuBehaviour.menuScript.idiomaPort)
                    {
                        txt = "Você ganhou uma esmeralda por nos ter ajudado a melhorar o jogo.";
                    }
                    else
                    {
                        txt = "You won a emerald for helping us improving the game.";
                    }
                   POPUPManager.instance.AtivaPopUpBoa(txt);
                }
            }
        }
    }
    /// <summary>
    /// After 0.5 s, clears pending notifications and pays the offline bonus from ultimoTempo at the
    /// rate without the ad doubling. If pauseAd is set, it only clears that flag.
    /// </summary>
    public IEnumerator ComecoBonus()
    {
        yield return new WaitForSeconds(0.5f);
        NotificationTest.instance.ParaNotificacao(); // Para tudo quando volta pro jogo
        if (!pauseAd)
        {
            if (!start)
            {
                double gps = GetGPSTotal();
                globalScript.CalculaBonusHora(ultimoTempo, gps);
            }
            else
            {
                start = false;
            }
        }
        else
        {
            pauseAd = false;
        }
    }

    #endregion

    /// <summary>
    /// Saves on quit unless delete is set.
    /// </summary>
    void OnApplicationQuit()
    {
        if(!delete)
        {
            if (SaveLoad.saveLoadScript != null)
            {
                SaveLoad.saveLoadScript.Save();
                SaveLoad.saveLoadScript.StatusSave();
            }
        }
    }


    #region SFX

    /// <summary>
    /// Only the first numeroTotalPlayersTocando workers of a level may play, which means indiceSom
    /// 0 to 3 with the default value.
    /// </summary>
    public bool CheckifPodeTocar(int level, int indice)
    {
        level--;
        if (indice < numeroTotalPlayersTocando)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The base volume falls as more workers of this level play: with the defaults, 0 or 1 gives
    /// 0.6, 2 gives 0.5, 3 gives 0.4 and 4 gives 0.3. Some levels then add a fixed boost. Example:
    /// level 9 with two playing gives 0.50 + 0.17 = 0.67. level must be between 1 and 25.
    /// </summary>
    public float VolumeToque(int level)
    {
        float ret = volumeParametro;
        if (playersTocando[level-1] > 0)
        {
            if (playersTocando[level - 1] == 1)
            {
                ret = volumeParametro;
            }
            else if (playersTocando[level - 1] == 2)
            {
                ret = volume_segundo;
            }
            else if (playersTocando[level - 1] == 3)
            {
                ret = volume_terceiro;
            }
            else if (playersTocando[level - 1] == 4)
            {
                ret = volume_quarto;
            }

            if (level == 2 && sexoMasc == false)
            {
            }
            else if (level == 3)
            {
            }
            else if (level == 8)
            {
                ret += 0.12f;
            }
            else if (level == 9)
            {
                ret += 0.17f;
            }
            else if (level == 13)
            {
                ret += 0.1f;
            }
            else if (level == 15 && sexoMasc == false)
            {
                ret += 0.12f;
            }
            else if (level == 16 && sexoMasc == false)
            {
                ret += 0.12f;
            }
            else if (level == 19)
            {
            }
            else if (level == 20)
            {
            }
            else if (level == 22)
            {
                ret += 0.20f;
            }
            else if (level == 23)
            {
                ret += 0.12f;
            }
            return ret;
        }
        // Reached only when no worker of this level plays; the same per-level boosts are added to
        // volumeParametro.
        if (level == 2 && sexoMasc == false)
        {
        }
        else if (level == 3)
        {
        }
        else if (level == 8)
        {
            ret += 0.12f;
        }
        else if (level == 9)
        {
            ret += 0.17f;
        }
        else if (level == 15 && sexoMasc == false)
        {
            ret += 0.12f;
        }
        else if (level == 16 && sexoMasc == false)
        {
            ret += 0.12f;
        }
        else if (level == 13)
        {
            ret += 0.1f;
        }
        else if (level == 19)
        {
        }
        else if (level == 20)
        {
        }
        else if (level == 22)
        {
            ret += 0.20f;
        }
        else if (level == 23)
        {
            ret += 0.12f;
        }

        return ret;
    }

    #endregion

    /// <summary>
    /// Numbers the workers of one level 0, 1, 2… into indiceSom, in mineirosLista order, and stores
    /// their count in playersTocando, capped at 4. Example: six level-5 workers get indices 0 to 5
    /// and playersTocando[4] = 4.
    /// </summary>
    public void AtualizaIndices(int level)
    {
        int indice = 0;
        AtualizaPlayers();
        for (int i = 0; i < mineirosLista.Count; i++)
        {
            PersonagensBehaviour temp = mineirosLista[i].GetComponent<PersonagensBehaviour>();
            if (temp != null)
            {
                if (temp.level == level)
                {
                    temp.indiceSom = indice;
                    indice ++;
                }
            }
        }
        if(indice > numeroTotalPlayersTocando)
        {
            playersTocando[level - 1] = 4;
        }
        else
        {
            playersTocando[level - 1] = indice;
        }
    }

    /// <summary>
    /// Covers levels 1 to 25, matching the 25-slot arrays; each call rescans every pool.
    /// </summary>
    public void AtualizaIndicesAll()
    {
        for(int i = 0; i < 25; i++)
        {
            AtualizaIndices(i+1);
        }
    }

    /// <summary>
    /// Sets the next rating prompt the given number of days after the current time.
    /// </summary>
    public void AddHoraDepoisAddpRate(int days)
    {
        horaDepoisAppRate = System.DateTime.Now.AddDays(days);
    }

    public IEnumerator VerificadorCenarios()
    {
        while (true)
        {
            yield return new WaitForSeconds(5);
            // Every 5 s moves any worker in the wrong scenario pool to the one its level allows,
            // one pool per frame; a merged worker still waiting for its walk down is left to it.
            for (int i = 0; i < (listaPool.Length - 1); i++)
            {
                for (int j = 0; j < listaPool[i].transform.childCount; j++)
                {
                    PersonagensBehaviour player = listaPool[i].transform.GetChild(j).gameObject.GetComponent<PersonagensBehaviour>();
                    int cenarioCorreto = UIBehaviour.uiController.GetCenarioPermitido(false, player.level);
                    if (i != cenarioCorreto && !player.movendoAnimado)
                    {
                        Debug.Log("Existe um player incorreto: " + player.name);
                        player.gameObject.transform.SetParent(listaPool[cenarioCorreto].transform);
                        player.gameObject.transform.localPosition = new Vector2(0f, 0f);
                        player.AnimarMinerando(true);
                    }
                }
                yield return new WaitForEndOfFrame();
            }
        }
    }
}
