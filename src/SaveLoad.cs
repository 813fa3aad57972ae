using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using System.Globalization;
using Random = UnityEngine.Random;

/// <summary>
/// Writes and reads the game save (saveFile.GME) and the status file (statusFile.GME) that outlives
/// a recreated universe. It also formats large numbers for display. Other scripts reach it through
/// saveLoadScript.
/// </summary>
public class SaveLoad : MonoBehaviour {

    /// <summary>
    /// Display scales used by ConverteTexto. Each one is a thousand times the one before.
    /// </summary>
    const long Mi = 1000000;
    const long Bi = 1000000000;
    const long Tri = 1000000000000;
    const long Quad = 1000000000000000;
    const long Qui = 1000000000000000000;

    //  **************  INSTANCIA   ***************
    public static SaveLoad saveLoadScript;

    //  ***************  MONEY  ***************
    public CultureInfo ptBR;

    /// <summary>
    /// True only after Load finishes without an exception, or after it starts a new game.
    /// </summary>
    public bool carregado = false;
    /// <summary>
    /// These retry counters are never reset. Three failed loads in one session quit the app, even
    /// if other loads succeeded in between.
    /// </summary>
    int vezesTravado = 0;
    int vezesTravadoLoad = 0;

    /// <summary>
    /// saveLoadScript stays null until this Start runs. Scripts that call it from Awake or an
    /// earlier Start will find it missing.
    /// </summary>
    private void Start()
    {
        saveLoadScript = this;
        ptBR = CultureInfo.CreateSpecificCulture("pt-BR");
        
    }

