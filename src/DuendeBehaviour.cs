/*
 * Schedules four daily appearances of a sprite character at random times, one in each six-hour
 * block, and runs its on-screen behaviour when one comes due. CalculoHorasAleatorias builds the
 * sorted schedule in horasDuendes, CalculoDescontoDuende compares it with the clock to compute a
 * deduction from the GPS value and decide whether to show the character, and CheckCada12 polls
 * every minute for the next unhandled slot. AtivarDuende places the character under a random
 * anchor from poolDuende and starts a cycle in which ContagemRiso (laugh) hands off to Caminhar
 * (walk) and back, while GetHitTaps counts taps and DistanciaSeguraDuende keeps it near its
 * anchor. Ten taps end the appearance through DesativarDuende, which records handled slots in
 * matouBool via AddKills and saves.
 */
using System;
using System.Collections;
using UnityEngine;

public class DuendeBehaviour : MonoBehaviour
{
    /// <summary>
    /// States driving the coroutines: ContagemRiso sets RINDO, Caminhar sets ANDANDO,
    /// DesativarDuende sets OFFLINE, and GetHitTaps keeps running while the state is anything but
    /// OFFLINE.
    /// </summary>
    public enum EstadoDuende
    {
        ANDANDO,
        RINDO,
        APANHANDO,
        OFFLINE
    }

    /// <summary>
    /// Static handle to the instance, set in Start; AtivarDuende retries each frame until it is
    /// set.
    /// </summary>
    public static DuendeBehaviour duendeController;

    EstadoDuende estadoAtual = EstadoDuende.OFFLINE;

    /// <summary>
    /// Four appearance times, one per six-hour block, kept in ascending order by
    /// CalculoHorasAleatorias; slot indexes here line up with matouBool and indiceDuende.
    /// </summary>
    DateTime[] horasDuendes = new DateTime[4];

    /// <summary>
    /// Per-slot flag that the slot's appearance was dealt with; AddKills sets it for every slot
    /// below indiceDuende, and ResetMatouBool clears all of them when a new schedule is built.
    /// </summary>
    public bool[] matouBool = new bool[4] { false, false, false, false };
    public GameObject duendePlayer;
    DateTime inicio;
    public float segundosRisada = 4.5f;
    public Animator animController;
    public Transform[] poolDuende;
    /// <summary>
    /// Index of the next slot; AddKills treats slots below it as handled, and once it reaches 5
    /// there a new schedule is drawn.
    /// </summary>
    public int indiceDuende;
    /// <summary>
    /// Guards against a second activation while one is on screen; set only on the non-tutorial
    /// activation path, unlike ativado, which CalculoDescontoDuende also sets and
    /// DistanciaSeguraDuende reads.
    /// </summary>
    bool duendeAtivo = false;

    /// <summary>
    /// Block boundaries in hours; consecutive pairs give the ranges 0–5, 6–11, 12–17 and 18–23,
    /// since Random.Range on ints excludes its maximum.
    /// </summary>
    readonly static int[] horasFixas = new int[] { 0, 6, 12, 18, 24 };

    // Start is called before the first frame update
    void Start()
    {
        duendeController = this;

        // Cached so walking, flipping and the distance check all move the character's own
        // transform.
        duendeTransform = duendePlayer.transform;
    }

    /// <summary>
    /// Activates after one second; CalculoDescontoDuende starts it after catching up on a missed
    /// slot.
    /// </summary>
    public IEnumerator DElayTeste()
    {
        yield return new WaitForSeconds(1f);

        AtivarDuende();
    }

    public IEnumerator DElay()
    {
        yield return new WaitForEndOfFrame();
        int t = 0;

        while(t < horasDuendes.Length)
        {
            Debug.Log(horasDuendes[t]);
            t++;
        }
    }

    public void AtivarResetDuende()
    {
        StartCoroutine(CalculoHorasAleatorias());
    }

    /// <summary>
    /// Retry helper: AtivarDuende starts this whenever a singleton it needs is still null, so
    /// activation is tried again at the end of each frame until they exist.
    /// </summary>
    public IEnumerator AtivarComeco()
    {
        yield return new WaitForEndOfFrame();
        AtivarDuende();
    }

