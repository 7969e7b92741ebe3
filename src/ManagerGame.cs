/*
 * Runs a capture loop in which a countdown drives on-screen search messages, then reveals a target
 * model that the player can hit with a touch-launched ball; Catched records the target's index and
 * places a new one. Progress is kept in PlayerPrefs as comma-joined index strings
 * ("DinosUnlocked", "Specials", "Eggs", "InIncubators"). Entries are appended as "," plus an
 * index, so the first split element is the empty prefix and every reader starts at 1. UI handlers
 * set flags such as inMenu or inShop, and Update copies them into Animator parameters each frame,
 * toggles the banner ad and shows an interstitial after eight counted taps.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManagerGame : MonoBehaviour
{
    //Publicidad
    public PublicidadAdmob admob;
    public PublicidadAdmobVideos admobVideos;
    //Compras In-App
    public bool incubator;
    public bool pokebola;

    //Variables control
    public float timeCreate;
    /// <summary>
    /// Counts down only while the gift is hidden and timeCount is true; the gift is shown once it
    /// drops below zero.
    /// </summary>
    public float timeCreateGift;
    float animTime;
    /// <summary>
    /// One third of the starting timeCreate, used as the threshold between the three search
    /// messages.
    /// </summary>
    public float changeMsj;
    float timeAds;    
    /// <summary>
    /// Accumulated play seconds, restored from the "TimeInGame" string in Start.
    /// </summary>
    float timeInGame;
    /// <summary>
    /// Index into dinos of the current target, chosen by posiciono and recorded by Catched.
    /// </summary>
    int numberEnemy;
    int numberCatched;
    public int totalIncubator;
    public int pokeballCount;
    /// <summary>
    /// Egg index remembered by OpenPanelEggs so that YesPanelEggs knows which egg to incubate.
    /// </summary>
    int eggsSelected;
    /// <summary>
    /// Only the values 0, 1 and 2 change the incubator video text in Update; any other value leaves
    /// it as it was.
    /// </summary>
    public int videoCount;
    /// <summary>
    /// Incremented by most menu button handlers; Update shows an interstitial and resets it to 0
    /// once it reaches 8.
    /// </summary>
    int touchCountAds;
    /// <summary>
    /// In-memory copies of the saved comma strings; new entries are appended here and then written
    /// back to PlayerPrefs.
    /// </summary>
    string unlocked;
    string specials;
    string eggs;
    string inIncubator;


    //Control interno
    public bool timeCount;
    /// <summary>
    /// While true, Update pulls the target toward the ball and shrinks it.
    /// </summary>
    public bool inAnim;
    public bool inHelp;
    public bool inMenu;
    public bool inSpecials;
    public bool inPokedinos;
    public bool inEggs;
    public bool inShop;
    /// <summary>
    /// True when neither help nor the menu is open; the target's sound only starts while it is
    /// true.
    /// </summary>
    public bool inCatched;

    //Tiempo para poner y reiniciar sonidos
    public float timeAudio;
    public float tempTimeAudio;    
    /// <summary>
    /// True while the target's sound is playing, so Update starts it only once rather than on every
    /// frame.
    /// </summary>
    public bool inAudio;

    //texto pokebola
    public Text pocketBall;
    public Text morePocketBall;

    //Click 
    bool hit;
    /// <summary>
    /// Split results of the saved strings; element 0 is always the empty prefix before the first
    /// comma.
    /// </summary>
    string[] listDinos;
    string[] listSpecials;
    string[] listEggs;
    string[] listIncubator;


    //Los GameObjects
    public Text consola;
    public Text videoText;
    public Text incubatorText;
    public Text videoIncubatorText;
    public GameObject pokeball;
    public GameObject explosion;
    public GameObject go;
    public GameObject colliderGo;
    public GameObject boom;
    public GameObject gift;
    public GameObject videoReward;

    //Menu de Pokedinos
    public GameObject menuPokedinos;
    public GameObject inGame;

    //Menu Specials
    public GameObject menuSpecials;

    //Menu Eggs
    public GameObject menuEggs;

    //Menu Shop
    public GameObject menuShop;

    public GameObject imageBtnPokedinos;
    public GameObject imageBtnEggs;
    public GameObject imageBtnSpecials;
    public GameObject panelEggs;
    public GameObject panelEndIncubator;
    public GameObject imagePanelEggs;
    public GameObject imagePanelEndEgg;
    public GameObject imagePanelEndDino;

    //Buttons
    public GameObject[] buttons;
    public GameObject[] panelInfo;
    public GameObject[] panelInfoSpecials;
    /// <summary>
    /// Indexed by egg index; an active image means that egg is already in an incubator.
    /// </summary>
    public GameObject[] incubatorImage;
    public Button[] buttonsSpecials;
    public Button[] buttonsEggs;

    //Sprites
    public Sprite[] dinos;
    Animation pokeAnim;
    Animator animPanelHelp;
    Animator animPanelMenu;
    Animator animMenuPokedinos;
    Animator animMenuEggs;
    Animator animMenuSpecials;
    Animator animMenuShop;

    public GameObject panelPokedino;

    //Incubadoras
    IncubatorControl incubatorControl;

    // INICIO
    void Start()
    {
        inAudio = false;
        
        // The in-game image must not block raycasts, so touches can reach the 3D colliders tested
        // in Update.
        inGame.GetComponent<Image>().raycastTarget = false;
        inCatched = true;

        //Clase Incubadora
        incubatorControl = GameObject.FindGameObjectWithTag("Code").GetComponent<IncubatorControl>();

        //Panel Help
        animPanelHelp = GameObject.FindGameObjectWithTag("PanelHelp").GetComponent<Animator>();

        //PanelMenu
        animPanelMenu = GameObject.FindGameObjectWithTag("PanelMenu").GetComponent<Animator>();

        //Menu de Pokedinos
        animMenuPokedinos = menuPokedinos.GetComponent<Animator>();

        //Menu de Huevos
        animMenuEggs = menuEggs.GetComponent<Animator>();

        //Menu de Especiales
        animMenuSpecials = menuSpecials.GetComponent<Animator>();

        //Menu de Compras
        animMenuShop = menuShop.GetComponent<Animator>();

        //Pokeball
        pokeAnim = pokeball.GetComponent<Animation>();

        // The first target appears after 5–10 s; for example, 9 s gives changeMsj 3, so the
        // messages switch at 6 s and at 3 s.
        timeCreate = Random.Range(5f, 10f);
        changeMsj = timeCreate / 3;
        inGame.SetActive(true);
        inMenu = false;
        pokeball.SetActive(false);
        go.SetActive(false);
        imageBtnEggs.SetActive(false);
        imageBtnPokedinos.SetActive(false);
        imageBtnSpecials.SetActive(false);
        panelEggs.SetActive(false);
        gift.SetActive(false);
        panelEndIncubator.SetActive(false);

        timeCount = false;
        timeCreateGift = Random.Range(30f, 60f);

        //texto pokebola
        morePocketBall.enabled = false;

        //Inicio Botones de Specials
        for (int i = 0; i < buttonsSpecials.Length; i++)
        {
            buttonsSpecials[i].interactable = false;
        }

        //Inicio Botones de Eggs
        for (int i = 0; i < buttonsEggs.Length; i++)
        {
            buttonsEggs[i].interactable = false;
        }

        for (int i = 0; i < incubatorImage.Length; i++)
        {
            incubatorImage[i].SetActive(false);
        }


        //Chequea que el panel de dinos capturados este guardado en la bib del celular
        if (PlayerPrefs.GetString("DinosUnlocked") != null)
        {
            // Rebuilds the caught-dino buttons and fills listDinos, which Catched and OpenInfo
            // read later.
            DinosCatched();
        }

        //Chequea que el panel de especiales capturados este guardado en la bib del celular
        if (PlayerPrefs.GetString("Specials") != null)
        {
            SpecialsCatched();
        }

        //Chequea que el panel de huevos capturados este guardado en la bib del celular
        if (PlayerPrefs.GetString("Eggs") != null)
        {
            GiftedEggs();
        }

        //Chequea que el panel de huevos en la incubadora este guardado en la bib del celular
        if (PlayerPrefs.GetString("InIncubators") != null)
        {
            IncubatorEggs();
        }

        //Chequea si es el primer uso de la aplicacion, caso contrario setea variables
        if (PlayerPrefs.GetString("Check") == "a")
        {
            pokeballCount = PlayerPrefs.GetInt("PocketBall");
            totalIncubator = PlayerPrefs.GetInt("TotalIncubator");
            totalTimeGame = PlayerPrefs.GetString("TimeInGame");
            timeInGame = float.Parse(totalTimeGame);
        }
        // First run: starts with 10 balls and 1 incubator and writes the marker so later runs take
        // the load branch.
        if (PlayerPrefs.GetString("Check") == string.Empty)
        {
            pokeballCount = 10;
            totalIncubator = 1;
            timeInGame = 0;
            totalTimeGame = "0";
            PlayerPrefs.SetString("Check", "a");
            PlayerPrefs.SetInt("PocketBall", pokeballCount);
            PlayerPrefs.SetInt("TotalIncubator", totalIncubator);
        }

        gift.GetComponent<Gift>().SelectGift();

        // Both placements pick random spots; posiciono also sets timeCount to true, which starts
        // the first countdown.
        GiftPos();
        posiciono();

        videoCount = 0;
        touchCountAds = 0;


        Debug.Log("Suena Musica de fondo !!!!!!!!!!!!!!!!!!!!!!!!!!");
        panelPokedino.GetComponent<AudioSource>().Play();
    }

    // UPDATE
    void Update()
    {
        // The play time is saved only on frames where the remainder after dividing by 10 is at
        // most 0.05. For example, 20.01 gives 0.01 and is saved, while 20.07 is not.
        timeInGame += Time.deltaTime;
        totalTimeGame = timeInGame.ToString();

        if ((timeInGame % 10) <= 0.05f)
        {
            PlayerPrefs.SetString("TimeInGame", totalTimeGame);
        }


        #region Controles de Animacion: Menu, Help y Pokedino
        // The Animator booleans mirror the UI flags on every frame, so handlers only need to flip
        // the flags.
        animPanelHelp.SetBool("HelpOn", inHelp);
        animPanelMenu.SetBool("MenuOn", inMenu);
        animMenuPokedinos.SetBool("PokedinosOn", inPokedinos);
        animMenuEggs.SetBool("EggsOn", inEggs);
        animMenuSpecials.SetBool("SpecialsOn", inSpecials);
        animMenuShop.SetBool("ShopOn", inShop);

        // The menu panel catches touches only while the menu is open.
        GameObject.FindGameObjectWithTag("PanelMenu").GetComponent<Image>().raycastTarget = inMenu;
        #endregion

        if (!gift.activeInHierarchy && timeCount == true)
        {
            timeCreateGift -= Time.deltaTime;

            if (timeCreateGift < 0)
            {
                gift.SetActive(true);
            }
        }

        //Reducir el tiempo
        if (timeCount == true)
        {
            timeCreate -= Time.deltaTime;
        }

        //Mensajes de busqueda
        if (timeCreate >= changeMsj * 2)
        {
            consola.text = "Searching Monsters...";
        }
        if (timeCreate < changeMsj * 2 && timeCreate >= changeMsj)
        {
            consola.text = "There's a Monster very near here...";
        }
        if (timeCreate < changeMsj && timeCreate > 0)
        {
            consola.text = "Follow just a few steps more ...";
        }
        // At or below zero the countdown stops and the target is shown. The background music is
        // swapped for the target's sound once, and only when no overlay is open.
        if (timeCreate <= 0)
        {
            consola.text = "Add it to your collection!";
            timeCount = false;
            go.SetActive(true);
            if (inCatched == true && inAudio == false)
            {
                panelPokedino.GetComponent<AudioSource>().Stop();
                go.GetComponent<AudioSource>().Play();
                inAudio = true;
            }
        }

        #region Control de Click y Pokeball
        //Deteccion de Click sobre el canvar de la Pokebola para poder lanzar
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                Ray raycast = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit raycastHit = new RaycastHit();
                hit = Physics.Raycast(raycast, out raycastHit);
                if (hit == true)
                {

                    if (colliderGo == raycastHit.transform.gameObject && pokeballCount > 0)
                    {
                        pokeball.SetActive(true);
                    }
                    else if (colliderGo == raycastHit.transform.gameObject && pokeballCount <= 0)
                    {

                        morePocketBall.enabled = true;
                    }
                }
            }
        }

        //Deteccion del touch en la Pokebola para accionar el lanzamiento al dino
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                Ray raycast = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit raycastHit = new RaycastHit();
                hit = Physics.Raycast(raycast, out raycastHit);
                if (hit == true)
                {

                    if (pokeball == raycastHit.transform.gameObject)
                    {
                        pokeball.GetComponent<PocketBall>().ready = true;
                    }

                }
            }
        }

        //Salta pokebola debug tool
        if (Input.GetKeyDown("space"))
        {
            Debug.Log("**************************      space   *****************************");
            pokeball.SetActive(true);
            pokeball.GetComponent<PocketBall>().ready = true;
        }
        #endregion

        #region Control de Compras InApp
        //Control Pokeball
        pocketBall.text = "X " + pokeballCount.ToString();

        // Zero colours the count red. A negative count is clamped to 0 here and turns red on the
        // next frame. A positive count hides the prompt and restores white.
        if (pokeballCount == 0)
        {
            pocketBall.color = new Color(1, 0, 0, 1);

        }
        else if (pokeballCount < 0)
        {
            pokeballCount = 0;
        }
        else
        {
            morePocketBall.enabled = false;
            pocketBall.color = new Color(1, 1, 1, 1);

        }
        #endregion

        //Animación del ESPECIAL
        if (inAnim)
        {
            pokeball.transform.position = pokeball.GetComponent<PocketBall>().pokePos;

            if (go.transform.localScale.x >= 0)
            {
                go.transform.position = Vector3.MoveTowards(go.transform.position, pokeball.GetComponent<PocketBall>().pokePos, 2f * Time.deltaTime);
                go.transform.localScale -= new Vector3(0.01f, 0.01f, 0.01f);

            }
            else
            {
                go.SetActive(false);
            }
        }

        //Texto total de Incubadoras
        incubatorText.text = "X " + totalIncubator;
        // Negative incubator counts are clamped to 0 and shown in red.
        if (totalIncubator <= 0)
        {
            totalIncubator = 0;
            incubatorText.color = new Color(1, 0, 0, 1);
        }
        else
        {
            incubatorText.color = new Color(1, 1, 1, 1);
        }

        // While any overlay is open, the target's sound is stopped and a banner is requested;
        // activo keeps this from firing again on every frame. Closing all overlays destroys the
        // banner.
        if (inHelp || inPokedinos || inEggs || inSpecials || inShop || inMenu)
        {
            if (inAudio == true)
            {
                go.GetComponent<AudioSource>().Stop();
                inAudio = false;
            }
            menuPokedinos.GetComponent<AudioSource>().enabled = false; 
            
            if (!admob.activo)
            {
                admob.RequestBanner();
            }
        }
        else
        {
            menuPokedinos.GetComponent<AudioSource>().enabled = true; 

            if (admob.activo)
            {
                admob.DestroyBanner();
            }
        }

        // Eight counted button taps trigger one interstitial, and then the count restarts.
        if (touchCountAds >= 8)
        {
            admob.MuestroInterstitial();
            touchCountAds = 0;
        }

        if (videoCount == 0)
        {
            videoIncubatorText.text = "WATCH 3 VIDEOS TO WIN 1 INCUBATOR";
        }
        if (videoCount == 1)
        {
            videoIncubatorText.text = "WATCH 2 VIDEOS MORE TO WIN 1 INCUBATOR";
        }
        if (videoCount == 2)
        {
            videoIncubatorText.text = "WATCH 1 VIDEOS MORE TO WIN 1 INCUBATOR";
        }
    }




    #region Funciones del menu de PokeDinos
    //Me carga todas las imagenes y botones como interactuables con la info de los pokedinos ya atrapados.
    void DinosCatched()
    {
        unlocked = PlayerPrefs.GetString("DinosUnlocked");
        listDinos = unlocked.Split(separator);

        for (int i = 1; i < listDinos.Length; i++)
        {
            int num = int.Parse(listDinos[i]);
            buttons[num].GetComponent<Image>().sprite = dinos[num];
            buttons[num].GetComponentInChildren<Text>().enabled = false;
            buttons[num].GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
    }

    //Funcion que se ejecuta al lanzar y acertar con el pokedino. Sirve para guardar la info.
    public void Catched()
    {
        bool isInside = false;

        timeCreate = Random.Range(10f, 40f);
        changeMsj = timeCreate / 3;
        go.SetActive(false);
        consola.text = "Catched!";

        //Guarda el pokedino
        unlocked += "," + numberEnemy.ToString();
        PlayerPrefs.SetString("DinosUnlocked", unlocked);

        //Guarda el tiempo de juego SE HACE CUANDO ATRAPA
        PlayerPrefs.SetString("TimeInGame", totalTimeGame);

        //Audio de pokedino adquirido
        go.GetComponent<AudioSource>().Stop();


        //Panel de ambientación
        panelPokedino.GetComponent<AudioSource>().Play();

        inAudio = false;

        pokeball.SetActive(false);

        // listDinos still holds the split from before this capture, so this tells whether the
        // index had been caught earlier; only a first capture shows the badge and the info panel.
        for (int i = 1; i < listDinos.Length; i++)
        {
            if (numberEnemy == int.Parse(listDinos[i]))
            {
                isInside = true;
            }
        }
        if (isInside == false)
        {
            imageBtnPokedinos.SetActive(true);
            panelInfo[numberEnemy].SetActive(true);
            posiciono();
        }
        else
        {
            posiciono();
        }

        // Re-splits the updated string so that listDinos includes the new index.
        DinosCatched();
    }
    //Posiciona el dino en el escenario
    public void posiciono()
    {
        go.transform.position = new Vector3(Random.Range(-10f, 10f), 0f, Random.Range(-7f, -5f));
        var targetRotation = go.transform.position - transform.position;
        var rotateToCameraY = Quaternion.LookRotation(targetRotation);
        go.transform.eulerAngles = new Vector3(go.transform.eulerAngles.x, 180 + rotateToCameraY.eulerAngles.y, go.transform.eulerAngles.z);
        go.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        numberEnemy = Random.Range(0, dinos.Length);
        go.GetComponent<MeshRenderer>().material.mainTexture = dinos[numberEnemy].texture;
        timeCount = true;

    }
    #endregion

    #region Funciones para Specials menu
    /// <summary>
    /// Appends without checking for duplicates, then rereads the saved string to unlock the
    /// matching buttons.
    /// </summary>
    public void SpecialsSave(int n)
    {
        specials = specials + "," + n;
        PlayerPrefs.SetString("Specials", specials);
        SpecialsCatched();
    }

    void SpecialsCatched()
    {
        specials = PlayerPrefs.GetString("Specials");
        listSpecials = specials.Split(separator);
        for (int i = 1; i < listSpecials.Length; i++)
        {
            int num = int.Parse(listSpecials[i]);
            buttonsSpecials[num].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            buttonsSpecials[num].interactable = true;
        }
    }
      #endregion


    #region Funciones de Eggs
    /// <summary>
    /// Uses the same random area as posiciono, but the yaw has no 180° offset.
    /// </summary>
    public void GiftPos()
    {
        gift.transform.position = new Vector3(Random.Range(-10f, 10f), 0f, Random.Range(-7f, -5f));
        var targetRotation = gift.transform.position - transform.position;
        var rotateToCameraY = Quaternion.LookRotation(targetRotation);
        gift.transform.eulerAngles = new Vector3(gift.transform.eulerAngles.x, rotateToCameraY.eulerAngles.y, gift.transform.eulerAngles.z);
    }

    void GiftedEggs()
    {
        eggs = PlayerPrefs.GetString("Eggs");
        listEggs = eggs.Split(separator);
        for (int i = 1; i < listEggs.Length; i++)
        {
            int num = int.Parse(listEggs[i]);
            buttonsEggs[num].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            buttonsEggs[num].interactable = true;
        }
    }

    /// <summary>
    /// Adds the egg only if its index is not already in the saved list, then unlocks its button and
    /// shows the eggs badge.
    /// </summary>
    public void EggCatch(int n)
    {
        bool isInside = false;

        listEggs = eggs.Split(separator);
        for (int i = 1; i < listEggs.Length; i++)
        {
            if (n == int.Parse(listEggs[i]))
            {
                isInside = true;
            }
        }
        if (isInside == false)
        {
            eggs = eggs + "," + n.ToString();
            PlayerPrefs.SetString("Eggs", eggs);
            buttonsEggs[n].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            buttonsEggs[n].interactable = true;
            imageBtnEggs.SetActive(true);

        }
    }

    /// <summary>
    /// Restores the incubator marker and the enlarged 70×70 size for each egg saved as incubating.
    /// </summary>
    void IncubatorEggs()
    {
        inIncubator = PlayerPrefs.GetString("InIncubators");
        listIncubator = inIncubator.Split(separator);
        for (int i = 1; i < listIncubator.Length; i++)
        {
            int num = int.Parse(listIncubator[i]);
            incubatorImage[num].SetActive(true);
            buttonsEggs[num].image.rectTransform.sizeDelta = new Vector2(70, 70);
            buttonsEggs[num].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        }
    }
    #endregion

    #region Acciones de botones de menus
    //Help : Abre el menu de ayuda
    public void Help(bool helpOn)
    {
        inGame.GetComponent<AudioSource>().Play();
        inHelp = helpOn;

        // Target sounds are allowed only when neither help nor the menu is open.
        inCatched = !inHelp && !inMenu;
    }

    //Cierra todos los menus - Abre Menu
    public void Menu(bool menuOn)
    {
        // Closing the menu resumes the countdown and restarts the background music, while opening
        // it pauses the countdown and counts a tap. If the target is already showing, Update sets
        // timeCount back to false on the next frame because timeCreate stays at or below zero.
        if (menuOn == false)
        {
            timeCount = true;
        }
        else
        {
            touchCountAds += 1;
            timeCount = false;
        }

        
        inGame.GetComponent<AudioSource>().Play();
        inMenu = menuOn;
        inCatched = !inMenu;


        //Sonido
        if (timeCount == true)
        {
            panelPokedino.GetComponent<AudioSource>().enabled = true;
            panelPokedino.GetComponent<AudioSource>().Play();
            Debug.Log("MUSICA");
        }

    }

    //Cierra el panel Menu - Abre el Pokedinos
    public void Pokedinos(bool pokedinosOn)
    {
        inGame.GetComponent<AudioSource>().Play();
        inPokedinos = pokedinosOn;

        if (inPokedinos)
        {
            imageBtnPokedinos.SetActive(false);
        }

        touchCountAds += 1;
    }

    //Cierra la informacion de los Pokedinos
    public void CloseInfo(int n)
    {
        inGame.GetComponent<AudioSource>().Play();
        panelInfo[n].SetActive(false);
        touchCountAds += 1;
    }

    //Abre la informacion de los Pokedinos
    public void OpenInfo(int n)
    {
        inGame.GetComponent<AudioSource>().Play();
        // Opens the info panel only if n appears in the caught list.
        for (int i = 1; i < listDinos.Length; i++)
        {
            if (int.Parse(listDinos[i]) == n)
            {
                panelInfo[n].SetActive(true);
            }
        }

        touchCountAds += 1;
    }

    //Cierra el panel Menu - Abre el Specials
    public void Specials(bool specialsOn)
    {
        inGame.GetComponent<AudioSource>().Play();
        inSpecials = specialsOn;

        if (inSpecials)
        {
            imageBtnSpecials.SetActive(false);
        }

        touchCountAds += 1;
    }

    //Cierra la informacion de los Specials
    public void CloseInfoSpecials(int n)
    {
        inGame.GetComponent<AudioSource>().Play();
        panelInfoSpecials[n].SetActive(false);
        touchCountAds += 1;
    }

    //Abre la informacion de los Specials
    public void OpenInfoSpecials(int n)
    {
        inGame.GetComponent<AudioSource>().Play();
        // Opens the info panel only if n appears in the saved specials list.
        for (int i = 1; i < listSpecials.Length; i++)
        {
            if (int.Parse(listSpecials[i]) == n)
            {
                panelInfoSpecials[n].SetActive(true);
            }
        }

        touchCountAds += 1;
    }

    //Cierra el panel Menu - Abre el Eggs
    public void Eggs(bool eggsOn)
    {
        inGame.GetComponent<AudioSource>().Play();
        inEggs = eggsOn;

        if (inEggs)
        {
            imageBtnEggs.SetActive(false);
        }

        touchCountAds += 1;
    }

    /// <summary>
    /// Every call counts a tap, even when neither branch opens a panel.
    /// </summary>
    public void OpenPanelEggs(int n)
    {
        inGame.GetComponent<AudioSource>().Play();
        // An egg whose sprite equals the finished sprite opens the result panel and is locked.
        // Otherwise it can be incubated only if an incubator is free and it is not in one already.
        if (buttonsEggs[n].GetComponent<Image>().sprite == incubatorControl.end[n])
        {
            imagePanelEndEgg.GetComponent<Image>().sprite = buttonsEggs[n].GetComponent<Image>().sprite;
            imagePanelEndDino.GetComponent<Image>().sprite = buttonsSpecials[n].GetComponent<Image>().sprite;
            panelEndIncubator.SetActive(true);
            buttonsEggs[n].interactable = false;

        }
        else if (totalIncubator >= 1 && incubatorImage[n].activeSelf == false)
        {
            // The selection is held until the player confirms with YesPanelEggs or cancels with
            // ClosePanelEggs.
            eggsSelected = n;
            imagePanelEggs.GetComponent<Image>().sprite = buttonsEggs[eggsSelected].image.sprite;
            panelEggs.SetActive(true);
        }

        touchCountAds += 1;
    }

    /// <summary>
    /// Marks the selected egg as incubating, saves it and uses up one incubator. This relies on
    /// OpenPanelEggs having checked that at least one incubator was free.
    /// </summary>
    public void YesPanelEggs()
    {
        inGame.GetComponent<AudioSource>().Play();
        buttonsEggs[eggsSelected].image.rectTransform.sizeDelta = new Vector2(70, 70);
        incubatorImage[eggsSelected].SetActive(true);
        inIncubator = inIncubator + "," + eggsSelected.ToString();
        PlayerPrefs.SetString("InIncubators", inIncubator);
        panelEggs.SetActive(false);

        totalIncubator -= 1;
        PlayerPrefs.SetInt("TotalIncubator", totalIncubator);

        touchCountAds += 1;
    }

    public void ClosePanelEggs()
    {
        inGame.GetComponent<AudioSource>().Play();
        panelEggs.SetActive(false);
        touchCountAds += 1;
    }

    public void ClosePanelEndIncubator()
    {
        inGame.GetComponent<AudioSource>().Play();
        inGame.GetComponent<AudioSource>().Play();
        panelEndIncubator.SetActive(false);
        touchCountAds += 1;
    }

    //Cierra el panel Menu - Abre el Shop
    public void Shop(bool shopOn)
    {
        inGame.GetComponent<AudioSource>().Play();
        inShop = shopOn;
    }

    #endregion

    #region VIDEOS
    public void VideoBalls()
    {
        inGame.GetComponent<AudioSource>().Play();
        pokebola = true;
        incubator = false;
        // Video 0 is requested for balls and video 1 for an incubator.
        admobVideos.MuestroVideo(0);
    }

    public void VideoIncubator()
    {
        inGame.GetComponent<AudioSource>().Play();
        incubator = true;
        pokebola = false;
        admobVideos.MuestroVideo(1);

    }

    #endregion

    //Otras variables
    char[] separator = new char[] { ',' };
    /// <summary>
    /// String form of timeInGame, refreshed each frame and written to "TimeInGame".
    /// </summary>
    public string totalTimeGame;
}