    /// <summary>
    /// Writes the whole game state. It silently does nothing while loading, or while any singleton
    /// it reads is missing. This keeps a half-built scene from overwriting a good save.
    /// </summary>
    public void Save()
    {
        if (GameGlobals.globalScript != null && !GameGlobals.globalScript.loading 
            && MenuBehaviour.menuScript != null && SegurancaBehaviour.segurancaCards != null
            && GameController.controllerScript != null && DuendeBehaviour.duendeController != null
            && EsmeraldaPepita.propsController != null
            && PlayVideoZoneButton.adScript != null && EntregadorMiner.entregaController != null)
        {

            BinaryFormatter bf = new BinaryFormatter();
            // File.Create truncates the existing save before the new data is written.
            FileStream file = File.Create(Application.persistentDataPath + "/saveFile.GME");
            SaveManager saveManager = new SaveManager();

            //  Idioma Portugues SIM OU NAO
            saveManager.idiomaPort = MenuBehaviour.menuScript.idiomaPort;

            //  Sexo dos personagens principais
            saveManager.sexoMasc = GameGlobals.globalScript.sexoMasc;

            //  Muita din!
            saveManager.Gold = GameGlobals.globalScript.GetGoldTotal();
            // Gold is always stored as a positive value. A negative total of -500 is saved as 500.
            if (saveManager.Gold < 0)
            {
                saveManager.Gold = -(saveManager.Gold);
            }

            //  Valor por segundo (ferver de otario)
            saveManager.GPS = GameGlobals.globalScript.GetGPSTotal();
            // Same rule as Gold: GPS is saved as its absolute value.
            if (saveManager.GPS < 0)
            {
                saveManager.GPS = -(saveManager.GPS);
            }

            //  Esmeraldas para compras principais
            saveManager.Esmeraldas = GameGlobals.globalScript.GetEsmeraldasTotal();

            //  Quais Players estão ativos
            saveManager.players = GameGlobals.globalScript.GetPlayersArray();

            //  Level do Player mais alto conhecido ATUAL
            saveManager.levelNewPlayer = GameController.controllerScript.GetLevelNewPlayer();

            //  ***** SALVA HOJE FOI JOGADO *****
            //  Tempo FINAL pra saber quais foram realmente jogados enquanto app n esteve sendo usado.
            
            //  Numero de Merges feitos atual (INCREMENTA O MAIS_MEMBRADO)
            if(!GameController.controllerScript.GetMovendoPowerBar())
            {
                // This count is only kept while the power bar is not moving. A save taken during
                // the bar animation stores 0.
                saveManager.numeroMergesFeitos = GameController.controllerScript.GetNumeroMergesFeitos();
            } else
            {
                saveManager.numeroMergesFeitos = 0;
            }

            // This is local clock time. Load hands it to ultimoTempo, which is the base for the
            // offline time calculation.
            saveManager.TempoFinal = System.DateTime.Now;

            //  ***** FIM DO HOJE FOI JOGADO *****

            //  ***** DADOS PAGOS COM REAL ****** 
            //  Numero Compra  de players
            saveManager.numeroCompraPlayers = GameGlobals.globalScript.GetNumeroCompraPlayers();

            //  Numero compra de Upgrades
            saveManager.numeroComprasUpgrades = GameGlobals.globalScript.GetNumeroComprasUpgrades();

            //  Preço de compra atual de cada player
            saveManager.precoPlayers = GameGlobals.globalScript.GetPrecoPlayers();

            //  ***** FIM DADOS PAGOS COM REAL ****** 

            //  ***** DUENDES ******

            //  Guarda numero de compra de SEGURANÇAS
            //  O canhão meche com isso tbm
            saveManager.numeroCompraSegurancas = SegurancaBehaviour.segurancaCards.GetNumeroCompras();

            //  Horas dos bixo aparecer (dps olha como tá feito no duende que n sei mais)
            saveManager.horasSeguranca = SegurancaBehaviour.segurancaCards.GetHorasSeguranca();

            //  Horas que o duende vai aparecer OU vai embora (porque tem 2 coisas aqui pra cada duende, saco?)
            saveManager.horasDuende = DuendeBehaviour.duendeController.GetHorasAleatorias();

            //  ***** FIM DO DUENDES ****
            
            //  Define se algum minerzote matou o duende
            saveManager.matouBool = DuendeBehaviour.duendeController.GetMatouBool();

            //  Define se o Duende ta ativo na tela, se ele ta sentado na cadeira, não importa mais PORÈM
            //  É usado pra ver se a RoulettePepita/RouletteEsmeralda tem que sumir da pagina principal
            saveManager.duendeAtivo = DuendeBehaviour.duendeController.GetDuendeAtivo();

            //  Define qual duende é
            saveManager.indiceDuende = DuendeBehaviour.duendeController.GetIndiceDuende();

            //  Gera as horas aleatoriamente e salva elas xD
            saveManager.horasEsmeralda = EsmeraldaPepita.propsController.GetHorasEsmeralda();
            saveManager.horasPepitas = EsmeraldaPepita.propsController.GetHorasPepitas();

            saveManager.horaRelativaEsmeralda = EsmeraldaPepita.propsController.GetHoraRelativaEsmeralda();
            saveManager.horaRelativaPepita = EsmeraldaPepita.propsController.GetHoraRelativaPepita();

            //  Define se o IMA ta ON
            saveManager.imaAtivo = GameController.controllerScript.imaAtivo;

            //  ****** ADS DE TIME EM TIME ******

            //  Salva quando comecou o AD de minerzote
            saveManager.comecoHoraAd = PlayVideoZoneButton.adScript.comecoHoraAd;

            //  Define se a producao ta dobrada
            saveManager.dobraProducaoAtivo = GameGlobals.globalScript.dobroUpgrade;

            //  Salva quantas vezes o cara assistiu o AD pra ganhar minerzote grlcfg!
            saveManager.vezesAssistidaMineiros = PlayVideoZoneButton.adScript.vezesAssistidasMineiros;

            //  Salva quantas vezes o cara assistiu o AD pra ganhar esmeralda grlcfg!
            saveManager.vezesAssistidaEsmeralda = PlayVideoZoneButton.adScript.vezesAssistidasEsmeraldas;
            //  Salva quanto tempo resta pro proximo AD de Esmeralda sair
            saveManager.terminoEsmeraldaAd = PlayVideoZoneButton.adScript.terminoEsmeraldaAd;
            //  ****** FIM DE ADS DE TIME EM TIME ******


            //  Quantos merges estão atualmente ainda
            saveManager.mergesAtual = GameGlobals.globalScript.mergesAtuais;

            //  Numero de transportadores jah
            saveManager.numeroListaCarrinhos = EntregadorMiner.entregaController.listaAtivos.Count;

            //  Indice dos carrinhos, pra spawnar eles certinho.
            saveManager.indicesCarrinhos = EntregadorMiner.entregaController.indices;

            //  Se tem GODS ou não ;/
            saveManager.temGod = GameController.controllerScript.temGod;

            // Without a god, levelGodAtual is 0 and indiceGodAtual keeps its default.
            if (saveManager.temGod)
            {
                if (GodsBehaviour.godScript != null)
                {
                    saveManager.levelGodAtual = GodsBehaviour.godScript.levelAtual;
                }
                // This assignment runs whether or not godScript exists, so the stored level always
                // comes from controllerScript.levelGod.
                saveManager.levelGodAtual = GameController.controllerScript.levelGod;
                //  E qual GOD é
                saveManager.indiceGodAtual = GameController.controllerScript.indiceGodAtual;
            }
            else
            {
                saveManager.levelGodAtual = 0;
            }

            //  LISTA DE PLAYERS EM TRANSICAO
            if (GameController.controllerScript.CheckIfPlayerInTransition())
            {
                // The field stays null when no player is in transition. Load checks for null
                // before spawning.
                saveManager.listaMinersTransicao = GameController.controllerScript.GetPlayersInTransition();
            }

            //  ** DOBRAS dos ELEMENTOS ***
            saveManager.inicioDobra = GameGlobals.globalScript.inicioDobraProducao;
            saveManager.terminoDobra = GameGlobals.globalScript.terminoDobraProducao;
            //  ** FIM DAS DOBRAS DOS ELEMENTOS ***

            // ** SALVAR HORA DO RATE IGNORADO ***
            if(MenuBehaviour.menuScript.depoisAppRate && !MenuBehaviour.menuScript.avaliouApp)
            {
                // Outside this condition the field keeps the default DateTime, and that is what
                // Load restores.
                saveManager.horaAdioAppRate = GameGlobals.globalScript.horaDepoisAppRate;
            }
            // ** FIM HORA DO RATE IGNORADO ***

            bf.Serialize(file, saveManager);
            file.Close();

        }


    }