    // Update is called once per frame
    void Update()
    {
        // Restarts the laugh, tap and distance coroutines when the scenery starts moving during a
        // walk while boolCheck is false, or when resetAnim was raised by Caminhar's 3-second limit
        // or by DistanciaSeguraDuende.
        if ((GameController.controllerScript.GetMovendoCenario() && estadoAtual == EstadoDuende.ANDANDO && !boolCheck) || resetAnim)
        {
            Debug.Log("Resetou anim");
            resetAnim = false;
            boolCheck = true;
            // This also stops CheckCada12 and any running walk, and the tap count in GetHitTaps
            // starts again from zero because it is local to that coroutine.
            StopAllCoroutines();
            StartCoroutine("GetHitTaps");
            StartCoroutine(DistanciaSeguraDuende());
            StartCoroutine(ContagemRiso(segundosRisada));
        }
   }

    /// <summary>
    /// Runs up to its first yield inside StartCoroutine, so callers such as ResetHorasDuende see
    /// the new schedule, the cleared matouBool and indiceDuende 0 as soon as the call returns.
    /// </summary>
    public IEnumerator CalculoHorasAleatorias()
    {
        inicio = DateTime.Now;
        ResetMatouBool();
        indiceDuende = 0;

        for (int i = 0; i < horasFixas.Length; i++)
        {
            // The last boundary only closes the 18–23 block, so it produces no slot of its own.
            if(i != horasFixas.Length - 1)
            {
                int randomHora = UnityEngine.Random.Range(horasFixas[i], horasFixas[i + 1]);

                int randomMin = UnityEngine.Random.Range(0, 60);

                DateTime temp = new DateTime(inicio.Year, inicio.Month, inicio.Day, randomHora, randomMin, 0);

                // Times already past move to the next day. Example: at 14:30 a roll of 03:15
                // becomes tomorrow 03:15 while 16:00 stays today, so after sorting today's slots
                // come first.
                if (DateTime.Compare(temp, inicio) < 0)
                {
                    temp = temp.AddDays(1);
                }

                horasDuendes[i] = temp;
            }
        }

        Array.Sort(horasDuendes);

        yield return 0;

        Array.Sort(horasDuendes);
    }

