using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Xml.Serialization;
using System.Globalization;

public class Loja_Personagens : MonoBehaviour
{
    const int porcentagemCompra = 15;
    /// <summary>
    /// Static handle to the instance, assigned in Start so other scripts can reach the shop.
    /// </summary>
    public static Loja_Personagens lojaScript;
    public GameObject antiRayPOP;
    /// <summary>
    /// Index of the card whose video button is shown, or -1 when none is.
    /// </summary>
    public int indiceAd = -1;
    /// <summary>
    /// espacamentoRect widens the scroll content per extra card, and espacamentoCards moves each
    /// new card along x.
    /// </summary>
    public int espacamentoRect;
    public int espacamentoCards;
    public RectTransform rectScroll;
    public RectTransform painelInicialPos;
    public GameObject cardsPrefab;
    public Transform allCardsPai;
    GameStates gameStates;
    PersonagensContainer pc;
    GameController gameController;
    GameGlobals globals;
    CultureInfo ptBR;
    int numeroBotoes;
    public bool popUpAtivo;
    public ScrollRect scroll;
    Vector2 posRectFinal;
    /// <summary>
    /// Anchored position of the last card placed, so AddPlayerCard can put the next one
    /// espacamentoCards further along.
    /// </summary>
    Vector2 posPlayerCardFinal;
    public float espaco;
    public GameObject notificacaoNewPlayer;
    Button[] botoes = new Button[25];
    /// <summary>
    /// Cards by slot, filled in creation order. There are 25 slots, so no more than 25 cards can be
    /// registered.
    /// </summary>
    public GameObject[] todosCards = new GameObject[25];
    /// <summary>
    /// inicial and segundo tell OnEnable whether it is running for the first, second or a later
    /// time.
    /// </summary>
    public bool inicial;
    public bool segundo;
    public GameObject canvasFilho;
    public Image painel;
    UIBehaviour uiController;
    /// <summary>
    /// Character chosen for a video purchase, kept by AdCompraPlayer and read back through
    /// GetIndiceMiner.
    /// </summary>
    public int indiceMiner;


    /// <summary>
    /// The finds must happen before SpawnaCards, because AddInfoPlayer reads globals and builds
    /// cards from the list loaded here.
    /// </summary>
    void Start()
    {
        lojaScript = this;
        uiController = FindObjectOfType(typeof(UIBehaviour)) as UIBehaviour;
        globals = FindObjectOfType( typeof( GameGlobals ) ) as GameGlobals;
        gameController = FindObjectOfType(typeof(GameController)) as GameController;
        // Loads the character definitions from the XML path given by GameController.
        pc = PersonagensContainer.CarregarPersonagem(gameController.GetCaminhoXml());
        SpawnaCards();
        DesativaTodosAds();
        // The shop starts hidden. Deactivating also runs OnDisable, so every video button is
        // hidden as well.
        this.gameObject.SetActive(false);
    }

    void Update()
    {
        
    }

