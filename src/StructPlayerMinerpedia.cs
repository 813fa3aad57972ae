/*
 * Fills one catalogue card with a miner's or god's name, production per second, picture and
 * animation. An entry that is not yet known gets "??????" text and a black silhouette. Both
 * AtualizaCard overloads first look up the card's UI children through EncontraVariaveis. They then
 * choose the known flags from MenuBehaviour or GameController and write Portuguese or English text
 * according to idiomaPort. A known entry starts an animation coroutine after any earlier one is
 * stopped. After an exception, each overload repeats itself once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StructPlayerMinerpedia : MonoBehaviour
{

    [HideInInspector]
    public string _name;
    [HideInInspector]
    public double _GPS;
    [HideInInspector]
    public string _descricao;
    [HideInInspector]
    public Sprite _imagemSprite;

    /// <summary>
    /// Must hold children named Nome, Descricao, GPS and Imagem. fundo must hold a child named
    /// Atual with both an Image and an Animator.
    /// </summary>
    public Transform conteudoCard;
    public Transform fundo;

    private Animator _animator;

    private Text nome;
    private Text descricao;
    private Text GPS_texto;
    private Image imagem;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// indice is a catalogue position: male miners use it as it is, female miners subtract 24 to
    /// index their own discovery array. A failure is retried once (repetir).
    /// </summary>
    public void AtualizaCard(int indice, Personagem_Individual player, bool masc, bool repetir = true)
    {
        // References are looked up on every call, so no separate setup step has to run first.
        EncontraVariaveis();
        _name = player.nome;
        _GPS = player.GPS;
        _descricao = player.definicao;
        // The sprite is loaded even for unknown entries, which show it tinted black as a
        // silhouette.
        _imagemSprite = GameController.controllerScript.GetSpriteLoader(player.caminho_Sprite);
        bool[] statusConhecidos = null;
        int indicePlayer = 0;
        if (masc)
        {
            indicePlayer = indice;
            statusConhecidos = MenuBehaviour.menuScript._statusMascConhecidos;
        }
        else
        {
            // For example, catalogue position 30 reads entry 6 of _statusFemConhecidos.
            indicePlayer = indice - 24;
            statusConhecidos = MenuBehaviour.menuScript._statusFemConhecidos;
        }


        // This lookup sits outside the try, so an index out of range throws here and is not
        // retried.
        if (statusConhecidos[indicePlayer])
        {
            try
            {
                if (MenuBehaviour.menuScript.idiomaPort)
                {
                    nome.text = "Nome:\n" + _name;
                    GPS_texto.text = "Produz:\n" + SaveLoad.saveLoadScript.ConverteTexto(_GPS, true) + " /segundo.";
                }
                else
                {
                    nome.text = "Name:\n" + _name;
                    GPS_texto.text = "Collects:\n" + SaveLoad.saveLoadScript.ConverteTexto(_GPS, true) + " /second.";
                }
                descricao.text = _descricao;
                imagem.sprite = _imagemSprite;
                imagem.color = Color.white;
                // The Atual image behind the card is tinted along with the picture: white when
                // known, black when not.
                fundo.Find("Atual").gameObject.GetComponent<Image>().color = Color.white;
                _animator.runtimeAnimatorController = GameController.controllerScript.GetAnimatorLoader(player.caminho_Animator);
                // The animation of the entry shown before on this card (a god's loops) stops first.
                StopAllCoroutines();
                StartCoroutine(AnimaMinerAtual());
            }
            catch
            {

                // On a failure the UI references are looked up again and the whole update is
                // retried once; a failure that comes again leaves the card as it is.
                EncontraVariaveis();
                if (repetir)
                    AtualizaCard(indice, player, masc, false);
            }
        }
        else
        {
            try
            {
                if (MenuBehaviour.menuScript.idiomaPort)
                {
                    nome.text = "Nome:\n??????";
                    GPS_texto.text = "Produz:\n?????? /segundo.";
                }
                else
                {
                    nome.text = "Name:\n??????";
                    GPS_texto.text = "Collects:\n?????? /second.";
                }
                descricao.text = "??????";
                imagem.sprite = _imagemSprite;
                imagem.color = Color.black;
                fundo.Find("Atual").gameObject.GetComponent<Image>().color = Color.black;
                _animator.runtimeAnimatorController = GameController.controllerScript.GetAnimatorLoader(player.caminho_Animator);
                // Stops the previous animation without starting a new one, so an unknown card
                // stays still.
                StopAllCoroutines();
            }
            catch
            {
                EncontraVariaveis();
                if (repetir)
                    AtualizaCard(indice, player, masc, false);
            }
        }
    }
    /// <summary>
    /// indiceGod is a catalogue position; gods start at 48, so 48 maps to godsPrefab[0]. A
    /// failure is retried once (repetir).
    /// </summary>
    public void AtualizaCard(int indiceGod, bool repetir = true)
    {
        // Changed here, so the retry in the catch passes the catalogue position back.
        indiceGod -= 48;
        EncontraVariaveis();
        // Gods get no description, so the text is cleared rather than left from an earlier card.
        descricao.text = string.Empty;
        // Catalogue position 50 becomes godsPrefab[2]. An index out of range throws here, before
        // any try, and is not retried.
        GameObject god = GameController.controllerScript.godsPrefab[indiceGod];
        GodsBehaviour godScript = god.GetComponent<GodsBehaviour>();
        // Receives the 0-based god index, not the catalogue position.
        if (GameController.controllerScript.CheckIfIndiceGodJaExistiu(indiceGod))
        {
            try
            {
                if (MenuBehaviour.menuScript.idiomaPort)
                {
                    nome.text = "Nome:\n" + godScript.GetNome();
                    GPS_texto.text = "Produz:\n" + SaveLoad.saveLoadScript.ConverteTexto(godScript.GPS, true) + " /segundo.";
                }
                else
                {
                    nome.text = "Name:\n" + godScript.GetNome();
                    GPS_texto.text = "Collects:\n" + SaveLoad.saveLoadScript.ConverteTexto(godScript.GPS, true) + " /second.";
                }
                imagem.sprite = god.GetComponent<SpriteRenderer>().sprite;
                imagem.color = Color.white;
                fundo.Find("Atual").gameObject.GetComponent<Image>().color = Color.white;
                _animator.runtimeAnimatorController = god.GetComponent<Animator>().runtimeAnimatorController;
                // Loops for as long as this card lives, until StopAllCoroutines runs or the object
                // is disabled; the loop of an earlier call stops first.
                StopAllCoroutines();
                StartCoroutine(AnimaGodAtual());
            }
            catch
            {

                EncontraVariaveis();
                if (repetir)
                    AtualizaCard(indiceGod + 48, false);
            }
        }
        else
        {
            try
            {
                if (MenuBehaviour.menuScript.idiomaPort)
                {
                    nome.text = "Nome:\n??????";
                    GPS_texto.text = "Produz:\n?????? /segundo.";
                }
                else
                {
                    nome.text = "Name:\n??????";
                    GPS_texto.text = "Collects:\n?????? /second.";
                }
                imagem.sprite = god.GetComponent<SpriteRenderer>().sprite;
                imagem.color = Color.black;
                fundo.Find("Atual").gameObject.GetComponent<Image>().color = Color.black;
                _animator.runtimeAnimatorController = god.GetComponent<Animator>().runtimeAnimatorController;
                StopAllCoroutines();
            }
            catch
            {
                EncontraVariaveis();
                if (repetir)
                    AtualizaCard(indiceGod + 48, false);
            }
        }
    }

    public void EncontraVariaveis()
    {
        nome = conteudoCard.Find("Nome").gameObject.GetComponent<Text>();
        descricao = conteudoCard.Find("Descricao").gameObject.GetComponent<Text>();
        GPS_texto = conteudoCard.Find("GPS").gameObject.GetComponent<Text>();
        imagem = conteudoCard.Find("Imagem").gameObject.GetComponent<Image>();
        _animator = fundo.Find("Atual").gameObject.GetComponent<Animator>();
    }


    /// <summary>
    /// After 0.7 s, fires the "UI" trigger once with the MultiplicadorUI parameter set to 0.4.
    /// </summary>
    public IEnumerator AnimaMinerAtual()
    {
        yield return new WaitForSeconds(.7f);
        _animator.SetFloat("MultiplicadorUI", .4f);
        _animator.SetTrigger("UI");
    }

    /// <summary>
    /// After 0.7 s, fires "minerar" once a second for as long as the coroutine lives.
    /// </summary>
    public IEnumerator AnimaGodAtual()
    {
        yield return new WaitForSeconds(.7f);
        while (true)
        {
            _animator.SetTrigger("minerar");
            yield return new WaitForSeconds(1f);
        }
    }


}