    /// <summary>
    /// The gap since tempoFinal picks one of two paths: 24 hours or more catches up on the old
    /// schedule and rebuilds it, less checks today's passed slots. The result is the GPS amount to
    /// deduct, 0 when nothing applies or on any exception.
    /// </summary>
    public double CalculoDescontoDuende(DateTime tempoFinal, double GPS)
    {
        DateTime agora = DateTime.Now;

        TimeSpan calculo = agora.Subtract(tempoFinal);
        double retorno = 0;

        // Length in hours of the window that is counted against a slot.
        float horasPermitidas = Loja_Upgrades.upgradeScript.GetHorasPermitidas();

        try
        {
            if (calculo.TotalHours >= 24)
            {
                // Leaves indiceDuende at the last slot of an unbroken run from slot 0 that
                // CheckSegurancaInTime accepts; if slot 0 fails, it keeps its previous value.
                for (int i = 0; i < horasDuendes.Length; i++)
                {
                    bool teste = SegurancaBehaviour.segurancaCards.CheckSegurancaInTime(horasDuendes[i]);
                    if (teste) { indiceDuende = i; }
                    else { break; }
                }

                // When that run reaches slot 3, no deduction is computed.
                if(indiceDuende != 3)
                {
                    DateTime temp = tempoFinal.AddHours(horasPermitidas);
                    if (DateTime.Compare(temp, horasDuendes[indiceDuende]) > 0)
                    {
                        // Example: tempoFinal 10:00 with horasPermitidas 2 gives 12:00; against a
                        // slot at 11:30 that is 1800 seconds, so retorno grows by 360 times GPS.
                        TimeSpan dif = temp.Subtract(horasDuendes[indiceDuende]);
                        // 20% of GPS for each second that the allowed window (tempoFinal plus
                        // horasPermitidas) runs past the slot.
                        retorno += dif.TotalSeconds * (GPS * 0.2);
                    }
                    indiceDuende += 1;
                    ResetHorasDuende();

                    // Shows the character one second later unless the tutorial is running or an
                    // appearance is already flagged.
                    if(!GameController.controllerScript.tutorial && !ativado)
                    {
                        StartCoroutine(DElayTeste());
                    }
                }

                // The reset starts the new schedule at its first slot (index 0).
                ResetHorasDuende();
            }
            else if (calculo.TotalHours <= 24)
            {
                // Under 24 hours (exactly 24 takes the branch above), the first passed slot that
                // is neither handled nor accepted by CheckSegurancaInTime sets the deduction and
                // shows the character, and then the loop stops.
                for (int i = 0; i < horasDuendes.Length; i++)
                {
                    if (DateTime.Compare(agora, horasDuendes[i]) > 0)
                    {
                        bool teste = SegurancaBehaviour.segurancaCards.CheckSegurancaInTime(horasDuendes[i]);

                        if (!matouBool[i] && !teste)
                        {
                            TimeSpan temp = agora.Subtract(horasDuendes[i]);
                            // The deduction is capped at horasPermitidas hours. Example: with
                            // horasPermitidas 2, a slot passed 3 hours ago counts 7200 seconds,
                            // giving 1440 times GPS; one passed 30 minutes ago counts 1800
                            // seconds, giving 360 times GPS. retorno is assigned, not added, so
                            // only this slot counts.
                            if (temp.TotalHours > horasPermitidas)
                            {
                                float hhpp = horasPermitidas * 3600;
                                retorno = (GPS * 0.2) * hhpp;
                            }
                            else
                            {
                                retorno = GPS * 0.2 * temp.TotalSeconds;
                            }

                            // Counts the leading slots already passed; since the array is sorted,
                            // this is the index of the next upcoming slot.
                            int indx = 0;

                            for (int u = 0; u < horasDuendes.Length; u++)
                            {
                                if (DateTime.Compare(agora, horasDuendes[u]) > 0)
                                {
                                    indx += 1;
                                }
                                else
                                {
                                    break;
                                }
                            }

                            indiceDuende = indx;

                            ativado = true;
                            if (!duendeAtivo)
                            {
                                Debug.Log("Ativou 3");
                                AtivarDuende();
                            }
                            break;
                        }
                        else
                        {
                            // Slot 3 passed and already handled or accepted means the whole
                            // schedule is spent, so a new one is drawn.
                            if (i == 3)
                            {
                                ResetHorasDuende();
                            }
                        }
                    }
                    else if (DateTime.Compare(agora, horasDuendes[i]) == 0)
                    {
                        // A slot equal to the current time, to the tick, activates without any
                        // deduction.
                        ativado = true;
                        indiceDuende = i + 1;
                        if (!duendeAtivo)
                        {
                            Debug.Log("Ativou 4");
                            AtivarDuende();
                        }
                    }
                }

                // With nothing shown, the per-minute poll starts and an immediate check looks for
                // a slot less than 10 minutes away.
                if (!ativado)
                {
                    StartCoroutine("CheckCada12");
                    CheckOutrosDuendes();
                }
            }
        }
        catch
        {
            // Any exception rebuilds the schedule and deducts nothing.
            ResetHorasDuende();
            return 0;
        }

        return retorno;
    }