    /// <summary>
    /// The first call only sets inicial. The second draws a fresh video card. Later calls restore
    /// or redraw the card held in indiceAd.
    /// </summary>
    void OnEnable()
    {
        if (!inicial)
        {
            inicial = true;
        }
        else
        {
            if (!segundo)
            {
                segundo = true;
                if(PlayVideoZoneButton.adScript.CheckSeAlgumVideoDisponivelMineiro())
                {
                    if(PlayVideoZoneButton.adScript.vezesAssistidasMineiros < PlayVideoZoneButton.adScript.vezesPorHora)
                    {
                        int random = 0;
                        // Draws a card index below level minus 5. For example, level 8 gives
                        // Random.Range(0, 3), which is 0, 1 or 2.
                        if(GameController.controllerScript.GetLevelNewPlayer() >= 6)
                        {
                            random = Random.Range(0, GameController.controllerScript.GetLevelNewPlayer() - 5);
                        }
                        else
                        {
                            // Random.Range with int bounds excludes the maximum, so this is always
                            // 0, and AtivaAdIndice shows nothing for index 0.
                            random = Random.Range(0, 1);
                        }
                        DesativaTodosAds();
                        // AtivaAdIndice keeps the index only for a button it shows, so a later
                        // open draws again.
                        AtivaAdIndice(random);
                    }
                    else
                    {
                        // The hourly view limit has been reached, so no card is kept for the
                        // video.
                        indiceAd = -1;
                    }
                    
                    
                }
                
            }
            else
            {

                // A previously chosen index is kept until AtivaAdAleatorio finds no video to offer.
                if (PlayVideoZoneButton.adScript.CheckSeAlgumVideoDisponivelMineiro() || indiceAd >= 0)
                {
                    // A kept index is shown again after DesativaTodosAds clears every button, so
                    // only one button is visible.
                    if(indiceAd >= 0)
                    {
                        DesativaTodosAds();
                        AtivaAdIndice(indiceAd);
                    }
                    else if(PlayVideoZoneButton.adScript.CheckSeAlgumVideoDisponivelMineiro())
                    {
                        // No kept index, so a new card is drawn if a video can be shown now.
                        AtivaAdAleatorio();
                    }
                    else if(indiceAd < 0)
                    {
                        DesativaTodosAds();
                    }

                }
                else
                {
                    // No video and no kept index: clear the state and hide every button.
                    this.indiceAd = -1;
                    DesativaTodosAds();
                }
                
                
                
            }
            
        }
    }

    /// <summary>
    /// Every hide, whether from DesativaMenu, Start or AddPlayerCard, leaves no video button
    /// visible.
    /// </summary>
    void OnDisable()
    {
        DesativaTodosAds();
    }


    /// <summary>
    /// Builds the cards from the new-player level. Level 6 or more gives levels minus 4 cards;
    /// below 6 gives one card.
    /// </summary>
    public void SpawnaCards()
    {
        Vector3 vec = new Vector3(0, 0, 1);
        int levels = gameController.GetLevelNewPlayer();

        //Instancia um personagem container apenas para ter a lista desses personagens
        pc = PersonagensContainer.CarregarPersonagem(gameController.GetCaminhoXml());



        if (levels >= 6)
        {
            scroll.enabled = true;
            // The bound is inclusive. For example, level 7 runs i = 0, 1, 2 and builds three
            // cards.
            for (int i = 0; i <= (levels - 5); i++)
            {
                if (i != 0)
                { 
                    // Each card after the first adds espacamentoRect to the right edge of the
                    // scroll content, so the new card can be reached.
                    rectScroll.offsetMax += new Vector2(espacamentoRect, 0);
                }

                GameObject config;
                RectTransform rect;
                config = InstanciarPlayerCard();
                rect = config.GetComponent<RectTransform>();

                if (i == 0)
                {
                    // The first card keeps the prefab's position, and every later card sits
                    // espacamentoCards further right.
                    vec = rect.anchoredPosition;
                }
                else
                {
                    vec.x += espacamentoCards;
                }

                AddInfoPlayer(i, config);
                rect.anchoredPosition = vec;
                // Remembers the last position so AddPlayerCard can continue the row.
                posPlayerCardFinal = vec;
                
            }
        }
        else
        {
            scroll.enabled = true;
            GameObject personagemInicial;
            RectTransform rect;
            personagemInicial = InstanciarPlayerCard();
            rect = personagemInicial.GetComponent<RectTransform>();
            // numeroBotoes is 0 here, so AddInfoPlayer writes to this same slot again.
            todosCards[0] = personagemInicial.gameObject;
            posPlayerCardFinal = rect.anchoredPosition;



            // Only character 0 is filled in and wired below level 6.
            AddInfoPlayer(0, personagemInicial);     
        }
        
    }


    /// <summary>
    /// Opens the shop, which runs OnEnable. During the tutorial, opening at step 2 confirms that
    /// step.
    /// </summary>
    public void AtivaMenu()
    {
        this.gameObject.SetActive(true);
        if (GameController.controllerScript.tutorial)
        {
            
            if(TutorialManager.instance.indiceTutorial == 2)
            {
                TutorialManager.instance.ConfirmaTuto(2);
            }
           
            
        }
        else
        {
            // The first open with the flag unset only sets it, so the banner appears from the next
            // open onward.
            if (GameController.controllerScript.CheckifShowBanner)
            {
                ChartboostExample.bannerScript.MostraAdBanner();
                
            }
            else
            {
                GameController.controllerScript.CheckifShowBanner = true;
            }
            
            
        }
    }