    /// <summary>
    /// Restores the game from saveFile.GME. If the save is missing, it starts a new game and
    /// carries over what statusFile.GME keeps. Any exception while reading sends control to
    /// RefazerSave for another try.
    /// </summary>
    public void Load()
    {
        // Cleared first so callers never see true from an earlier load while this one is running
        // or has failed.
        carregado = false;

        if (File.Exists(Application.persistentDataPath + "/saveFile.GME"))
        {

            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                using FileStream file = File.Open(Application.persistentDataPath + "/saveFile.GME", FileMode.Open);
                SaveManager saveManager = (SaveManager)bf.Deserialize(file);
                file.Close();

                //    C A R R E G A   T U D O  S A L V O

                //  ***** PERSONAGENS ****
                //  Pega o sexo dos personagens principais (tem um GlobalScript no menu principal que mostra pro player)
                if (saveManager.sexoMasc)
                {
                    // The character XML is chosen by both sex and language. Four paths cover the
                    // combinations.
                    if (saveManager.idiomaPort)
                    {
                        GameController.controllerScript.caminho_xml_personagem = "Personagens/XML/XML_Personagens_Masc";
                    }
                    else
                    {
                        GameController.controllerScript.caminho_xml_personagem = "Personagens/XML/XML_Personagens_Masc_ING";
                    }
                }
                else
                {
                    if (saveManager.idiomaPort)
                    {
                        GameController.controllerScript.caminho_xml_personagem = "Personagens/XML/XML_Personagens_Fem";
                    }
                    else
                    {
                        GameController.controllerScript.caminho_xml_personagem = "Personagens/XML/XML_Personagens_Fem_ING";
                    }
                }
                //  ***** FIM PERSONAGENS ******
                
                //  ***** MONETARIO *****
                GameGlobals.globalScript.SetSaveGoldTotal(saveManager.Gold);
                GameGlobals.globalScript.SetSaveGPSTotal(saveManager.GPS);
                GameGlobals.globalScript.SetEsmeraldasTotal(saveManager.Esmeraldas);
                //  ***** MONETARIO *****

                //  DADOS COMPRAS PLAYERS SPAWNADOS E PROXIMOS A SPAWNAR (2 e 3 vezes cara, 2 vezes)

                //  SET PRECO DO MINERZINHO ALTITUDE E COMPRA DELE
                GameGlobals.globalScript.SetNumeroCompraPlayers(saveManager.numeroCompraPlayers);
                GameGlobals.globalScript.SetPrecoPlayers(saveManager.precoPlayers);
                //  FIM SET PRECO MINERZINHO ALTITUDE E COMPRA DELE

                //  GERA LISTA DE COMPRAS SEGURANÇAS
                if (saveManager.numeroCompraSegurancas.Length > 7)
                {
                    SegurancaBehaviour.segurancaCards.SetNumeroCompras(saveManager.numeroCompraSegurancas);
                }
                else
                {
                    int[] tempCompraSeg = new int[saveManager.numeroCompraSegurancas.Length + 1];

                    for (int i = 0; i < saveManager.numeroCompraSegurancas.Length; i++)
                    {
                        tempCompraSeg[i] = saveManager.numeroCompraSegurancas[i];
                    }

                    SegurancaBehaviour.segurancaCards.SetNumeroCompras(tempCompraSeg);
                }
                //  FIM LISTA COMPRAS SEGURANÇAS

                //  ** SETA SEXO **
                GameGlobals.globalScript.sexoMasc = saveManager.sexoMasc;
                //  ** FIM SETA SEXO **

                //  SET COMPRAS UPGRADE BUY
                GameGlobals.globalScript.SetNumeroComprasUpgrades(saveManager.numeroComprasUpgrades);

                //  Level do player mais alto atual
                GameController.controllerScript.SetLevelNewPlayer(saveManager.levelNewPlayer);

                //  NUMERO DE MERGES FEITOS
                GameController.controllerScript.SetNumeroMergesFeitos(saveManager.numeroMergesFeitos);
                
                
                // Players are spawned after prices, purchase counts, level and merge count are
                // set, and before the gnome and god state is restored.
                GameGlobals.globalScript.SpawnaPlayersSalvos(saveManager.players);


                //  ******    DUENDES APARECIDOS   **********
                SegurancaBehaviour.segurancaCards.SetHorasSeguranca(saveManager.horasSeguranca);
                DuendeBehaviour.duendeController.SetHorasAleatorias(saveManager.horasDuende);
                DuendeBehaviour.duendeController.SetMatouBool(saveManager.matouBool);
                DuendeBehaviour.duendeController.SetIndiceDuende(saveManager.indiceDuende);
                DuendeBehaviour.duendeController.SetDuendeAtivo(saveManager.duendeAtivo);
                //  ***** FIM DUENDES APARECIDOS *****

                //  ***** ESMERALDA E PEPITA ***********
                try
                {
                    // More than two emerald times restore both emerald and nugget schedules with
                    // their relative hours. Anything shorter, or an exception such as a null
                    // array, resets both schedules.
                    if (saveManager.horasEsmeralda.Length > 2)
                    {
                        EsmeraldaPepita.propsController.SetHorasEsmeralda(saveManager.horasEsmeralda, saveManager.horaRelativaEsmeralda);
                        EsmeraldaPepita.propsController.SetHorasPepitas(saveManager.horasPepitas, saveManager.horaRelativaPepita);
                    }
                    else
                    {
                        EsmeraldaPepita.propsController.ResetHorasEsmeralda();
                        EsmeraldaPepita.propsController.ResetHorasPepita();
                    }

                }
                catch
                {
                    EsmeraldaPepita.propsController.ResetHorasEsmeralda();
                    EsmeraldaPepita.propsController.ResetHorasPepita();
                }
                //  ***** FIM ESMERALDA E PEPITA ******

               //  *****  SET DOBRO PRODUCAO  *****
                GameGlobals.globalScript.inicioDobraProducao = saveManager.inicioDobra;
                GameGlobals.globalScript.terminoDobraProducao = saveManager.terminoDobra;
                // The double-production flag is restored together with its start and end times so
                // both are in place at once.
                GameGlobals.globalScript.dobroUpgrade = saveManager.dobraProducaoAtivo;
                //  *****  FIM SET DOBRO PRODUCAO  *****

                //  CALCULO DO TEMPO OFFLINE ACONTECE NO POP UP E OFFLINE
                GameGlobals.globalScript.ultimoTempo = saveManager.TempoFinal;

                //  SETA O IMA
                GameController.controllerScript.imaAtivo = saveManager.imaAtivo;

                //  SET SALVA ADOS DE TIME EM TIME (AD COMEÇO e (QTD) ASSISTIDAS)
                PlayVideoZoneButton.adScript.comecoHoraAd = saveManager.comecoHoraAd;
                PlayVideoZoneButton.adScript.vezesAssistidasMineiros = saveManager.vezesAssistidaMineiros;

                PlayVideoZoneButton.adScript.vezesAssistidasEsmeraldas = saveManager.vezesAssistidaEsmeralda;
                PlayVideoZoneButton.adScript.terminoEsmeraldaAd = saveManager.terminoEsmeraldaAd;

                // The cart controller gets only a count and the indices here. It spawns from
                // totalSaved and indices itself.
                GameGlobals.globalScript.mergesAtuais = saveManager.mergesAtual;

                EntregadorMiner.entregaController.totalSaved = saveManager.numeroListaCarrinhos;
                EntregadorMiner.entregaController.indices = saveManager.indicesCarrinhos;

                //  CARREGA TEM OU NÃO TEM GOD
                GameController.controllerScript.temGod = saveManager.temGod;
                // Without a god, the index and pending level are forced to 0 whatever the file
                // holds.
                if (saveManager.temGod)
                {
                    GameController.controllerScript.indiceGodAtual = saveManager.indiceGodAtual;
                    // The level goes to levelGodAtualTemp, not straight to a god, so it can be
                    // applied once a god exists.
                    GameController.controllerScript.levelGodAtualTemp = saveManager.levelGodAtual;
                }
                else
                {
                    GameController.controllerScript.indiceGodAtual = 0;
                    GameController.controllerScript.levelGodAtualTemp = 0;
                }
                //  FIM DEFINE O TIPO DE GOD

                //  ** LISTA DE TRANSICAO **
                if (saveManager.listaMinersTransicao != null)
                {
                    GameController.controllerScript.SpawnaPlayersInTransitions(saveManager.listaMinersTransicao);
                }
                //  ** FIM LISTA TRANSICAO **

                //  * SETA AS HORA DO RATE IGNORADOS *
                try
                {
                    GameGlobals.globalScript.horaDepoisAppRate = saveManager.horaAdioAppRate;
                }
                catch
                {
                    //  Softwares velhos nao tem esse save.
                }
                //  * FIM SET HORA DO RATE IGNORADO *

                //  ***** FIM CARREGAMENTO DOS ARQUIVOS *****

                carregado = true;

            }
            catch
            {
                // Retried after three frames by RefazerSave, up to three failures in a session.
                carregado = false;
                StartCoroutine(RefazerSave());
            }
        }
        else
        {
            // New game: 3000 gold, no emeralds, and every timer, list and price reset to start
            // values.
            GameGlobals.globalScript.SetSaveGoldTotal(3000);
            GameGlobals.globalScript.SetEsmeraldasTotal(0);
            EntregadorMiner.entregaController.totalSaved = 0;
            EntregadorMiner.entregaController.ResetLista();
            GameGlobals.globalScript.ResetPrecoPlayers();
            DuendeBehaviour.duendeController.ResetHorasDuende();
            EsmeraldaPepita.propsController.ResetHorasEsmeralda();
            EsmeraldaPepita.propsController.ResetHorasPepita();
            SegurancaBehaviour.segurancaCards.ResetSeguranca();
            SegurancaBehaviour.segurancaCards.ResetNumeroCompras();
            GameController.controllerScript.imaAtivo = false;
            PlayVideoZoneButton.adScript.ResetHoraAd();
            GameGlobals.globalScript.mergesAtuais = 0;
            // ResetaGod must run before temGod is cleared below. Otherwise the check would always
            // be false.
            if (GameController.controllerScript.temGod)
            {
                GodsBehaviour.godScript.ResetaGod();
            }
            GameController.controllerScript.temGod = false;
            GameController.controllerScript.indiceGodAtual = 0;
            UIBehaviour.uiController.cenarioPermitido = 0;

            // No status file either means a first install: the tutorial starts at step 0 and the
            // first language is stored.
            if (!File.Exists(Application.persistentDataPath + "/statusFile.GME"))
            {
                StartCoroutine(GameController.controllerScript.IniciaTutorialSalvado(0));
                StartCoroutine(GameController.controllerScript.GuardaIdiomaPrimeiraVez());

            }
            else
            {
                // A status file without a save means the universe was recreated. Sex and leftover
                // emeralds come from the status file and the tutorial is skipped.
                GameGlobals.globalScript.sexoMasc = LoadSexoMasc();

                if (GameGlobals.globalScript.sexoMasc)
                {
                    // Only the Portuguese XML paths are chosen in this branch.
                    GameController.controllerScript.caminho_xml_personagem = "Personagens/XML/XML_Personagens_Masc";
                }
                else
                {
                    GameController.controllerScript.caminho_xml_personagem = "Personagens/XML/XML_Personagens_Fem";
                }

                GameGlobals.globalScript.AddEsmeraldas(LoadEsmeraldasTemp());
                GameController.controllerScript.DesativaTutorial();
                // Starts the new run with one cart delivery.
                EntregadorMiner.entregaController.EntregaSimplesCarrinho(0);

            }

            carregado = true;
        }
    }

    //  Carrega TEMPO
    public DateTime LoadUltimoTempo()
    {
        // Reads only the saved time. With no save it returns default(DateTime), the minimum date.
        // Deserialization errors are not caught here.
        if (File.Exists(Application.persistentDataPath + "/saveFile.GME"))
        {
                BinaryFormatter bf = new BinaryFormatter();
                using FileStream file = File.Open(Application.persistentDataPath + "/saveFile.GME", FileMode.Open);
                SaveManager saveManager = (SaveManager)bf.Deserialize(file);
                file.Close();

                return saveManager.TempoFinal;

        }
        else
        {
            return new DateTime();
        }
    }

    /// <summary>
    /// Returns false when there is no status file. Read errors propagate to the caller.
    /// </summary>
    public bool LoadSexoMasc()
    {
        if (File.Exists(Application.persistentDataPath + "/statusFile.GME"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            using FileStream file = File.Open(Application.persistentDataPath + "/statusFile.GME", FileMode.Open);
            StatusManager statusManager = (StatusManager)bf.Deserialize(file);
            file.Close();

            return statusManager.sexoMasc;
            
        }
        else
        {
            return false;
        }
    }

    //pega vezes 
    public int LoadVezesUniversoRecriado()
    {
        if (File.Exists(Application.persistentDataPath + "/statusFile.GME"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            using FileStream file = File.Open(Application.persistentDataPath + "/statusFile.GME", FileMode.Open);
            StatusManager statusManager = (StatusManager)bf.Deserialize(file);
            file.Close();

            return statusManager.VezesRecriado;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Leftover emeralds from the status file, or 0 when it is absent.
    /// </summary>
    public int LoadEsmeraldasTemp()
    {
        if (File.Exists(Application.persistentDataPath + "/statusFile.GME"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            using FileStream file = File.Open(Application.persistentDataPath + "/statusFile.GME", FileMode.Open);
            StatusManager statusManager = (StatusManager)bf.Deserialize(file);
            file.Close();

            return statusManager.EsmeraldasTemp;
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// Leftover gold from the status file, or 0 when it is absent. StatusSave stores it as 10% of
    /// the gold total.
    /// </summary>
    public double LoadGoldTemp()
    {
        if (File.Exists(Application.persistentDataPath + "/statusFile.GME"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            using FileStream file = File.Open(Application.persistentDataPath + "/statusFile.GME", FileMode.Open);
            StatusManager statusManager = (StatusManager)bf.Deserialize(file);
            file.Close();

            return statusManager.GoldTemp;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Full wipe: only when a save exists, it removes both files and reloads the Main scene with
    /// the delete flag set. A status file on its own is left alone.
    /// </summary>
    public void Delete()
    {
        if (File.Exists(Application.persistentDataPath + "/saveFile.GME"))
        {
            File.Delete(Application.persistentDataPath + "/saveFile.GME");
            
            if (File.Exists(Application.persistentDataPath + "/statusFile.GME"))
            {
                File.Delete(Application.persistentDataPath + "/statusFile.GME");
            }
            GameGlobals.globalScript.delete = true;
            Application.LoadLevel("Main");
            
        }
    }

    /// <summary>
    /// Removes only the game save. The status file is kept, so the next Load takes the new-game
    /// branch that carries over emeralds and sex.
    /// </summary>
    public void RecriarUniverso()
    {
        if (File.Exists(Application.persistentDataPath + "/saveFile.GME"))
        {
            File.Delete(Application.persistentDataPath + "/saveFile.GME");
        }
    }

    //  ***** STATUS SAVE *****
    public void StatusSave()
    {
        // Skipped while loading or when the menu or achievements singletons are missing.
        // GameController.controllerScript is used below without a check.
        if (GameGlobals.globalScript != null && !GameGlobals.globalScript.loading
            && MenuBehaviour.menuScript != null && AchievementsManager.instance != null)
        {
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = File.Create(Application.persistentDataPath + "/statusFile.GME");
            StatusManager statusManager = new StatusManager();

            statusManager.tutorial = GameController.controllerScript.tutorial;

            if (statusManager.tutorial)
            {
                if (TutorialManager.instance != null)
                {
                    // The tutorial index is only stored while the tutorial runs and
                    // TutorialManager exists. Otherwise it stays 0.
                    statusManager.indiceTutorial = TutorialManager.instance.indiceTutorial;
                }
            }

            //SALVA MERGES DO MENU
            statusManager.GoldTotal = MenuBehaviour.menuScript._statusGold;
            statusManager.GPSTotal = MenuBehaviour.menuScript._statusGPS;

            //salva esmeraldas
            statusManager.EsmeraldasTotais = MenuBehaviour.menuScript._statusEsmeraldas;

            //level (coach)
            statusManager.levelMaisAltoConhecido = MenuBehaviour.menuScript._statusLevelAlto;
            //salva mais total de merges
            statusManager.MergesTotais = MenuBehaviour.menuScript._statusMerge;

            //salva quantas vezes o cara recriou o universo K.J.A.S.B.N.M.~
            statusManager.VezesRecriado = MenuBehaviour.menuScript._statusRecriado;

            //salva os GODS q ja foram usados mermao
            if (statusManager.VezesRecriado > 0)
            {
                // Before the first recreation this list is not written and stays null.
                statusManager.indicesGodsAnteriores = MenuBehaviour.menuScript._statusGodsAnteriores;
            }

            //salva os players descobertos nessa vida
            statusManager.numeroMinersTotal = MenuBehaviour.menuScript._statusNumeroMiners;
            statusManager.DuendesAparecidos = MenuBehaviour.menuScript._statusDuende;
            statusManager.ComprasSegurancas = MenuBehaviour.menuScript._statusSeguranca;
            statusManager.levelsGods = MenuBehaviour.menuScript._statusGods;
            statusManager.escolheuSexo = MenuBehaviour.menuScript._statusEscolheuSexo;
            statusManager.recriando = MenuBehaviour.menuScript._statusRecriando;

            //SEXO DE SEM SAVE DO PLAYER QUE JA SALVO
            statusManager.sexoMasc = GameGlobals.globalScript.sexoMasc;

            statusManager.PoweFever = MenuBehaviour.menuScript._statusPowerFever;

            statusManager.EsmeraldasTemp = GameGlobals.globalScript.GetEsmeraldasTotal();
            // Only 10% of the current gold is kept for the next run. For example, 5000 gold stores
            // 500.
            statusManager.GoldTemp = GameGlobals.globalScript.GetGoldTotal() * 10 / 100;

            //  Players Desbloqueados
            //  ** Homens conhecidos **
            statusManager.mascConhecidos = MenuBehaviour.menuScript._statusMascConhecidos;
            //  ** Mlh conhecidos **
            statusManager.femConhecidos = MenuBehaviour.menuScript._statusFemConhecidos;

            //  TEM QUE COLOCAR FALSE NO NEW GAME
            statusManager.podeMostrarAdCompra = MenuBehaviour.menuScript.podeMostrarAdBanner;

            if (statusManager.podeMostrarAdCompra)
            {
                // Shop purchase indices are only written when podeMostrarAdCompra is true.
                // Otherwise the field is null, and StatusLoad reads it under the same condition.
                statusManager.IndicesComprasShop = MenuBehaviour.menuScript.itensCompradosShop;
            }

            //  BOOLS ED RATE APP
            statusManager.avaliouApp = MenuBehaviour.menuScript.avaliouApp;
            statusManager.depoisAppRate = MenuBehaviour.menuScript.depoisAppRate;

            statusManager.idNotificacao = MenuBehaviour.menuScript.idNotificacao;

            //  SALVA SE TA EM PORTUGUES
            if (MenuBehaviour.menuScript != null)
            {
                statusManager.IdiomaPort = MenuBehaviour.menuScript.idiomaPort;
            }

            statusManager.trocaSexoConquista = MenuBehaviour.menuScript.reiniciarTrocaSexo;

            //  SALVA TODAS CONQUISTAS
            statusManager.Conquistas = AchievementsManager.instance.conquistasCompletas;

            //  SALVA TOQUES NA TELA
            statusManager.ToquesTela = MenuBehaviour.menuScript._statusToquesTela;

            statusManager.ConquistaMinersLiberados = MenuBehaviour.menuScript._conquistaMinersLiberados;
            statusManager.ConquistaPepitasColetadas = MenuBehaviour.menuScript._conquistaPepitas;
            bf.Serialize(file, statusManager);
            file.Close();


         }
    }

    /// <summary>
    /// Restores menu statistics, achievements and flags from statusFile.GME. Fields that older
    /// files may lack are read inside their own try blocks with fallbacks. A failure of the whole
    /// read retries through EsperaFramesLoad. With no file, ResetaTudo starts everything over.
    /// </summary>
    public void StatusLoad()
    {

        if (File.Exists(Application.persistentDataPath + "/statusFile.GME"))
        {

            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                using FileStream file = File.Open(Application.persistentDataPath + "/statusFile.GME", FileMode.Open);
                StatusManager statusManager = (StatusManager)bf.Deserialize(file);
                file.Close();

                GameController.controllerScript.tutorial = statusManager.tutorial;

                if (statusManager.tutorial)
                {
                    // A saved tutorial resumes at the stored step rather than from the start.
                    StartCoroutine(GameController.controllerScript.IniciaTutorialSalvado(statusManager.indiceTutorial));
                }

                MenuBehaviour.menuScript._statusGold = statusManager.GoldTotal;
                MenuBehaviour.menuScript._statusGPS = statusManager.GPSTotal;

                MenuBehaviour.menuScript._statusEsmeraldas = statusManager.EsmeraldasTotais;

                //level (coach)
                MenuBehaviour.menuScript._statusLevelAlto = statusManager.levelMaisAltoConhecido;


                MenuBehaviour.menuScript._statusMerge = statusManager.MergesTotais;

                MenuBehaviour.menuScript._statusRecriado = statusManager.VezesRecriado;

                // The previous gods list is only read after at least one recreation, matching
                // StatusSave.
                if (statusManager.VezesRecriado > 0)
                {
                    //DISCARTA OS GODS JA USADOS
                    try
                    {
                        MenuBehaviour.menuScript._statusGodsAnteriores = statusManager.indicesGodsAnteriores;
                    }
                    catch
                    {
                        MenuBehaviour.menuScript._statusGodsAnteriores = new List<int>();
                    }
                }

                //  PLAYERS SAIBA QUE FORAM DESBLOQUEADOS
                try
                {
                    // Both known-player arrays must be present. If either is null, both are reset
                    // together.
                    if (statusManager.mascConhecidos != null && statusManager.femConhecidos != null)
                    {
                        MenuBehaviour.menuScript._statusMascConhecidos = statusManager.mascConhecidos;
                        MenuBehaviour.menuScript._statusFemConhecidos = statusManager.femConhecidos;
                    }
                    else
                    {
                        MenuBehaviour.menuScript.ResetAllConhecidos();
                    }
                }
                catch
                {
                    MenuBehaviour.menuScript.ResetAllConhecidos();
                }

                MenuBehaviour.menuScript._statusNumeroMiners = statusManager.numeroMinersTotal;

                MenuBehaviour.menuScript._statusDuende = statusManager.DuendesAparecidos;

                MenuBehaviour.menuScript._statusSeguranca = statusManager.ComprasSegurancas;

                MenuBehaviour.menuScript._statusGods = statusManager.levelsGods;

                MenuBehaviour.menuScript._statusEscolheuSexo = statusManager.escolheuSexo;

                MenuBehaviour.menuScript._statusRecriando = statusManager.recriando;


                //PowerFever
                try
                {
                    MenuBehaviour.menuScript._statusPowerFever = statusManager.PoweFever;
                }
                catch
                {
                    MenuBehaviour.menuScript._statusPowerFever = 0;
                }

                //  SE E PRA MOSTRAR AD DE COMPRA
                try
                {
                    MenuBehaviour.menuScript.podeMostrarAdBanner = statusManager.podeMostrarAdCompra;
                    if (statusManager.podeMostrarAdCompra)
                    {
                        MenuBehaviour.menuScript.itensCompradosShop = statusManager.IndicesComprasShop;
                    }
                }
                catch
                {
                    MenuBehaviour.menuScript.podeMostrarAdBanner = false;
                    // The fallback shop list has 6 entries, all 0.
                    MenuBehaviour.menuScript.itensCompradosShop = new int[6];
                }

                //  RATE APP
                try
                {
                    MenuBehaviour.menuScript.avaliouApp = statusManager.avaliouApp;
                    MenuBehaviour.menuScript.depoisAppRate = statusManager.depoisAppRate;
                }
                catch
                {
                    MenuBehaviour.menuScript.avaliouApp = false;
                    MenuBehaviour.menuScript.depoisAppRate = false;
                    // When the rate flags can't be read, players past level 8 are shown the rate
                    // popup.
                    if(GameController.controllerScript.GetLevelNewPlayer() > 8)
                    {
                        POPUPManager.instance.AtivarPopUpAvalieApp(1);
                    }
                }

                //  ** NOTIFICACAO **
                try
                {
                    MenuBehaviour.menuScript.idNotificacao = statusManager.idNotificacao;
                }
                catch
                {
                    MenuBehaviour.menuScript.idNotificacao = 0;
                }

                MenuBehaviour.menuScript.idiomaPort = statusManager.IdiomaPort;
                // ** FIM NOTIFICACAO **

                //  ** CONQUISTAS ** ACHIEVEMENTS
                try
                {
                    if (statusManager.Conquistas != null)
                    {
                        MenuBehaviour.menuScript._statusConquistas = statusManager.Conquistas;
                    }
                    else
                    {
                        MenuBehaviour.menuScript.ResetConquistasIndices();
                    }
                }
                catch
                {
                    MenuBehaviour.menuScript.ResetConquistasIndices();
                }
                //  ** FIM CONQUISTAS **

                //  ** TOQUES NA TELA
                try
                {
                    MenuBehaviour.menuScript._statusToquesTela = statusManager.ToquesTela;
                }
                catch
                {
                    MenuBehaviour.menuScript._statusToquesTela = 0;
                }
                //  ** FIM TOQUE NA TELA **

                // ** MINERS LIBERADOS *** CONQUISTA **
                try
                {
                    MenuBehaviour.menuScript.SetMinersSoltoConquista(statusManager.ConquistaMinersLiberados);
                }
                catch
                {
                    MenuBehaviour.menuScript._conquistaMinersLiberados = 0;
                }

                try
                {
                    MenuBehaviour.menuScript.reiniciarTrocaSexo = statusManager.trocaSexoConquista;
                }
                catch
                {
                    Debug.Log("Nao tinha");
                    MenuBehaviour.menuScript.reiniciarTrocaSexo = false;
                }

                //FINAL CONQUISTAS E STATUS, ALMEM DOS DE MENU
                try
                {
                    MenuBehaviour.menuScript._conquistaPepitas = statusManager.ConquistaPepitasColetadas;
                }
                catch
                {
                    // The fallback for collected nuggets is 1, not 0.
                    MenuBehaviour.menuScript._conquistaPepitas = 1;
                }

            }
            catch
            {
                // Retried at the end of the frame, and the app quits on the third failure.
                StartCoroutine(EsperaFramesLoad());
            }
            
            //  *********    FIM STATUS DO MERGE E MENU *********

        }
        else
        {
            StartCoroutine(MenuBehaviour.menuScript.ResetaTudo());
        }
    }

    /// <summary>
    /// Formats values of a billion and up as a scaled whole number with a unit. For example,
    /// 12,300,000,000 becomes 12 with " Bi". The format uses the current culture, not ptBR. Values
    /// under one show no digits, because the pattern has only # places.
    /// </summary>
    public string ConverteTexto(double temporario)
    {
        string unidade = string.Empty;

        if (temporario >= Bi)
        {
            unidade = (" Bi"); double valorDividido = temporario / Bi;

            // The checks go from small to large and each one overwrites the last. Only the largest
            // threshold reached is kept, and values beyond Qui stay in Qui, so 1e21 shows as 1,000
            // Qui.
            if (temporario >= Tri)
            {
                unidade = (" Tri"); valorDividido = temporario / Tri;
            }

            if (temporario >= Quad)
            {
                unidade = (" Qua"); valorDividido = temporario / Quad;
            }

            if (temporario >= Qui)
            {
                unidade = (" Qui"); valorDividido = temporario / Qui;
            }

            //  No mudar pra 0.0, tá de acordo seu inútil, dexa assim
            return (string.Format("{0: ###,###,###,###,###} {1}", valorDividido, unidade));

        }
        else
        {

            return (string.Format("{0: ###,###,###,###}", temporario));
        }
    }

    /// <summary>
    /// Like ConverteTexto, but the scaling starts at a million and one decimal is shown. For
    /// example, 1,500,000 becomes 1.5 with " Mi", and 0 shows as 0.0. The bool only selects this
    /// overload.
    /// </summary>
    public string ConverteTexto(double temporario, bool Milhao)
    {
        string unidade = string.Empty;

        if (temporario >= Mi)
        {
            unidade = (" Mi"); double valorDividido = temporario / Mi;

            if (temporario >= Bi)
            {
                unidade = (" Bi"); valorDividido = temporario / Bi;

            }

            if (temporario >= Tri)
            {
                unidade = (" Tri"); valorDividido = temporario / Tri;
            }

            if (temporario >= Quad)
            {
                unidade = (" Qua"); valorDividido = temporario / Quad;
            }

            if (temporario >= Qui)
            {
                unidade = (" Qui"); valorDividido = temporario / Qui;
            }

            // The format already has a space before {1} and every unit starts with a space, so the
            // output holds two spaces.
            return (string.Format("{0: ###,###,###,###,##0.0} {1}", valorDividido, unidade));

        }
        else
        {

            return (string.Format("{0: ###,###,###,##0.0}", temporario));
        }
    }

    public string EscreveEsmeralda(int temp)
    {
        string textoFinal = temp.ToString();

        return textoFinal;
    }

    //  Com questão se travou ou n, n salva muita coisa!
    public IEnumerator EsperaFramesLoad()
    {
        
        yield return new WaitForEndOfFrame();
        vezesTravado++;
        if (vezesTravado < 3)
        {
            StatusLoad();
        }else
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Waits three frames before retrying Load. On the third failure it drops the save through
    /// RecriarUniverso and quits.
    /// </summary>
    public IEnumerator RefazerSave()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        Debug.Log("Deu pau, vou esperar");
        vezesTravadoLoad++;
        if(vezesTravadoLoad < 3)
        {
            Load();
        }
        else
        {
            // A save that never loads is dropped, as recreating the universe drops it, so the
            // next start is a new game with what the status file keeps.
            RecriarUniverso();
            Application.Quit();
        }
    }

}

/// <summary>
/// The layout of the game save read by BinaryFormatter. Renaming or retyping a field stops older
/// save files from loading.
/// </summary>
[System.Serializable]
class SaveManager
{
    public double Gold;
    public double GPS;
    public int Esmeraldas;
    public DateTime TempoFinal;

    public int[] players;
    public int levelNewPlayer;

    public int[] numeroCompraPlayers;

    public int[] numeroCompraSegurancas;    
    /// <summary>
    /// A two-dimensional array, stored as BinaryFormatter writes it.
    /// </summary>
    public float[,] precoPlayers;

    public int[] numeroComprasUpgrades;

    //  NA VERDADE HORAS ALEATORIAS MESMO
    //  Chamada no Load
    public DateTime[] horasDuende;

    public DateTime horaEsmeralda;
    public DateTime[] horasPepitas;
    public bool[] matouBool;
    public DateTime[] horasSeguranca;

    public bool duendeAtivo;
    public int indiceDuende;    //0 pro passaro, 1 pro gato

    //  pra contar mais_membrado
    public float numeroMergesFeitos;

    //  Valor ima ativo ou n
    public bool imaAtivo;

    //  Saber se a producao ta dobrada ou n
    public bool dobraProducaoAtivo;
    public DateTime inicioDobra;
    public DateTime terminoDobra;

    public bool sexoMasc;

    //  Vezes que o ad de noob foi visto
    public int vezesAssistidaMineiros;
    public DateTime comecoHoraAd;

    //  Vezes que o ad de esmeralda foi visto
    public int vezesAssistidaEsmeralda;
    public DateTime terminoEsmeraldaAd;


    //  Quantos merges ele ta atualmente ali da minha tela
    public int mergesAtual;

    //NUMERO CARRINHOS ATIVOS DO CARA
    //LISTA dos carrinhos q to importando!
    public int numeroListaCarrinhos;
    public int[] indicesCarrinhos;

    public bool temGod;
    public int levelGodAtual;
    public int indiceGodAtual;

    /// <summary>
    /// Null when no player was in transition at save time.
    /// </summary>
    public int[] listaMinersTransicao;

    //  Salva horas relativas do Esmeralda e Pepita
    public DateTime horaRelativaEsmeralda;
    public DateTime horaRelativaPepita;

    public DateTime[] horasEsmeralda;

    /// <summary>
    /// Holds default(DateTime) unless the rate was postponed and not given.
    /// </summary>
    public DateTime horaAdioAppRate;

    public bool idiomaPort;
}

/// <summary>
/// The layout of the status file read by BinaryFormatter. It survives RecriarUniverso, so renaming
/// a field affects progress across runs.
/// </summary>
[System.Serializable]
class StatusManager
{
    public bool tutorial;
    public int indiceTutorial;
    //salva os Merges feitos na vida
    public int MergesTotais;

    //SALVA OS GPS TOTAL
    public double GoldTotal;
    public double GPSTotal;

    //salva quantas vezes o cara recriou o universo K.J.A.S.B.N.M.~
    public int VezesRecriado;

    //salva esmeraldas totais adquiridas na vida
    public int EsmeraldasTotais;

    //level (coach)
    public int levelMaisAltoConhecido;

    //conheceu fem e mac, somente uma vez com isso aqui
    public bool[] mascConhecidos;
    public bool[] femConhecidos;

    //  salvar LEVELS dos numero_miners total
    public int[] numeroMinersTotal;

    //salva os duendes
    public int DuendesAparecidos;

    //salva as segurancas compradas
    public int ComprasSegurancas;

    public int[] levelsGods;

    //SALVA SE O CARA JA ESCOLHEU SEXO
    public bool escolheuSexo;

    //SALVA SE O CARA TA PASSANDO ATRAVES DAS GRLCFG
    public bool recriando;
    //SALVA O SEXO
    public bool sexoMasc;

    public int EsmeraldasTemp;
    /// <summary>
    /// 10% of the gold at save time. For example, 5000 gold stores 500.
    /// </summary>
    public double GoldTemp;

    public int PoweFever;

    //salva ao renascer os indices dos Gods anteriores
    public List<int> indicesGodsAnteriores;

    //  PODE MOSTRAR AD DE COMPRA
    public bool podeMostrarAdCompra;

    //  SE AVALIOU ATRAVES DO POP UP
    public bool avaliouApp;
    //  SE JA PASSOU O TEMPO DE AVALIAÇÃO
    public bool depoisAppRate;

    public int idNotificacao;

    /// <summary>
    /// Only written when podeMostrarAdCompra is true.
    /// </summary>
    public int[] IndicesComprasShop;

    public bool IdiomaPort;

    public bool[] Conquistas;

    public int ToquesTela;

    public int ConquistaMinersLiberados;

    public bool trocaSexoConquista;
    public int ConquistaPepitasColetadas;

}