    /// <summary>
    /// A missing singleton makes it retry through AtivarComeco, and a state other than INGAME makes
    /// it wait in AguardaAtivacaoDuende. An active segurancaCards removes the character instead,
    /// and an existing RecriarManager rebuilds the schedule instead of showing it. Nothing happens
    /// when duendeAtivo is already set.
    /// </summary>
    public void AtivarDuende()
    {
        try
        {
            if (duendeController != null)
            {
                if (SegurancaBehaviour.segurancaCards != null)
                {
                    if (!SegurancaBehaviour.segurancaCards.ativo)
                    {
                        if (GameController.controllerScript != null)
                        {
                            if (!GameController.controllerScript.tutorial)
                            {
                                if (!duendeAtivo)
                                {
                                    if (MenuBehaviour.menuScript != null)
                                    {
                                        if (GameController.controllerScript.GetGameState() == GameStates.INGAME)
                                        {
                                            if (poolDuende != null)
                                            {
                                                if (UIBehaviour.uiController != null)
                                                {
                                                    if (RecriarManager.instance == null)
                                                    {

                                                        Debug.Log("Realmente Ativou");

                                                        // Running appearance count; DesativarDuende grants
                                                        // achievement 12 once it reaches 30.
                                                        MenuBehaviour.menuScript._statusDuende += 1;

                                                        duendeAtivo = true;

                                                        ativado = true;
                                                        GameGlobals.globalScript.AtualizaGPS();

                                                        int temp = UIBehaviour.uiController.GetCenarioPermitido(true, 0);

                                                        // The anchor index is drawn from 0 up to, but not
                                                        // including, the value from GetCenarioPermitido; a
                                                        // roll of exactly 4 is redrawn within 0–3.
                                                        pool = UnityEngine.Random.Range(0, temp);

                                                        if (pool == 4)
                                                        {
                                                            pool = UnityEngine.Random.Range(0, 4);
                                                        }

                                                        duendePlayer.SetActive(true);
                                                        // Parenting with zero local position puts the
                                                        // character on the anchor; DistanciaSeguraDuende
                                                        // later measures drift from this same anchor.
                                                        duendePlayer.transform.parent = poolDuende[pool];
                                                        duendePlayer.transform.localPosition = Vector2.zero;

                                                        UIBehaviour.uiController.AtivaDuende();
                                                        // ContagemRiso starts before GetHitTaps so the state
                                                        // is already RINDO when the tap loop first checks
                                                        // it; with OFFLINE still set, that loop would exit
                                                        // at once and deactivate the character.
                                                        StartCoroutine("ContagemRiso", segundosRisada);
                                                        StartCoroutine("GetHitTaps");
                                                        // Status is saved only when no load is in progress.
                                                        if (!GameGlobals.globalScript.loading)
                                                        {
                                                            SaveLoad.saveLoadScript.StatusSave();
                                                        }
                                                        StartCoroutine(DistanciaSeguraDuende());
                                                    }
                                                    else
                                                    {
                                                        ResetHorasDuende();
                                                    }
                                                }
                                                else
                                                {
                                                    StartCoroutine(AtivarComeco());
                                                }
                                            }
                                            else
                                            {
                                                StartCoroutine(AtivarComeco());
                                            }

                                        }
                                        else
                                        {
                                            StartCoroutine(AguardaAtivacaoDuende());
                                        }

                                    }
                                    else
                                    {
                                        StartCoroutine(AtivarComeco());
                                    }
                                }
                            }
                            else
                            {
                                // Tutorial path: only after tutorial step 18, the character
                                // appears in the current scenery through the gameController field,
                                // leaves duendeAtivo unset and starts no distance check.
                                if (TutorialManager.instance != null && TutorialManager.instance.indiceTutorial > 18)
                                {
                                    MenuBehaviour.menuScript._statusDuende += 1;
                                    ativado = true;
                                    GameGlobals.globalScript.AtualizaGPS();

                                    pool = gameController.GetCenarioAtual();

                                    duendePlayer.SetActive(true);
                                    gameController.AtivaCenarioIndice(pool);
                                    duendePlayer.transform.parent = poolDuende[pool];
                                    duendePlayer.transform.localPosition = Vector2.zero;

                                    UIBehaviour.uiController.AtivaDuende();
                                    StartCoroutine("ContagemRiso", segundosRisada);
                                    StartCoroutine("GetHitTaps");
                                    if (!GameGlobals.globalScript.loading)
                                    {
                                        SaveLoad.saveLoadScript.StatusSave();
                                    }
                                }
                            }
                        }
                        else
                        {
                            Debug.Log("Ativou 5");
                            StartCoroutine(AtivarComeco());
                        }
                    }
                    else
                    {
                        DesativarDuende();
                    }
                }
                else
                {
                    Debug.Log("Ativou 6");
                    StartCoroutine(AtivarComeco());
                }
            }
            else
            {
                StartCoroutine(AtivarComeco());
            }
        }
        catch
        {
            DesativarDuende();
            ResetHorasDuende();
            // bugCrash makes the error popup appear at most once per POPUPManager instance.
            if (POPUPManager.instance != null && !POPUPManager.instance.bugCrash)
            {
                string txt = string.Empty;
                txt = ("Xiii, Deu erro! :( Clique em OK para chamar o mineiro da informática.");
                POPUPManager.instance.bugCrash = true;
                POPUPManager.instance.AtivaPopUpOpsGeral(txt);
            }
        }

    }