    /// <summary>
    /// Closes the popups and hides the shop before the tutorial checks.
    /// </summary>
    public void DesativaMenu()
    {
        DesativaPoPUps();
        this.gameObject.SetActive(false);
        // Step 6 is confirmed as 6. Steps 2 to 5 report step 1 instead.
        if (GameController.controllerScript.tutorial)
        {
            if(TutorialManager.instance != null)
            {
                if (TutorialManager.instance.indiceTutorial == 6)
                {
                    TutorialManager.instance.ConfirmaTuto(6);
                }
                else if (TutorialManager.instance.indiceTutorial < 6 && TutorialManager.instance.indiceTutorial > 1)
                {
                    TutorialManager.instance.ConfirmaTuto(1);
                }
            }
            

            
        }

    }

    /// <summary>
    /// Buys the character at indice with gold. It checks pool space first, then the gold balance.
    /// On success it charges the player, records the purchase and raises the price. It then
    /// refreshes the card and delivers the miner.
    /// </summary>
    public void CompraGoldPlayer(int indice)
    {
        
        int numero_compras = globals.GetNumeroCompras(indice);
        double preco_do_player = globals.GetPrecoGoldPlayer(indice);

        // The character's 1-based number selects the scenario whose pool must have room.
        int cenario_que_esta = uiController.GetCenarioPermitido(false, indice+1);
        int numero_personagens_cenario_atual = globals.GetPlayersInPool(cenario_que_esta);

        //nesse if verifica se alguma pool disponível esta na posição para adicionar o novo player
        if (numero_personagens_cenario_atual < globals.GetNumeroPlayerPorPool())
        {
            // Gold is compared as a double, so an exact balance is enough. For example, 500 gold
            // buys a miner priced at 500.
            if (globals.GetGoldTotal() >= preco_do_player)
            {
                numero_compras++;
                globals.AddGold(-preco_do_player);
                globals.AddCompra(indice);
                // The price is read again after the increase, so the card shows the next
                // purchase's cost.
                globals.AumentaPrecoGoldPlayer(indice);
                preco_do_player = globals.GetPrecoGoldPlayer(indice);

                //Atualiza o Texto de preço em ouro
                Text textoCompras = todosCards[indice].transform.FindChild("Compras:").GetComponent<Text>();
                // The purchase count label follows the menu language.
                if (MenuBehaviour.menuScript.idiomaPort)
                {
                    textoCompras.text = "Compras: " + numero_compras;
                }
                else
                {
                    textoCompras.text = "Bought: " + numero_compras;
                }
                Text textoPreco = todosCards[indice].transform.FindChild("Gold_Comprar").GetComponentInChildren<Text>();
                // Writes the new price through SaveLoad's gold formatting.
                textoPreco.text = SaveLoad.saveLoadScript.ConverteTexto(preco_do_player, true);
                //Atualiza o Texto de preço em ouro

                //Verificação do Tuto
                if (GameController.controllerScript.tutorial)
                {
                    // Any gold purchase during the tutorial confirms step 4.
                    TutorialManager.instance.ConfirmaTuto(4);
                }
                //Verificação do Tuto
                this.gameController.EntregaMiner(indice, false);

                //Evento de compra de Analytics

                if(UnityAnalytics.instance != null)
                {
                    UnityAnalytics.instance.AddEventoCompraMineiros(indice + 1, "Ouro"); 
                }
                //Evento de compra de Analytics

            }
            else
            {
                //Código para caso ele não tenha dinheiro

                AtivaPOPUPSemGold(true, true);
                
                //Código para caso ele não tenha dinheiro
            }

        }
        else
        {
            //Codigo em caso de não ter mais espaço para adicionar players

            AtivaPoPUPSemEspaco(true);

            //Codigo em caso de não ter mais espaço para adicionar players
        }
        // Saves after every attempt, including a failed one, unless a load is in progress.
        if (!GameGlobals.globalScript.loading)
        {
            SaveLoad.saveLoadScript.Save();
        }
        
    }

