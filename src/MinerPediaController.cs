/*
 * Builds and drives a browsable catalogue of characters. It shows a grid of clickable cards filled
 * first from the male list, then the female list, then up to five god sprites, each tinted by
 * whether the player has met it. Start sets the static handle, loads the two character containers
 * for the current language, spawns the cards and runs AtualizaPlayers, which reloads sprites
 * through CarregaLista and fills conhecidos. Clicking a card opens a detail panel through
 * AbreDetalhesPlayer, and TrocaMinerAtual steps indiceAtual and redraws through AtualizarPlayer.
 * FecharSecundario closes the panel and clears secundarioAtivo so another card can open.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.Analytics;

public class MinerPediaController : MonoBehaviour {

    /// <summary>
    /// Static handle assigned in Start.
    /// </summary>
    public static MinerPediaController minerPediaScript;

    /// <summary>
    /// Tints for met (_branca) and unmet (_preta) cards on the grid. The top strip uses Color.white
    /// and Color.black instead, except near the ends.
    /// </summary>
    public Color _branca, _preta;

    /// <summary>
    /// One Image per spawned card, indexed by catalogue position. The top strip reads back each
    /// card's sprite and colour.
    /// </summary>
    Image[] todosPlayers;

    PersonagensContainer pcMasc, pcFem;

    public GameObject cardPadrao, paiIndividual;

    /// <summary>
    /// Cards per row: every colunas-th card starts a new row.
    /// </summary>
    public int colunas = 4;

    public float espacamentoX, espacamentoY, escala;

    public Transform posInicial, allMiners;

    bool inicial = true;

    Vector3 startPosPai;

    public GameObject[] setas;

    /// <summary>
    /// numeroPlayers sizes the grid and both arrays, and indiceAtual is the card shown in the
    /// detail panel.
    /// </summary>
    public int indiceAtual, numeroPlayers = 53;

    public bool[] conhecidos;

    public Image atual;

    /// <summary>
    /// Neighbour images before and after the current card, with slot 0 nearest to it.
    /// </summary>
    public Image[] passado = new Image[2];
    public Image[] futuro = new Image[2];

    public Animator _animAtual;

    /// <summary>
    /// True while the detail panel is open, and it stops AbreDetalhesPlayer from reopening it.
    /// </summary>
    public bool secundarioAtivo;

    public GameObject antiRayPopUP;

    /// <summary>
    /// Unity runs the first OnEnable before Start, so startPosPai already holds the grid's scene
    /// position when the cards are spawned.
    /// </summary>
    void Start()
    {
        minerPediaScript = this;
        if(MenuBehaviour.menuScript.idiomaPort)
        {
            // Portuguese or English XML, chosen by the menu's language flag.
            pcMasc = PersonagensContainer.CarregarPersonagem("Personagens/XML/XML_Personagens_Masc");
            pcFem = PersonagensContainer.CarregarPersonagem("Personagens/XML/XML_Personagens_Fem");
        }
        else
        {
            pcMasc = PersonagensContainer.CarregarPersonagem("Personagens/XML/XML_Personagens_Masc_ING");
            pcFem = PersonagensContainer.CarregarPersonagem("Personagens/XML/XML_Personagens_Fem_ING");
        }
        SpawnaCardsPos();
        AtualizaPlayers();
    }

    /// <summary>
    /// Swaps the two cached containers to the given language without touching the grid. Card
    /// sprites change only on the next AtualizaPlayers.
    /// </summary>
    public void RecarregaPCS(bool _port)
    {
        if(_port)
        {
            pcMasc = PersonagensContainer.CarregarPersonagem("Personagens/XML/XML_Personagens_Masc");
            pcFem = PersonagensContainer.CarregarPersonagem("Personagens/XML/XML_Personagens_Fem");
        }
        else
        {
            pcMasc = PersonagensContainer.CarregarPersonagem("Personagens/XML/XML_Personagens_Masc_ING");
            pcFem = PersonagensContainer.CarregarPersonagem("Personagens/XML/XML_Personagens_Fem_ING");
        }
    }

    void OnEnable()
    {
        // Later enables scroll the grid back to where it started and refresh sprites and met
        // state.
        if(!inicial)
        {
            allMiners.localPosition = startPosPai;
            AtualizaPlayers();
        }
        else
        {
            // The first enable keeps the grid's starting position for the later ones.
            startPosPai = allMiners.localPosition;
            inicial = false;
        }
    }

    /// <summary>
    /// Lays cards out row by row. With colunas = 4, card 0 sits at posInicial and cards 1 to 3 step
    /// right by espacamentoX. Card 4 returns to posInicial's x and moves by espacamentoY, and so
    /// on. Calling it again adds another full set of cards and replaces both arrays.
    /// </summary>
    public void SpawnaCardsPos()
    {
        todosPlayers = new Image[numeroPlayers];
        conhecidos = new bool[todosPlayers.Length];

        float x = posInicial.localPosition.x, y = posInicial.localPosition.y;
        for(int i = 0; i < numeroPlayers; i++)
        {
            GameObject pai = Instantiate(cardPadrao) as GameObject;
            pai.transform.SetParent(allMiners);
            Button but = pai.GetComponent<Button>();
            // A per-iteration copy, so each listener opens its own index. Capturing i directly
            // would give every button the loop's final value, because a for loop shares one
            // variable.
            int tempI = i;
            but.onClick.AddListener(() => AbreDetalhesPlayer(tempI));

            if(i == 0)
                pai.transform.localPosition = posInicial.localPosition;
            else
            {
                if(i % colunas == 0)
                {
                    y += espacamentoY;
                    x = posInicial.localPosition.x;
                }
                else
                    x += espacamentoX;

                pai.transform.localPosition = new Vector2(x, y);
            }

            // This Image is what CarregaLista and AtualizaPlayers later change.
            Image img = pai.GetComponent<Image>();
            todosPlayers[i] = img;
            
            pai.transform.localScale = new Vector3(escala, escala, escala);
            pai.SetActive(true);
        }
    }

    /// <summary>
    /// Fills card sprites by position. Index i below the male count takes male entry i, the
    /// following cards take female entries in order, and up to five more take the sprites of
    /// GameController's god prefabs. With 20 male and 20 female entries, card 25 shows female 5 and
    /// card 42 shows god 2. Cards past those keep the prefab's sprite.
    /// </summary>
    public void CarregaLista()
    {
        int femCheck = 0, godCheck = 0;
        for(int i = 0; i < todosPlayers.Length; i++)
        {
            if(i < pcMasc.listaPersonagens.Count)
            {
                todosPlayers[i].sprite = CarregaSprite(pcMasc.listaPersonagens[i].caminho_Sprite);
            }
            else if(femCheck < pcFem.listaPersonagens.Count)
            {
                todosPlayers[i].sprite = CarregaSprite(pcFem.listaPersonagens[femCheck].caminho_Sprite);
                femCheck++;
            }
            else if(godCheck < 5)
            {
                todosPlayers[i].sprite = GameController.controllerScript.godsPrefab[godCheck].GetComponent<SpriteRenderer>().sprite;
                godCheck++;
            }
        }
    }

    /// <summary>
    /// Refreshes sprites, then tints each card _branca or _preta and records the same flag in
    /// conhecidos. Male cards read _statusMascConhecidos[i], and female cards read
    /// _statusFemConhecidos through a counter starting at 0.
    /// </summary>
    public void AtualizaPlayers()
    {
        int _minerCheckFem = 0;
        CarregaLista();

        bool[] _conhecidosMasc = MenuBehaviour.menuScript._statusMascConhecidos;
        bool[] _conhecidosFem = MenuBehaviour.menuScript._statusFemConhecidos;
        for(int i = 0; i < todosPlayers.Length; i++)
        {
            var _conhecido = false;
            if(i < pcMasc.listaPersonagens.Count)
            {
                if(_conhecidosMasc[i])
                {
                    _conhecido = true;
                    todosPlayers[i].color = _branca;
                }
                else
                {
                    _conhecido = false;
                    todosPlayers[i].color = _preta;
                }
            }
            else if((i - pcMasc.listaPersonagens.Count) < pcFem.listaPersonagens.Count)
            {
                if(_conhecidosFem[_minerCheckFem])
                {
                    _conhecido = true;
                    todosPlayers[i].color = _branca;
                }
                else
                {
                    _conhecido = false;
                    todosPlayers[i].color = _preta;
                }
                _minerCheckFem++;
            }
            else
            {
                // The god index is fixed at i minus 48, not derived from the list counts: card 50
                // asks about god 2.
                var _indice = i - 48;
                if(GameController.controllerScript.CheckIfIndiceGodJaExistiu(_indice))
                {
                    _conhecido = true;
                    todosPlayers[i].color = _branca;
                }
                else
                {
                    _conhecido = false;
                    todosPlayers[i].color = _preta;
                }
            }

            conhecidos[i] = _conhecido;
        }
    }

    /// <summary>
    /// Returns whatever Resources.Load gives for the path. A missing asset yields null, which
    /// leaves the card without a sprite.
    /// </summary>
    public Sprite CarregaSprite(string caminho)
    {
        return Resources.Load<Sprite>(caminho);
    }
    
    public void TocaSomClique()
    {
        SoundsBehaviour.instance.PlaySomClickIcon();
    }

    /// <summary>
    /// Opens the detail panel for a clicked card and ignores clicks while one is already open. It
    /// sets indiceAtual before AtivaSetas and AtualizaImagensTop, which both read it. It then
    /// reloads the matching XML for the current language and passes the entry to the panel's
    /// StructPlayerMinerpedia, while gods get only the index.
    /// </summary>
    public void AbreDetalhesPlayer(int _player)
    {
        if(!secundarioAtivo)
        {

            TocaSomClique();
            
            secundarioAtivo = true;
            indiceAtual = _player;
            paiIndividual.SetActive(true);
            antiRayPopUP.SetActive(true);
            AtivaSetas(_player);
            AtualizaImagensTop();
            var _pc = default(PersonagensContainer);
            var _indiceFem = 0;
            var _masc = true;
            var _isGod = false;

            StructPlayerMinerpedia _sm = paiIndividual.GetComponent<StructPlayerMinerpedia>();

            // Same index split as CarregaLista. Male entries use the card index directly, and
            // female entries use the offset past the male count.
            if(_player < pcMasc.listaPersonagens.Count)
            {
                _masc = true;
                // The container is read again from Resources rather than taken from pcMasc, so the
                // entry follows idiomaPort at the moment of the click.
                if(MenuBehaviour.menuScript.idiomaPort)
                    _pc = PersonagensContainer.CarregarPersonagem("Personagens/XML/XML_Personagens_Masc");
                else
                    _pc = PersonagensContainer.CarregarPersonagem("Personagens/XML/XML_Personagens_Masc_ING");
            }
            else if((_player - pcMasc.listaPersonagens.Count) < pcFem.listaPersonagens.Count)
            {
                _masc = false;
                _indiceFem = _player - pcMasc.listaPersonagens.Count;
                if(MenuBehaviour.menuScript.idiomaPort)
                    _pc = PersonagensContainer.CarregarPersonagem("Personagens/XML/XML_Personagens_Fem");
                else
                    _pc = PersonagensContainer.CarregarPersonagem("Personagens/XML/XML_Personagens_Fem_ING");
            }
            else
            {
                _isGod = true;
            }

            if(!_isGod)
            {
                if(_sm != null)
                {
                    if(_masc)
                        _sm.AtualizaCard(_player, _pc.listaPersonagens[_player], _masc);
                    else
                        _sm.AtualizaCard(_player, _pc.listaPersonagens[_indiceFem], _masc);
                }
            }
            else
                _sm.AtualizaCard(_player);
        }
    }

    /// <summary>
    /// Draws the current card and up to passado.Length cards before and futuro.Length cards after
    /// it. All neighbour slots are hidden first, so slots with no card stay hidden.
    /// </summary>
    public void AtualizaImagensTop()
    {
        atual.sprite = todosPlayers[indiceAtual].sprite;

        for(int i = 0; i < passado.Length; i++)
            passado[i].gameObject.SetActive(false);

        for(int i = 0; i < futuro.Length; i++)
            futuro[i].gameObject.SetActive(false);

        // Enough cards precede, so passado[i] shows card indiceAtual-(i+1). With two slots and
        // indiceAtual 5, passado[0] shows card 4 and passado[1] shows card 3. At index 0 every
        // passado slot stays hidden.
        if((indiceAtual - passado.Length) >= 0)
        {
            for(int i = 0; i < passado.Length; i++)
            {
                passado[i].gameObject.SetActive(true);
                passado[i].sprite = todosPlayers[indiceAtual - (i + 1)].sprite;
                if(conhecidos[indiceAtual - (i + 1)])
                    passado[i].color = Color.white;
                else
                    passado[i].color = Color.black;
            }
        }

        else if(indiceAtual != 0)
            {
                // Near the start, colours are copied from the grid cards, as at the far end.
                if(indiceAtual == 1)
                {
                    // Only the slot nearest the current card gets a card here.
                    passado[0].gameObject.SetActive(true);
                    passado[0].sprite = todosPlayers[0].sprite;
                    passado[0].color = todosPlayers[0].color;
                }

                else if(indiceAtual == 2)
            {
                passado[0].gameObject.SetActive(true);
                passado[0].sprite = todosPlayers[1].sprite;
                passado[0].color = todosPlayers[1].color;
                passado[1].gameObject.SetActive(true);
                passado[1].sprite = todosPlayers[0].sprite;
                passado[1].color = todosPlayers[0].color;
            }

            else if(indiceAtual == 3)
            {
                passado[0].gameObject.SetActive(true);
                passado[0].sprite = todosPlayers[2].sprite;
                passado[0].color = todosPlayers[2].color;
                passado[1].gameObject.SetActive(true);
                passado[1].sprite = todosPlayers[1].sprite;
                passado[1].color = todosPlayers[1].color;
                passado[2].gameObject.SetActive(true);
                passado[2].sprite = todosPlayers[0].sprite;
                passado[2].color = todosPlayers[0].color;
            }
        }

        // Enough cards follow. With 53 cards and two slots, indiceAtual 50 fills futuro with cards
        // 51 and 52. Index 51 falls to the cases below, and 52 leaves all slots hidden.
        if((indiceAtual + futuro.Length) <= (todosPlayers.Length - 1))
        {
            for(int i = 0; i < futuro.Length; i++)
            {
                futuro[i].gameObject.SetActive(true);
                futuro[i].sprite = todosPlayers[indiceAtual + (i + 1)].sprite;
                if(conhecidos[indiceAtual + (i + 1)])
                    futuro[i].color = Color.white;
                else
                    futuro[i].color = Color.black;
            }
        }

        else if(indiceAtual != (numeroPlayers - 1))
            {
                if(indiceAtual == (numeroPlayers - 2))
            {
                // One card is left, so futuro[0] shows the last card.
                futuro[0].gameObject.SetActive(true);
                futuro[0].sprite = todosPlayers[numeroPlayers - 1].sprite;
                futuro[0].color = todosPlayers[(todosPlayers.Length - 1)].color;
            }

            else if(indiceAtual == (numeroPlayers - 3))
            {
                futuro[0].gameObject.SetActive(true);
                futuro[0].sprite = todosPlayers[numeroPlayers - 2].sprite;
                futuro[0].color = todosPlayers[numeroPlayers - 2].color;
                futuro[1].gameObject.SetActive(true);
                futuro[1].sprite = todosPlayers[numeroPlayers - 1].sprite;
                futuro[1].color = todosPlayers[numeroPlayers - 1].color;
            }

            else if(indiceAtual == (numeroPlayers - 4))
            {
                futuro[0].gameObject.SetActive(true);
                futuro[0].sprite = todosPlayers[numeroPlayers - 3].sprite;
                futuro[0].color = todosPlayers[numeroPlayers - 3].color;
                futuro[1].gameObject.SetActive(true);
                futuro[1].sprite = todosPlayers[numeroPlayers - 2].sprite;
                futuro[1].color = todosPlayers[numeroPlayers - 2].color;
                futuro[2].gameObject.SetActive(true);
                futuro[2].sprite = todosPlayers[numeroPlayers - 1].sprite;
                futuro[2].color = todosPlayers[numeroPlayers - 1].color;
            }
        }
    }

    /// <summary>
    /// Shows both arrows, then hides setas[0] on the first card and setas[1] on the last. It reads
    /// indiceAtual, so callers set that field first.
    /// </summary>
    public void AtivaSetas(int _player)
    {
        for(int i = 0; i < setas.Length; i++)
            setas[i].SetActive(true);
        
        if(indiceAtual == 0)
        {
            setas[0].SetActive(false);
        }
        else if(indiceAtual == todosPlayers.Length - 1)
        {
            setas[1].SetActive(false);
        }

    }

    /// <summary>
    /// Clearing secundarioAtivo lets the next card click open the panel again, and indiceAtual
    /// returns to 0.
    /// </summary>
    public void FecharSecundario()
    {
        secundarioAtivo = false;
        indiceAtual = 0;

        paiIndividual.SetActive(false);
        antiRayPopUP.SetActive(false);
    }

    /// <summary>
    /// Steps one card right or left and redraws via AtualizarPlayer, which already calls
    /// AtivaSetas. The second call sets the same arrow state again.
    /// </summary>
    public void TrocaMinerAtual(bool _direita)
    {
        if(_direita)
            indiceAtual += 1;
        else
            indiceAtual -= 1;

        AtualizarPlayer(indiceAtual);
        AtivaSetas(indiceAtual);
    }

    /// <summary>
    /// Redraws the open panel for any index without the secundarioAtivo guard or the click sound.
    /// Otherwise it follows the same steps and XML lookup as AbreDetalhesPlayer.
    /// </summary>
    public void AtualizarPlayer(int _player)
    {
        secundarioAtivo = true;
        indiceAtual = _player;
        atual.sprite = todosPlayers[indiceAtual].sprite;

        paiIndividual.SetActive(true);
        antiRayPopUP.SetActive(true);
        AtivaSetas(_player);
        AtualizaImagensTop();

        StructPlayerMinerpedia _sm = paiIndividual.GetComponent<StructPlayerMinerpedia>();
        var _pc = default(PersonagensContainer);
        var _indiceFem = 0;
        var _masc = true;
        var _isGod = false;
         // Each call shifts every neighbour image right by 0.000001 world units. The shift adds up
         // over repeated calls and is not undone here.
         Vector3 new_God = new Vector3(0.000001f, 0f);

        for(int i = 0; i < passado.Length; i++)
            passado[i].transform.position += new_God;

        for(int i = 0; i < futuro.Length; i++)
            futuro[i].transform.position += new_God;


        if(_player < pcMasc.listaPersonagens.Count)
        {
            _masc = true;
            if(MenuBehaviour.menuScript.idiomaPort)
                _pc = PersonagensContainer.CarregarPersonagem("Personagens/XML/XML_Personagens_Masc");
            else
                _pc = PersonagensContainer.CarregarPersonagem("Personagens/XML/XML_Personagens_Masc_ING");
        }
        else if((_player - pcMasc.listaPersonagens.Count) < pcFem.listaPersonagens.Count)
        {
            _masc = false;
            _indiceFem = _player - pcMasc.listaPersonagens.Count;
            if(MenuBehaviour.menuScript.idiomaPort)
                _pc = PersonagensContainer.CarregarPersonagem("Personagens/XML/XML_Personagens_Fem");
            else
                _pc = PersonagensContainer.CarregarPersonagem("Personagens/XML/XML_Personagens_Fem_ING");
        }
        else
        {
            _isGod = true;
        }

        if(!_isGod)
        {
            if(_sm != null)
            {
                if(_masc)
                    _sm.AtualizaCard(_player, _pc.listaPersonagens[_player], _masc);
                else
                    _sm.AtualizaCard(_player, _pc.listaPersonagens[_indiceFem], _masc);
            }
        }
        else
            _sm.AtualizaCard(_player);
    
    }

}