    /// <summary>
    /// Polls every frame until the game state is INGAME, then tries activation again.
    /// </summary>
    public IEnumerator AguardaAtivacaoDuende()
    {
        while(GameController.controllerScript.GetGameState() != GameStates.INGAME)
        {
            Debug.Log("Aguardando ingame");
            yield return 0;
        }

        AtivarDuende();
    }

    /// <summary>
    /// Order matters: StopAllCoroutines ends the laugh, walk, tap and poll routines first, and only
    /// afterwards do AddKills, which may start a new schedule, and CheckCada12 start, so they keep
    /// running.
    /// </summary>
    public void DesativarDuende()
    {
        ativado = false;
        duendeAtivo = false;
        UIBehaviour.uiController.DesativaDuende();
        StopAllCoroutines();

        estadoAtual = EstadoDuende.OFFLINE;

        duendePlayer.SetActive(false);
        // Smoke spawns at the character's transform before it is parented back under this object.
        GameController.controllerScript.SoltaFumaca(duendeTransform, true);
        duendePlayer.transform.parent = transform;

        AddKills();

        SoundsBehaviour.instance.PausaSomDuendeRindo();

        StartCoroutine("CheckCada12");
        GameGlobals.globalScript.AtualizaGPS();

        if (!GameGlobals.globalScript.loading)
        {
            SaveLoad.saveLoadScript.Save();
        }

        if(GameController.controllerScript.tutorial)
        {
            TutorialManager.instance.ConfirmaTuto(20);
        }

        if(MenuBehaviour.menuScript != null && MenuBehaviour.menuScript._statusDuende >= 30)
        {
            AchievementsManager.instance.AddConquistaFeita(12);
        }
    }

    /// <summary>
    /// Returns the live array, so a caller's changes alter the schedule; SetHorasAleatorias
    /// likewise keeps the given array itself.
    /// </summary>
    public DateTime[] GetHorasAleatorias()
    {
        return horasDuendes;
    }

    public void SetHorasAleatorias(DateTime[] temp)
    {
        horasDuendes = temp;
    }

    /// <summary>
    /// Started by name; because CalculoHorasAleatorias runs to its first yield at once, the new
    /// schedule and indiceDuende 0 are in place when this returns.
    /// </summary>
    public void ResetHorasDuende()
    {
        StartCoroutine("CalculoHorasAleatorias");
    }

    public void SetInicio(DateTime temp)
    {
        inicio = temp;
    }

    /// <summary>
    /// Raised by Caminhar and DistanciaSeguraDuende so that Update restarts the behaviour
    /// coroutines on the next frame.
    /// </summary>
    public bool resetAnim = false;
    /// <summary>
    /// Once set, it stops Update from restarting on scenery movement; resetAnim still triggers a
    /// restart.
    /// </summary>
    public bool boolCheck = false;