    /// <summary>
    /// Buys with emeralds at the valor_diamantes price from the character list. The price does not
    /// rise here, so only the purchase count on the card changes.
    /// </summary>
    public void CompraEsmeraldaPLayer(int indice)
    {

        int numero_compras = globals.GetNumeroCompras(indice);
        int esmeraldas_jogador = globals.GetEsmeraldasTotal();
        // Read from the character list, not from globals.
        int valor_diamantes = pc.listaPersonagens[indice].valor_diamantes;

        int cenario_que_esta = uiController.GetCenarioPermitido(false, indice + 1);
        int numero_personagens_cenario_atual = globals.GetPlayersInPool(cenario_que_esta);

        //nesse if verifica se alguma pool disponível esta na posição para adicionar o novo player
        if (numero_personagens_cenario_atual < globals.GetNumeroPlayerPorPool())
        {
            if (esmeraldas_jogador >= valor_diamantes)
            {
                // Records the purchase before taking the emeralds. Both happen only when the
                // balance covers the price.
                globals.AddCompra(indice);
                numero_compras++;
                globals.AddEsmeraldas(-valor_diamantes);

                //Atualiza o Texto de Número de Compras em diamante

                Text textoCompras = todosCards[indice].transform.FindChild("Compras:").GetComponent<Text>();
                if (MenuBehaviour.menuScript.idiomaPort)
                {
                    textoCompras.text = "Compras: " + numero_compras;
                }
                else
                {
                    textoCompras.text = "Bought: " + numero_compras;
                }
                
                //Atualiza o Texto  de Número de Compras em diamante



                this.gameController.EntregaMiner(indice, false);

                //Evento de compra de Analytics
                if (UnityAnalytics.instance != null)
                {
                    UnityAnalytics.instance.AddEventoCompraMineiros(indice + 1, "Esmeralda"); 
                }
                //Evento de compra de Analytics
            }
            else
            {
                //Código para caso ele não tenha dinheiro

                AtivaPOPUPSemGold(true,false);
                
                //Código para caso ele não tenha dinheiro
            }

        }
        else
        {
            //Codigo em caso de não ter mais espaço para adicionar players

            AtivaPoPUPSemEspaco(true);

            //Codigo em caso de não ter mais espaço para adicionar players
        }

        if (!GameGlobals.globalScript.loading)
        {
            SaveLoad.saveLoadScript.Save();
        }
        
    }

    /// <summary>
    /// Starts a video purchase of the character at indice. It needs a connection and pool space.
    /// The miner is not delivered here.
    /// </summary>
    public void AdCompraPlayer(int indice)
    {
        // Kept first, so GetIndiceMiner returns this character even when the checks below fail.
        indiceMiner = indice;
        
        if (GameController.HasConnection())
        {
            int cenario_que_esta = uiController.GetCenarioPermitido(false, indice + 1);
            int numero_personagens_cenario_atual = globals.GetPlayersInPool(cenario_que_esta);

            //nesse if verifica se alguma pool disponível esta na posição para adicionar o novo player
            if (numero_personagens_cenario_atual < globals.GetNumeroPlayerPorPool())
            {
                //Ad assistido checa se tem ad assistido quando retorna a função

                if (PlayVideoZoneButton.adScript.CheckSeAlgumVideoDisponivelMineiro())
                {

                    // An empty answer falls back to the "Unity" zone, so a video is still
                    // requested.
                    string temp = PlayVideoZoneButton.adScript.CheckQualVideoDisponivelMineiro();
                    if(temp != string.Empty)
                    {
                        PlayVideoZoneButton.adScript.MostrarAdEspecificoMineiro(temp);
                    }
                    else
                    {
                        temp = "Unity";
                        PlayVideoZoneButton.adScript.MostrarAdEspecificoMineiro(temp);
                    }

                    
                    

                }
                else
                {
                    // No video is ready, so the offer is withdrawn from every card.
                    this.indiceAd = -1;
                    
                    DesativaTodosAds();
                    
                }


                //Ad assistido checa se tem ad assistido quando retorna a função
            }
            else
            {

                //Codigo em caso de não ter mais espaço para adicionar players

                AtivaPoPUPSemEspaco(true);

                //Codigo em caso de não ter mais espaço para adicionar players
            }
        }
        else
        {
            // With no connection, the general error popup is shown.
            POPUPManager.instance.AtivaPopUpOpsGeral(true);
        }
       
        
    }

