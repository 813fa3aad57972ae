/*
 * Runs the startup sequence: it fades a logo in, holds it, fades it out, then shows one random
 * splash and loads the Main scene in the background. After loading begins, Update shows a random
 * loading text every tempoCadaTexto seconds. It lets the scene activate once tempoMinimo seconds
 * have passed and the load reports 0.9 progress. Texts are drawn without repeats until every one
 * has appeared.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Loader : MonoBehaviour {

    public Image logo8e7;
    public Text textoLoading;
    public GameObject[] splash;
    public float contador;
    AsyncOperation sync;
    bool carregando;
    public float tempoMinimo = 5.0f;
    public float tempoCadaTexto = 2.0f;

    public string[] textos;
    public string[] textosING;
    public bool[] indicesTextos;
    public Sprite[] splashSprites;

    public float contadorTexto;

    // Use this for initialization
    void Start()
    {

        // Keeps the screen awake during the logo and the load.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;


        // One flag per entry in textos. textosING is indexed the same way, so it needs at least as
        // many entries.
        indicesTextos = new bool[textos.Length];

        float _aspectRatio;
        _aspectRatio = Camera.main.aspect;

        // The range brackets 0.75, a 3:4 portrait screen such as 768x1024.
        if (_aspectRatio > 0.74f && _aspectRatio < 0.759f) //mudando imagens de fundo nas janelas de proporção 4:3
        {
            splash[0].GetComponent<Image>().sprite = splashSprites[0];
            splash[1].GetComponent<Image>().sprite = splashSprites[1];

        }

        StartCoroutine(ApagaLogo());

    }

    // Update is called once per frame
    void Update()
    {

        if (carregando)
        {



            // The text object is first activated only after tempoCadaTexto seconds of loading.
            if (contadorTexto < tempoCadaTexto)
            {
                contadorTexto += Time.deltaTime;

            }
            else
            {
                textoLoading.gameObject.SetActive(true);

                contadorTexto = 0;

                AtivaTextoAleatorio();
            }


            if (contador < tempoMinimo)
            {
                contador = contador + Time.deltaTime;

            }
            else
            {
                // With activation off, Unity stops progress at 0.9, so reaching it means the load
                // is done apart from activation.
                if (sync.progress >= 0.9f)
                {
                    sync.allowSceneActivation = true;
                }

            }


        }




    }

    public IEnumerator ApagaLogo()
    {

        float alpha = 0f;
        float velocidadeAlpha = 0.7f;
        Color temp = Color.white;

        // At 0.7 alpha per second, each fade takes about 1.4 s, with a 3 s hold between them.
        while (alpha < 1)
        {
            alpha = alpha + Time.deltaTime * velocidadeAlpha;
            temp.a = alpha;
            logo8e7.color = temp;
            yield return 0;
        }

        alpha = 1;


        yield return new WaitForSeconds(3f);

        while (alpha > 0f)
        {
            alpha = alpha - Time.deltaTime * velocidadeAlpha;
            temp.a = alpha;
            logo8e7.color = temp;
            yield return 0;
        }

        MostraSplash();


    }

    public void MostraSplash()
    {

        StartCoroutine(CarregaCena());
        int indice = Random.Range(0, splash.Length);



        splash[indice].SetActive(true);

    }

    public IEnumerator CarregaCena()
    {
        carregando = true;
        sync = Application.LoadLevelAsync("Main");



        // Activation is switched off at once so that the scene waits for the timer in Update.
        sync.allowSceneActivation = false;

        yield return sync;


    }

    public void AtivaTextoAleatorio()
    {

        int id = RetornaIndiceAleatorio();

        indicesTextos[id] = true;

        if (Application.systemLanguage.ToString() == "Portuguese")
        {
            textoLoading.text = textos[id] + "...";
        }
        else
        {
            textoLoading.text = textosING[id] + "...";
        }


    }

    /// <summary>
    /// Tries up to 100 random picks for a text not yet shown, and falls back to index 0 if all of
    /// them fail.
    /// </summary>
    public int RetornaIndiceAleatorio()
    {
        for (int i = 0; i < 100; i++)
        {
            int indice = Random.Range(0, textos.Length);

            if (!CheckifTextoApareceu(indice))
            {
                return indice;

            }

        }

        return 0;

    }

    public bool CheckifTextoApareceu(int indice)
    {
        int checker = 0;


        for (int i = 0; i < indicesTextos.Length; i++)
        {
            if (indicesTextos[i])
            {
                checker++;
            }

        }

        // The flags are never cleared, so once all texts have appeared, every index counts as
        // unshown and picks repeat freely.
        if (checker == indicesTextos.Length) //todos os textos ja apareceram
        {
            return false;
        }

        if (indicesTextos[indice]) //se o texto já apareceu
        {
            return true;
        }


        return false;
    }
}