    /// <summary>
    /// Reads at most one tap per frame while the state is not OFFLINE; taps count only in INGAME
    /// with a POPUPManager present and no popup open. The tenth hit grants achievement 2 and ends
    /// the loop, and leaving the loop either way deactivates the character.
    /// </summary>
    public IEnumerator GetHitTaps()
    {
        int batidas = 0;

        while(estadoAtual != EstadoDuende.OFFLINE)
        {
            if(POPUPManager.instance != null && !POPUPManager.instance.PopUpAtivo)
            {
                if (batidas < 10)
                {
                    GameStates state = GameController.controllerScript.GetGameState();
                    if (state == GameStates.INGAME && Input.GetMouseButtonDown(0))
                    {
                        // A zero direction makes the raycast report the collider under the tapped
                        // world point.
                        RaycastHit2D rayInfo = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, 15f);

                        if (rayInfo.collider != null && rayInfo.collider.gameObject.CompareTag("Duende"))
                        {
                            animController.SetTrigger("Hit");
                            SoundsBehaviour.instance.PlayRandomSomDuendeHit();
                            batidas += 1;
                        }

                    }
                }
                else
                {
                    AchievementsManager.instance.AddConquistaFeita(2, 1f);

                    break;
                }
            }

            yield return 0;
        }