    /// <summary>
    /// Passing false to the two popup methods only clears popUpAtivo. They do not call
    /// POPUPManager.
    /// </summary>
    public void DesativaPoPUps()
    {
        antiRayPOP.SetActive(false);
        AtivaPoPUPSemEspaco(false);
        AtivaPOPUPSemGold(false, true);
    }

    /// <summary>
    /// gold chooses the gold or emerald version of the not-enough-funds popup. popUpAtivo mirrors
    /// ativar.
    /// </summary>
    public void AtivaPOPUPSemGold(bool ativar, bool gold)
    {
        if (ativar == true)
        {
            POPUPManager.instance.AtivaPopUpSemFundos(gold);
        }
        popUpAtivo = ativar;
    }

    /// <summary>
    /// Shows the no-room popup when temp is true. In either case popUpAtivo records temp.
    /// </summary>
    public void AtivaPoPUPSemEspaco(bool temp)
    {
        
        if (temp == true)
        {
            POPUPManager.instance.AtivarPopUpSemEspaco();
        }
        
        popUpAtivo = temp;
    }

    public void AddInfoPlayer(int i, GameObject card)
    {
        if (i < pc.listaPersonagens.Count)
        {
            // Children are found by exact name, so the card prefab must keep these names.
            Text nome = card.transform.FindChild("Nome").gameObject.GetComponent<Text>();
            nome.text = pc.listaPersonagens[i].nome;

            Image sprite_miner = card.transform.FindChild("Imagem_Personagem").gameObject.GetComponent<Image>();
            // The sprite is loaded from Resources by the path stored for the character.
            sprite_miner.sprite = Resources.Load<Sprite>(pc.listaPersonagens[i].caminho_Sprite);

            Text gps = card.transform.FindChild("Produz: GPS").gameObject.GetComponent<Text>();

            Text compras = card.transform.FindChild("Compras:").gameObject.GetComponent<Text>();

            Button comprarGold = card.transform.FindChild("Gold_Comprar").gameObject.GetComponent<Button>();

            Button comprarEsmeralda = card.transform.FindChild("Esmeralda_Comprar").gameObject.GetComponent<Button>();

            Button comprarAds = card.transform.FindChild("Ads").gameObject.GetComponent<Button>();

            Text textoEsmeralda = comprarEsmeralda.GetComponentInChildren<Text>();

            Text textoGold = comprarGold.gameObject.GetComponentInChildren<Text>();

            double precoGold = globals.GetPrecoGoldPlayer(i);

            float precoEsmeralda = globals.GetPrecoEsmeraldaPlayer(i);

            // Each card's buttons capture their own index, so a click buys the character shown on
            // that card.
            int tempI = i;

            // Each call adds new listeners. Each click plays a sound and then runs the purchase.
            comprarGold.onClick.AddListener(() => { TocaSomClique(); CompraGoldPlayer(tempI); });

            comprarEsmeralda.onClick.AddListener(() => { TocaSomClique(); CompraEsmeraldaPLayer(tempI); });

            comprarAds.onClick.AddListener(() => { TocaSomClique();AdCompraPlayer(tempI); });

            // The slot follows call order, not i. Cards line up with character indices only when
            // they are added in order from 0.
            todosCards[numeroBotoes] = card.gameObject;
            numeroBotoes++;
            textoGold.text = SaveLoad.saveLoadScript.ConverteTexto(precoGold, true);
            // The emerald price is truncated to an int before it is formatted.
            textoEsmeralda.text = SaveLoad.saveLoadScript.EscreveEsmeralda((int)precoEsmeralda);

            if (MenuBehaviour.menuScript.idiomaPort)
            {
                gps.text = "Produz: " + SaveLoad.saveLoadScript.ConverteTexto((double)pc.listaPersonagens[i].GPS, true) + " Ouros/seg.";
                compras.text = "Compras: " + globals.GetNumeroCompras(i);
            }
            else
            {
                gps.text = "Collects: " + SaveLoad.saveLoadScript.ConverteTexto((double)pc.listaPersonagens[i].GPS, true) + " Golds/sec.";
                compras.text = "Bought: " + globals.GetNumeroCompras(i);
            }
              
            
        }
    }

