/*
 * Schedules timed emerald and nugget props over a 24-hour window. ResetHoras* fill random times
 * after a reference moment, and Verifica* sorts them, picks the first time still ahead and
 * restarts a 20-second polling coroutine. When a scheduled time passes during play, AtivaProp
 * shows the single emerald or nugget object at a random spot under the current scene's pool and
 * starts a click watcher. The watcher pays the reward and puts the object back under this
 * component. AtivaPepitaSimplesClique instead clones the nugget at a given point, each clone with
 * its own watcher.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;

public class EsmeraldaPepita : MonoBehaviour {

    /// <summary>
    /// Set in Start so other scripts can reach this instance.
    /// </summary>
    public static EsmeraldaPepita propsController;

    /// <summary>
    /// One scene object reused for every emerald; AtivaProp moves and shows it rather than cloning
    /// it. pepitaPrefab is used the same way, and also as the template for clones.
    /// </summary>
    public GameObject esmeraldaPrefab;
    public GameObject pepitaPrefab;
    private bool bateu;
    /// <summary>
    /// Position in the sorted schedule of the next emerald; AtivaProp advances it and
    /// VerificaEsmeraldas recomputes it.
    /// </summary>
    public int indiceEsmeralda;
    public int indicePepita;
    /// <summary>
    /// Used only by the ray of the cloned-nugget watcher.
    /// </summary>
    public LayerMask layerTeste;
    private DateTime horaRelativaEsmeralda;
    private DateTime horaRelativaPepita;
    /// <summary>
    /// Replaced whole by the setters and resets; ResetHorasEsmeralda creates six entries and
    /// ResetHorasPepita twelve.
    /// </summary>
    DateTime[] horasEsmeralda = new DateTime[4];
    DateTime[] horasPepitas = new DateTime[14];


    void Start()
    {
        propsController = this;
        StartCoroutine("Comeco");
       
    }

    public IEnumerator Comeco()
    {
        yield return new WaitForSeconds(2);
        Array.Sort(horasEsmeralda);
        Array.Sort(horasPepitas);

        for (int i = 0; i < horasEsmeralda.Length; i++)
        {

        }
    }
    #region Getters e Setters

    public void SetHorasEsmeralda(DateTime[] temp, DateTime horaRelativa)
    {
        // Keeps the caller's array; VerificaEsmeraldas then sorts that same array in place.
        horasEsmeralda = temp;
        horaRelativaEsmeralda = horaRelativa;
        VerificaEsmeraldas();
    }

    public void SetHorasPepitas(DateTime[] temp, DateTime horaRelativa)
    {
        horasPepitas = temp;
        horaRelativaPepita = horaRelativa;
        VerificaPepitas();
    }

    public DateTime GetHoraRelativaEsmeralda()
    {
        return horaRelativaEsmeralda;
    }

    public DateTime GetHoraRelativaPepita()
    {
        return horaRelativaPepita;
    }

    /// <summary>
    /// Returns the live array, not a copy.
    /// </summary>
    public DateTime[] GetHorasEsmeralda()
    {
        return horasEsmeralda;
    }

    public DateTime[] GetHorasPepitas()
    {
        return horasPepitas;
    }

    #endregion
    #region Resets

    public void ResetHorasEsmeralda()
    {
        // Opens a new window at the current time; once 24 hours have passed since then, Verifica
        // or the poll resets again.
        horaRelativaEsmeralda = DateTime.Now;

        horasEsmeralda = new DateTime[6];
        indiceEsmeralda = 0;

        // Upper bounds are excluded: r1 is 0 to 5 hours, r2 6 to 11, r3 12 to 17 and r4 18 to 23,
        // one band per quarter of the day.
        int r1 = UnityEngine.Random.Range(0, 6);
        int r2 = UnityEngine.Random.Range(6, 12);
        int r3 = UnityEngine.Random.Range(12, 18);
        int r4 = UnityEngine.Random.Range(18, 24);

        for (int i = 0; i < horasEsmeralda.Length; i++)
        {
            // Each entry gets 0 to 39 minutes. Entries 4 and 5 get no hours, so after sorting they
            // come first, within 40 minutes of the reset.
            int r5 = UnityEngine.Random.Range(0, 40);
            horasEsmeralda[i] = horaRelativaEsmeralda;
            horasEsmeralda[i] = horasEsmeralda[i].AddMinutes(r5);
        }

        // Example: a reset at 08:00 with r1 3 and 25 minutes gives 11:25.
        horasEsmeralda[0] = horasEsmeralda[0].AddHours(r1);
        horasEsmeralda[1] = horasEsmeralda[1].AddHours(r2);
        horasEsmeralda[2] = horasEsmeralda[2].AddHours(r3);
        horasEsmeralda[3] = horasEsmeralda[3].AddHours(r4);

        VerificaEsmeraldas();
        if(!GameGlobals.globalScript.loading)
            SaveLoad.saveLoadScript.Save();
    }

    public void ResetHorasPepita()
    {
        horaRelativaPepita = DateTime.Now;

        horasPepitas = new DateTime[12];
        indicePepita = 0;
        // Two-hour bands, with upper bounds excluded: r1 0 to 2, r2 2 to 3, up to r11 22 to 23;
        // the bands go from 6–7 straight to 10–11. Entry 11 gets minutes only.
        int r1 = UnityEngine.Random.Range(0, 3);
        int r2 = UnityEngine.Random.Range(2, 4);
        int r3 = UnityEngine.Random.Range(4, 6);
        int r4 = UnityEngine.Random.Range(6, 8);
        int r5 = UnityEngine.Random.Range(10, 12);
        int r6 = UnityEngine.Random.Range(12, 14);
        int r7 = UnityEngine.Random.Range(14, 16);
        int r8 = UnityEngine.Random.Range(16, 18);
        int r9 = UnityEngine.Random.Range(18, 20);
        int r10 = UnityEngine.Random.Range(20, 22);
        int r11 = UnityEngine.Random.Range(22, 24);

        for (int i = 0; i < horasPepitas.Length; i++)
        {
            int r13 = UnityEngine.Random.Range(0, 40);
            horasPepitas[i] = horaRelativaPepita;
            horasPepitas[i] = horasPepitas[i].AddMinutes(r13);
        }

        horasPepitas[0] = horasPepitas[0].AddHours(r1);
        horasPepitas[1] = horasPepitas[1].AddHours(r2);
        horasPepitas[2] = horasPepitas[2].AddHours(r3);
        horasPepitas[3] = horasPepitas[3].AddHours(r4);
        horasPepitas[4] = horasPepitas[4].AddHours(r5);
        horasPepitas[5] = horasPepitas[5].AddHours(r6);
        horasPepitas[6] = horasPepitas[6].AddHours(r7);
        horasPepitas[7] = horasPepitas[7].AddHours(r8);
        horasPepitas[8] = horasPepitas[8].AddHours(r9);
        horasPepitas[9] = horasPepitas[9].AddHours(r10);
        horasPepitas[10] = horasPepitas[10].AddHours(r11);
        VerificaPepitas();
        if (!GameGlobals.globalScript.loading)
            SaveLoad.saveLoadScript.Save();
    }
    #endregion

    public void VerificaEsmeraldas()
    {
        // Sorting first makes index order chronological, so the last entry is the latest time.
        Array.Sort(horasEsmeralda);

        DateTime agora = DateTime.Now;
        if (DateTime.Compare(agora, horasEsmeralda[horasEsmeralda.Length - 1]) < 0)
        {
            Array.Sort(horasEsmeralda);
            for (int i = 0; i < horasEsmeralda.Length; i++)
            {
                // The first time strictly after now becomes the next prop to fire.
                if (DateTime.Compare(horasEsmeralda[i], agora) > 0)
                {
                    indiceEsmeralda = i;
                    // One polling loop at a time: the one running is replaced, not joined.
                    StopCoroutine("CheckEsmeraldaTempo");
                    StartCoroutine("CheckEsmeraldaTempo");
                    break;
                }
            }
        }
        else if (DateTime.Compare(agora, horaRelativaEsmeralda.AddHours(24)) > 0)
        {
            ResetHorasEsmeralda();
        }
    }

    public void VerificaPepitas()
    {
        Array.Sort(horasPepitas);

        DateTime agora = DateTime.Now;

        if (DateTime.Compare(agora, horasPepitas[horasPepitas.Length - 1]) < 0)
        {
            for (int i = 0; i < horasPepitas.Length; i++)
            {
                if (DateTime.Compare(horasPepitas[i], agora) > 0)
                {
                    indicePepita = i;
                    StopCoroutine("CheckPepitaTempo");
                    StartCoroutine("CheckPepitaTempo");
                    break;
                }
            }
        }
        else if (DateTime.Compare(agora, horaRelativaPepita.AddHours(24)) > 0)
        {
            ResetHorasPepita();
        }
    }

    public void AtivaProp(bool esmeralda)
    {

        // Out of play, PropDelay retries every frame until the state is INGAME.
        if (GameController.controllerScript.GetGameState() == GameStates.INGAME)
        {
            SoundsBehaviour.instance.PlaySomProp(esmeralda);

            int indice = GameController.controllerScript.GetCenarioAtual();

            // The prop goes under the current scene's pool, so it is placed relative to that
            // scene.
            Transform temp = DuendeBehaviour.duendeController.GetPoolDuendeIndice(indice);
            if (esmeralda)
            {
                // Advanced before VerificaEsmeraldas, which then recomputes the index from the
                // clock.
                indiceEsmeralda += 1;
                esmeraldaPrefab.transform.parent = temp;
                esmeraldaPrefab.SetActive(true);
                
            }
            else
            {
                indicePepita += 1;
                pepitaPrefab.transform.parent = temp;
                pepitaPrefab.SetActive(true);
            }

            // Forces z to 0 over the −20 that PosRandom returns.
            Vector3 pos = PosRandom();
            pos.z = 0;

            if (esmeralda)
            { 
                // Started by name; each activation starts another watcher.
                StartCoroutine("CheckCliqueEsmeralda");
                esmeraldaPrefab.transform.localPosition = pos;
            }
            else
            { 
                StartCoroutine("CheckCliquePepita");
                pepitaPrefab.transform.localPosition = pos;
            }

            if (!GameController.controllerScript.tutorial)
            {
                if (esmeralda)
                {
                    VerificaEsmeraldas();
                }
                else
                {
                    VerificaPepitas();
                }
            }
            else // se for tutorial, botar no proprio fluxo do tutorial
            {
                // In the tutorial no rescheduling happens; TutorialManager gets the nugget's
                // transform instead.
                TutorialManager.instance.pepitaTransform = pepitaPrefab.transform;
            }

            if (!GameGlobals.globalScript.loading)
                SaveLoad.saveLoadScript.Save();
        }
        else
        {
            StartCoroutine("PropDelay", esmeralda);
        }
    }

    public void AtivaPepitaSimplesClique(Vector3 pos)
    {
        int permitido = UIBehaviour.uiController.GetCenarioPermitido(true, 0);

        int sceneIndex = GameController.controllerScript.GetCenarioAtual();

        // Scene 4 uses the pool of scene 3.
        if (sceneIndex == 4)
            sceneIndex = 3;

        Transform temp = DuendeBehaviour.duendeController.GetPoolDuendeIndice(sceneIndex);

        GameObject nova = Instantiate(pepitaPrefab) as GameObject;
        // The clone keeps the local scale the nugget has under its anchor; give it its world size.
        nova.transform.localScale = pepitaPrefab.transform.lossyScale;
        
            // Assigning parent keeps the world scale set just above.
            nova.transform.parent = temp;
     

        nova.SetActive(true);
        Vector3 poss = pos;
           nova.transform.position = poss;

        // Each clone gets its own watcher, which ends only when that clone is clicked.
        StartCoroutine(CheckCliquePepitaSimples(nova));

        SoundsBehaviour.instance.PlaySomProp(false);
    }



    public IEnumerator PropDelay(bool esmeralda)
    {
        // Checks once per frame and calls AtivaProp a single time, once play is on.
        while (true)
        {
            if (GameController.controllerScript.GetGameState() == GameStates.INGAME)
            {
                AtivaProp(esmeralda);
                break;
            }

            yield return 0;
        }
    }


    #region Clicks e Desativadores

    public IEnumerator CheckCliquePepitaSimples(GameObject pepita)
    {
        while (true)
        {
            if (Input.GetMouseButtonDown(0) &&
                GameController.controllerScript.GetGameState() == GameStates.INGAME)
            {
                // layerTeste limits the ray, and the hit must be this clone itself.
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, 15, layerTeste);

                if (
                    (hit.collider != null))
                {
                    if (hit.collider.gameObject.CompareTag("PepitaProps") && hit.collider.gameObject == pepita)
                    {
                        Destroy(pepita);
                        // A cloned nugget pays 1000 gold; a scheduled one pays 5000.
                        GameGlobals.globalScript.AddGold(1000);
                        SoundsBehaviour.instance.PlaySomClickIcon();
                        
                        MenuBehaviour.menuScript._conquistaPepitas++;

                        if(MenuBehaviour.menuScript._conquistaPepitas > 0)
                        {
                            // The PEPITA trophy call runs on each collect, and PEPITAS from the
                            // hundredth collect on.
                            AchievementsManager.instance.AddConquistaFeita(HorizontalMapScroll.ConquistasTrofeus.PEPITA);

                            if(MenuBehaviour.menuScript._conquistaPepitas >= 100)
                            {
                                AchievementsManager.instance.AddConquistaFeita(HorizontalMapScroll.ConquistasTrofeus.PEPITAS);
                            }
                        }
                        break;
                    }
                }
            }

            yield return null;

        }

    }

    public IEnumerator CheckEsmeraldaTempo()
    {
        while (true)
        {
            // The first check comes 20 seconds after the coroutine starts, then every 20 seconds.
            yield return new WaitForSeconds(20.0f);

            // Within the window, a passed time triggers the prop (none after the day's last one),
            // once play is on: out of play a check would only queue another PropDelay. After the
            // window, everything is rescheduled.
            if (DateTime.Compare(DateTime.Now, horaRelativaEsmeralda.AddHours(24)) < 0)
            {
                if (indiceEsmeralda < horasEsmeralda.Length && DateTime.Compare(DateTime.Now, horasEsmeralda[indiceEsmeralda]) > 0
                    && GameController.controllerScript.GetGameState() == GameStates.INGAME)
                    AtivaProp(true);
            }
            else
            {
                ResetHorasEsmeralda();

            }
        }
    }


    public IEnumerator CheckPepitaTempo()
    {
        while (true)
        {
            yield return new WaitForSeconds(20.0f);

            // Same rules as the emerald poll, applied to the nugget schedule.
            if (DateTime.Compare(DateTime.Now, horaRelativaPepita.AddHours(24)) < 0)
            {
                if (indicePepita < horasPepitas.Length && DateTime.Compare(DateTime.Now, horasPepitas[indicePepita]) > 0
                    && GameController.controllerScript.GetGameState() == GameStates.INGAME)
                    AtivaProp(false);
            }
            else
            {
                ResetHorasPepita();

            }
        }
    }

    //Esmeralda e pepita

    public IEnumerator CheckCliqueEsmeralda()
    {
        bool esmeraldaAtiva = true;
        while (esmeraldaAtiva)
        {
            if (Input.GetMouseButtonDown(0) &&
                GameController.controllerScript.GetGameState() == GameStates.INGAME)
            {
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, 15);

                if (
                    (hit.collider != null))
                {
                    // Any collider tagged EsmeraldaProps counts, unlike the nugget watcher, which
                    // needs its own object.
                    if (hit.collider.gameObject.CompareTag("EsmeraldaProps"))
                    {
                        GameGlobals.globalScript.AddEsmeraldas(1);

                        esmeraldaAtiva = false;
                        DesativarEsmeralda();
                        AchievementsManager.instance.AddConquistaFeita(HorizontalMapScroll.ConquistasTrofeus.ESMERALDA);
                        break;
                    }
                }
            }

            yield return null;

        }

    }

    public IEnumerator CheckCliquePepita()
    {
        bool pepitaAtiva = true;
        while (pepitaAtiva)
        {
            if (Input.GetMouseButtonDown(0) && 
                GameController.controllerScript.GetGameState() == GameStates.INGAME)
            {
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, 15);

                if ( 
                    (hit.collider != null))
                {
                    // Only the scheduled object itself counts, so clicking a clone does not end
                    // this watcher.
                    if (hit.collider.gameObject.CompareTag("PepitaProps") && hit.collider.gameObject == pepitaPrefab)
                    {
     
                        GameGlobals.globalScript.AddGold(5000);
                        pepitaAtiva = false;
                        DesativarPepita();

                        MenuBehaviour.menuScript._conquistaPepitas++;

                        if (MenuBehaviour.menuScript._conquistaPepitas > 0)
                        {
                            AchievementsManager.instance.AddConquistaFeita(HorizontalMapScroll.ConquistasTrofeus.PEPITA);

                            if (MenuBehaviour.menuScript._conquistaPepitas >= 100)
                            {
                                AchievementsManager.instance.AddConquistaFeita(HorizontalMapScroll.ConquistasTrofeus.PEPITAS);
                            }
                        }

                        break;
                    }
                }
            }

            yield return null;

        }
    }

    public void DesativarEsmeralda()
    {
        SoundsBehaviour.instance.PlaySomClickIcon();
        esmeraldaPrefab.SetActive(false);
        // Returns the emerald under this component at local origin, hidden until the next
        // AtivaProp.
        esmeraldaPrefab.transform.parent = this.gameObject.transform;
        esmeraldaPrefab.transform.localPosition = new Vector3(0, 0, 0);
        
        if (!GameGlobals.globalScript.loading)
            SaveLoad.saveLoadScript.Save();
    }

    public void DesativarPepita()
    {
        SoundsBehaviour.instance.PlaySomClickIcon();
        pepitaPrefab.SetActive(false);
        pepitaPrefab.transform.parent = this.gameObject.transform;
        pepitaPrefab.transform.localPosition = new Vector3(0, 0, 0);

        if (GameController.controllerScript.tutorial)
        {
            // In the tutorial, collecting the nugget confirms tutorial step 14.
            TutorialManager.instance.ConfirmaTuto(14);
        }

        if (!GameGlobals.globalScript.loading)
            SaveLoad.saveLoadScript.Save();
    }


    public Vector3 PosRandom()
    {
        // The int overload is used, so x is −136 to 135 and y −270 to 269, as local offsets within
        // the pool.
        float eixoX = UnityEngine.Random.Range(- 136, 136);
        float eixoY = UnityEngine.Random.Range(-270, 270);
        return new Vector3(eixoX, eixoY, -20);
    }




    #endregion

}
