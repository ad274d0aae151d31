/*
 * Runs a hidden-object search scene in one of four modes: timed free play, a mode of numbered
 * worlds and levels, a two-player round, and a viewer of prefab category ids. Start builds a board
 * of random prefab instances; a delayed cutBoard and settleBoard then count, in TotalObjectToFind,
 * how many objects carry each category id and choose up to three requests into the static findWhat
 * table. IdFounded checks a reported object against the requests: a hit schedules
 * foundObjectReplace to swap in a new object and refill the requests, and a miss costs time.
 * Update runs the clock and input, and PlayerPrefs carries levels and scores across scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Text;
using System.Collections.Generic;

public class GameEngine : MonoBehaviour
{

    /// <summary>
    /// Round phases. Begin covers the map and preload screens, where Escape leaves and horizontal
    /// input scrolls the map; only Playing runs the clock; Win and Lose lock the board's horizontal
    /// scroll in Update.
    /// </summary>
    public enum GameState
    {
        Begin,
        Waiting,
        Playing,
        Paused,
        Win,
        Lose
    }

    /// <summary>
    /// IdCalculator skips almost all of Awake's scene lookups and opens the prefab id viewer
    /// instead of a board.
    /// </summary>
    public enum GameMode
    {
        Free,
        IdCalculator,
        History,
        Versus
    }

    /// <summary>
    /// Prefab pool for every board. Instances must carry ObjectHide, whose idFind lists their
    /// category ids, and a Rigidbody2D, which CreateBoardv4 and addNewObject configure.
    /// </summary>
    public GameObject[] Objects;
    /// <summary>
    /// Parent of all board objects. Top, Bottom and Right are markers whose local positions bound
    /// the layouts built by the CreateBoard methods.
    /// </summary>
    public Transform GameBoard;
    public Transform Top;
    public Transform Bottom;
    public Transform Right;
    public Text timeText;
    public Text searchText1;
    public Text searchText2;
    public Text searchText3;
    /// <summary>
    /// Static found banner: IdFounded shows it, and Update hides it once its animator reaches the
    /// Base Layer.Stop state.
    /// </summary>
    public static GameObject itemFound;

    public GameObject winScreen;
    public GameObject loseScreen;
    public GameObject pauseScreen;
    public GameObject preloadScreen;
    public GameMode mode = GameMode.Free;
    public GameState state = GameState.Begin;
    /// <summary>
    /// Object cap: CreateBoardv4 stops when totalObjects reaches it, and CreateBoardv2 and
    /// CreateBoardFuncionalv1 loop over this many slots.
    /// </summary>
    public int maxObjects = 200;
    /// <summary>
    /// Local scale bounds; each placed object draws one value and uses it for both x and y.
    /// </summary>
    public float minScaleObject = 60;
    public float maxScaleObject = 100;
    /// <summary>
    /// Seconds left in the round. Update subtracts frame time while Playing, hits add timeBonus,
    /// misses subtract timeLoss, and updateTime clamps it to Gametime.
    /// </summary>
    float time;
    /// <summary>
    /// Grows with elapsed playing time and with every miss penalty, so it exceeds timeFree by the
    /// sum of the penalties.
    /// </summary>
    public float timeScale;
    /// <summary>
    /// Elapsed playing time only, shown as the total time on the free-mode end screen.
    /// </summary>
    public float timeFree;
    string[] Leaderboards;
    /// <summary>
    /// Per-category count of board objects carrying each id, indexed by id. It is sized to
    /// ObjectToFind.Length, which counts both columns of the name table, so 71 rows give 142 slots;
    /// every id on a prefab must stay below that length.
    /// </summary>
    public int[] TotalObjectToFind;
    
    /// <summary>
    /// Each frame the axis is held, the board or map moves SpeedBoard / 1000 of its normalized
    /// scroll range, so 7 gives 0.007.
    /// </summary>
    public float SpeedBoard = 7f;
    /// <summary>
    /// Round length and clock ceiling; PlayLevel overwrites it per world, and chageToPlayer2
    /// refills the clock from it.
    /// </summary>
    public float Gametime = 120f;
    /// <summary>
    /// timeBonus is added per match in foundObjectReplace, capped at 120; timeLoss is taken per
    /// miss in IdFounded.
    /// </summary>
    public float timeBonus = 15;
    public float timeLoss = 5;
    /// <summary>
    /// Free-mode difficulty: getItemsToFind fills requests in Free mode only at level 15 or more,
    /// settleBoard sets 15 before the first search, and foundObjectReplace raises it after every
    /// three matches.
    /// </summary>
    public int level = 1;
    /// <summary>
    /// Read only by hideObjects, where 1 hides the second and third search bars and 2 hides the
    /// third.
    /// </summary>
    public int numberOfObjects = 1;
    /// <summary>
    /// Set when PlayerPrefs levelStart named a level, so settleBoard starts that level directly
    /// instead of waiting for a map choice.
    /// </summary>
    bool loadLevel;
    bool playingVersus;
    /// <summary>
    /// 1 or 2 during a versus round and 0 in other modes; showLose uses it to choose between
    /// handing over to player 2 and showing the result.
    /// </summary>
    int currentPlayer;
    /// <summary>
    /// Matches per player, added in IdFounded and compared in showResult.
    /// </summary>
    int p1Match, p2Match;
    public GameObject[] playerBars;
    GameObject p1, p2;
    /// <summary>
    /// Versus banner shown when player 1's time runs out, hidden again by chageToPlayer2.
    /// </summary>
    private GameObject EndOfTime;
    /// <summary>
    /// Count of placed objects. CreateBoardv4 stops on it and does not reset it, so clearBoard must
    /// zero it before another board is built.
    /// </summary>
    int totalObjects;
    /// <summary>
    /// Index of the last prefab picked by getNewObject. It starts at 0, so the very first pick can
    /// never be prefab 0.
    /// </summary>
    int prevObject;
    int prevObjectSearch;

    /// <summary>
    /// Per-row preview labels: PlayLevel blanks them and showObjects hides the one for every empty
    /// request row.
    /// </summary>
    public Text[] PreFindTextBars = new Text[3];
    /// <summary>
    /// Starts at 3 and grows by one each time a request is completed. In History, updateSearchList
    /// keeps adding requests while it is at most totalWordsTofind, so a level with totalWordsTofind
    /// 4 gets one extra request and one with 5 gets two; getExtraWord tests it against 4 to tell
    /// the first extra request from the second.
    /// </summary>
    int totalWordsFinded = 3;
    /// <summary>
    /// Level within the current world, 1 to 20; setLevelAndWorld converts absolute level numbers
    /// into it.
    /// </summary>
    int historyLevel = 1;
    /// <summary>
    /// Music flag from saved settings; changeMusic only starts playback while it is true.
    /// </summary>
    bool music = true;
    bool effects = true;
    /// <summary>
    /// Static request table of three rows, each {category id, items still to find}. Both -1 means
    /// an empty row; when a row's count runs out IdFounded sets the count to -1 but keeps the id,
    /// so the finished category still blocks checkIfIDExists until the row is refilled. Being
    /// static it survives scene loads, which is why rePlay, backToMainMenu, backToWorldMap,
    /// clearBoard and PlayLevel reset it.
    /// </summary>
    static public int[,] findWhat = new int[,]
    {
        {-1,-1},
        {-1,-1},
        {-1,-1}
    };
    public static bool scrollMove = false;
    /// <summary>
    /// Category names indexed by id: column 0 is shown when one item remains and column 1 when more
    /// remain. Row 0 is a placeholder, so drawn ids start at 1.
    /// </summary>
    public string[,] ObjectToFind = new string[,] { { "none",string.Empty },
                                            {"Clothes","Clothes"},
                                            {"Letter (A-Z)","Letters (A-Z)"},
                                            {"Animal","Animals"},
                                            {"Leaf","Leaves"},
                                            {"Dessert","Desserts"},
                                            {"Something Round","Something Round"},
                                            {"Kitchen Item","Kitchen Items"},
                                            {"Fruit","Fruits"},
                                            {"Paper Item","Paper Items"},
                                            {"Toy","Toys"},
                                            {"Transport","Transports"},
                                            {"Sock","Socks"},
                                            {"Music Symbol","Music Symbols"},
                                            {"Number","Numbers"},
                                            {"Book","Books"},
                                            {"Button","Buttons"},
                                            {"Vegetables","Vegetables"},
                                            {"Sharp Object","Sharp Objects"},
                                            {"Bird","Birds"},
                                            {"Faster Thing","Faster Things"},
                                            {"Doll","Dolls"},
                                            {"Shoe","Shoes"},
                                            {"Cleaning Item","Cleaning Items"},
                                            {"Fish","Fish"},
                                            {"Boat","Boats"},
                                            {"Flower","Flowers"},
                                            {"Tool","Tools"},
                                            {"Pirate Item","Pirate Items"},
                                            {"BaseBall Gear","BaseBall Gear"},
                                            {"Electric Product","Electric Products"},
                                            {"Birthday Cake","Birthday Cakes"},
                                            {"Strawberry","Strawberries"},
                                            {"Tomato","Tomatoes"},
                                            {"Letter \"E\"","Letters \"E\""},
                                            {"Letter \"N\"","Letters \"N\""},
                                            {"Letter \"S\"","Letters \"S\""},
                                            {"Letter \"A\"","Letters \"A\""},
                                            {"Letter \"O\"","Letters \"O\""},
                                            {"Letter \"F\"","Letters \"F\""},
                                            {"Letter \"T\"","Letters \"T\""},
                                            {"Penguin","Penguins"},
                                            {"Number 4","Number 4"},
                                            {"Number 8","Number 8"},
                                            {"Open Book","Open Books"},
                                            {"Glove","Gloves"},
                                            {"Tennis Gear","Tennis Gear"},
                                            {"FootBall Gear","FootBall Gear"},
                                            {"Greetings","Greetings"},
                                            {"Onion","Onions"},
                                            {"Cherry","Cherries"},
                                            {"Black Dog","Black Dogs"},
                                            {"Magic Ball","Magic Balls"},
                                            {"Yellow Letter","Yellow Letters"},
                                            {"Blonde Doll","Blonde Dolls"},
                                            {"Russian Doll","Russian Dolls"},
                                            {"Dumbbell","Dumbells"},
                                            {"Chicken","Chickens"},
                                            {"Bunny","Bunnies"},
                                            {"Blue Cat","Blue Cats"},
                                            {"Taxi Cab","Taxi Cabs"},
                                            {"Soda","Soda's"},
                                            {"Ruler","Rulers"},
                                            {"Apple","Apples"},
                                            {"Red Cat","Red Cat"},
                                            {"Maple Leaf","Maple Leaves"},
                                            {"Beach Ball","Beach Balls"},
                                            {"Grape","Grapes"},
                                            {"Sock with dots","Socks with dots"},
                                            {"Duck","Ducks"},
                                            {"Heart Shape","Heart Shape"}
                                            };

    /// <summary>
    /// Objects tagged TimerImgs, gathered in Start and switched off and on by hideTimer when the
    /// game pauses or resumes.
    /// </summary>
    private GameObject[] timerImgs;

    public GameObject Toogle;
    public static bool hasMove = false;

    /// <summary>
    /// Free-mode high-score badge, shown by showLose when the score beats the saved HiScore.
    /// </summary>
    private GameObject newHiScore;
    /// <summary>
    /// Penalty label: IdFounded shows it on a miss and Update hides it once its animator reaches
    /// Base Layer.Stop.
    /// </summary>
    public Text textMinusTime;
    public GameObject findParticles;
    public GameObject starsParticles;

    public AudioClip countDown;
    public AudioClip foundItem;
    public AudioClip wrongItem;
    public AudioClip gameMusic;
    public AudioClip menuMusic;
    public AudioClip WinGame;
    public AudioClip LosGame;
    public AudioClip ExtraAudio;
    public AudioClip clickSound;


    /// <summary>
    /// Replaced in Awake by the AudioSource on the scene object named EffectPlayer, except in
    /// IdCalculator mode.
    /// </summary>
    public AudioSource EffectPlayer;

    AudioSource GameMusicObj;

    /// <summary>
    /// totalGamesSolved counts matches that earned a time bonus; gamesSolvedLvl counts toward the
    /// next level and returns to 0 at 3.
    /// </summary>
    int totalGamesSolved;
    int gamesSolvedLvl;
    /// <summary>
    /// True while the found banner is up; Update clears it with the banner and only checks the
    /// penalty label while it is false.
    /// </summary>
    bool ifoundItem;
    /// <summary>
    /// In the Begin state Escape returns to the world map when this is true and to the main menu
    /// when false; showObjects writes the free-mode instructions only when it is true.
    /// </summary>
    bool preload;
    bool isShow;

    [HideInInspector]
    public GameObject[] Arrows;
    /// <summary>
    /// Found objects waiting for foundObjectReplace. Each hit in IdFounded enqueues one object and
    /// schedules one replace 0.5 s later, so dequeues meet objects in the order they were found.
    /// </summary>
    Queue<GameObject> destroyMe = new Queue<GameObject>();
    GameObject topBoardObject;
    GameObject NextButton;
    GameObject PauseButton;
    Animator foundAnimator;
    AnimatorStateInfo animatorInfo;
    GameObject timeEffectImg;
    GameObject background;
    [HideInInspector]
    int nObjectsfinded;
    /// <summary>
    /// Items left in a History level, set by PlayLevel and lowered per match; foundObjectReplace
    /// declares the win when it reaches 0. Versus does not set it, so there it starts at 0 and
    /// falls below zero.
    /// </summary>
    int nObjectsTofind;
    /// <summary>
    /// Requests a History level hands out in total: the initial rows plus the extra ones
    /// getExtraWord adds.
    /// </summary>
    int totalWordsTofind;
    /// <summary>
    /// World 1 to 5; PlayLevel reads it for the clock and match bonus.
    /// </summary>
    int worldMap;
    RectTransform scrollPosition;
    /// <summary>
    /// Set when a request is completed and cleared by getExtraWord; History only adds an extra
    /// request while it is set.
    /// </summary>
    bool extraWord;
    /// <summary>
    /// Last drawn category id, shared by getCommonWord, getWords, getSingleWord and getWordToFind;
    /// getSingleWord and getWords compare each draw with it so the same id is not tried twice in a
    /// row.
    /// </summary>
    int searchFor;
    [HideInInspector]
   public static GameObject[] SearchTextBars = new GameObject[3];
    /// <summary>
    /// Delay before cutBoard in History and before the second versus board is settled.
    /// </summary>
    public float cutBoardTime = 1;
    GameObject maps;

    GameObject gameCanvasObject;

    /// <summary>
    /// True while playCountDown has the countdown clip playing; each playCountDown call flips it.
    /// </summary>
    bool cDown;


    GameObject backgroundGameImg;
    GameObject screenHidder;
    string findInstructions;



    /// <summary>
    /// Runs before Start: sets the clock and, except in IdCalculator, looks up the scene objects
    /// the rest of the class uses and hides every overlay.
    /// </summary>
    void Awake()
    {
        time = Gametime;
        if (mode != GameMode.IdCalculator)
        {
            //find game music;
            EffectPlayer = GameObject.Find("EffectPlayer").GetComponent<AudioSource>();
            GameMusicObj = GameObject.Find("GameMusic").GetComponent<AudioSource>();
            // getSavedSettings needs EffectPlayer from the line above, because SwitchEffects plays
            // the click sound through it.
            getSavedSettings();
            itemFound = GameObject.Find("ItemFounded");
            topBoardObject = GameObject.Find("Topboard");
              PauseButton = GameObject.Find("PauseButton");
            NextButton = GameObject.Find("NextButton");
            background = GameObject.Find("backgroundScreen");
            timeEffectImg = GameObject.Find("timeEfectImg");
            gameCanvasObject = GameObject.Find("Canvas");
            // Versus-only objects; playerBoard later shows the current player's board label.
            if (mode == GameMode.Versus)
            {
                EndOfTime = GameObject.Find("EndOfTime");
                EndOfTime.SetActive(false);
                p2 = GameObject.Find("P2board");
                p1 = GameObject.Find("P1board");
                p1.SetActive(false);
                p2.SetActive(false);
            }

            // Each object is found before it is hidden, since GameObject.Find returns only active
            // objects; the stored references are what later code uses to show them again.
            itemFound.SetActive(false);

            //newHiScore
            if (mode == GameMode.Free)
            {
                newHiScore = GameObject.Find("newHiscore");
                newHiScore.SetActive(false);
            }

            winScreen.SetActive(false);
            pauseScreen.SetActive(false);
            loseScreen.SetActive(false);
            if (mode == GameMode.History)
            {
                preloadScreen.SetActive(false);
            }
            topBoardObject.SetActive(false);

            textMinusTime.gameObject.SetActive(false);

            // The bars are the parents of the three search labels; showObjects and hideSearchWords
            // switch these parents rather than the labels.
            SearchTextBars[0] = searchText1.transform.parent.gameObject;
            SearchTextBars[1] = searchText2.transform.parent.gameObject;
            SearchTextBars[2] = searchText3.transform.parent.gameObject;



        }

        
    }

  

    // Use this for initialization
    void Start()
    {
        // Looked up here and hidden by goPlay in History mode.
        screenHidder = GameObject.Find("hidderScreen");
        // Free, History and Versus all build their board with CreateBoardv4 and schedule cutBoard,
        // whose settleBoard step chooses the first requests.
        switch (mode)
        {
            case GameMode.Free:
                StartFreeGameMode();
                break;
            case GameMode.History:
                StartHistoryMode();
                break;
            case GameMode.Versus:
                startVersusMode();
                break;
            case GameMode.IdCalculator:
                // objcalculator is still 0 here, so the viewer opens on the first prefab.
                StartCalculator(objcalculator);
                break;
        }

        // hideTimer, called from pauseGame, walks this array.
        timerImgs = GameObject.FindGameObjectsWithTag("TimerImgs");

    }

    /// <summary>
    /// Invoked with a delay after board creation; the check skips scenes without a NextButton.
    /// </summary>
    void showNextButton() {
        if (NextButton) {
             NextButton.SetActive(true);
        }
       
    }

    /// <summary>
    /// Creates the board2 square.
    /// </summary>
    void CreateBoardv2()
    {
        // Places maxObjects objects in columns: each starts at Top, moves down 80 units per object
        // and, once below Bottom, jumps back to Top's height one column (80 units) right. Each
        // object then turns one degree at a time until isOverLapping finds no bounding-box hit;
        // one that reaches 360 degrees without a free angle is removed and its slot index retried
        // at the next grid position, so an object drawn at 300 degrees gets only 60 tries.
        // Afterwards Right moves one column past the last object and letsSearch picks requests.
        Debug.Log("CreatingBoard v2");
        Vector3 TopStartPos = Top.transform.localPosition;

        float offsetY = 80;
        float offsetX = 80;
        for (int i = 0; i < maxObjects; i++)
        {
            float angle = UnityEngine.Random.Range(10.5f, 360f);
            float Scale = UnityEngine.Random.Range(minScaleObject, maxScaleObject);
            GameObject newObjToAdd = getNewObject();
            newObjToAdd.transform.SetParent(GameBoard);
            newObjToAdd.transform.localPosition = TopStartPos;
            newObjToAdd.transform.localScale = new Vector3(Scale, Scale, 1);
            newObjToAdd.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
            addItemToArray(newObjToAdd);


            TopStartPos.y = TopStartPos.y - offsetY;
            if (TopStartPos.y < Bottom.transform.localPosition.y)
            {
                TopStartPos.y = Top.transform.localPosition.y;
                TopStartPos.x = TopStartPos.x + offsetX;
            }

          

            bool isRotating = false;
            Vector3 TempRotation = newObjToAdd.transform.localRotation.eulerAngles;

            bool overLap = isOverLappingv2(newObjToAdd);

            while (!isRotating && isOverLapping(newObjToAdd))
            {

                TempRotation.z = TempRotation.z + 1;
                newObjToAdd.transform.localRotation = Quaternion.Euler(TempRotation);
                if (TempRotation.z >= 360)
                {
                    isRotating = true;
                    removeItemFromArray(newObjToAdd);
                    // Hiding before Destroy matters because Destroy only takes effect after the
                    // frame, while FindGameObjectsWithTag skips inactive objects, so later overlap
                    // checks in this loop ignore the removed object.
                    newObjToAdd.SetActive(false);
                    Destroy(newObjToAdd);
                    // Balanced by the increment at the end of the iteration, so a removed object
                    // leaves totalObjects unchanged.
                    totalObjects--;
                    i--;
                }

            }

            if (i == maxObjects - 1)
            {
                Right.transform.localPosition = new Vector3(TopStartPos.x + offsetX, Right.transform.localPosition.y, Right.transform.localPosition.z);
            }
            totalObjects++;

        }
        Debug.Log(totalObjects);

        letsSearch();
    }

    /// <summary>
    /// Creates the board2 square.
    /// </summary>
    void CreateBoardv3()
    {
        // Fills columns from Top's position downward and then leftward, with jittered spacing,
        // until the column x reaches Right, which ends the loop after the current object. Each
        // object is tested with isOverLappingv2's raycasts and removed on a hit; survivors are
        // moved onto the ObjectsToFind layer so objects placed after them test against them. It
        // then sets preload and calls letsSearch.
        Debug.Log("CreatingBoard v3");
        Vector3 TopStartPos = Top.transform.localPosition;
        TopStartPos.z = 1;
        float offsetY = 60;
        float offsetX = 50;
        bool endCreating = false;
        while (!endCreating)
        {
            float Scale = UnityEngine.Random.Range(minScaleObject, maxScaleObject);
            GameObject newObjToAdd = getNewObject();
            newObjToAdd.transform.SetParent(GameBoard);
            newObjToAdd.transform.localPosition = TopStartPos;
            newObjToAdd.transform.localScale = new Vector3(Scale, Scale, 1);
            addItemToArray(newObjToAdd);


            // Rows step down 60 to 70 units; at a new column x steps left 50 to 70 units.
            TopStartPos.y = TopStartPos.y - (offsetY+UnityEngine.Random.Range(0f, 10f));
            if (TopStartPos.y < Bottom.transform.localPosition.y)
            {
                TopStartPos.y = Top.transform.localPosition.y;
                TopStartPos.x = TopStartPos.x - (offsetX + UnityEngine.Random.Range(0f, 20f));
            }

            if (TopStartPos.x <= Right.transform.localPosition.x) {
                endCreating = true;
            }

            // The break limits this loop to one pass, so a hit removes the object once.
            while (isOverLappingv2(newObjToAdd))
            {
                newObjToAdd.SetActive(false);
                removeItemFromArray(newObjToAdd);
                Destroy(newObjToAdd);
                totalObjects--;
                break;

            }
            if (newObjToAdd)
            {
                // Kept objects get the layer the raycasts search, so later objects are tested
                // against them.
                newObjToAdd.layer = LayerMask.NameToLayer("ObjectsToFind");
            }

            totalObjects++;

        }

        Debug.Log(totalObjects);
        preload = true;
        letsSearch();
    }

    /// <summary>
    /// Lays maxObjects objects in rows that start at Bottom's height and climb; each row runs right
    /// from Top's x in steps of 275 to 285 units until it reaches Right, then a new row starts 275
    /// units higher. No overlap test runs: each Rigidbody2D gets gravity 50 and drag 25 so objects
    /// fall and settle, and cutBoard and settleBoard later make them kinematic. Counts are not
    /// added here, so callers follow with recountItems, and because the stop test reads
    /// totalObjects, a second board needs clearBoard first, as prepareForNextPlayer does.
    /// </summary>
    void CreateBoardv4()
    {
        Debug.Log("CreatingBoard v4");
        Vector3 TopStartPos = Top.transform.localPosition;
        TopStartPos.y = Bottom.transform.localPosition.y;
        TopStartPos.z = 1f;
        float offSetY = 275f;
        float offsetX = 275f;
        bool endCreating = false;
        while (!endCreating)
        {
            float angle = UnityEngine.Random.Range(10.5f, 360f);
            float Scale = UnityEngine.Random.Range(minScaleObject, maxScaleObject);
            GameObject newObjToAdd = getNewObject();
            newObjToAdd.transform.SetParent(GameBoard);
            newObjToAdd.transform.localPosition = TopStartPos;
            newObjToAdd.transform.localScale = new Vector3(Scale, Scale, 1);
            newObjToAdd.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));

            Rigidbody2D rb = newObjToAdd.GetComponent<Rigidbody2D>();
            rb.drag = 25;
            rb.angularDrag = 0;
            rb.gravityScale = 50;
            rb.mass = 1;

            TopStartPos.x = TopStartPos.x + (offsetX + UnityEngine.Random.Range(0f, 10f));
            if (TopStartPos.x >= Right.transform.localPosition.x)
            {
                TopStartPos.x = Top.transform.localPosition.x;
                TopStartPos.y += offSetY;
            }

            totalObjects++;

            if (totalObjects >= maxObjects)
            {
                endCreating = true;
            }

        }

        Debug.Log(totalObjects);
    }

    void CreateBoardFuncionalv1()
    {
        // Same column layout as CreateBoardv2 with 90-unit spacing and no scaling. An object that
        // turns a full circle without clearing isOverLapping is neither removed nor counted: the
        // decrement below and the increment at the end cancel, and it stays at its last rotation.
        // Counts are not added; letsSearch runs at the end.
        Debug.Log("CreatingBoard");
        Vector3 TopStartPos = Top.transform.localPosition;

        float offsetY = 90;
        float offsetX = 90;
        for (int i = 0; i < maxObjects; i++)
        {
            float angle = UnityEngine.Random.Range(10.5f, 360f);
            GameObject newObjToAdd = getNewObject();
            newObjToAdd.transform.SetParent(GameBoard);
            newObjToAdd.transform.localPosition = TopStartPos;
            newObjToAdd.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));


            TopStartPos.y = TopStartPos.y - offsetY;
            if (TopStartPos.y < Bottom.transform.localPosition.y)
            {
                TopStartPos.y = Top.transform.localPosition.y;
                TopStartPos.x = TopStartPos.x + offsetX;
            }

            bool isRotating = false;
            Vector3 TempRotation = newObjToAdd.transform.localRotation.eulerAngles;

            while (!isRotating && isOverLapping(newObjToAdd))
            {

                TempRotation.z = TempRotation.z + 1;
                newObjToAdd.transform.localRotation = Quaternion.Euler(TempRotation);
                if (TempRotation.z >= 360)
                {
                    isRotating = true;
                    totalObjects--;
                }

            }

            if (i == maxObjects - 1)
            {
                Right.transform.localPosition = new Vector3(TopStartPos.x + offsetX, Right.transform.localPosition.y, Right.transform.localPosition.z);

            }

            totalObjects++;

        }



        Debug.Log(totalObjects);
        letsSearch();
    }



    void StartFreeGameMode()
    {
        // TotalObjectToFind must be sized before the board is built and counted, since
        // addItemToArray indexes it. The Next button appears after 4 s, the board is cut at 0.8 s,
        // and recountItems counts the fresh objects at once; requests are chosen later by
        // settleBoard.
        backgroundGameImg = GameObject.Find("backgroundScreen");
         backgroundGameImg.SetActive(false);
        TotalObjectToFind = new int[ObjectToFind.Length];
        Invoke("showNextButton", 4);
        CreateBoardv4();
        Invoke("cutBoard", 0.8f);

        recountItems();

        preload = true;
        changeMusic(true);
    }

    void startVersusMode()
    {

        // Builds one board the same way as free mode, without the Next button delay, then
        // next2Players shows player 1's bar and board.
        Debug.Log("StartVersusMode");

        backgroundGameImg = GameObject.Find("backgroundScreen");
         backgroundGameImg.SetActive(false);
        TotalObjectToFind = new int[ObjectToFind.Length];
        CreateBoardv4();
        Invoke("cutBoard", 0.8f);
        
        
        playingVersus = hasPlayingVersus();

            next2Players();
        

    }

    /// <summary>
    /// True only when saved 2pMode is 1 and CPlayer is 2; a key never saved reads as 0, so the
    /// result is false.
    /// </summary>
    bool hasPlayingVersus()
    {
        bool v = false;

        int has2P = PlayerPrefs.GetInt("2pMode");
        int pSet = PlayerPrefs.GetInt("CPlayer");

        if (has2P == 1 && pSet == 2)
        {
            v = true;
        }

        return v;
    }

    void StartHistoryMode()
    {
        // Builds and counts the board, then checks levelStart. With no stored level the map stays
        // up and the Canvas raycaster stays off, so its UI ignores pointer input until PlayLevel
        // turns it back on after a map choice. With a stored level the map and its buttons are
        // hidden, raycasts re-enabled, and levelStart reset to -1 so a later plain reload opens
        // the map; settleBoard then starts the level.
        Debug.Log("StartHistoryMode");
        backgroundGameImg = GameObject.Find("backgroundScreen");
         backgroundGameImg.SetActive(false);
        TotalObjectToFind = new int[ObjectToFind.Length];



        // While false, Escape in the Begin state goes to the main menu; PlayLevel sets it once a
        // level is chosen.
        preload = false;
        CreateBoardv4();


        recountItems();
        loadLevel = hasLevelPlaying();

        maps = GameObject.Find("mapsScrollView");
        var rightBtn = GameObject.Find("RitgthBtn").GetComponent<Button>();
        var leftBtn = GameObject.Find("LeftBtn").GetComponent<Button>();
        rightBtn.onClick.AddListener(() =>
        {
            EffectPlayer.PlayOneShot(clickSound);
        });
        leftBtn.onClick.AddListener(() =>
        {
            EffectPlayer.PlayOneShot(clickSound);
        });

        gameCanvasObject.GetComponent<GraphicRaycaster>().enabled = false;
            if (loadLevel)
            {
                Debug.Log("i found level: " + historyLevel);
                LevelManager level = maps.GetComponent<LevelManager>();
                level.BackButtonFromMap.SetActive(false);
                GameObject.Find("LeftBtn").SetActive(false);
                GameObject.Find("RitgthBtn").SetActive(false);
                maps.SetActive(false);
                gameCanvasObject.GetComponent<GraphicRaycaster>().enabled = true;

                PlayerPrefs.SetInt("levelStart", -1);
            }


            Invoke("cutBoard", cutBoardTime);

        



    }

    /// <summary>
    /// Rebuilds counts from scratch: zeroes every slot, then adds the ids of every active object
    /// tagged ObjectFind, so calling it again does not double count.
    /// </summary>
    void recountItems()
    {
        for (int i = 0; i < TotalObjectToFind.Length; i++)
        {
            TotalObjectToFind[i] = 0;
        }

        GameObject[] ObjectToFinds = GameObject.FindGameObjectsWithTag("ObjectFind");
        foreach (GameObject go in ObjectToFinds)
        {
            addItemToArray(go);
        }
    }

    /// <summary>
    /// Parses a map button string whose first character is the world and whose text from index 2 on
    /// is the level, so "3-12" gives world 3, level 12; the character at index 1 is skipped and the
    /// world must be one digit. Non-numeric parts make int.Parse throw.
    /// </summary>
    public void BeforePlayLevel(string levelString)
    {
        Debug.Log("Before Play Level");

        EffectPlayer.PlayOneShot(clickSound);
        string world = levelString.Substring(0, 1);
        string lvl = levelString.Substring(2);
        worldMap = int.Parse(world);
        historyLevel = int.Parse(lvl);
        PlayLevel(historyLevel);
    }

    /// <summary>
    /// Sets up History level `level` of worldMap: clears requests and previews, sets clock and
    /// match bonus per world, fills findWhat with a per-level pattern, and sets nObjectsTofind, the
    /// items needed to win, and totalWordsTofind, the requests including later extras. A world
    /// outside 1 to 5 keeps the previous clock values, and a level outside 1 to 20 leaves every row
    /// empty.
    /// </summary>
    public void PlayLevel(int level)
    {
        PreFindTextBars[0].text = string.Empty;
        PreFindTextBars[1].text = string.Empty;
        PreFindTextBars[2].text = string.Empty;
        findInstructions = string.Empty;
        for (int i = 0; i < 3; i++)
        {
            findWhat[i, 0] = -1;
            findWhat[i, 1] = -1;
        }

        Debug.Log("Configuring level: " + level + " World: " + worldMap);
        preloadScreen.SetActive(true);

        if (GameObject.Find("LeftBtn") && GameObject.Find("RitgthBtn"))
        {
            GameObject.Find("LeftBtn").SetActive(false);
            GameObject.Find("RitgthBtn").SetActive(false);
        }

        if (maps.activeSelf)
        {
            GameObject.Find("BackButton").SetActive(false);
        }

        historyLevel = level;
        int aux = 0;

        switch (worldMap)
        {
            case 1:
                time = 75f;
                Gametime = 75f;
                timeBonus = 20f;
                break;
            case 2:
                time = 65f;
                Gametime = 65f;
                timeBonus = 15f;
                break;
            case 3:
                time = 55f;
                Gametime = 55f;
                timeBonus = 10f;
                break;
            case 4:
                time = 45f;
                Gametime = 45f;
                timeBonus = 10f;
                break;
            case 5:
                time = 30f;
                Gametime = 30f;
                timeBonus = 5f;
                break;
        }

        GameObject.Find("TimeText").GetComponent<Text>().text = time.ToString();
        int rId = 0;
        int[,] tId, tId2;
        // nObjectsTofind counts the initial items plus those of extra requests: level 8 starts
        // with one category of 1 and two of 2, 5 items, and getExtraWord adds one single item once
        // the first request completes, giving 6.
        switch (historyLevel)
        {
            case 1:
                // Level 1 asks for one item of the category carried by the most board objects.
                rId = checkMostCommonType(rId);
                findWhat[0, 0] = rId;
                findWhat[0, 1] = 1;
                nObjectsTofind = 1;
                totalWordsTofind = 1;
                break;
            case 2:
                tId = getCommonWord(1, 2);
                findWhat[0, 0] = tId[0, 0];
                findWhat[0, 1] = tId[0, 1];
                nObjectsTofind = 2;
                totalWordsTofind = 2;

                break;
            case 3:
                for (aux = 0; aux < 3; aux++)
                {
                    tId = getCommonWord(1, 1);
                    findWhat[aux, 0] = tId[0, 0];
                    findWhat[aux, 1] = tId[0, 1];
                }
                nObjectsTofind = 3;
                totalWordsTofind = 3;
                break;
            case 4:
                tId2 = getCommonWord(2, 2);

                for (aux = 0; aux < 2; aux++)
                {
                    findWhat[aux, 0] = tId2[aux, 0];
                    findWhat[aux, 1] = tId2[aux, 1];
                }
                nObjectsTofind = 4;
                totalWordsTofind = 2;
                break;
            case 5:
                tId = getCommonWord(1, 2);

                findWhat[0, 0] = tId[0, 0];
                findWhat[0, 1] = tId[0, 1];
                // Level 5 totals 2 + 1 + 1: one category of two, then the loop below adds one per
                // single-item category.
                nObjectsTofind = 2;

                tId2 = getCommonWord(2, 1);

                for (aux = 0; aux < 2; aux++)
                {
                    findWhat[aux + 1, 0] = tId2[aux, 0];
                    findWhat[aux + 1, 1] = tId2[aux, 1];
                    nObjectsTofind++;

                }
                totalWordsTofind = 3;
                break;
            case 6:
                tId2 = getCommonWord(1, 2);
                findWhat[0, 0] = tId2[0, 0];
                findWhat[0, 1] = tId2[0, 1];

                tId = getCommonWord(1, 1);
                findWhat[1, 0] = tId[0, 0];
                findWhat[1, 1] = tId[0, 1];

                tId2 = getCommonWord(1, 2);
                findWhat[2, 0] = tId2[0, 0];
                findWhat[2, 1] = tId2[0, 1];
                totalWordsTofind = 3;
                nObjectsTofind = 5;

                break;
            case 7:
                // Replaces the whole static table with the 3-row result, each row needing two
                // items.
                findWhat = getCommonWord(3, 2);
                nObjectsTofind = 6;
                totalWordsTofind = 3;

                break;
            case 8:
                tId = getSingleWord(1);

                findWhat[0, 0] = tId[0, 0];
                findWhat[0, 1] = tId[0, 1];

                tId2 = getWords(2, 2);


                for (aux = 0; aux < 2; aux++)
                {
                    findWhat[aux + 1, 0] = tId2[aux, 0];
                    findWhat[aux + 1, 1] = tId2[aux, 1];
                }

                nObjectsTofind = 6;
                totalWordsTofind = 4;

                break;
            case 9:
                tId2 = getWords(2, 2);

                for (aux = 0; aux < 2; aux++)
                {

                    findWhat[aux, 0] = tId2[aux, 0];
                    findWhat[aux, 1] = tId2[aux, 1];
                }

                tId = getCommonWord(1, 1);


                findWhat[2, 0] = tId[0, 0];
                findWhat[2, 1] = tId[0, 1];

                nObjectsTofind = 7;
                totalWordsTofind = 4;
                break;
            case 10:
                tId2 = getCommonWord(3, 2);

                for (aux = 0; aux < 3; aux++)
                {
                    findWhat[aux, 0] = tId2[aux, 0];
                    findWhat[aux, 1] = tId2[aux, 1];
                }

                nObjectsTofind = 8;
                totalWordsTofind = 4;
                break;
            case 11:
                tId2 = getSingleWord(2);
                findWhat[0, 0] = tId2[0, 0];
                findWhat[0, 1] = tId2[0, 1];

                tId = getCommonWord(1, 1);
                findWhat[1, 0] = tId[0, 0];
                findWhat[1, 1] = tId[0, 1];

                tId2 = getSingleWord(2);
                findWhat[2, 0] = tId2[0, 0];
                findWhat[2, 1] = tId2[0, 1];

                nObjectsTofind = 8;
                totalWordsTofind = 5;
                break;
            case 12:
                tId2 = getCommonWord(2, 2);

                for (aux = 0; aux < 2; aux++)
                {
                    findWhat[aux, 0] = tId2[aux, 0];
                    findWhat[aux, 1] = tId2[aux, 1];
                }

                tId = getSingleWord(1);

                findWhat[2, 0] = tId[0, 0];
                findWhat[2, 1] = tId[0, 1];

                nObjectsTofind = 9;
                totalWordsTofind = 5;
                break;
            case 13:

                tId = getCommonWord(1, 3);
                findWhat[0, 0] = tId[0, 0];
                findWhat[0, 1] = tId[0, 1];

                tId2 = getCommonWord(1, 2);
                findWhat[1, 0] = tId2[0, 0];
                findWhat[1, 1] = tId2[0, 1];

                tId = getCommonWord(1, 1);
                findWhat[2, 0] = tId[0, 0];
                findWhat[2, 1] = tId[0, 1];

                nObjectsTofind = 6;
                totalWordsTofind = 3;

                break;
            case 14:

                tId = getCommonWord(1, 3);
                findWhat[0, 0] = tId[0, 0];
                findWhat[0, 1] = tId[0, 1];

                tId2 = getCommonWord(1, 2);
                findWhat[1, 0] = tId2[0, 0];
                findWhat[1, 1] = tId2[0, 1];

                tId = getCommonWord(1, 2);
                findWhat[2, 0] = tId[0, 0];
                findWhat[2, 1] = tId[0, 1];

                nObjectsTofind = 7;
                totalWordsTofind = 3;


                break;
            case 15:

                tId = getCommonWord(1, 3);
                findWhat[0, 0] = tId[0, 0];
                findWhat[0, 1] = tId[0, 1];

                tId2 = getCommonWord(1, 2);
                findWhat[1, 0] = tId2[0, 0];
                findWhat[1, 1] = tId2[0, 1];

                tId = getCommonWord(1, 3);
                findWhat[2, 0] = tId[0, 0];
                findWhat[2, 1] = tId[0, 1];

                nObjectsTofind = 8;
                totalWordsTofind = 3;

                break;
            case 16:

                tId = getCommonWord(1, 3);
                findWhat[0, 0] = tId[0, 0];
                findWhat[0, 1] = tId[0, 1];

                tId2 = getCommonWord(1, 2);
                findWhat[1, 0] = tId2[0, 0];
                findWhat[1, 1] = tId2[0, 1];

                tId = getCommonWord(1, 3);
                findWhat[2, 0] = tId[0, 0];
                findWhat[2, 1] = tId[0, 1];

                nObjectsTofind = 9;
                totalWordsTofind = 4;

                break;
            case 17:

                tId = getCommonWord(1, 3);
                findWhat[0, 0] = tId[0, 0];
                findWhat[0, 1] = tId[0, 1];

                tId2 = getCommonWord(1, 2);
                findWhat[1, 0] = tId2[0, 0];
                findWhat[1, 1] = tId2[0, 1];

                tId = getCommonWord(1, 3);
                findWhat[2, 0] = tId[0, 0];
                findWhat[2, 1] = tId[0, 1];

                nObjectsTofind = 10;
                totalWordsTofind = 4;

                break;
            case 18:

                tId = getCommonWord(1, 3);
                findWhat[0, 0] = tId[0, 0];
                findWhat[0, 1] = tId[0, 1];

                tId2 = getCommonWord(1, 1);
                findWhat[1, 0] = tId2[0, 0];
                findWhat[1, 1] = tId2[0, 1];

                tId = getCommonWord(1, 2);
                findWhat[2, 0] = tId[0, 0];
                findWhat[2, 1] = tId[0, 1];

                nObjectsTofind = 10;
                totalWordsTofind = 5;

                break;
            case 19:

                tId = getCommonWord(1, 3);
                findWhat[0, 0] = tId[0, 0];
                findWhat[0, 1] = tId[0, 1];

                tId2 = getCommonWord(1, 2);
                findWhat[1, 0] = tId2[0, 0];
                findWhat[1, 1] = tId2[0, 1];

                tId = getCommonWord(1, 3);
                findWhat[2, 0] = tId[0, 0];
                findWhat[2, 1] = tId[0, 1];

                nObjectsTofind = 13;
                totalWordsTofind = 5;
                break;
            case 20:
                tId = getCommonWord(1, 3);
                findWhat[0, 0] = tId[0, 0];
                findWhat[0, 1] = tId[0, 1];

                tId2 = getCommonWord(1, 3);
                findWhat[1, 0] = tId2[0, 0];
                findWhat[1, 1] = tId2[0, 1];

                tId = getCommonWord(1, 3);
                findWhat[2, 0] = tId[0, 0];
                findWhat[2, 1] = tId[0, 1];

                nObjectsTofind = 15;
                totalWordsTofind = 5;

                break;
        }

        // Built from the totals just chosen, so level 13 in world 1 reads 6 items in 75 seconds
        // with 20 seconds per match.
        findInstructions = "Find  " + nObjectsTofind + "  items in " + time + " seconds, gaining  " + timeBonus + "  seconds per match.";
        Text instructions = GameObject.Find("FindInstructions").GetComponent<Text>();
        instructions.text = findInstructions;
        preload = true;
        showObjects();
        maps.SetActive(false);
        gameCanvasObject.GetComponent<GraphicRaycaster>().enabled = true;
        topBoardObject.SetActive(false);

        Invoke("showNextButton", 2.8f);
        changeMusic(true);
    }





    /// <summary>
    /// Returns nWords rows of {category id, nObjects}, each id accepted by checkIfIDExists and
    /// absent from findWhat and from earlier rows of the result. It draws until it has nWords ids,
    /// so the board must hold that many qualifying categories. The duplicate scan walks rows 0 to
    /// 2, which covers the result because every call asks for at most 3 words.
    /// </summary>
    private int[,] getCommonWord(int nWords, int nObjects)
    {
        int[,] newFindWhat = new int[nWords, 2];
        bool exit = false;
        bool isOnList = false;
        int candidate = 0;
        int countObjects = 0;
        int prevId = 0;
        
        while (!exit)
        {
            // Random.Range with int arguments excludes the upper bound. ObjectToFind.Length / 2 is
            // the number of rows, so with 71 rows the ids drawn are 1 to 70.
            candidate = searchFor = UnityEngine.Random.Range(1,TotalObjectToFind.Length/2);

            // A repeat of the previous draw is skipped without testing.
            if (candidate == prevId)
            {

            }
            else if (checkIfIDExists(candidate, nObjects))
            {
                isOnList = false;
                for (int i = 0; i < 3; i++)
                {
                    if (findWhat[i, 0] == candidate || (i < countObjects && newFindWhat[i, 0] == candidate))
                    {
                        isOnList = true;
                    }
                }

                if (!isOnList)
                {
                    newFindWhat[countObjects, 0] = candidate;
                    newFindWhat[countObjects, 1] = nObjects;
                    countObjects++;
                    prevId = candidate;
                    exit = countObjects == nWords;
                }

            }
            else
            {
                prevId = candidate;
            }
        }

       
        return newFindWhat;
    }


    /// <summary>
    /// Returns nWords rows of {category id, nObjectsForWords}. A draw is tested only when it
    /// differs from both the last accepted id and the previous draw; after the first acceptance
    /// CrossIds also rejects a candidate that shares an object with an earlier row. The new int[,]
    /// starts at 0, so the first row whose cells are both 0 takes the id, and ii = 10 ends that
    /// scan.
    /// </summary>
    private int[,] getWords(int nWords, int nObjectsForWords)
    {
       
        int prevSearchFor = 0;
        int prevId = 0;
        bool gotId = false;
        int[,] wordsTofind = new int[nWords, 2];

        for (int i = 0; i < nWords; i++)
        {

            while (!gotId)
            {
                prevSearchFor = searchFor;
                searchFor = Random.Range(1, TotalObjectToFind.Length / 2);


                if (prevId != searchFor && prevSearchFor != searchFor)
                {
                    gotId = checkIfIDExists(searchFor, nObjectsForWords);
                }

                if (gotId && prevId > 0)
                {
                    gotId = !CrossIds(searchFor, wordsTofind, nWords);
                }

            }

          
            if (gotId)
            {
                for (int ii = 0; ii < nWords; ii++)
                {
                    if (wordsTofind[ii,0] <= 0 && wordsTofind[ii, 1] <= 0) {
                         wordsTofind[ii,0] = searchFor;
                         wordsTofind[ii,1] = nObjectsForWords;
                        prevId = searchFor;
                        // Reset so the next row draws a new id.
                        gotId = false;
                        ii = 10;
                    }
                }
            }
        }


        return wordsTofind;
    }

    /// <summary>
    /// True when some active ObjectHide carries idToCheck together with the id of any of the first
    /// size - 1 rows of prevIds. With size 2 only row 0 is compared: if row 0 holds 3 and an object
    /// carries {3, 19}, candidate 19 is rejected, so the two requests do not share objects. The
    /// break and the 100 assignments end the scans once the answer is known.
    /// </summary>
    bool CrossIds(int idToCheck, int[,] prevIds, int size)
    {
        bool matchFound = false;

        ObjectHide[] allObjects = GameObject.FindObjectsOfType<ObjectHide>();
        foreach (ObjectHide obH in allObjects)
        {
            foreach (int id in obH.idFind)
            {
                if (id == idToCheck)
                {
                    for (int ii = 0; ii < size - 1; ii++)
                    {
                        for (int obHi = 0; obHi < obH.idFind.Length; obHi++)
                        {
                            if (obH.idFind[obHi] == prevIds[ii, 0])
                            {
                                matchFound = true;
                                obHi = 100;
                                ii = 100;
                            }
                        }
                    }
                    break;
                }
            }
            if (matchFound)
            {
                break;
            }

        }
        return matchFound;
    }


    /// <summary>
    /// Draws one available category needing nObjects items, retrying until checkIfIDExists accepts
    /// it. The shared searchFor field keeps the previous draw, so the same id is never tried twice
    /// in a row.
    /// </summary>
    private int[,] getSingleWord(int nObjects)
    {
        int[,] newFindWhat = new int[, ] { { -1, -1 } };
        int prevSearch = 0;
        bool gotId = false;

        // The loop ends only when a draw passes checkIfIDExists, so some category must sit on at
        // least nObjects objects and stay clear of the current requests.
        while (!gotId)
        {
            prevSearch = searchFor;
            searchFor = Random.Range(1,TotalObjectToFind.Length / 2);

            if (prevSearch != searchFor)
            {
                gotId = checkIfIDExists(searchFor, nObjects);
            }
        }

        newFindWhat[0, 0] = searchFor;
        newFindWhat[0, 1] = nObjects;

        return newFindWhat;
        
    }

    /// <summary>
    /// Returns a fresh instance of a random prefab that is never the same prefab as the previous
    /// call. Random.Range excludes its int maximum, so the pick covers every index.
    /// </summary>
    GameObject getNewObject()
    {
        GameObject newObject;
        int pick = Random.Range(0, Objects.Length);
        // Needs at least two prefabs in Objects, since with one the reroll can never differ from
        // prevObject.
        bool exit = true;

        while (exit)
        {
            if (prevObject == pick)
            {
                pick = Random.Range(0, Objects.Length);
            }
            else
            {
                exit = false;
            }
        }

       
        newObject = Instantiate(Objects[pick]);
        prevObject = pick;
        return newObject;
    }

    /// <summary>
    /// Random local position with x between start.x + 10 and end.x, y between Top and Bottom, and z
    /// fixed at 10.
    /// </summary>
    Vector3 newRandomPos(Vector3 start, Vector3 end)
    {
        Vector3 pos = new Vector3(0, 0, 0);
        float x = UnityEngine.Random.Range(start.x + 10, end.x);
        float y = UnityEngine.Random.Range(Top.transform.localPosition.y, Bottom.transform.localPosition.y);
        pos = new Vector3(x, y, 10);
        return pos;
    }

    /// <summary>
    /// Tests the object's Collider2D bounds, an axis-aligned box, against every other active object
    /// tagged ObjectFind; setting i to length stops at the first intersection. The self check keeps
    /// a tagged object from matching its own box, and since rotating changes the box, the
    /// CreateBoard loops can clear a hit by turning the object.
    /// </summary>
    bool isOverLapping(GameObject objectStart)
    {
        bool v = false;
        GameObject[] boardObjects;


        boardObjects = GameObject.FindGameObjectsWithTag("ObjectFind");
        int length = boardObjects.Length;

        for (int i = 0; i < length; i++)
        {
            if (objectStart != boardObjects[i])
            {
                if (objectStart.GetComponent<Collider2D>().bounds.Intersects(boardObjects[i].GetComponent<Collider2D>().bounds))
                {
                    i = length;
                    v = true;
                }

            }

        }
        boardObjects = null;
        return v;
    }


    /// <summary>
    /// Casts four 0.8-unit rays from the object's world position along its local right, up, the (1,
    /// 1) diagonal and Vector2.zero, hitting only colliders on the ObjectsToFind layer; any hit
    /// returns true and i = 19 ends the loop.
    /// </summary>
    bool isOverLappingv2(GameObject objectStart)
    {
        bool v = false;
        float ray = 0.8f;
        RaycastHit2D hit;

        hit = Physics2D.Raycast(objectStart.transform.position, objectStart.transform.TransformDirection(Vector2.right), ray, 1 << LayerMask.NameToLayer("ObjectsToFind"));
            Debug.Log("Overlappingv2");
        for (int i = 0; i < 4; i++)
        {
            switch (i)
            {
                case 0:
                    hit = Physics2D.Raycast(objectStart.transform.position, objectStart.transform.TransformDirection(Vector2.right), ray, 1 << LayerMask.NameToLayer("ObjectsToFind"));
                    break;
                case 1:
                    hit = Physics2D.Raycast(objectStart.transform.position, objectStart.transform.TransformDirection(Vector2.up), ray, 1 << LayerMask.NameToLayer("ObjectsToFind"));
                    break;
                case 2:
                    hit = Physics2D.Raycast(objectStart.transform.position, objectStart.transform.TransformDirection(Vector2.one), ray, 1 << LayerMask.NameToLayer("ObjectsToFind"));
                    break;
                case 3:
               hit = Physics2D.Raycast(objectStart.transform.position, objectStart.transform.TransformDirection(Vector2.zero), ray, 1 << LayerMask.NameToLayer("ObjectsToFind"));
                    break;
                default:

                    break;
            }
          

          
            if (hit)
            {
           v = true;
            
           i = 19;
            }
          } 

        return v;
    }

    /// <summary>
    /// Index into Objects of the prefab shown by the id viewer; NextItem and PrevItem wrap it
    /// around the array.
    /// </summary>
    int objcalculator;
    Text label;
    ObjectHide ObjectCalculator;
    GameObject GameObjectCalculator;

    void StartCalculator(int objIndex)
    {
        // In object view: clears the id toggles, shows prefab objcalculator at scale 3 under the
        // Canvas, lists its ids in IdText as text like "3-19-", and turns on, with a red label,
        // the toggle whose object is named after each id, so the scene needs such a toggle with a
        // Label child for every id. The object is made kinematic so it does not fall; uiCalculator
        // is looked up in both views.
        if (!showCats)
        {
            cleanToggles();
            GameObjectCalculator = Instantiate(Objects[objcalculator]);
            GameObjectCalculator.transform.localScale = new Vector3(3, 3, 1);
            GameObject Canvas = GameObject.Find("Canvas");
            GameObjectCalculator.transform.SetParent(Canvas.transform);
            ObjectCalculator = GameObjectCalculator.GetComponent<ObjectHide>();
            label = GameObject.Find("IdText").GetComponent<Text>();
            label.text = string.Empty;
            foreach (int i in ObjectCalculator.idFind)
            {
                label.text += i + "-";
                GameObject.Find(i.ToString()).transform.FindChild("Label").GetComponent<Text>().color = Color.red;
                GameObject.Find(i.ToString()).GetComponent<Toggle>().isOn = true;
            }

            label = GameObject.Find("name").GetComponent<Text>();
            label.text = GameObjectCalculator.name;
            GameObjectCalculator.GetComponent<Rigidbody2D>().isKinematic = true;
        }
        uiCalculator = GameObject.Find("UI");
    }

    public void NextItem()
    {
        // Hides and destroys the shown prefab, then shows the next index, wrapping from the last
        // back to 0; hiding first takes it off screen at once, since Destroy takes effect after
        // the frame. Only in object view.
        if (!showCats)
        {
            GameObjectCalculator.SetActive(false);
            Destroy(GameObjectCalculator);
            objcalculator++;
            if (objcalculator >= Objects.Length)
            {
                objcalculator = 0;
            }
            StartCalculator(objcalculator);
        }
    }

    public void PrevItem()
    {
        // Same as NextItem, stepping back and wrapping from 0 to the last prefab.
        if (!showCats)
        {
            GameObjectCalculator.SetActive(false);
            Destroy(GameObjectCalculator);
            objcalculator--;
            if (objcalculator < 0)
            {
                objcalculator = Objects.Length - 1;
            }
            StartCalculator(objcalculator);
        }
    }

    public void AddId(int id)
    {
        // In category view, clears the shown objects and lays out, kinematic, every prefab whose
        // idFind contains id, stepping 2 units right from startPosition and dropping 1 unit when x
        // reaches the fixed right limit. The wrap test runs after an object is placed and the
        // 2-unit step still follows, so each new row starts one step right of the marker. A prefab
        // listing the id twice is laid out twice. In object view it only appends the id to IdText.
        if (showCats)
        {
            GameObject[] Oldobj = GameObject.FindGameObjectsWithTag("ObjectFind");
            foreach (GameObject go in Oldobj)
            {
                Destroy(go);
            }

            Vector3 startPos = GameObject.Find("startPosition").transform.position;

            foreach (GameObject obj in Objects)
            {
                int[] temps = obj.GetComponent<ObjectHide>().idFind;
                foreach (int num in temps)
                {
                    if (num == id)
                    {
                        GameObject tempObj = Instantiate(obj);
                        tempObj.transform.position = startPos;
                        if (startPos.x >= 5.506944f)
                        {
                            startPos.y = startPos.y - 1;
                            startPos.x = GameObject.Find("startPosition").transform.position.x;
                        }

                        startPos.x = startPos.x + 2;
                        tempObj.GetComponent<Rigidbody2D>().isKinematic = true;
                    }
                }
            }
        }
        else
        {

            Debug.Log("adding " + id);
            Text id2 = GameObject.Find("IdText").GetComponent<Text>();
            id2.text += "- " + id;
        }
    }


    private GameObject uiCalculator;

    /// <summary>
    /// Turns off every Toggle except ToggleCats and whitens its Label child, so only the ids
    /// StartCalculator marks afterwards show as on.
    /// </summary>
    private void cleanToggles()
    {
        Toggle[] toggles = FindObjectsOfType<Toggle>();
        foreach (Toggle go in toggles)
        {
            if (go.gameObject.name != "ToggleCats")
            {
                go.isOn = false;
                go.transform.FindChild("Label").GetComponent<Text>().color = Color.white;
            }
        }
    }

    bool showCats = false;

    /// <summary>
    /// Switches between object view and category view and removes one object tagged ObjectFind,
    /// such as the prefab shown in object view.
    /// </summary>
    public void ShowObjectCats(bool show)
    {
        showCats = show;

        Destroy(GameObject.FindWithTag("ObjectFind"));
        cleanToggles();
    }

    /// <summary>
    /// uiCalculator is only set by StartCalculator, so outside the viewer this does nothing.
    /// </summary>
    public void HideUI(bool show)
    {
        if (uiCalculator)
        {
            uiCalculator.SetActive(show);
        }
    }

    /// <summary>
    /// Returns the id with the highest count that is neither prevId nor already requested; the
    /// strict &gt; keeps the lowest index on ties, so counts {0, 4, 9, 9} give 2. Slot 0 never
    /// counts up, since addItemToArray skips ids of 0 or less. The outer loop repeats until a pick
    /// is made, so at least one eligible id with a count above 0 must exist.
    /// </summary>
    int checkMostCommonType(int prevId)
    {
        int id = 0;
        int nTimes = 0;
        bool exit = false;
        while (!exit)
        {
            for (int i = 0; i < TotalObjectToFind.Length; i++)
            {
                if (TotalObjectToFind[i] > nTimes && prevId != i)
                {

                    if (!prevIdExists(i))
                    {
                        id = i;
                        nTimes = TotalObjectToFind[i];
                        exit = true;

                    }
                }

            }
        }

        return id;
    }

    /// <summary>
    /// True when id sits in column 0 of any request row, finished rows included; checkIsOnList and
    /// isOnList make the same test.
    /// </summary>
    bool prevIdExists(int id) {
        bool hasIt = false;
        for (int i = 0; i < 3; i++)
        {
            if (findWhat[i, 0] == id)
            {
                hasIt = true;
                i = 10;
            }
        }

        return hasIt;
    }

    /// <summary>
    /// Makes every active tagged object with a Rigidbody2D kinematic, so gravity and collisions
    /// stop moving it, then rebuilds the counts from the settled board.
    /// </summary>
    void setKinematicObjects(bool isKinematic)
    {
        GameObject[] Oldobj = GameObject.FindGameObjectsWithTag("ObjectFind");
        foreach (GameObject go in Oldobj)
        {
            if (go.GetComponent<Rigidbody2D>())
            {
                go.GetComponent<Rigidbody2D>().isKinematic = true;
            }

        }

        recountItems();
    }

    /// <summary>
    /// Adds one per positive id on the object's ObjectHide; an id listed twice counts twice, and an
    /// id of TotalObjectToFind.Length or more throws.
    /// </summary>
    void addItemToArray(GameObject newObject)
    {
        ObjectHide newObjectH = newObject.GetComponent<ObjectHide>();

        foreach (int i in newObjectH.idFind)
        {
            if (i > 0)
            {
                TotalObjectToFind[i]++;
            }
        }
    }

    /// <summary>
    /// Reverses addItemToArray but never takes a count below 0.
    /// </summary>
    void removeItemFromArray(GameObject newObject)
    {
        ObjectHide newObjectH = newObject.GetComponent<ObjectHide>();

        foreach (int i in newObjectH.idFind)
        {
            if (i > 0 && TotalObjectToFind[i] > 0)
            {
                TotalObjectToFind[i]--;
            }
        }
    }

    /// <summary>
    /// Free mode fills three request rows only at level 15 or more and Versus always fills three;
    /// History sets its rows in PlayLevel, so here it only redraws. Every mode ends in showObjects.
    /// </summary>
    void getItemsToFind()
    {
        switch (mode)
        {
            case GameMode.Free:
                if (level >= 15)
                {
                    getWordToFind(3);
                }

                break;
            case GameMode.Versus:
                getWordToFind(3);
                break;
        }

        showObjects();
    }

    bool checkIsOnList(int id)
    {
        bool isOnList = false;

        for (int i = 0; i < 3; i++)
        {
            if (findWhat[i, 0] == id)
            {
                isOnList = true;
            }

        }
        return isOnList;
    }

    /// <summary>
    /// Accepts id when at least nObjects board objects carry it, no request row holds it, and no
    /// board object carrying a requested id also carries it. objectTaken collects, up to 30
    /// distinct values with 0 marking a free slot, every id on objects that carry a requested id.
    /// With row 0 holding 3 and an object carrying {3, 19}, 19 is collected and rejected, keeping a
    /// new request from sharing objects with a current one. Finished rows keep their id, so a
    /// just-finished category is excluded too.
    /// </summary>
    bool checkIfIDExists(int id, int nObjects)
    {
        bool isAvailable = false;
        int[] objectTaken = new int[30];

        if (TotalObjectToFind[id] > 0 && TotalObjectToFind[id] >= nObjects)
        {
            isAvailable = true;
        }

        if (isAvailable)
        {
            for (int n = 0; n < 3; n++)
            {
                if (findWhat[n, 0] == id)
                {
                    isAvailable = false;
                    n = 10;
                }
            }
        }

      

        if (isAvailable)
        {
            GameObject[] obj = GameObject.FindGameObjectsWithTag("ObjectFind");
            foreach (GameObject go in obj)
            {
                ObjectHide objectHide = go.GetComponent<ObjectHide>();
                foreach (int i in objectHide.idFind)
                {
                    for (int j = 0; j < 3; j++)
                    {

                        if (i == findWhat[j, 0])
                        {
                            foreach (int id2 in objectHide.idFind)
                            {
                                for (int c = 0; c < 30; c++)
                                {
                                    if (objectTaken[c] == id2)
                                    {
                                        c = 50;
                                    }
                                    else if (objectTaken[c] == 0)
                                    {
                                        objectTaken[c] = id2;
                                        c = 50;
                                    }


                                }
                            }
                        }

                    }
                }
            }


            foreach (int i in objectTaken)
            {
                //check is the new id is part of an excluding word
                if (id == i)
                {
                    isAvailable = false;
                    break;
                }
            }
        }

        return isAvailable;
    }

    bool isOnList(int id)
    {
        bool isOnList = false;

        for (int i = 0; i < 3; i++)
        {
            if (findWhat[i, 0] == id)
            {
                isOnList = true;
            }
        }

        return isOnList;
    }

   
    /// <summary>
    /// Tops the table up to nWords active rows, a row being active when its id and count are both
    /// above 0. Each new id needs 1 or 2 items, since Random.Range(1, 3) excludes 3, and goes into
    /// the first row whose count is -1, empty or finished. Rows {5, 2}, {8, -1}, {-1, -1} have one
    /// active row, so two ids are drawn into rows 1 and 2, replacing finished id 8. The local
    /// prevObjectSearch keeps the id just placed from being drawn straight away.
    /// </summary>
    void getWordToFind(int nWords)
    {

        int cFilled = 0;
        int prevObjectSearch = 0;
        bool gotId = false;
        int rObjects = 0;
       
        for (int i = 0; i < 3; i++)
        {
            if (findWhat[i, 0] > 0 && findWhat[i, 1] > 0)
            {
                cFilled++;
            }

        }

        if (nWords > cFilled)
        {

            for (int j = 0; j < (nWords - cFilled); j++)
            {
                
                while (!gotId)
                {
                    rObjects = Random.Range(1, 3);
                    searchFor = Random.Range(1, TotalObjectToFind.Length / 2);
                   

                    if (prevObjectSearch != searchFor)
                    {
                        gotId = checkIfIDExists(searchFor, rObjects);
                    }
                }

                if (gotId)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        if (findWhat[i, 0] >= -1 && findWhat[i, 1] == -1 )
                        {
                            findWhat[i, 0] = searchFor;
                            findWhat[i, 1] = rObjects;
                            prevObjectSearch = searchFor;
                            gotId = false;
                            i = 10;
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Public entry used after a board is built or a versus player changes.
    /// </summary>
    public void letsSearch()
    {
        getItemsToFind();
    }

    /// <summary>
    /// Hides the search bars beyond numberOfObjects; values other than 1 and 2 hide none.
    /// </summary>
    void hideObjects()
    {
        GameObject searchingFor2 = searchText2.transform.parent.gameObject;
        GameObject searchingFor3 = searchText3.transform.parent.gameObject;

        switch (numberOfObjects)
        {
            case 1:
                searchingFor2.SetActive(false);
                searchingFor3.SetActive(false);
                break;
            case 2:
                searchingFor3.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Fills the first row whose count is -1, or row 0 if none, with one new category whose item
    /// count depends on the level; levels 11, 18 and 19 use totalWordsFinded to tell the first
    /// extra request (at 4) from the second, so level 18 adds 1 item and then 3. Levels not listed
    /// add nothing. Clearing extraWord first means one completion adds at most one request.
    /// </summary>
    void getExtraWord()
    {
        int[,] findId;
        int emptyId = 0;
        extraWord = false;
        int nObjectTofind = 1;

        for (int i = 0; i < 3; i++)
        {
            if (findWhat[i, 1] == -1)
            {
                emptyId = i;
                i = 10;
            }
        }

        switch (historyLevel)
        {
            case 8:
            case 16:
                findId = getSingleWord(1);
                findWhat[emptyId, 0] = findId[0, 0];
                findWhat[emptyId, 1] = findId[0, 1];

                break;
            case 9:
            case 10:
            case 12:
            case 17:
                findId = getSingleWord(2);
                findWhat[emptyId, 0] = findId[0, 0];
                findWhat[emptyId, 1] = findId[0, 1];
                break;
            case 11:
                nObjectTofind = totalWordsFinded == 4 ? 2 : 1;
                findId = getSingleWord(nObjectTofind);
                findWhat[emptyId, 0] = findId[0, 0];
                findWhat[emptyId, 1] = findId[0, 1];
                break;
            case 18:
                nObjectTofind = totalWordsFinded == 4 ? 1 : 3;
                findId = getSingleWord(nObjectTofind);
                findWhat[emptyId, 0] = findId[0, 0];
                findWhat[emptyId, 1] = findId[0, 1];
                break;
            case 19:
                nObjectTofind = totalWordsFinded == 4 ? 2 : 3;
                findId = getSingleWord(nObjectTofind);
                findWhat[emptyId, 0] = findId[0, 0];
                findWhat[emptyId, 1] = findId[0, 1];
                break;
            case 20:
                findId = getSingleWord(3);
                findWhat[emptyId, 0] = findId[0, 0];
                findWhat[emptyId, 1] = findId[0, 1];
                break;
        }
    }



    /// <summary>
    /// Redraws the three search bars from findWhat. A row with id and count above 0 shows its
    /// remaining count and category name, plural when the count exceeds 1, so {3, 2} shows 2 and
    /// "Animals"; any other row hides both its bar and its preview label. In free mode with preload
    /// set, and for versus player 2, it also rewrites the instructions text.
    /// </summary>
    void showObjects()
    {
        GameObject instructions = GameObject.Find("FindInstructions");

        if (preload && mode == GameMode.Free)
        {
            findInstructions = "Find as many objects as posible within 120 Seconds, gaining " + timeBonus + " seconds per match.";
            if (instructions)
            {
                Text mainInstr = instructions.GetComponent<Text>();
                if (mainInstr)
                {
                    mainInstr.text = findInstructions;
                }
                
            }
        }

        for (int i = 0; i < 3; i++)
        {
            if (findWhat[i, 0] > 0 && findWhat[i,1] > 0)
            {
                SearchTextBars[i].SetActive(true);
                Text numberText = SearchTextBars[i].transform.FindChild("NumberText").gameObject.GetComponent<Text>();
                numberText.text = findWhat[i,1].ToString();
                Text objectText = SearchTextBars[i].transform.FindChild("Text").gameObject.GetComponent<Text>();
                int useNumber = findWhat[i,1] > 1 ? 1 : 0;
                objectText.text = ObjectToFind[findWhat[i,0], useNumber];
                if (currentPlayer == 2)
                {
                    findInstructions = "Find as many items as you can within " + time + " seconds to win against your opponent";
                    if (instructions)
                    {
                        Text mainInstr = instructions.GetComponent<Text>();
                        if (mainInstr)
                        {
                            mainInstr.text = findInstructions;
                        }
                        
                    }
                }
            }
            else
            {
    
                SearchTextBars[i].SetActive(false);
                PreFindTextBars[i].gameObject.SetActive(false);
            }
        }

    }

    /// <summary>
    ///  Founded the id and Add points.
    /// </summary>
    /// <param name="idObject">Identifiers.</param>
    public void IdFounded(int[] idObject,GameObject ObjectFind)
    {
        // A found object stays on screen until foundObjectReplace; another tap on it is no new find.
        if (destroyMe.Contains(ObjectFind))
        {
            return;
        }

        // Matches the object's ids against the request rows. Only rows with a count of at least 1
        // match, so a finished category counts as a miss, and the break after the first matching
        // id means one object serves one request. A row reaching 0 becomes -1 and raises
        // totalWordsFinded. A hit plays effects, removes the object's ids from the counts and
        // queues it for foundObjectReplace; a miss shows the penalty and takes timeLoss, so 40 s
        // becomes 35 s with the default 5.
        bool existInSearch = false;
        bool matched = false;

        foreach (int id in idObject)
        {
            for (int i = 0; i < 3; i++)
            {
                if (id == findWhat[i, 0] && findWhat[i, 1] >= 1)
                {

                    prevObjectSearch = id;
                    existInSearch = true;
                    findWhat[i, 1]--;
                    if (findWhat[i, 1] == 0)
                    {
                        findWhat[i, 1] = -1;
                        totalWordsFinded++;
                        extraWord = true;
                    }
                    matched = true;
                }
            }
            if (matched)
            {
                break;
            }
        }


        if (existInSearch)
        {
            Debug.Log("Founded");
            GameObject newParticle = Instantiate(findParticles);
            // Parented to the found object, so the effect is destroyed along with it in
            // foundObjectReplace.
            newParticle.transform.SetParent(ObjectFind.transform);
            newParticle.transform.localPosition = Vector3.zero;
            playSfx(foundItem);
            removeItemFromArray(ObjectFind);
            nObjectsfinded++;
            nObjectsTofind--;
            Invoke("foundObjectReplace", 0.5f);
            itemFound.SetActive(true);
            ifoundItem = true;
            destroyMe.Enqueue(ObjectFind);
            if (mode == GameMode.Versus)
            {
                switch (currentPlayer)
                {
                    case 1:
                        p1Match++;
                        break;
                    case 2:
                        p2Match++;
                        break;
                }
            }
      
        }
        else
        {
            textMinusTime.text = "-" + timeLoss.ToString();
            textMinusTime.gameObject.SetActive(true);
            playSfx(wrongItem);
            time = time - timeLoss;
            timeScale = timeScale + timeLoss;
        }
    }

    /// <summary>
    /// Runs after the board has had time to settle. settleBoard follows 0.5 s later to recount
    /// categories, choose the requests and make every object kinematic so the layout stays fixed.
    /// </summary>
    void cutBoard()
    {
        topBoardObject.SetActive(true);
        Invoke("settleBoard", 0.5f);
    }

   /// <summary>
   /// Counting comes first so the pickers see the settled board. A stored level is an absolute
   /// number, converted to world and level-in-world before PlayLevel. Free mode sets level 15 so
   /// getItemsToFind fills all three rows. History without a stored level picks nothing here; the
   /// map choice calls PlayLevel later. Freezing the objects comes last.
   /// </summary>
   void settleBoard(){
        recountItems();

        if (loadLevel)
        {
            historyLevel = setLevelAndWorld(historyLevel);
            PlayLevel(historyLevel);
        }

        if (mode == GameMode.Free)
        {
            level = 15;
            letsSearch();
        }

        if (mode == GameMode.Versus)
        {
            letsSearch();
        }


        setKinematicObjects(true);
    }

    /// <summary>
    /// Maps an absolute level 1 to 100 to its world in blocks of 20 and returns the level inside
    /// it: 47 gives world 3 and 20 - (60 - 47) = 7. Above 100 worldMap keeps its value. showWin,
    /// rePlay and nextLevel reverse it with worldMap * 20 - (20 - historyLevel), so world 3 level 7
    /// gives 47 again.
    /// </summary>
    int setLevelAndWorld(int levelSet)
    {
        int newLvl = 0;

        if (levelSet <= 20)
        {
            worldMap = 1;
        }
        else if (levelSet <= 40)
        {
            worldMap = 2;
        }
        else if (levelSet <= 60)
        {
            worldMap = 3;
        }
        else if (levelSet <= 80)
        {
            worldMap = 4;
        }
        else if (levelSet <= 100)
        {
            worldMap = 5;
        }

        newLvl = 20 - ((worldMap * 20) - levelSet);

        return newLvl;
    }

    /// <summary>
    /// Takes an object's ids out of the counts before destroying it, so TotalObjectToFind keeps
    /// matching the board.
    /// </summary>
    public void quitExtraElements(GameObject ObjectToClear)
    {
        removeItemFromArray(ObjectToClear);
        Destroy(ObjectToClear);
    }

    /// <summary>
    /// Runs 0.5 s after each hit, taking the oldest queued object and putting a new one at its
    /// local position. In Free mode, or while a History level has items left, the match adds
    /// timeBonus, every third match raises level, and the requests refresh. Versus does not set
    /// nObjectsTofind, so it is 0 or below and reaches the Versus branch with no bonus. A History
    /// level at 0 is won: level 13's six matches end it.
    /// </summary>
    void foundObjectReplace()
    {
        GameObject found = destroyMe.Dequeue();
        found.SetActive(false);
        addNewObject(found.transform.localPosition);
        Destroy(found);

        if (mode == GameMode.Free || nObjectsTofind >0)
        {
            time = time + timeBonus;
            // This cap is 120 in every mode; updateTime then also clamps to Gametime, so world 1
            // stops at 75.
            if (time > 120) { time = 120; }

                totalGamesSolved++;
                gamesSolvedLvl++;
                if (gamesSolvedLvl == 3)
                {
                    level++;
                    gamesSolvedLvl = 0;
                }

                updateSearchList();
            
            
        }
        else if (mode == GameMode.Versus)
        {
            

            updateSearchList();


        }
        else if (nObjectsTofind == 0)
        {

            state = GameState.Win;
            hideSearchWords();
            Invoke("showWin", 0.5f);

        }
    }

    void hideSearchWords()
    {
        searchText1.transform.parent.gameObject.SetActive(false);
        searchText2.transform.parent.gameObject.SetActive(false);
        searchText3.transform.parent.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// The replacement gets a random prefab and angle but a fixed scale of 50, no drag or gravity
    /// so it stays where the found object was, ObjectHide.firstCollide set, and its ids added to
    /// the counts so new requests can use it.
    /// </summary>
    void addNewObject(Vector3 Position)
    {
        GameObject newObjToAdd = getNewObject();
        float Scale = UnityEngine.Random.Range(minScaleObject, maxScaleObject);
        Scale = 50;
        float angle = UnityEngine.Random.Range(10.5f, 360f);
        newObjToAdd.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
        newObjToAdd.transform.SetParent(GameBoard);
        newObjToAdd.transform.localPosition = Position;
        newObjToAdd.transform.localScale = new Vector3(Scale, Scale, 1);
        Rigidbody2D rb = newObjToAdd.GetComponent<Rigidbody2D>();
        rb.drag = 0;
        rb.angularDrag = 0;
        rb.gravityScale = 0;
        rb.mass = 1;
        ObjectHide newObjectH = newObjToAdd.GetComponent<ObjectHide>();
        newObjectH.firstCollide = true;
        addItemToArray(newObjToAdd);
    }



    /// <summary>
    /// In Free and Versus any finished row triggers getItemsToFind, whose first call refills every
    /// finished row, so later iterations find none. History adds an extra request while extraWord
    /// is set and totalWordsFinded has not passed totalWordsTofind.
    /// </summary>
    void updateSearchList()
    {
        switch (mode)
        {
            case GameMode.Free:
                for (int i = 0; i < 3; i++)
                {
                    if (findWhat[i, 1] == -1 && findWhat[i, 0] > 0)
                    {
                        getItemsToFind();
                    }
                }
                showObjects();
                break;
            case GameMode.History:
                if (extraWord && totalWordsFinded <= totalWordsTofind)
                {
                    getExtraWord();
                }
                showObjects();
                break;
            case GameMode.Versus:
                for (int i = 0; i < 3; i++)
                {
                    if (findWhat[i, 1] == -1 && findWhat[i, 0] > 0)
                    {
                        getItemsToFind();
                    }
                }
                showObjects();
                break;
        }

    }

    /// <summary>
    /// Escape backs out from Begin and toggles pause from Playing or Paused; P toggles pause. The
    /// horizontal axis scrolls the board while Playing and, inverted, the map in Begin. While
    /// Playing the clock runs and the found banner, or otherwise the penalty label, is hidden once
    /// its animator reaches Base Layer.Stop. Win and Lose lock the board scroll.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            switch (state)
            {
                case GameState.Begin:
                    if (preload)
                    {
                        backToWorldMap();
                    }
                    else
                    {
                        backToMainMenu();
                    }
                    break;
                case GameState.Paused:
                    pauseGame();
                    break;
                case GameState.Playing:
                    pauseGame();

                    break;
            }
        }
        else if (Input.GetKeyDown(KeyCode.P))
        {
            if (state == GameState.Paused || state == GameState.Playing) { pauseGame(); }
        }

        float horizontal = Input.GetAxis("Horizontal");

        if (horizontal != 0 && state == GameState.Playing)
        {
            moveBoard(horizontal);
        }
        else if (horizontal != 0 && state == GameState.Begin)
        {
            horizontal *= -1;
            moveMap(horizontal);
        }

        if (state == GameState.Playing)
        {
            time -= Time.deltaTime;
            timeFree += Time.deltaTime;
            timeScale += Time.deltaTime;

            updateTime();


            if (ifoundItem)
            {
                foundAnimator = itemFound.GetComponent<Animator>();
                animatorInfo = foundAnimator.GetCurrentAnimatorStateInfo(0);
                if (animatorInfo.fullPathHash == Animator.StringToHash("Base Layer.Stop"))
                {
                    itemFound.SetActive(false);
                    ifoundItem = false;
                }
            }
            else
            {
                // Only reached on frames without a banner, so a penalty label shown during a
                // banner is hidden on a later frame.
                Animator minusTimeAnimation = textMinusTime.gameObject.GetComponent<Animator>();
                animatorInfo = minusTimeAnimation.GetCurrentAnimatorStateInfo(0);
                if (textMinusTime.gameObject.activeSelf && animatorInfo.fullPathHash == Animator.StringToHash("Base Layer.Stop"))
                {
                    textMinusTime.gameObject.SetActive(false);
                }
            }
        }
        else if (state == GameState.Lose)
        {
            GameBoard.transform.parent.gameObject.GetComponent<ScrollRect>().horizontal = false;

        }
        else if (state == GameState.Win)
        {
            GameBoard.transform.parent.gameObject.GetComponent<ScrollRect>().horizontal = false;
            foundAnimator = itemFound.GetComponent<Animator>();
            animatorInfo = foundAnimator.GetCurrentAnimatorStateInfo(0);

            if (animatorInfo.fullPathHash == Animator.StringToHash("Base Layer.Stop"))
            {
                itemFound.SetActive(false);
                ifoundItem = false;
            }
        }
    }

    /// <summary>
    /// A positive direction lowers horizontalNormalizedPosition; Update passes the inverted axis
    /// here, so the same key scrolls the map the opposite way from the board.
    /// </summary>
    public void moveMap(float direction)
    {
        Debug.Log("hey stop click me!!");
        GameObject scrollObj = GameObject.Find("mapsScrollView");
        var mapsScroll = scrollObj.GetComponent<ScrollRect>();
        if (direction > 0)
        {
            mapsScroll.horizontalNormalizedPosition -= SpeedBoard / 1000;
        }
        else if (direction < 0)
        {
            mapsScroll.horizontalNormalizedPosition += SpeedBoard / 1000;

        }

    }

    /// <summary>
    /// Ignored in Win, Lose and Paused; any other call sets Playing, which starts the clock. A
    /// positive direction moves 0.007 toward the left end with the default SpeedBoard.
    /// </summary>
    void moveBoard(float direction)
    {
        if (state == GameState.Win || state == GameState.Lose || state == GameState.Paused)
        {
            return;
        }

        ScrollRect gameBoardScroll = GameObject.Find("scrollView").GetComponent<ScrollRect>();
        state = GameState.Playing;

        if (direction > 0)
        {
            gameBoardScroll.horizontalNormalizedPosition -= SpeedBoard / 1000;
        }
        else if (direction < 0)
        {
            gameBoardScroll.horizontalNormalizedPosition += SpeedBoard / 1000;
        }


    }

    /// <summary>
    /// Clamps time to Gametime, then manages the countdown clip: it starts once time drops below
    /// 12.01 and, because playCountDown toggles, a bonus that lifts time above 12.01 stops it
    /// again, as with 11 + 20 = 31. At 0 or less the label reads 0.00, the countdown stops, state
    /// becomes Lose and showLose runs 0.3 s later; Update stops calling this once state leaves
    /// Playing, so that happens once.
    /// </summary>
    void updateTime()
    {
        if (time > Gametime)
        {
            time = Gametime;
        }

        float timeBar = time / Gametime;
        Vector3 newScale = new Vector3(1, timeBar, 1);

        if (time > 0)
        {
            if (time < 12.01f)
            {
                if (!cDown)
                {
                    playCountDown();
                }

            }
            else if (time > 12.01f && cDown)
            {
                playCountDown();
            }

            timeText.text = string.Format("{0:0.00}", time);
        }
        else
        {
            timeText.text = "0.00";
            AudioSource countDownAudio = GameObject.Find("countDownAudio").GetComponent<AudioSource>();
            countDownAudio.Stop();
            state = GameState.Lose;
            Invoke("showLose", 0.3f);
        }
    }

    /// <summary>
    /// Free mode has no losing: running out of time shows the win screen with the score, saved as
    /// HiScore when it beats the stored value. History shows the lose screen. Versus hands player
    /// 1's timeout to prepareForNextPlayer after 1 s, and after player 2 hides the result panel and
    /// reveals it through showResult 1.5 s later. Every mode then hides the pause button.
    /// </summary>
    void showLose()
    {
        switch (mode)
        {
            case GameMode.Free:
                EffectPlayer.PlayOneShot(WinGame);
                GameMusicObj.Stop();
                winScreen.SetActive(true);
                backgroundGameImg.SetActive(true);
                GameObject.Find("Score").GetComponent<Text>().text = nObjectsfinded.ToString();
                int hiScore = PlayerPrefs.GetInt("HiScore", 0);

                if (nObjectsfinded > hiScore)
                {
                    EffectPlayer.PlayOneShot(ExtraAudio);
                    hiScore = nObjectsfinded;
                    newHiScore.SetActive(true);
                }
                GameObject.Find("HiScore").GetComponent<Text>().text = hiScore.ToString();
                GameObject.Find("totalTime").GetComponent<Text>().text = timeFree.ToString("0.00");


                PlayerPrefs.SetInt("HiScore", hiScore);
                break;
            case GameMode.History:
                GameMusicObj.Stop();
                EffectPlayer.PlayOneShot(LosGame);
                loseScreen.SetActive(true);
                backgroundGameImg.SetActive(true);

                break;
            case GameMode.Versus:
                if (currentPlayer == 1)
                {
                    AudioSource countDownAudio = GameObject.Find("countDownAudio").GetComponent<AudioSource>();
                    countDownAudio.Stop();
                    // The countdown source plays ExtraAudio here; chageToPlayer2 puts the
                    // countdown clip back.
                    countDownAudio.clip = ExtraAudio;
                    countDownAudio.Play();
                    EndOfTime.SetActive(true);
                    Invoke("prepareForNextPlayer", 1);

                }
                else
                {
                    EffectPlayer.PlayOneShot(WinGame);
                    GameMusicObj.Stop();
                    winScreen.SetActive(true);
                    winScreen.transform.FindChild("p1").gameObject.SetActive(false);
                    winScreen.transform.FindChild("p2").gameObject.SetActive(false);
                    winScreen.transform.FindChild("draw").gameObject.SetActive(false);
                    backgroundGameImg.SetActive(true);
                    winScreen.transform.FindChild("Panel").gameObject.SetActive(false);

                    Invoke("showResult", 1.5f);
                }
                break;
        }

        PauseButton.SetActive(false);
    }

    /// <summary>
    /// Shows exactly one of p1, p2 or draw from the two match counts, with NextLevel hidden for a
    /// versus round.
    /// </summary>
    void showResult()
    {
        Debug.Log("Score: P1-" + p1Match + " P2: " + p2Match);
        winScreen.transform.FindChild("Panel").FindChild("NextLevel").gameObject.SetActive(false);
            if (p1Match > p2Match)
            {
                Debug.Log("P1 Winner!!");
                winScreen.transform.FindChild("p1").gameObject.SetActive(true);
            }
            else if (p1Match < p2Match)
            {
                Debug.Log("P2 Winner!!");
                winScreen.transform.FindChild("p2").gameObject.SetActive(true);
            }
            else if (p1Match == p2Match)
            {
                Debug.Log("Its a Draw");
                winScreen.transform.FindChild("draw").gameObject.SetActive(true);
            }

            winScreen.transform.FindChild("Panel").gameObject.SetActive(true);
       
    }
    /// <summary>
    /// Gives player 2 a fresh board: the scroll returns to the start, old objects and counts are
    /// cleared, and a new board is built, counted and settled.
    /// </summary>
    void prepareForNextPlayer()
    {
        GameBoard.transform.parent.gameObject.GetComponent<ScrollRect>().horizontalNormalizedPosition = 0;
        clearBoard();
        CreateBoardv4();
        recountItems();
        Invoke("cutBoard", cutBoardTime);
        // currentPlayer becomes 2 before the scheduled cutBoard runs, so settleBoard's refresh
        // writes player 2's instructions in showObjects.
        currentPlayer = 2;
        playerBars[1].SetActive(true);
        playerBars[0].SetActive(false);
        
            Debug.Log("Score: P1-" + p1Match + " P2: " + p2Match);
        
    }
    /// <summary>
    /// History only: shows the win screen, without NextLevel after world 5 level 20, stops music
    /// and countdown, and raises Levels_Info, the highest unlocked absolute level, to this level +
    /// 1 when that is higher; world 2 level 5 is level 25 and stores 26. The pause button is hidden
    /// in every mode.
    /// </summary>
    void showWin()
    {

        int idMap = 0;
        switch (mode)
        {
            case GameMode.Free:
                break;
            case GameMode.History:
               
                winScreen.SetActive(true);
                backgroundGameImg.SetActive(true);
                
                if (worldMap == 5 && historyLevel == 20)
                {
                    GameObject.Find("NextLevel").SetActive(false);
                }

                AudioSource countDownAudio = GameObject.Find("countDownAudio").GetComponent<AudioSource>();
                countDownAudio.Stop();
                GameMusicObj.Stop();
                EffectPlayer.PlayOneShot(WinGame);
                state = GameState.Win;
                if (PlayerPrefs.GetString("Levels_Info") != string.Empty)
                {
                    // int.Parse throws if the saved string is not a number.
                    int worldInfo = int.Parse(PlayerPrefs.GetString("Levels_Info"));

                    idMap = ((worldMap * 20) - (20 - historyLevel));
                    if ((idMap + 1) > worldInfo)
                    {
                        PlayerPrefs.SetString("Levels_Info", (idMap + 1).ToString());
                    }
                }
                else
                {
                    idMap = ((worldMap * 20) - (20 - historyLevel));
                    PlayerPrefs.SetString("Levels_Info", (idMap + 1).ToString());
                }

                Debug.Log(historyLevel + 1);
                break;
        }

        PauseButton.SetActive(false);
    }

    /// <summary>
    /// Reads the LeaderBoard_Items and LeaderBoard_Time preferences into locals, splitting the
    /// items string on commas with empty entries dropped.
    /// </summary>
    void loadFreeModeLeaderBoard()
    {
        string getItemsFounds = PlayerPrefs.GetString("LeaderBoard_Items");

        if (getItemsFounds != string.Empty)
        {
            string[] items = getItemsFounds.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            int items1 = 0, items2 = 0;
        }


        string getTimeScale = PlayerPrefs.GetString("LeaderBoard_Time");
    }

    /// <summary>
    /// Clears the static requests, which would otherwise carry into the reloaded scene, then
    /// reloads the mode's scene. History stores the absolute level in levelStart so hasLevelPlaying
    /// restarts it without the map.
    /// </summary>
    public void rePlay()
    {
        int idMap = 0;


        for (int i = 0; i < 3; i++)
        {
            findWhat[i, 0] = -1;
            findWhat[i, 1] = -1;
        }
        state = GameState.Waiting;

        switch (mode)
        {
            case GameMode.Free:
                SceneManager.LoadScene("FreeGameMode");
                break;
            case GameMode.History:
                idMap = ((worldMap * 20) - (20 - historyLevel));
                PlayerPrefs.SetInt("levelStart", idMap);
                SceneManager.LoadScene("HistoryGameMode");
                break;
            case GameMode.Versus:
                SceneManager.LoadScene("2PlayerScene");
                break;
        }




    }

    void preloadOnReplay()
    {
        preloadScreen.SetActive(true);
    }

    /// <summary>
    /// Empties the board for another build: counts and totalObjects go to 0 so CreateBoardv4 places
    /// a full maxObjects again, and objects are hidden before Destroy so the recountItems that
    /// follows in prepareForNextPlayer ignores them in the same frame. Requests are cleared too.
    /// </summary>
    void clearBoard()
    {

        GameObject[] ObjectToClear = GameObject.FindGameObjectsWithTag("ObjectFind");
        totalObjects = 0;
        for (int i = 0; i < TotalObjectToFind.Length; i++)
        {
            TotalObjectToFind[i] = 0;
        }

        foreach (GameObject go in ObjectToClear)
        {
            go.SetActive(false);
            Destroy(go);
        }

        for (int i = 0; i < 3; i++)
        {
            findWhat[i, 0] = -1;
            findWhat[i, 1] = -1;
        }
    }

    /// <summary>
    /// Advances to the next History level and reloads the scene with it stored in levelStart. After
    /// level 20 the level wraps to 1 in the next world: world 2 level 20 becomes world 3 level 1,
    /// stored as 3 * 20 - 19 = 41.
    /// </summary>
    public void nextLevel()
    {

        historyLevel = historyLevel + 1;
        int idMap = 0;
        if (historyLevel == 21)
        {
            historyLevel = 1;
            worldMap = worldMap == 5 ? 1 : worldMap++;
            if (worldMap < 5)
            {
                worldMap = worldMap + 1;
            }
            else
            {
                worldMap = 1;
            }

        }

        idMap = ((worldMap * 20) - (20 - historyLevel));

        Debug.Log("nextLevel: " + worldMap + "-" + historyLevel);
        PlayerPrefs.SetInt("levelStart", (idMap));
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);


    }

    /// <summary>
    /// Only a positive levelStart, an absolute level, starts a level directly and sets loadLevel
    /// and historyLevel; a key never saved reads 0, and both that and the -1 written after a start
    /// leave the map open.
    /// </summary>
    bool hasLevelPlaying()
    {
        bool hasLevel = false;

        int levelStart = PlayerPrefs.GetInt("levelStart");


        if (levelStart > 0)
        {
            if (levelStart > -1)
            {
                loadLevel = true;
                historyLevel = levelStart;
                hasLevel = true;
            }
        }


        return hasLevel;
    }

    /// <summary>
    /// Puts every tagged object on the ObjectsToFind layer, the layer isOverLappingv2 raycasts
    /// against.
    /// </summary>
    void setLayerObjects()
    {
        GameObject[] bObjects = GameObject.FindGameObjectsWithTag("ObjectFind");
        foreach (var obj in bObjects)
        {
            obj.layer = LayerMask.NameToLayer("ObjectsToFind");
        }
    }

    /// <summary>
    /// Come the next button
    /// </summary>
    public void goPlay()
    {
        // Presses are ignored, without a click, until the Next button's animator reaches Base
        // Layer.Stop. Then it hides the preload overlays and the map, freezes and relayers the
        // board, starts game music and sets Playing, which starts the clock.
        Animator nextBtnAnimator = GameObject.Find("NextButton").GetComponent<Animator>();
        AnimatorStateInfo animatorInfo = nextBtnAnimator.GetCurrentAnimatorStateInfo(0);

        if (animatorInfo.fullPathHash != Animator.StringToHash("Base Layer.Stop"))
        {
            return;
        }

        EffectPlayer.PlayOneShot(clickSound);
        GameObject pregameload = GameObject.Find("PreGameLoadScreen");

        if (mode == GameMode.History)
        {
            background.SetActive(false);
        }

        topBoardObject.SetActive(false);
        GameObject mapsObj = GameObject.Find("mapsScrollView");
        if(mapsObj != null) {
            LevelManager level = mapsObj.GetComponent<LevelManager>();
            level.BackButtonFromMap.SetActive(false);
            mapsObj.SetActive(false);
        }
        pregameload.SetActive(false);
        if (mode == GameMode.History)
        {
             screenHidder.SetActive(false);
        }
        setKinematicObjects(true);
        setLayerObjects();
        changeMusic(true);
        state = GameState.Playing;
       
    }

    /// <summary>
    /// Sets the GameMusic clip to game or menu music and starts it only when nothing is playing and
    /// music is on.
    /// </summary>
    void changeMusic(bool game)
    {
        if (game)
        {
            GameObject.Find("GameMusic").GetComponent<AudioSource>().clip = gameMusic;
            
        }
        else
        {
            GameObject.Find("GameMusic").GetComponent<AudioSource>().clip = menuMusic;
        }

        if (!GameObject.Find("GameMusic").GetComponent<AudioSource>().isPlaying && music)
        {
            GameObject.Find("GameMusic").GetComponent<AudioSource>().Play();
        }
    }

    void playSfx(AudioClip sfx)
    {
        EffectPlayer.PlayOneShot(sfx);
    }

    /// <summary>
    /// Toggles the countdown clip and keeps cDown in step: a playing clip is stopped, a silent one
    /// started.
    /// </summary>
    void playCountDown()
    {
        Debug.Log("playCountDown");
        AudioSource countDownAudio = GameObject.Find("countDownAudio").GetComponent<AudioSource>();
        if (countDownAudio.isPlaying)
        {
            countDownAudio.Stop();
            cDown = false;
        }
        else
        {
            cDown = true;
            countDownAudio.Play();
        }
    }

    /// <summary>
    /// Pausing stops the clock, since Update only counts down while Playing, shows the pause
    /// screen, syncs the sound toggles with saved settings and hides the timer images. Resuming
    /// restores the screen at once but returns to Playing only 0.5 s later through delayPauseTime.
    /// </summary>
    public void pauseGame()
    {
        EffectPlayer.PlayOneShot(clickSound);
        if (state == GameState.Playing)
        {
            state = GameState.Paused;
            pauseScreen.SetActive(true);
            getSavedSettings();
            PauseButton.SetActive(false);
            hideTimer(true);
        }
        else if (state == GameState.Paused)
        {
            
            pauseScreen.SetActive(false);
            PauseButton.SetActive(true);
            hideTimer(false);
            Invoke("delayPauseTime",0.5f);

        }



    }

    void delayPauseTime()
    {
        Debug.Log("delayPauseTime");
        state = GameState.Playing;
    }

    void hideTimer(bool hide)
    {
        foreach (GameObject go in timerImgs)
        {
            go.SetActive(!hide);
        }


    }

    /// <summary>
    /// Clears the static requests before leaving, since they would otherwise survive the scene
    /// load.
    /// </summary>
    public void backToMainMenu()
    {
        EffectPlayer.PlayOneShot(clickSound);
        for (int i = 0; i < 3; i++)
        {
            findWhat[i, 0] = -1;
            findWhat[i, 1] = -1;
        }
        changeMusic(false);
        SceneManager.LoadScene("MainMenu");
    }

    public void backToWorldMap()
    {
        Debug.Log("backToWorldMap");
        // Versus stays in its scene, so its requests stay too.
        if (mode != GameMode.Versus)
        {
            for (int i = 0; i < 3; i++)
            {
                findWhat[i, 0] = -1;
                findWhat[i, 1] = -1;
            }
        }
        changeMusic(false);
        // Free returns to the main menu; History stores -1 in levelStart and reloads, so
        // hasLevelPlaying finds no level and the map opens.
        switch (mode)
        {
            case GameMode.Free:
                SceneManager.LoadScene("MainMenu");
                break;
            case GameMode.History:
                PlayerPrefs.SetInt("levelStart", -1);
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                break;
        }


    }

    /// <summary>
    /// Starts or stops GameMusic, sets the Music animator and saves 1 or 0 under music; the click
    /// plays before the change.
    /// </summary>
    public void SwitchMusic(bool musicTogle)
    {
        EffectPlayer.PlayOneShot(clickSound);
        int pm;
        if (musicTogle)
        {
            GameObject.Find("GameMusic").GetComponent<AudioSource>().Play();
            GameObject.Find("Music").GetComponent<Animator>().SetBool("Off", false);
            pm = 1;

        }
        else
        {
            GameObject.Find("GameMusic").GetComponent<AudioSource>().Stop();
            GameObject.Find("Music").GetComponent<Animator>().SetBool("Off", true);
            pm = 0;
        }

        music = musicTogle;
        PlayerPrefs.SetInt("music", pm);
    }

    /// <summary>
    /// Mutes or unmutes both the effect player and the countdown source and saves 1 or 0 under
    /// effect. The click plays before muting, so turning effects off still clicks once.
    /// </summary>
    public void SwitchEffects(bool effect)
    {
        EffectPlayer.PlayOneShot(clickSound);
        int pe;
        if (effect)
        {
            EffectPlayer.mute = false;
            AudioSource countDownAudio = GameObject.Find("countDownAudio").GetComponent<AudioSource>();
            countDownAudio.mute = false;
            GameObject.Find("Effects").GetComponent<Animator>().SetBool("Off", false);
            pe = 1;

        }
        else
        {
            EffectPlayer.mute = true;
            AudioSource countDownAudio = GameObject.Find("countDownAudio").GetComponent<AudioSource>();
            countDownAudio.mute = true;
            GameObject.Find("Effects").GetComponent<Animator>().SetBool("Off", true);
            pe = 0;
        }
        PlayerPrefs.SetInt("effect", pe);
        GameObject.Find("Effects").GetComponent<Animator>().SetBool("Normal", true);
    }

    /// <summary>
    /// Keys never saved read as 1, so music and effects start on. Effects go through SwitchEffects,
    /// which also plays a click and writes the value back.
    /// </summary>
    void getSavedSettings()
    {
        int pMusic = PlayerPrefs.GetInt("music", 1);
        int pEffect = PlayerPrefs.GetInt("effect", 1);

        if (pMusic == 1)
        {
            GameObject.Find("Music").GetComponent<Toggle>().isOn = true;
            GameObject.Find("Music").GetComponent<Animator>().SetBool("Off", false);
            music = true;
        }
        else
        {
            GameObject.Find("Music").GetComponent<Toggle>().isOn = false;
            GameObject.Find("Music").GetComponent<Animator>().SetBool("Off", true);
            music = false;
        }

        if (pEffect == 1)
        {
            GameObject.Find("Effects").GetComponent<Toggle>().isOn = true;
            GameObject.Find("Effects").GetComponent<Animator>().SetBool("Off", false);
            SwitchEffects(true);
        }
        else
        {
            GameObject.Find("Effects").GetComponent<Toggle>().isOn = false;
            GameObject.Find("Effects").GetComponent<Animator>().SetBool("Off", true);
            SwitchEffects(false);
        }
    }

    /// <summary>
    /// Starts the versus round with player 1: sets preload, shows player 1's bar and board label,
    /// and starts game music.
    /// </summary>
    public void next2Players()
    {
            currentPlayer = 1;
            preload = true;
            playerBars[currentPlayer-1].SetActive(true);
            changeMusic(true);
            playerBoard();
        

        

    }

    /// <summary>
    /// Both boards are hidden first, so only the current player's shows, and with currentPlayer 0
    /// neither does.
    /// </summary>
    void playerBoard()
    {
        p1.SetActive(false);
        p2.SetActive(false);

        switch (currentPlayer)
        {
            case 1:
                p1.SetActive(true);
                break;
            case 2:
                p2.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Readies player 2's turn on the board rebuilt by prepareForNextPlayer: restores the countdown
    /// clip, hides EndOfTime, returns to Begin with a full clock, re-enables the board scroll that
    /// Update locked during Lose, and redraws player 2's requests.
    /// </summary>
    public void chageToPlayer2()
    {
        Debug.Log("changeToPlayer2");
        EffectPlayer.PlayOneShot(clickSound);
        AudioSource countDownAudio = GameObject.Find("countDownAudio").GetComponent<AudioSource>();
        countDownAudio.Stop();
        countDownAudio.clip = countDown;
        preload = true;
        EndOfTime.SetActive(false);
        preloadScreen.SetActive(true);
        state = GameState.Begin;
        time = Gametime;
        timeText.text = "60";
        PauseButton.SetActive(true);
        GameBoard.transform.parent.gameObject.GetComponent<ScrollRect>().horizontal = true;
        playerBoard();
        letsSearch();
    }

    /// <summary>
    /// Logs the board's horizontal scroll position.
    /// </summary>
    public void testFunction()
    {
        GameObject scrollObj = GameObject.Find("scrollView");
        var boardScroll = scrollObj.GetComponent<ScrollRect>();

        Debug.Log(boardScroll.horizontalNormalizedPosition);
    }
}