    /// <summary>
    /// Adds a card for a newly reached character at the end of the row. The shop is activated for
    /// the build and hidden again afterwards. That runs OnEnable and then OnDisable, so all video
    /// buttons end up hidden.
    /// </summary>
    public void AddPlayerCard(int indice)
    {
        this.gameObject.SetActive(true);
        // Uses layer 10 during the build and sets 5 again afterwards.
        this.gameObject.layer = 10;
        scroll.enabled = true;
        rectScroll.offsetMax += new Vector2(espacamentoRect, 0);

        GameObject novaCard = InstanciarPlayerCard();
        RectTransform rect = novaCard.GetComponent<RectTransform>();

        // Keeps the previous card's y and moves espacamentoCards to the right.
        Vector2 vec = new Vector2(posPlayerCardFinal.x + (espacamentoCards), posPlayerCardFinal.y);

        AddInfoPlayer(indice, novaCard);

        rect.anchoredPosition = vec;
        posPlayerCardFinal = vec;

        this.gameObject.layer = 5;
        this.gameObject.SetActive(false);

        // The new-player notification is raised only when the player is not already in the
        // character shop.
        if (gameController.GetGameState() != GameStates.LOJA_PERSONAGENS)
        {
            SetNotificacaoPlayer(true);
        }

    }

    /// <summary>
    /// SetParent with false keeps the prefab's local layout under allCardsPai instead of its world
    /// position.
    /// </summary>
    public GameObject InstanciarPlayerCard()
    {
        GameObject novaCard = Instantiate(cardsPrefab) as GameObject;
        novaCard.transform.SetParent(allCardsPai, false);

        return novaCard;
    }

    /// <summary>
    /// Destroys every card and rebuilds the shop. The scroll width is restored from
    /// painelInicialPos, and the slot counter and array are emptied first so SpawnaCards fills them
    /// from 0. All the work happens before the single yield.
    /// </summary>
    public IEnumerator ResetCards()
    {
        for (int i = 0; i < todosCards.Length; i++)
        {
            Destroy(todosCards[i]);
        }

        rectScroll.offsetMax = painelInicialPos.offsetMax;
        numeroBotoes = 0;
        todosCards = new GameObject[25];
        



        SpawnaCards();
        yield return null;
    }

    public void ResetCardsCaller()
    {
        StartCoroutine(ResetCards());
    }

    public void EncontraVariaveis()
    {
        
    }

