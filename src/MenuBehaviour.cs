/*
 * Runs the in-game main menu: it opens and closes the menu, switches among its sub-panels, and
 * holds the player statistics that other scripts and the save system read and write through the
 * static menuScript reference. Start registers that reference and loads the saved stats. It then
 * starts coroutines that wait for frame ends, and for RecriarManager.instance to become null,
 * before restoring the volume sliders, achievements and chosen language. Update counts screen taps
 * for achievements and, while the stats panel is open, refreshes the gold lines every frame. The
 * volume sliders map five positions onto stored PlayerPrefs levels and mixer values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class MenuBehaviour : MonoBehaviour {
    /// <summary>
    /// Records which panel is open; Update, DesativaConteudos and AbreConteudo branch on it.
    /// </summary>
    enum ParteAtual{MENU_PRINCIPAL,CONQUISTAS,MINERPEDIA,STATUS,OPCOES,INFO}
    ParteAtual _state;
    /// <summary>
    /// Assigned in Start; other scripts reach the stats through it, and the status methods read
    /// idiomaPort through it rather than through this.
    /// </summary>
    public static MenuBehaviour menuScript;
    /// <summary>
    /// AbreConteudo activates the entry at its indice (0 achievements, 1 miner encyclopedia, 2
    /// stats, 3 options), and DesativaConteudos hides every entry.
    /// </summary>
    public GameObject[] outrosConteudos = new GameObject[4];
    public GameObject conteudoMenu,paiOutrosConteudos;
    public GameObject botaoFechar,botaoVoltar,allStatsScroll,allMinersScroll,indicativoBaixo;
    PersonagensContainer pc;
    /// <summary>
    /// RecarregaStatus writes indices 0, 2–4 and 6–11; RecarregaGoldStatus writes the gold lines at
    /// 1 and 5.
    /// </summary>
    public Text[] statusLista = new Text[5];
	public Text textoPersonagens,comprasTodosPersonagens;
    public Image tickSons,tickBG;
    public Sprite tickOn,tickOff;
    Animator _animController;
    public Scrollbar volumeEfeitos,volumeBG;
    //valores persistentes
    [HideInInspector] public double _statusGPS,_statusGold;
    public int _statusEsmeraldas;
    [HideInInspector] public int _statusMerge,_statusLevelAlto,_statusRecriado,_statusDuende,_statusSeguranca;
    /// <summary>
    /// One purchase count per miner type, incremented by AddMinerListaIndice and listed by
    /// EscrevePersonagensCompras in the same order as the character list.
    /// </summary>
    [HideInInspector] public int[] _statusNumeroMiners = new int[25];
    [HideInInspector] public int[] _statusGods = new int[5];
    [HideInInspector] public bool _statusEscolheuSexo,_statusRecriando;
    [HideInInspector] public int _statusPowerFever;
    [HideInInspector] public bool podeMostrarAdBanner;
    [HideInInspector] public bool avaliouApp, depoisAppRate;
    [HideInInspector] public int idNotificacao;
    [HideInInspector] public int _statusToquesTela;
    /// <summary>
    /// Per-sex flags for which miners have been seen; ConheceTodosAntes and ResetConhecidos fill
    /// them from index 0 upward.
    /// </summary>
    [HideInInspector] public bool[] _statusMascConhecidos = new bool[24],_statusFemConhecidos = new bool[24];
    [HideInInspector] public List<int> _statusGodsAnteriores = new List<int>(); 
    [HideInInspector] public int[] itensCompradosShop = new int[6];
    /// <summary>
    /// Starts empty until ResetConquistasIndices sizes it to the achievement count; Comeco hands it
    /// to AchievementsManager.
    /// </summary>
    [HideInInspector] public bool[] _statusConquistas = new bool[0];
    [HideInInspector] public int _conquistaMinersLiberados;
    [HideInInspector] public bool reiniciarTrocaSexo;
    public int _conquistaPepitas;

    //idioma pt
    [HideInInspector] public bool idiomaPort = true;
    public GameObject textoInfoIng,textoInfoPort;
    public RectTransform infoTransform;
    /// <summary>
    /// Paired by index with imagensIng: TrocaIdioma puts imagensIng[i] into imagensParaTrocar[i],
    /// and textosIng/textosParaTrocar are paired the same way.
    /// </summary>
    public Image[] imagensParaTrocar;
    public Sprite[] imagensIng;
    public Text[] textosParaTrocar;
    public string[] textosIng;

    /// <summary>
    /// StartCoroutine runs Comeco only up to its first WaitForEndOfFrame, so StatusLoad has filled
    /// _statusConquistas before Comeco passes it on.
    /// </summary>
    void Start () {
        menuScript = this;
        DesativaConteudos();
        conteudoMenu.SetActive(false);
        CarregaOpcoes();
        _animController = GetComponent<Animator>();
        StartCoroutine(Comeco());
        SaveLoad.saveLoadScript.StatusLoad();
        StartCoroutine(VerificaIdioma());
    }
    // Update is called once per frame
    void Update () {
        // Achievements are checked over windows of 101 taps rather than at a single count. For
        // example, every tap from the 1000th through the 1100th calls AddConquistaFeita(6).
        if(Input.GetMouseButtonDown(0)){
            _statusToquesTela++;
            if(_statusToquesTela >= 1000 && _statusToquesTela <= 1100){
                AchievementsManager.instance.AddConquistaFeita(6);
            }else if(_statusToquesTela >= 10000 && _statusToquesTela <= 10100){
                AchievementsManager.instance.AddConquistaFeita(7);
            }else if(_statusToquesTela >= 100000 && _statusToquesTela <= 100100){
                AchievementsManager.instance.AddConquistaFeita(6);
                AchievementsManager.instance.AddConquistaFeita(7);
                AchievementsManager.instance.AddConquistaFeita(8);
            }
        }
        // Only the stats panel needs per-frame work; the other states do nothing here.
        switch (_state)
        {
            case ParteAtual.STATUS:
                RecarregaGoldStatus();
                // The full stat lines refresh every frame only while both ima flags are set;
                // otherwise only the gold lines update.
                if(GameController.controllerScript.ima && GameController.controllerScript.imaAtivo){
                    RecarregaStatus();
                }
                // The down-arrow hint stays visible while the list is at or below y = -320.
                // AbreConteudo places it at -375.5, so the hint starts visible and hides after the
                // player scrolls about 55 units.
                if(allStatsScroll.transform.localPosition.y > -320){
                    indicativoBaixo.SetActive(false);
                }else{
                    indicativoBaixo.SetActive(true);
                }
                break;    
        }
	}
    /// <summary>
    /// The content is switched on one end-of-frame after the animator trigger. The coroutine is
    /// started by name, so it can also be stopped by name.
    /// </summary>
    public void AbreMenu(){
        DesativaConteudos();
        _animController.SetTrigger("Ativar");
        StartCoroutine("AbrirDelay");
    }
    public IEnumerator Comeco(){
        yield return new WaitForEndOfFrame();
        AchievementsManager.instance.SetConquistasGanhas(_statusConquistas);
        AchievementsManager.instance.CarregaConquistas();
        yield return new WaitForEndOfFrame();
        // Yields each frame until the recreation manager is gone, so the sliders are restored only
        // after a universe recreation has finished.
        while(RecriarManager.instance != null){
            yield return 0;
        }
        AtualizaScrollEfeitos();
        AtualizaScrollBG();
    }
    public IEnumerator AbrirDelay(){
        yield return new WaitForEndOfFrame();
        botaoVoltar.SetActive(false);
        
        conteudoMenu.SetActive(true);
    }
    /// <summary>
    /// Besides clearing the panels, it tells GameController to leave the main-menu state.
    /// </summary>
    public void FechaMenu(){
        DesativaConteudos();
        conteudoMenu.SetActive(false);
        GameController.controllerScript.DesativaMenuPrincipal();
        SoundsBehaviour.instance.PlaySomFecharJanela();
    }
    public void VoltaMenu(){
        DesativaConteudos();
        SoundsBehaviour.instance.PlaySomClickIcon();
    }
    /// <summary>
    /// When the encyclopedia has a secondary view open, only that view is closed and the method
    /// returns with the state still MINERPEDIA. A back press therefore steps back one level instead
    /// of leaving the panel.
    /// </summary>
    public void DesativaConteudos(){
        if(_state == ParteAtual.MINERPEDIA){
            if(MinerPediaController.minerPediaScript.secundarioAtivo){
                MinerPediaController.minerPediaScript.FecharSecundario();
                return;
            }
        }else if(_state == ParteAtual.CONQUISTAS){
            AchievementsManager.instance.menuAberto = false;
        }
        paiOutrosConteudos.SetActive(false);
        _state = ParteAtual.MENU_PRINCIPAL;
        botaoFechar.SetActive(true);
        botaoVoltar.SetActive(false);
        indicativoBaixo.SetActive(false);
        for(int i =0 ; i < outrosConteudos.Length; i++){
            outrosConteudos[i].SetActive(false);
        }
    }
    /// <summary>
    /// Index 4 activates its panel but sets no state, so the previous state is kept; index 5 is the
    /// info panel.
    /// </summary>
    public void AbreConteudo(int indice){
        SoundsBehaviour.instance.PlaySomClickIcon();
        paiOutrosConteudos.SetActive(true);
        outrosConteudos[indice].SetActive(true);
        botaoVoltar.SetActive(true);
        if(indice == 0){
            _state = ParteAtual.CONQUISTAS;
            AchievementsManager.instance.CarregaConquistas();
            AchievementsManager.instance.menuAberto = true;
        }else if(indice == 1){
            _state = ParteAtual.MINERPEDIA;
            // Fixed positions reset each scroll list to its top whenever the panel is reopened.
            allMinersScroll.transform.localPosition = new Vector2(3.0517f,-68.5f);
        }else if(indice == 2){
            _state = ParteAtual.STATUS;
            CarregaStatusCompleto();
            allStatsScroll.transform.localPosition = new Vector2(0f,-375.5f);
            indicativoBaixo.SetActive(true);
        }else if(indice == 3){
            _state = ParteAtual.OPCOES;
            CarregaOpcoes();
        }else if(indice == 5){
            if(idiomaPort){
                // The Portuguese info text gets a bottom offset 100 units larger than the English
                // one (-735 versus -635), giving the longer text more room.
                infoTransform.offsetMin = new Vector2(0,-735);
                textoInfoIng.SetActive(false);
                textoInfoPort.SetActive(true);
            }else{
                infoTransform.offsetMin = new Vector2(0,-635);
                textoInfoPort.SetActive(false);
                textoInfoIng.SetActive(true);
            }
            _state = ParteAtual.INFO;
        }
    }
    /// <summary>
    /// Rebuilds the miner list from the XML before filling the text lines.
    /// </summary>
    public void CarregaStatusCompleto(){
        EscrevePersonagensCompras();
       RecarregaGoldStatus();
       RecarregaStatus();
    }
    public void RecarregaStatus(){
        if(menuScript.idiomaPort){
            statusLista[0].text = "GPS Atual: " +SaveLoad.saveLoadScript.ConverteTexto(GameGlobals.globalScript.GetGPSTotal());
            statusLista[2].text = "Combinacões Atuais: " +GameGlobals.globalScript.mergesAtuais.ToString();
            statusLista[3].text = "Mineiro mais alto: " +GameController.controllerScript.GetLevelNewPlayer().ToString();
            statusLista[4].text = "Maior GPS obtido: " + SaveLoad.saveLoadScript.ConverteTexto(_statusGPS);
            statusLista[6].text = "Combinacões Totais: " +_statusMerge.ToString();
            statusLista[7].text = "Mineiro mais alto conhecido: " +_statusLevelAlto.ToString();
            statusLista[8].text = "Nº de universos recriados: " +_statusRecriado.ToString();
            statusLista[9].text = "Total de Esmeraldas: " +SaveLoad.saveLoadScript.EscreveEsmeralda(_statusEsmeraldas);
            statusLista[10].text = "Vezes que Mr. Apelão apareceu: " +_statusDuende.ToString();
            statusLista[11].text = "Total de segurancas comprados: " +_statusSeguranca.ToString();
        }else{
            statusLista[0].text = "Current GPS: " +SaveLoad.saveLoadScript.ConverteTexto(GameGlobals.globalScript.GetGPSTotal());
            statusLista[2].text = "Current merges: " +GameGlobals.globalScript.mergesAtuais.ToString();
            statusLista[3].text = "Highest miner: " +GameController.controllerScript.GetLevelNewPlayer().ToString();
            statusLista[4].text = "Greatest obtained GPS: " + SaveLoad.saveLoadScript.ConverteTexto(_statusGPS);
            statusLista[6].text = "Total merges: " +_statusMerge.ToString();
            statusLista[7].text = "Highest miner known: " +_statusLevelAlto.ToString();
            statusLista[8].text = "Number of recreated universes: " +_statusRecriado.ToString();
            statusLista[9].text = "Total number of Emerald: " +SaveLoad.saveLoadScript.EscreveEsmeralda(_statusEsmeraldas);
            statusLista[10].text = "Times that Rob, the elf appeared: " +_statusDuende.ToString();
            statusLista[11].text = "Total number of purchased securities: " +_statusSeguranca.ToString();
        }
    }
    public void RecarregaGoldStatus(){
        if(menuScript.idiomaPort){
           statusLista[1].text = "Gold Atual: " + SaveLoad.saveLoadScript.ConverteTexto(GameGlobals.globalScript.GetGoldTotal());
           statusLista[5].text = "Gold Total: " +SaveLoad.saveLoadScript.ConverteTexto(_statusGold);
       }else{
            statusLista[1].text = "Current gold: " + SaveLoad.saveLoadScript.ConverteTexto(GameGlobals.globalScript.GetGoldTotal());
            statusLista[5].text = "Total Gold: " + SaveLoad.saveLoadScript.ConverteTexto(_statusGold);
       }
    }      
   
    /// <summary>
    /// Miner names are shown only for indices below _statusLevelAlto; later miners appear as
    /// "???????". Every miner still gets its purchase count on the same line of
    /// comprasTodosPersonagens. For example, with _statusLevelAlto = 3 the first three names are
    /// listed and the rest are masked.
    /// </summary>
    public void EscrevePersonagensCompras()
    {
        pc = PersonagensContainer.CarregarPersonagem(GameController.controllerScript.GetCaminhoXml());
        int tempgod = _statusLevelAlto;
        textoPersonagens.text = string.Empty;
        comprasTodosPersonagens.text = string.Empty;
        // Recreates the 25 counters when they are null so the loop below can index them.
        if(_statusNumeroMiners == null){
            _statusNumeroMiners = new int[25];
        }
        for (int i = 0; i < pc.listaPersonagens.Count; i++)
        {
            if(i < tempgod){
                if(i != 0){
                    textoPersonagens.text += "\n";
                }
                textoPersonagens.text += pc.listaPersonagens[i].nome  + ":";
            }else{   
                textoPersonagens.text += "\n???????";
            }
            if(i != 0){
                comprasTodosPersonagens.text += "\n"; 
            }
            comprasTodosPersonagens.text += _statusNumeroMiners[i].ToString();
        }
    }
    public void AddMinerListaIndice(int indice){
       _statusNumeroMiners[indice]++;
    }
    /// <summary>
    /// Waits one second, then reseeds the stats from the current game values. The recreation and
    /// elf counters are zeroed and the god counts are replaced with an empty five-slot array.
    /// </summary>
    public IEnumerator ResetaTudo(){
        yield return new WaitForSeconds(1f);
        _statusGold = GameGlobals.globalScript.GetGoldTotal();
        _statusGPS = GameGlobals.globalScript.GetGPSTotal();
        _statusEsmeraldas = GameGlobals.globalScript.GetEsmeraldasTotal();
        _statusLevelAlto = GameController.controllerScript.GetLevelNewPlayer();
        _statusMerge = GameGlobals.globalScript.mergesAtuais;
        _statusRecriado = 0;
        _statusDuende = 0;
        _statusNumeroMiners = GameGlobals.globalScript.AjustaMinersListaStats();
        _statusSeguranca = SegurancaBehaviour.segurancaCards.GetTotalComprasSegurancas();
        _statusGods = new int[5];
    }
    /// <summary>
    /// On first run, both sound keys default to level 4 (on), so CheckSomBG and CheckSomEffeitos
    /// start out true.
    /// </summary>
    public void CarregaOpcoes(){
        if(!PlayerPrefs.HasKey("BG")){
            PlayerPrefs.SetInt("BG",4);
        }
        if(!PlayerPrefs.HasKey("Sons")){
            PlayerPrefs.SetInt("Sons",4);
        }
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Toggles between off (0) and level 4, moving the volume bar to 0 or full, since the bar's
    /// value is what Comeco restores at start; scenario 4 uses its own fade-in music instead of the
    /// normal background track.
    /// </summary>
    public void TrocaSom(bool BG){
        SoundsBehaviour.instance.PlaySomClickIcon();
        if(BG){
            // Any stored level above zero counts as on, so this branch turns the sound off.
            if(CheckSomBG()){
               PlayerPrefs.SetInt("BG",0);
               volumeBG.value = 0f;
               SoundsBehaviour.instance.DesativaSomBG();
            }else{
                PlayerPrefs.SetInt("BG",4);
                volumeBG.value = 1f;
                if(GameController.controllerScript.GetCenarioAtual() != 4){
                    SoundsBehaviour.instance.PlaySomBG();
                }else{
                    SoundsBehaviour.instance.StartFadeInSupremos();
                }
            }
        }else{
            if(CheckSomEffeitos()){
                PlayerPrefs.SetInt("Sons",0);
                volumeEfeitos.value = 0f;
            }else{
                PlayerPrefs.SetInt("Sons",4);
                volumeEfeitos.value = 1f;
            }
        }
        PlayerPrefs.Save();
    }
    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so this reports off until CarregaOpcoes has
    /// written a default.
    /// </summary>
    public bool CheckSomBG(){
        if(PlayerPrefs.GetInt("BG") > 0){
           return true;
        }
        return false;
    }
     public bool CheckSomEffeitos(){
        if(PlayerPrefs.GetInt("Sons") > 0){
            return true;
        }
        return false;
    }
    /// <summary>
    /// Saves immediately unless GameGlobals is still loading. This avoids writing a half-restored
    /// state while a load is appending entries.
    /// </summary>
    public void AddGodEmLista(int indiceGod){
        _statusGodsAnteriores.Add(indiceGod);
        if(!GameGlobals.globalScript.loading){
            SaveLoad.saveLoadScript.Save();
            SaveLoad.saveLoadScript.StatusSave();
        }
    }
    /// <summary>
    /// Waits to the end of the frame, then clears both arrays and marks the first level entries for
    /// the current sex only. For example, a level of 5 sets indices 0–4 to true and leaves the
    /// other sex all false. Both loops index up to _statusMascConhecidos.Length, so the arrays are
    /// expected to be the same length.
    /// </summary>
    public IEnumerator ResetConhecidos(){
        yield return new WaitForEndOfFrame();
        for(int i = 0; i < _statusMascConhecidos.Length ; i++){
            _statusMascConhecidos[i] = false;
            _statusFemConhecidos[i] = false;
        }
        int tempLevel = GameController.controllerScript.GetLevelNewPlayer();
        if(GameGlobals.globalScript.sexoMasc){
            for(int i = 0 ; i < tempLevel;i++){
                _statusMascConhecidos[i] = true;
            }
        }else{
            for(int i = 0 ; i < tempLevel;i++){
                _statusFemConhecidos[i] = true;
            }
        }
    }
    public void ResetAllConhecidos(){
        StartCoroutine("ResetConhecidos");
    }
    /// <summary>
    /// The range is inclusive of indice: indice 2 marks entries 0, 1 and 2 as known.
    /// </summary>
    public void ConheceTodosAntes(int indice, bool masc){
        if(masc){
            for(int i = 0; i < (indice+1) ; i++){
                _statusMascConhecidos[i] = true;
            }
        }else{
            for(int i = 0; i < (indice+1) ; i++){
                _statusFemConhecidos[i] = true;
            }
        }
    }
    /// <summary>
    /// On first run the stored value is set to 1 (full). Either way, TrocaVolumeEfeitos then
    /// applies the slider value.
    /// </summary>
    public void AtualizaScrollEfeitos(){
        if(PlayerPrefs.HasKey("VolumeSons")){
            volumeEfeitos.value = PlayerPrefs.GetFloat("VolumeSons");
        }else{
            PlayerPrefs.SetFloat("VolumeSons",1f);
            volumeEfeitos.value = PlayerPrefs.GetFloat("VolumeSons"); 
        }
        TrocaVolumeEfeitos();
    }
    /// <summary>
    /// Picks four volume tiers from the slider's exact step values; each step down lowers all four
    /// by 0.05, with a floor of 0. For example, 0.5 stores level 2 and sets 0.2, 0.15, 0.1 and
    /// 0.05. A value that matches no step keeps the full-volume defaults and leaves "Sons"
    /// unchanged.
    /// </summary>
    public void TrocaVolumeEfeitos(){
        float v1 = 0.3f,v2 = 0.25f,v3 = 0.2f,v4 = 0.15f;
        if(volumeEfeitos.value == 0f){
            PlayerPrefs.SetInt("Sons",0);
            v1 = 0f;
            v2 = 0f;
            v3 = 0f;
            v4 = 0f;
        }else if(volumeEfeitos.value == 0.25f){
            PlayerPrefs.SetInt("Sons",1);
            v1 = 0.15f;
            v2 = 0.1f;
            v3 = 0.05f;
            v4 = 0.0f;
        }else if(volumeEfeitos.value == 0.5f){
            PlayerPrefs.SetInt("Sons",2);
            v1 = 0.2f;
            v2 = 0.15f;
            v3 = 0.1f;
            v4 = 0.05f;
        }else if(volumeEfeitos.value == 0.75f){
            PlayerPrefs.SetInt("Sons",3);
            v1 = 0.25f;
            v2 = 0.2f;
            v3 = 0.15f;
            v4 = 0.1f;
        }else if(volumeEfeitos.value == 1f){
            PlayerPrefs.SetInt("Sons",4);
            v1 = 0.3f;
            v2 = 0.25f;
            v3 = 0.2f;
            v4 = 0.15f;
        }
        PlayerPrefs.SetFloat("VolumeSons",volumeEfeitos.value);
        // When GameGlobals does not exist yet, only the slider value is stored; the mixer values
        // are not updated.
        if(GameGlobals.globalScript != null){
            GameGlobals.globalScript.volumeParametro = v1;
            GameGlobals.globalScript.volume_segundo = v2;
            GameGlobals.globalScript.volume_terceiro = v3;
            GameGlobals.globalScript.volume_quarto = v4;
        }
    }
    public void AtualizaScrollBG(){
        if(PlayerPrefs.HasKey("VolumeBG")){
            volumeBG.value = PlayerPrefs.GetFloat("VolumeBG");
        }else{
            PlayerPrefs.SetFloat("VolumeBG",1f);
            volumeBG.value = PlayerPrefs.GetFloat("VolumeBG");  
        }
        TrocaVolumeBG();
    }
    /// <summary>
    /// "BG" is written as 1 first and lowered to 0 only at slider zero. Any audible position
    /// therefore stores level 1, which CheckSomBG still treats as on. A slider value that matches
    /// no step keeps volume 0.5.
    /// </summary>
    public void TrocaVolumeBG(){
        float volume = 0.5f;
        PlayerPrefs.SetInt("BG",1);
        if(volumeBG.value == 0f){
            PlayerPrefs.SetInt("BG",0);
            volume = 0f;
        }else if(volumeBG.value == 0.25f){
            volume = 0.15f;
        }else if(volumeBG.value == 0.5f){
            volume = 0.25f;
        }else if(volumeBG.value == 0.75f){
            volume = 0.35f;
        }else if(volumeBG.value == 1f){
            volume = 0.5f;
        }
        PlayerPrefs.SetFloat("VolumeBG",volumeBG.value);
        if(SoundsBehaviour.instance != null){
            SoundsBehaviour.instance.TrocaVolumeBG(volume);
        }
    }
    public float GetVolumeSonsSistema(){
        return volumeEfeitos.value;
    }
    /// <summary>
    /// Waits while a recreation is running. It then selects the character XML for the current sex
    /// and language, and refreshes every screen that caches translated text. For English,
    /// imagensIng and textosIng are the sources; each target is replaced only when both the target
    /// and its source at that index are non-null.
    /// </summary>
    public IEnumerator TrocaIdioma(bool portugues){
        while(menuScript._statusRecriando){
            yield return 0;
        }
        Sprite[] listaTemp = new Sprite[1];
        string[] listaTextosTemp = new string[1];
        if(portugues){
            if(GameGlobals.globalScript.sexoMasc){
                GameController.controllerScript.caminho_xml_personagem = "Personagens/XML/XML_Personagens_Masc";
            }else{
                GameController.controllerScript.caminho_xml_personagem = "Personagens/XML/XML_Personagens_Fem";
            }
        }else{
            listaTemp = imagensIng;
            listaTextosTemp = textosIng;
            if(GameGlobals.globalScript.sexoMasc){
                GameController.controllerScript.caminho_xml_personagem = "Personagens/XML/XML_Personagens_Masc_ING";
            }else{
                GameController.controllerScript.caminho_xml_personagem = "Personagens/XML/XML_Personagens_Fem_ING";
            }
        }
        for (int i = 0; i < imagensParaTrocar.Length; i++)
        {
            if(imagensParaTrocar[i] != null && listaTemp[i] != null)
            imagensParaTrocar[i].sprite = listaTemp[i];
        }
        for (int i = 0; i < textosParaTrocar.Length; i++)
        {
            if(textosParaTrocar[i] != null && listaTextosTemp[i] != null)
            textosParaTrocar[i].text = listaTextosTemp[i];
        }
        AchievementsManager.instance.CarregaConquistas();
        Loja_Upgrades.upgradeScript.AtualizaCards();
        SegurancaBehaviour.segurancaCards.AtualizaCompras();
        Loja_Upgrades.upgradeScript.AtualizaCardLiberacaoMiner(true);
        UIBehaviour.uiController.EscreveGPS(GameGlobals.globalScript.GetGPSTotal());
        UIBehaviour.uiController.EscreveEsmeraldas();
        UIBehaviour.uiController.RecarregaPCS();
        UIBehaviour.uiController.TrocaImagemContrate(GameGlobals.globalScript.sexoMasc);
        // The character shop is briefly activated with a transparent panel for one frame so
        // ResetCardsCaller can run on an active object. It is then hidden again and its panel
        // colour restored.
        Loja_Personagens.lojaScript.gameObject.SetActive(true);
        Loja_Personagens.lojaScript.painel.color = new Color(0,0,0,0);
        yield return 0;
        Loja_Personagens.lojaScript.ResetCardsCaller();              
        Loja_Personagens.lojaScript.gameObject.SetActive(false);
        Loja_Personagens.lojaScript.painel.color = Color.white;
        // The encyclopedia controller may not exist yet, so this waits for it before reloading its
        // entries.
        while (MinerPediaController.minerPediaScript == null)
        {
            yield return 0;
        }
        MinerPediaController.minerPediaScript.RecarregaPCS(portugues);
        yield return 0;
    }
    /// <summary>
    /// After two frame ends, English is applied if the saved language is not Portuguese. The stored
    /// emerald total is raised to at least the current count, and achievement 20 is granted once it
    /// reaches 100.
    /// </summary>
    public IEnumerator VerificaIdioma(){
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        if(!idiomaPort){
            while(RecriarManager.instance != null){
                yield return 0;
            }
            StartCoroutine(TrocaIdioma(false));
        }
        if(_statusEsmeraldas < GameGlobals.globalScript.GetEsmeraldasTotal()){
            _statusEsmeraldas = GameGlobals.globalScript.GetEsmeraldasTotal();
        }
        if(_statusEsmeraldas >= 100){
            while(RecriarManager.instance != null){
                yield return 0;
            }
            AchievementsManager.instance.AddConquistaFeita(20);
        }
    }
    /// <summary>
    /// Portuguese to English is applied in place through TrocaIdioma. English to Portuguese only
    /// flips the flag, saves, and reloads the "Main" scene, so the scene is rebuilt with its
    /// Portuguese assets.
    /// </summary>
    public void TrocaLinguagem(){
        if(idiomaPort){
            idiomaPort = false;
            StartCoroutine(TrocaIdioma(idiomaPort));
            if(UnityAnalytics.instance != null)UnityAnalytics.instance.AddEventoTrocarIdioma("Ingles");
        }else{
            idiomaPort = true;
            if(UnityAnalytics.instance != null)UnityAnalytics.instance.AddEventoTrocarIdioma("Portugues");
        }
        if(!GameGlobals.globalScript.loading){
            SaveLoad.saveLoadScript.Save();
            SaveLoad.saveLoadScript.StatusSave();
        }
        if(idiomaPort){
            Application.LoadLevel("Main");
        }
    }
    /// <summary>
    /// Clears all recorded achievements by allocating a fresh array sized to the manager's count.
    /// </summary>
    public void ResetConquistasIndices(){
        _statusConquistas = new bool[AchievementsManager.instance.numeroConquistas];
    }
    public void SetMinersSoltoConquista(int temp){
        _conquistaMinersLiberados = temp;
    }
    public void AddMinersSoltoConquista(){
        _conquistaMinersLiberados++;
        VerificaConquistaGanhaCarrinho();
    }
    /// <summary>
    /// Grants achievement 9 at 1000 freed miners. The GetConquistaFeita check keeps it from being
    /// re-added on every later increment.
    /// </summary>
    public void VerificaConquistaGanhaCarrinho(){
        if(_conquistaMinersLiberados >= 1000 && !AchievementsManager.instance.GetConquistaFeita(9)){
            AchievementsManager.instance.AddConquistaFeita(9);
        } 
    }
}