        DesativarDuende();
    }

    /// <summary>
    /// Laugh phase of the cycle: Caminhar starts at the end, and Caminhar starts this again when it
    /// finishes. Example: segundosRisada 4.5 gives three waits of 1.5 seconds.
    /// </summary>
    public IEnumerator ContagemRiso(float seconds)
    {
        animController.SetBool("Andando", false);
        animController.SetBool("Rindo", true);

        estadoAtual = EstadoDuende.RINDO;

        SoundsBehaviour.instance.PlaySomDuendeRindo();

        // The laugh lasts the given seconds, in three equal waits, then walking starts.
        for (int i = 0; i < 3; i++)
        {
            yield return new WaitForSeconds(seconds / 3f);
        }

        SoundsBehaviour.instance.PausaSomDuendeRindo();

        animController.SetBool("Rindo", false);

        StartCoroutine("Caminhar");
    }

    public Transform duendeTransform;

    public SpriteRenderer spritePerso;

    public bool ativado = false;

    public IEnumerator Caminhar()
    {
        // The walk is skipped when the character is hidden or already walking, and control goes
        // straight to the next laugh.
        if (duendePlayer.gameObject.activeSelf && estadoAtual != EstadoDuende.ANDANDO)
        {
            estadoAtual = EstadoDuende.ANDANDO;

            animController.SetBool("Andando", true);

            Vector3 novaPos = ScreenClass.screen.GetVetorRandom();

            GameStates state = gameController.GetGameState();

            // Positive x scale faces right; the sprite flips whenever the target lies on the side
            // it is not facing.
            if (novaPos.x > duendeTransform.position.x && duendeTransform.localScale.x < 0)
            {
                Flip();
            }
            else if (novaPos.x < duendeTransform.position.x && duendeTransform.localScale.x > 0)
            {
                Flip();
            }

            // The character moves only while the scenery is still and the game is INGAME, or in
            // the LOJA_PERSONAGENS or POPUPS states; otherwise the walk ends at once.
            if ((!gameController.GetMovendoCenario() && state == GameStates.INGAME) || state == GameStates.LOJA_PERSONAGENS || state == GameStates.POPUPS)
            {

                float contador = 0;
                float tempoLimite = 3;

                // The walk ends within 0.5 units of the target or when the scenery starts moving,
                // or is restarted via resetAnim.
                while (Vector2.Distance(duendeTransform.position, novaPos) > 0.5f)
                {
                    if (!gameController.GetMovendoCenario())
                    {
                        if (contador < tempoLimite)
                        {
                            contador += Time.deltaTime;
                            // Lower characters draw in front: y -1.25 gives sorting order 12, and
                            // y 0.37 gives -3 because the cast truncates toward zero.
                            float timetemp = -duendeTransform.position.y * 10;
                            int newSortOrder = (int)timetemp;

                            spritePerso.sortingOrder = newSortOrder;

                            // Moves 2 world units per second.
                            float step = (2f) * Time.deltaTime;
                            duendeTransform.position = Vector3.MoveTowards(duendeTransform.position, novaPos, step);
                        }
                        else
                        {
                            // After 3 seconds without arriving, resetAnim makes Update stop this
                            // walk and restart the cycle.
                            contador = 0;
                            resetAnim = true;
                        }
                    }
                    else
                    {
                        break;
                    }

                    yield return 0;
                }

                yield return 0;
            }
        }

        animController.SetBool("Andando", false);

        StartCoroutine("ContagemRiso", segundosRisada);
    }

    public bool[] GetMatouBool()
    {
        return matouBool;
    }
    public void SetMatouBool(bool[] temp)
    {
        matouBool = temp;
    }

    /// <summary>
    /// Marks every slot below the current index as handled and advances the index. Example:
    /// indiceDuende 2 marks slots 0 and 1 and becomes 3; reaching 5 draws a new schedule.
    /// </summary>
    public void AddKills()
    {
        int temp = indiceDuende;
        indiceDuende++;

        for (int i = 0; i < temp; i++)
        {
            matouBool[i] = true;
        }

        if (indiceDuende >= 5)
        {
            ResetHorasDuende();
        }
    }

    public void ResetMatouBool()
    {
        for (int i = 0; i < matouBool.Length; i++)
        {
            matouBool[i] = false;
        }
    }

    public void Flip()
    {
        Vector3 temp = duendeTransform.localScale;

        temp.x *= -1;

        duendeTransform.localScale = temp;
    }

    /// <summary>
    /// Finds the first unhandled slot and shows the character when it is less than 10 minutes away
    /// or already past, since a past slot gives a negative difference. Example: a slot at 14:05
    /// checked at 13:58 is 7 minutes away, so it activates and indiceDuende becomes that slot plus
    /// one.
    /// </summary>
    public void CheckOutrosDuendes()
    {
        int indi = -1;

        for (int i = 0; i < matouBool.Length; i++)
        {
            if (!matouBool[i])
            {
                indi = i;
                break;
            }
        }

        if (indi != -1)
        {
            DateTime temp = horasDuendes[indi];
            DateTime agora = DateTime.Now;

            TimeSpan dif = temp.Subtract(agora);

            if (dif.TotalMinutes < 10)
            {
                Debug.Log("Ativou 1");
                indiceDuende = indi + 1;
                AtivarDuende();
            }
        }
    }

    /// <summary>
    /// Checks every 60 seconds until stopped; StopAllCoroutines in DesativarDuende or Update ends
    /// it, and DesativarDuende starts it again.
    /// </summary>
    public IEnumerator CheckCada12()
    {
        while (true)
        {
            yield return new WaitForSeconds(60);

            CheckOutrosDuendes();
        }
    }

    /// <summary>
    /// Reports ativado, not duendeAtivo.
    /// </summary>
    public bool GetDuendeAtivo()
    {
        return ativado;
    }

    public int GetDuendePool()
    {
        return pool;
    }

    /// <summary>
    /// The parameter shadows the pool field.
    /// </summary>
    public Transform GetPoolDuendeIndice(int pool)
    {
        return poolDuende[pool];
    }

    /// <summary>
    /// Setting true also attempts activation through all of AtivarDuende's guards.
    /// </summary>
    public void SetDuendeAtivo(bool temp)
    {
        ativado = temp;

        if(ativado)
        {
            AtivarDuende();
        }
    }

    public int GetIndiceDuende()
    {
        return indiceDuende;
    }

    public void SetIndiceDuende(int temp)
    {
        indiceDuende = temp;
    }

    /// <summary>
    /// Index into poolDuende of the anchor the character is attached to.
    /// </summary>
    public int pool;

    public GameController gameController;

    /// <summary>
    /// Read and cleared by DistanciaSeguraDuende; when true, the character is snapped back to its
    /// anchor once.
    /// </summary>
    public bool moveu = false;

    /// <summary>
    /// Each frame while ativado, snaps the character onto its anchor when it drifts more than 5
    /// units or moveu is set, and raises resetAnim so the cycle restarts from there.
    /// </summary>
    public IEnumerator DistanciaSeguraDuende()
    {
        yield return new WaitForEndOfFrame();

        while(ativado)
        {
            if (Vector2.Distance(duendeTransform.position, poolDuende[pool].position) > 5 || moveu)
            {
                duendeTransform.position = poolDuende[pool].position;
                resetAnim = true;
                moveu = false;
                Debug.Log("Fora da distancia");
            }

            yield return 0;
        }
    }
}