    /// <summary>
    /// Reports whether the new-player badge is currently shown.
    /// </summary>
    public bool GetNotificacaoBool()
    {
        if(notificacaoNewPlayer.gameObject.activeSelf)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void SetNotificacaoPlayer(bool temp)
    {
        notificacaoNewPlayer.gameObject.SetActive(temp);
    }

    public int GetIndiceMiner()
    {
        return indiceMiner;
    }

    public void SetIndiceMiner(int temp)
    {
        this.indiceMiner = temp;
    }

    /// <summary>
    /// Hides the Ads button on every registered card and skips empty slots.
    /// </summary>
    public void DesativaTodosAds()
    {

        for(int i = 0;i < todosCards.Length; i++)
        {
            if(todosCards[i] != null)
            {
                Button comprarAds = todosCards[i].transform.FindChild("Ads").gameObject.GetComponent<Button>();
                comprarAds.gameObject.SetActive(false);

            }
        }

    }

    /// <summary>
    /// Shows the video button on the card at indice and keeps that index. Only indices above 0 take
    /// effect. During the tutorial, every button is hidden.
    /// </summary>
    public void AtivaAdIndice(int indice)
    {
        if(!GameController.controllerScript.tutorial)
        {

            if(indice > 0)
            {
                if(CheckIfAdAberto())
                {
                    DesativaTodosAds();
                }
                this.indiceAd = indice;
                // If the slot is empty or past the 25 slots, the lookup throws. The catch then
                // drops the index and hides every button.
                try
                {
                    Button comprarAds = todosCards[indice].transform.FindChild("Ads").gameObject.GetComponent<Button>();
                    comprarAds.gameObject.SetActive(true);
                }
                catch
                {
                    this.indiceAd = -1;
                    DesativaTodosAds();
                }



            }

        }
        else
        {
            DesativaTodosAds();
        }
    }

    /// <summary>
    /// Returns false as soon as any registered card shows its Ads button, and true when none does.
    /// </summary>
    public bool CheckIfAdAberto()
    {
        for (int i = 0; i < todosCards.Length; i ++ )
        {
            
            if (todosCards[i] != null)
            {
                Button comprarAds = todosCards[i].transform.FindChild("Ads").gameObject.GetComponent<Button>();
                if(comprarAds.gameObject.activeSelf)
                {
                    return false;
                }
                
            }

        }
        return true;
    }

    /// <summary>
    /// Returns a whole number from 0 to 99.
    /// </summary>
    public int GetRandomProp()
    {
        int random = Random.Range(0, 100);
        return random;
    }

    /// <summary>
    /// Draws a new video card. It first clears every button and the kept index, and continues only
    /// if a video is ready now and podeAssistir allows it.
    /// </summary>
    public void AtivaAdAleatorio()
    {

            
            DesativaTodosAds();
            this.indiceAd = -1;

            bool botao = PlayVideoZoneButton.adScript.podeAssistir;
           if(PlayVideoZoneButton.adScript.CheckVideoDisponivelAgora() && botao)
           {


            // Counts the filled slots, which gives the range for the early-level draw.
            int tamanhoArray = 0;

            for (int i = 0; i < todosCards.Length; i++)
            {

                if (todosCards[i] != null)
                {
                    tamanhoArray += 1;
                }

            }

            // For example, level 12 gives levelPlayerBrand 7.
            int levelPlayerBrand = (GameController.controllerScript.GetLevelNewPlayer() - 5);

            //Garante que ele sempre vai conseguir pegar o  personagem tutorial

            if (todosCards[5] == null && levelPlayerBrand < 6)
            {
                // While slot 5 is empty and levelPlayerBrand is below 6, any built card can be
                // drawn.
                int randomInd = Random.Range(0, tamanhoArray);
                AtivaAdIndice(randomInd);
            }
            else
            {
                // A value from 0 to 100. The 66 values from 35 upward favour the five most recent
                // characters, about 65% of draws.
                int maiorTres = Random.Range(0, 101);
                if (maiorTres >= 35)
                {
                    // With a negative start this can return a negative index, which AtivaAdIndice
                    // ignores. indiceAd is only set inside AtivaAdIndice, for a button it shows.
                    int randomInd = Random.Range(levelPlayerBrand - 5, levelPlayerBrand);
                    AtivaAdIndice(randomInd);
                }
                else if (maiorTres >= 0 && maiorTres < 35)
                {
                    // The remaining 35 values pick an older card. For example, levelPlayerBrand 10
                    // draws from 0 to 4.
                    int randomInd = Random.Range(0, (levelPlayerBrand - 5));
                    AtivaAdIndice(randomInd);
                }
            }
            
            }
    }

    public void AtivaScrollTutorial()
    {
        scroll.enabled = true;
    }

    public void DesativaScrollTutorial()
    {
        scroll.enabled = false;
    }


    /// <summary>
    /// While tempo is true, the emerald button on the first card cannot be pressed.
    /// </summary>
    public void DesativaBotaoEsmeraldaTutorial(bool tempo)
    {
        
            Button compraBrilhante = todosCards[0].transform.Find("Esmeralda_Comprar").gameObject.GetComponent<Button>();

            compraBrilhante.interactable = !tempo;
        
        
    }

    /// <summary>
    /// While tempo is true, the gold button on the first card cannot be pressed.
    /// </summary>
    public void DesativaBotaoComprarGoldTutorial(bool tempo)
    {

        
            Button compraBrilhante = todosCards[0].transform.Find("Gold_Comprar").gameObject.GetComponent<Button>();

            compraBrilhante.interactable = !tempo;

        
    }

    public void TocaSomClique()
    {
        SoundsBehaviour.instance.PlaySomClickIcon();
    }
}
