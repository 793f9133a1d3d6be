/*
 * Runs a two-board sea battle: the player places a fleet on Panel1, then shoots at a layout the
 * computer picked for Panel2, and the computer answers each shot by firing at Panel1. Start builds
 * the buttons, a two-digit shot counter and both 10×10 grids, whose cells are created under the
 * names "P1:xy" and "P2:xy", x being the column and y the row; lookups and validation parse those
 * names, and the board arrays index a cell by the code 10·x + y. Update turns taps, clicks and
 * keys into OnClick or button actions, then advances the stage string so that each player shot
 * gets one computer shot and a later analysis step. All state is static and shared; Refr resets it
 * for a new game, and fStop freezes both boards once either side has hit all 20 ship cells.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// [Scripts]/Init.cs
/// </summary>
public class Init : MonoBehaviour
{
    /// <summary>
    /// Camera "Main Camera" - start position
    /// </summary>
    private static Vector3 beginCamera = new Vector3(0, 0, -10);

    /// <summary>
    /// Cifra list byte[]
    /// 0...9
    /// </summary>
    public static List<byte[]> LstCif = new List<byte[]>
    {
        Res.c0,
        Res.c1,
        Res.c2,
        Res.c3,
        Res.c4,
        Res.c5,
        Res.c6,
        Res.c7,
        Res.c8,
        Res.c9,
    };

    /// <summary>
    /// Panel1 - friendly sea
    /// </summary>
    private static GameCell CPanel1 = new GameCell
    {
        t = "P1",
    };

    /// <summary>
    /// Const - x start position Panel1
    /// </summary>
    private const float xPanel1 = -2f;

    /// <summary>
    /// Const - y start position Panel1
    /// </summary>
    private const float yPanel1 = 4.05f;

    /// <summary>
    /// Panel2 - ship-infected sea
    /// </summary>
    private static GameCell CPanel2 = new GameCell
    {
        t = "P2",
    };

    /// <summary>
    /// Const - x start position Panel2
    /// </summary>
    private const float xPanel2 = -2f;

    /// <summary>
    /// Const - y start position Panel2
    /// </summary>
    private const float yPanel2 = -0.6f;

    /// <summary>
    /// Line between Panel1 and Panel2
    /// </summary>
    private static GameObject lineGO = null;

    /// <summary>
    /// Step display position Panel
    /// </summary>
    private const float d = 0.46f;

    /// <summary>
    /// Counter - number of steps
    /// </summary>
    private static GameCell Ccount = null;

    /// <summary>
    /// Number of steps
    /// </summary>
    private static int count = 0;

    /// <summary>
    /// Click object
    /// </summary>
    private static GameCell CClick = null;

    /// <summary>
    /// Battle - true
    /// </summary>
    private static bool battle = false;

    /// <summary>
    /// Basic arr Panel2
    /// </summary>
    private static byte[] baCellPanel2 = null;

    /// <summary>
    /// Cease - true
    /// </summary>
    private static bool fStop = false;

    /// <summary>
    /// Computer shots on Panel1
    /// </summary>
    private static byte[] baAnswer = new byte[100];

    /// <summary>
    /// Choosed coord
    /// </summary>
    private static byte recommCoord = 255;

    /// <summary>
    /// Add1
    /// </summary>
    private static byte recommCoordAdd1 = 255;

    /// <summary>
    /// Add2
    /// </summary>
    private static byte recommCoordAdd2 = 255;

    /// <summary>
    /// Add3
    /// </summary>
    private static byte recommCoordAdd3 = 255;

    /// <summary>
    /// Code of the computer's most recent hit, copied here by Stage2 so that Answer can aim two or
    /// three cells away from it when no recommendation is queued. -1 means there is none, and
    /// Answer resets it to -1 after a single use, whichever branch it took.
    /// </summary>
    private static int last_targetCoord = -1;

    /// <summary>
    /// Set by the first exception caught in Update, so GO.ONrepUpdate is called once per run
    /// instead of once per failing frame.
    /// </summary>
    private static bool fErrorUpdate = false;

    /// <summary>
    /// Pool of miss-marker sprites. An entry whose t is "1" is currently shown on a board; any
    /// other entry may be moved to a new spot by SetHeapSun. Markers are therefore reused across
    /// shots and games rather than created for every miss.
    /// </summary>
    private static GameCell CHeapSun = new GameCell(); //heap = куча
    /// <summary>
    /// Number of miss markers ever created. It only grows, giving each new sprite a distinct name
    /// such as sun0, sun1, sun2.
    /// </summary>
    private static int iSun = 0;

    /// <summary>
    /// Pool of hit-marker sprites, used in the same way as CHeapSun but through SetHeapRed and
    /// ResetHeapRed.
    /// </summary>
    private static GameCell CHeapRed = new GameCell();
    /// <summary>
    /// Number of hit markers ever created, used to name new ones red0, red1 and so on.
    /// </summary>
    private static int iRed = 0;

    /// <summary>
    /// Off-board spot where ResetHeapSun and ResetHeapRed park markers between games; x = 100 lies
    /// far to the right of both grids, whose cells span x from -2 to 2.14.
    /// </summary>
    private static Vector3 posHeap = new Vector3(100, 10, 10);

    /// <summary>
    /// Cooldown for board clicks. While it is non-null, its n holds the seconds left (0.18 at
    /// start) and OnClick drops every further P1 or P2 click, so a second click within 0.18 s has
    /// no effect.
    /// </summary>
    private static GameCell CDelClick = null;

    /// <summary>
    /// Step of the computer's turn, advanced by Stage once per frame: null is idle, "1" fires a
    /// shot, "2" analyses the result and "3" returns to idle. Panel2 sets "1" after each player
    /// shot that does not win, and Answer chooses "2" or "3".
    /// </summary>
    private static string stage = null;

    /// <summary>
    /// Code of the cell the computer hit on its latest shot, or -1 after a miss. Answer writes it,
    /// and Stage2 reads it one frame later to feed last_targetCoord and RecommCoord.
    /// </summary>
    private static int targetCoord = -1;

    /// <summary>
    /// Left empty; all scene setup happens in Start.
    /// </summary>
    private void Awake()
    {
    }

    /// <summary>
    /// Builds the scene once: camera, three buttons, the ver0 to ver2 sprites, the two counter
    /// digits, the divider line and both grids. Any exception is passed to GO.ONrepStart instead of
    /// escaping, so a missing "Main Camera", for which InitCamera throws, ends setup at that point.
    /// </summary>
    void Start()
    {
        try
        {
            // Runs first because it is the step that can throw; when it does, the catch skips
            // every sprite created below.
            InitCamera();
            // The three buttons pass true as the last argument, as the board cells do, and their
            // names are the exact strings OnClick compares against to choose Backspace, Question
            // or Refr.
            GO.CreateSprite("backspace", Res.backspace, new Vector3(-2f, 4.6f, -1), new Vector3(1.7f, 1.7f, 1), true);
            GO.CreateSprite("question", Res.question, new Vector3(-0.8f, 4.6f, -1), new Vector3(1.7f, 1.7f, 1), true);
            GO.CreateSprite("refr", Res.refr, new Vector3(0.4f, 4.6f, -1), new Vector3(1.7f, 1.7f, 1), true);
            // The ver sprites pass false, like the counter digits and the markers, and no branch
            // of OnClick matches their names.
            GO.CreateSprite("ver2", Res.c3, new Vector3(1.14f, 4.4f, 0), new Vector3(0.8f, 0.8f, 0), false);
            GO.CreateSprite("ver1", Res.point, new Vector3(1.08f, 4.4f, 0f), new Vector3(0.8f, 0.8f, 0), false);
            GO.CreateSprite("ver0", Res.c2, new Vector3(1, 4.4f, 0), new Vector3(0.8f, 0.8f, 0), false);
            // count is 0 here, so sss is "00"; PadLeft keeps two characters for any count below
            // 100, letting each Substring pick one digit as an index into LstCif.
            string sss = System.Convert.ToString(count).PadLeft(2, '0');
            Ccount = new GameCell();
            // The units digit at x = 2 is assigned first and the tens digit at x = 1.75 second.
            // SetCount later reads Ccount.LstC[0] as units and LstC[1] as tens, so these two
            // assignments must keep this order.
            Ccount.C = new GameCell
            {
                k = GO.CreateSprite("c0", LstCif[System.Convert.ToInt32(sss.Substring(1, 1))], new Vector3(2f, 4.5f, 0), new Vector3(1.7f, 1.7f, 0), false)
            };
            Ccount.C = new GameCell
            {
                k = GO.CreateSprite("c1", LstCif[System.Convert.ToInt32(sss.Substring(0, 1))], new Vector3(1.75f, 4.5f, 0), new Vector3(1.7f, 1.7f, 0), false)
            };
            // Every cell of the computer's shot map starts as 255, meaning unknown; Answer fires
            // only at cells still holding 255.
            ClearAnswer();
            // The divider sits at y = -0.345, midway between Panel1's last row (4.05 - 9·0.46 =
            // -0.09) and Panel2's first row (-0.6). It starts dark blue, turns dark violet when
            // the battle begins and goes back to dark blue when the computer wins or Refr runs.
            lineGO = GO.CreateSprite("line", GO.ColorDarkBlue, new Vector3(0.06f, -0.345f, -2), 455, 6, false);
            // Each panel adds 100 cells; both must exist before any click is handled, because
            // OnClick, the validation and the shot code all walk these lists.
            CreatePanel1();
            CreatePanel2();
        }
        catch
        {
            GO.ONrepStart();
        }
    }

    /// <summary>
    /// Per-frame loop: counts down the two timers, turns at most one press into OnClick, maps keys
    /// to the button actions and then advances the computer's turn through Stage. Exceptions are
    /// caught so one bad frame does not stop later frames; only the first one is reported.
    /// </summary>
    void Update()
    {
        try
        {
            if (CDelClick != null)
            {
                // Counts the board-click cooldown down by the frame time; at 60 fps about 11
                // frames pass before 0.18 s is used up and CDelClick is cleared.
                float it = (float)CDelClick.n - Time.deltaTime;
                if (it > 0)
                {
                    CDelClick.n = it;
                }
                else
                {
                    CDelClick = null;
                }
            }

            if (CClick != null)
            {
                // The same countdown for the pressed-button effect, which lasts 0.3 s. When it
                // expires, the scale stored by OnClickSetScale is put back and CClick is cleared,
                // which lets the three buttons respond again.
                float t = (float)CClick.n;
                t = t - Time.deltaTime;
                if (t > 0)
                {
                    CClick.n = t;
                }
                else
                {
                    (CClick.k as GameObject).transform.localScale = (Vector3)CClick.l;
                    CClick = null;
                }
            }

            // Touch takes priority: with any finger down the mouse is not checked this frame. Only
            // touch 0 in its Began phase counts, so holding a finger on the screen does not repeat
            // the click.
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    RaycastHit hit;
                    // Physics.Raycast finds only objects that carry a 3D collider; the name of the
                    // object it hits is all OnClick uses to pick an action.
                    if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.GetTouch(0).position), out hit))
                    {
                        OnClick(hit.collider.gameObject);
                    }
                }
            }
            else if (Input.GetMouseButtonDown(0))
            {
                RaycastHit hit;
                if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
                {
                    OnClick(hit.collider.gameObject);
                }
            }

            // Escape and Q both quit; Backspace and the question-mark key run the same actions as
            // the two buttons, but without the shrink effect and without the CClick guard.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Escape();
            }
            else if (Input.GetKeyDown(KeyCode.Q))
            {
                Quit();
            }
            else if (Input.GetKeyDown(KeyCode.Backspace))
            {
                Backspace();
            }
            else if (Input.GetKeyDown(KeyCode.Question))
            {
                Question();
            }

            // Runs after input, so a player shot made this frame is answered by Stage1 in this
            // same frame; the analysis step follows in the next frame and the stage returns to
            // null in the frame after that.
            Stage();
        }
        catch
        {
            // Only the first exception is reported; later ones are caught and dropped without any
            // further call.
            if(!fErrorUpdate)
            {
                GO.ONrepUpdate();
                fErrorUpdate = true;
            }
        }
    }

    /// <summary>
    /// Dispatches on the clicked object's name. Buttons are ignored while an earlier press is still
    /// shrunk (CClick set); board cells are ignored during the CDelClick cooldown, which is started
    /// before the panel handler runs, so it applies even when that handler returns at once because
    /// fStop is set.
    /// </summary>
    private static void OnClick(GameObject goClick)
    {
        if (goClick.name == "backspace")
        {
            if (CClick == null)
            {
                OnClickSetScale(goClick);
                Backspace();
            }
        }
        else if (goClick.name == "question")
        {
            if (CClick == null)
            {
                OnClickSetScale(goClick);
                Question();
            }
        }
        else if (goClick.name == "refr")
        {
            if (CClick == null)
            {
                OnClickSetScale(goClick);
                Refr();
            }
        }
        else if (goClick.name == null)
        {

        }
        else if (goClick.name.Contains("P1:"))
        {
            // Contains is used for the prefix, so any name holding "P1:" is sent to Panel1, which
            // then looks for the cell with exactly this name.
            if (CDelClick == null)
            {
                CDelClick = new GameCell
                {
                    n = 0.18f,
                };

                Panel1(goClick);
            }
        }
        else if (goClick.name.Contains("P2:"))
        {
            if (CDelClick == null)
            {
                CDelClick = new GameCell
                {
                    n = 0.18f,
                };

                Panel2(goClick);
            }
        }
    }

    /// <summary>
    /// Shrinks the pressed button by a factor of 1.3 on x and y, so a scale of 1.7 becomes about
    /// 1.31, and records the old scale so Update can restore it after 0.3 s. Assigning CClick here
    /// is also what blocks all three buttons until that restore.
    /// </summary>
    private static void OnClickSetScale(GameObject goClick)
    {
        Vector3 exScale = goClick.transform.localScale;
        goClick.transform.localScale = new Vector3(exScale.x / 1.3f, exScale.y / 1.3f, exScale.y);
        CClick = new GameCell
        {
            k = goClick,
            n = 0.3f,
            l = exScale //old scale
        };
    }

    /// <summary>
    /// Runs one step of the computer's turn per call; any other value, null included, does nothing,
    /// so Stage is cheap to call every frame.
    /// </summary>
    private static void Stage()
    {
        if (stage == "1")
        {
            Stage1();
        }
        else if (stage == "2")
        {
            Stage2();
        }
        else if (stage == "3")
        {
            Stage3();
        }
    }

    private static void Stage1()
    {
        Answer();
    }

    /// <summary>
    /// Must run one frame after Answer: OptimizeAnswer reads the shot map Answer just wrote, and
    /// RecommCoord receives Answer's targetCoord, -1 on a miss, to either queue the hit's
    /// neighbours or move the existing queue forward.
    /// </summary>
    private static void Stage2()
    {
        OptimizeAnswer();

        // A miss leaves last_targetCoord as it was, so it keeps whatever value Answer left there,
        // which is -1 after Answer has used it.
        if (targetCoord != -1)
        {
            last_targetCoord = targetCoord;
        }

        RecommCoord(targetCoord);

        stage = "3";
    }

    /// <summary>
    /// Only returns the machine to idle; Answer jumps straight to this step when the computer has
    /// won, which skips the analysis.
    /// </summary>
    private static void Stage3()
    {
        stage = null;
    }

    /// <summary>
    /// Finds the Panel1 cell whose text equals the clicked name, scanning up to 100 cells, and
    /// passes it on. Does nothing once fStop is set by either side winning.
    /// </summary>
    private static void Panel1(GameObject go)
    {
        if (fStop)
        {
            return;
        }

        foreach(GameCell C in CPanel1.LstC)
        {
            if(C.text == go.name)
            {
                Panel1(C);
                return;
            }
        }
    }

    /// <summary>
    /// Toggles a cell while the fleet is being placed: an empty cell (t null) is tried through
    /// CreateCellPanel1, an occupied one is painted white and emptied. After either change the
    /// fleet is checked again, which can switch CPanel1.text between "OK" and "Error". Once battle
    /// is true, clicks on Panel1 change nothing.
    /// </summary>
    private static void Panel1(GameCell Ccell)
    {
        if (battle)
        {

        }
        else 
        {
            if (Ccell.t == null)
            {
                CreateCellPanel1(Ccell);
            }
            else
            {
                GO.SetSprite(GO.ColorWhite, Ccell.k as GameObject);
                Ccell.t = null;
                // Removing a cell can split or shorten a ship, so the ship counts are rebuilt from
                // scratch rather than adjusted.
                MarkErrCellPanel1();
            }
        }
    }

    /// <summary>
    /// Occupies the cell, colouring it and setting t to "0", only when CheckCellPanel1 allows it.
    /// The fleet check runs even after a refused placement, in which case the board itself is
    /// unchanged.
    /// </summary>
    private static void CreateCellPanel1(GameCell Ccell)
    {
        if(CheckCellPanel1(Ccell))
        {
            GO.SetSprite(GO.ColorClick, Ccell.k as GameObject);
            Ccell.t = "0";
        }

        MarkErrCellPanel1();
    }

    /// <summary>
    /// Decides whether a cell may be occupied, given the cells already placed. It refuses when a
    /// diagonal neighbour is occupied, or when four occupied cells already run in a straight line
    /// away from the new cell, which would make a row of five. Otherwise it returns true; the
    /// cell's own state is not consulted, as callers only pass empty cells.
    /// </summary>
    private static bool CheckCellPanel1(GameCell Ccell)
    {
        // Replace with null strips the prefix, so "P1:37" becomes "37", giving x = 3 and y = 7.
        string sss = Ccell.text.Replace("P1:", null);

        int x = System.Convert.ToInt32(sss.Substring(0, 1));
        int y = System.Convert.ToInt32(sss.Substring(1, 1));

        // The four corners have one diagonal neighbour and two line directions each, so they are
        // tested before the edge and interior cases that assume more neighbours.
        if (sss == "00")
        {
            // Corner 00: its only diagonal is 11, and the lines tested are 10 to 40 along row 0
            // and 01 to 04 down column 0.
            if (IsCellPanel1("11"))
            {
                return false;
            }
            else if (IsCellPanel1("10") && IsCellPanel1("20") && IsCellPanel1("30") && IsCellPanel1("40"))
            {
                return false;
            }
            else if (IsCellPanel1("01") && IsCellPanel1("02") && IsCellPanel1("03") && IsCellPanel1("04"))
            {
                return false;
            }
        }
        else if (sss == "99")
        {
            if (IsCellPanel1("88"))
            {
                return false;
            }
            else if (IsCellPanel1("89") && IsCellPanel1("79") && IsCellPanel1("69") && IsCellPanel1("59"))
            {
                return false;
            }
            else if (IsCellPanel1("98") && IsCellPanel1("97") && IsCellPanel1("96") && IsCellPanel1("95"))
            {
                return false;
            }
        }
        else if (sss == "09")
        {
            if (IsCellPanel1("18"))
            {
                return false;
            }
            else if (IsCellPanel1("19") && IsCellPanel1("29") && IsCellPanel1("39") && IsCellPanel1("49"))
            {
                return false;
            }
            else if (IsCellPanel1("08") && IsCellPanel1("07") && IsCellPanel1("06") && IsCellPanel1("05"))
            {
                return false;
            }
        }
        else if (sss == "90")
        {
            if (IsCellPanel1("81"))
            {
                return false;
            }
            else if (IsCellPanel1("80") && IsCellPanel1("70") && IsCellPanel1("60") && IsCellPanel1("50"))
            {
                return false;
            }
            else if (IsCellPanel1("91") && IsCellPanel1("92") && IsCellPanel1("93") && IsCellPanel1("94"))
            {
                return false;
            }
        }

        else if (x == 0) //one line
        {
            // Column x = 0 with y from 1 to 8: both diagonals lie in column 1, for y = 4 the cells
            // 13 and 15, and the only line away from the edge runs through 1y, 2y, 3y and 4y.
            if (IsCellPanel1("1" + System.Convert.ToString(y - 1)))
            {
                return false;
            }
            else if (IsCellPanel1("1" + System.Convert.ToString(y + 1)))
            {
                return false;
            }
            else if (IsCellPanel1("1" + System.Convert.ToString(y)) && IsCellPanel1("2" + System.Convert.ToString(y)) && IsCellPanel1("3" + System.Convert.ToString(y)) && IsCellPanel1("4" + System.Convert.ToString(y)))
            {
                return false;
            }
            else
            {
                // Along column 0 a line of four can lie below the cell only if y + 4 ≤ 9, hence y
                // < 6, and above it only if y - 4 ≥ 0, hence y > 3. For y = 4 both apply, testing
                // 05 to 08 and 03 to 00.
                if (y < 6)
                {
                    if (IsCellPanel1("0" + System.Convert.ToString(y + 1)))
                    {
                        if (IsCellPanel1("0" + System.Convert.ToString(y + 2)))
                        {
                            if (IsCellPanel1("0" + System.Convert.ToString(y + 3)))
                            {
                                if (IsCellPanel1("0" + System.Convert.ToString(y + 4)))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
                if (y > 3)
                {
                    if (IsCellPanel1("0" + System.Convert.ToString(y - 1)))
                    {
                        if (IsCellPanel1("0" + System.Convert.ToString(y - 2)))
                        {
                            if (IsCellPanel1("0" + System.Convert.ToString(y - 3)))
                            {
                                if (IsCellPanel1("0" + System.Convert.ToString(y - 4)))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
        }
        else if (x == 9) //one line
        {
            // Column x = 9 mirrors the x = 0 case: both diagonals lie in column 8 and the line
            // away from the edge runs through 8y, 7y, 6y and 5y.
            if (IsCellPanel1("8" + System.Convert.ToString(y - 1)))
            {
                return false;
            }
            else if (IsCellPanel1("8" + System.Convert.ToString(y + 1)))
            {
                return false;
            }
            else if (IsCellPanel1("8" + System.Convert.ToString(y)) && IsCellPanel1("7" + System.Convert.ToString(y)) && IsCellPanel1("6" + System.Convert.ToString(y)) && IsCellPanel1("5" + System.Convert.ToString(y)))
            {
                return false;
            }
            else
            {
                if (y < 6)
                {
                    if (IsCellPanel1("9" + System.Convert.ToString(y + 1)))
                    {
                        if (IsCellPanel1("9" + System.Convert.ToString(y + 2)))
                        {
                            if (IsCellPanel1("9" + System.Convert.ToString(y + 3)))
                            {
                                if (IsCellPanel1("9" + System.Convert.ToString(y + 4)))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
                if (y > 3)
                {
                    if (IsCellPanel1("9" + System.Convert.ToString(y - 1)))
                    {
                        if (IsCellPanel1("9" + System.Convert.ToString(y - 2)))
                        {
                            if (IsCellPanel1("9" + System.Convert.ToString(y - 3)))
                            {
                                if (IsCellPanel1("9" + System.Convert.ToString(y - 4)))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
        }

        else if (y == 0) //one line
        {
            // Row y = 0 with x from 1 to 8: the diagonals are (x-1)1 and (x+1)1, and the line away
            // from the edge runs down through x1, x2, x3 and x4.
            if (IsCellPanel1(System.Convert.ToString(x - 1) + "1"))
            {
                return false;
            }
            else if (IsCellPanel1(System.Convert.ToString(x + 1) + "1"))
            {
                return false;
            }
            else if (IsCellPanel1(System.Convert.ToString(x) + "1") && IsCellPanel1(System.Convert.ToString(x) + "2") && IsCellPanel1(System.Convert.ToString(x) + "3") && IsCellPanel1(System.Convert.ToString(x) + "4"))
            {
                return false;
            }
            else
            {
                // Along row 0, x < 6 allows looking four cells right and x > 3 four cells left;
                // for x = 7 only the cells 60, 50, 40 and 30 are tested.
                if (x < 6)
                {
                    if (IsCellPanel1(System.Convert.ToString(x + 1) + "0"))
                    {
                        if (IsCellPanel1(System.Convert.ToString(x + 2) + "0"))
                        {
                            if (IsCellPanel1(System.Convert.ToString(x + 3) + "0"))
                            {
                                if (IsCellPanel1(System.Convert.ToString(x + 4) + "0"))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
                if (x > 3)
                {
                    if (IsCellPanel1(System.Convert.ToString(x - 1) + "0"))
                    {
                        if (IsCellPanel1(System.Convert.ToString(x - 2) + "0"))
                        {
                            if (IsCellPanel1(System.Convert.ToString(x - 3) + "0"))
                            {
                                if (IsCellPanel1(System.Convert.ToString(x - 4) + "0"))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
        }
        else if (y == 9) //one line
        {
            // Row y = 9 mirrors row 0: the diagonals are (x-1)8 and (x+1)8, and the line away from
            // the edge runs up through x8, x7, x6 and x5.
            if (IsCellPanel1(System.Convert.ToString(x - 1) + "8"))
            {
                return false;
            }
            else if (IsCellPanel1(System.Convert.ToString(x + 1) + "8"))
            {
                return false;
            }
            else if (IsCellPanel1(System.Convert.ToString(x) + "8") && IsCellPanel1(System.Convert.ToString(x) + "7") && IsCellPanel1(System.Convert.ToString(x) + "6") && IsCellPanel1(System.Convert.ToString(x) + "5"))
            {
                return false;
            }
            else
            {
                // For x = 1 only the line to the right, 29 through 59, is tested.
                if (x < 6)
                {
                    if (IsCellPanel1(System.Convert.ToString(x + 1) + "9"))
                    {
                        if (IsCellPanel1(System.Convert.ToString(x + 2) + "9"))
                        {
                            if (IsCellPanel1(System.Convert.ToString(x + 3) + "9"))
                            {
                                if (IsCellPanel1(System.Convert.ToString(x + 4) + "9"))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
                if (x > 3)
                {
                    if (IsCellPanel1(System.Convert.ToString(x - 1) + "9"))
                    {
                        if (IsCellPanel1(System.Convert.ToString(x - 2) + "9"))
                        {
                            if (IsCellPanel1(System.Convert.ToString(x - 3) + "9"))
                            {
                                if (IsCellPanel1(System.Convert.ToString(x - 4) + "9"))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // Interior cells, with x and y both from 1 to 8, have four diagonals, tested first;
            // for cell 45 they are 54, 56, 34 and 36.
            if (IsCellPanel1(System.Convert.ToString(x + 1) + System.Convert.ToString(y - 1)))
            {
                return false;
            }
            else if (IsCellPanel1(System.Convert.ToString(x + 1) + System.Convert.ToString(y + 1)))
            {
                return false;
            }
            else if (IsCellPanel1(System.Convert.ToString(x - 1) + System.Convert.ToString(y - 1)))
            {
                return false;
            }
            else if (IsCellPanel1(System.Convert.ToString(x - 1) + System.Convert.ToString(y + 1)))
            {
                return false;
            }
            else
            {
                // Then the four straight directions, each guarded so that its fourth cell exists;
                // for cell 45 all four apply: 46 to 49, 44 to 41, 55 to 85 and 35 to 05.
                if (y < 6)
                {
                    if (IsCellPanel1(System.Convert.ToString(x) + System.Convert.ToString(y + 1)))
                    {
                        if (IsCellPanel1(System.Convert.ToString(x) + System.Convert.ToString(y + 2)))
                        {
                            if (IsCellPanel1(System.Convert.ToString(x) + System.Convert.ToString(y + 3)))
                            {
                                if (IsCellPanel1(System.Convert.ToString(x) + System.Convert.ToString(y + 4)))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
                if (y > 3)
                {
                    if (IsCellPanel1(System.Convert.ToString(x) + System.Convert.ToString(y - 1)))
                    {
                        if (IsCellPanel1(System.Convert.ToString(x) + System.Convert.ToString(y - 2)))
                        {
                            if (IsCellPanel1(System.Convert.ToString(x) + System.Convert.ToString(y - 3)))
                            {
                                if (IsCellPanel1(System.Convert.ToString(x) + System.Convert.ToString(y - 4)))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
                if (x < 6)
                {
                    if (IsCellPanel1(System.Convert.ToString(x + 1) + System.Convert.ToString(y)))
                    {
                        if (IsCellPanel1(System.Convert.ToString(x + 2) + System.Convert.ToString(y)))
                        {
                            if (IsCellPanel1(System.Convert.ToString(x + 3) + System.Convert.ToString(y)))
                            {
                                if (IsCellPanel1(System.Convert.ToString(x + 4) + System.Convert.ToString(y)))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
                if (x > 3)
                {
                    if (IsCellPanel1(System.Convert.ToString(x - 1) + System.Convert.ToString(y)))
                    {
                        if (IsCellPanel1(System.Convert.ToString(x - 2) + System.Convert.ToString(y)))
                        {
                            if (IsCellPanel1(System.Convert.ToString(x - 3) + System.Convert.ToString(y)))
                            {
                                if (IsCellPanel1(System.Convert.ToString(x - 4) + System.Convert.ToString(y)))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
        }

        // Reached only when none of the tests above refused the cell.
        return true;
    }

    /// <summary>
    /// True when the Panel1 cell with the given two-digit code is occupied, meaning its t is
    /// non-null. A code that matches no cell returns false. The whole list is scanned on every
    /// call, and the validation routines call it many times per click.
    /// </summary>
    private static bool IsCellPanel1(string coord)
    {
        foreach (GameCell C in CPanel1.LstC)
        {
            if (C.t != null)
            {
                if (C.text.Replace("P1:", null) == coord)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Checks whether the occupied Panel1 cells form exactly the required fleet: one ship of four
    /// cells, two of three, three of two and four single cells. Cells are visited in creation
    /// order, row by row with x increasing, so each ship is first met at its leftmost or topmost
    /// cell; from there a horizontal ship, then a vertical one, then a single is tried, largest
    /// first. The result is written to CPanel1.text as "OK" or "Error", and Panel2 accepts shots
    /// only after "OK".
    /// </summary>
    private static void MarkErrCellPanel1()
    {
        // Indexed by the code 10·x + y; 1 means the cell is already dealt with, either as an empty
        // cell or as part of a counted ship, so no cell is counted twice.
        byte[] baMarked = new byte[100];
        int i1 = 0;
        int i2 = 0;
        int i3 = 0;
        int i4 = 0;

        // Records that one ship too many was found; the scan stops at the first such ship.
        bool fx = false;

        foreach (GameCell C1 in CPanel1.LstC)
        {
            string sss = C1.text.Replace("P1:", null);

            int x1 = System.Convert.ToInt32(sss.Substring(0, 1));
            int y1 = System.Convert.ToInt32(sss.Substring(1, 1));
            // ToInt32 of the joined digits gives the code, so x1 = 3 and y1 = 7 become "37" and
            // then 37.
            if (baMarked[System.Convert.ToInt32(x1.ToString() + y1.ToString())] != 1)
            {
                if (IsCellPanel1(x1.ToString() + y1.ToString()))
                {
                    // Horizontal length is limited by the room to the right: from x1 < 7 a four
                    // fits (x1 + 3 ≤ 9), from x1 = 7 at most a three, from x1 = 8 at most a two,
                    // and from x1 = 9 none, so that cell goes straight to the vertical tests.
                    if (x1 < 7)
                    {
                        if (Is4byXCellPanel1(x1, y1, baMarked))
                        {
                            // Counters are compared before they are increased, so the second four
                            // found (i4 already 1) is painted dark violet and ends the scan; the
                            // same happens to a third three, a fourth two and a fifth single.
                            if (i4 == 1)
                            {
                                GO.SetSprite(GO.ColorDarkViolet, C1.k as GameObject);
                                fx = true;
                                break;
                            }
                            i4++;
                            // continue skips the vertical tests, because this cell's ship has
                            // already been counted as horizontal.
                            continue;
                        }
                        else if (Is3byXCellPanel1(x1, y1, baMarked))
                        {
                            if (i3 == 2)
                            {
                                GO.SetSprite(GO.ColorDarkViolet, C1.k as GameObject);
                                fx = true;
                                break;
                            }
                            i3++;
                            continue;
                        }
                        else if (Is2byXCellPanel1(x1, y1, baMarked))
                        {
                            if (i2 == 3)
                            {
                                GO.SetSprite(GO.ColorDarkViolet, C1.k as GameObject);
                                fx = true;
                                break;
                            }
                            i2++;
                            continue;
                        }
                    }
                    else if (x1 == 7)
                    {
                        if (Is3byXCellPanel1(x1, y1, baMarked))
                        {
                            if (i3 == 2)
                            {
                                GO.SetSprite(GO.ColorDarkViolet, C1.k as GameObject);
                                fx = true;
                                break;
                            }
                            i3++;
                            continue;
                        }
                        else if (Is2byXCellPanel1(x1, y1, baMarked))
                        {
                            if (i2 == 3)
                            {
                                GO.SetSprite(GO.ColorDarkViolet, C1.k as GameObject);
                                fx = true;
                                break;
                            }
                            i2++;
                            continue;
                        }
                    }
                    else if (x1 == 8)
                    {
                        if (Is2byXCellPanel1(x1, y1, baMarked))
                        {
                            if (i2 == 3)
                            {
                                GO.SetSprite(GO.ColorDarkViolet, C1.k as GameObject);
                                fx = true;
                                break;
                            }
                            i2++;
                            continue;
                        }
                    }

                    // When no horizontal ship starts here, the same largest-first tests run
                    // downward, with y1 limiting the length the same way. Singles are counted only
                    // in this part, so a lone cell in any column ends up in Is1CellPanel1.
                    if (y1 < 7)
                    {
                        if (Is4byYCellPanel1(x1, y1, baMarked))
                        {
                            if (i4 == 1)
                            {
                                GO.SetSprite(GO.ColorDarkViolet, C1.k as GameObject);
                                fx = true;
                                break;
                            }
                            i4++;
                        }
                        else if (Is3byYCellPanel1(x1, y1, baMarked))
                        {
                            if (i3 == 2)
                            {
                                GO.SetSprite(GO.ColorDarkViolet, C1.k as GameObject);
                                fx = true;
                                break;
                            }
                            i3++;
                        }
                        else if (Is2byYCellPanel1(x1, y1, baMarked))
                        {
                            if (i2 == 3)
                            {
                                GO.SetSprite(GO.ColorDarkViolet, C1.k as GameObject);
                                fx = true;
                                break;
                            }
                            i2++;
                        }
                        else if (Is1CellPanel1(x1, y1, baMarked))
                        {
                            if (i1 == 4)
                            {
                                GO.SetSprite(GO.ColorDarkViolet, C1.k as GameObject);
                                fx = true;
                                break;
                            }
                            i1++;
                        }
                    }
                    else if (y1 == 7)
                    {
                        if (Is3byYCellPanel1(x1, y1, baMarked))
                        {
                            if (i3 == 2)
                            {
                                GO.SetSprite(GO.ColorDarkViolet, C1.k as GameObject);
                                fx = true;
                                break;
                            }
                            i3++;
                        }
                        else if (Is2byYCellPanel1(x1, y1, baMarked))
                        {
                            if (i2 == 3)
                            {
                                GO.SetSprite(GO.ColorDarkViolet, C1.k as GameObject);
                                fx = true;
                                break;
                            }
                            i2++;
                        }
                        else if (Is1CellPanel1(x1, y1, baMarked))
                        {
                            if (i1 == 4)
                            {
                                GO.SetSprite(GO.ColorDarkViolet, C1.k as GameObject);
                                fx = true;
                                break;
                            }
                            i1++;
                        }
                    }
                    else if (y1 == 8)
                    {
                        if (Is2byYCellPanel1(x1, y1, baMarked))
                        {
                            if (i2 == 3)
                            {
                                GO.SetSprite(GO.ColorDarkViolet, C1.k as GameObject);
                                fx = true;
                                break;
                            }
                            i2++;
                        }
                        else if (Is1CellPanel1(x1, y1, baMarked))
                        {
                            if (i1 == 4)
                            {
                                GO.SetSprite(GO.ColorDarkViolet, C1.k as GameObject);
                                fx = true;
                                break;
                            }
                            i1++;
                        }
                    }
                    else if (y1 == 9)
                    {
                        // In the bottom row nothing extends downward, so only a single can be
                        // counted here.
                        if (Is1CellPanel1(x1, y1, baMarked))
                        {
                            if (i1 == 4)
                            {
                                GO.SetSprite(GO.ColorDarkViolet, C1.k as GameObject);
                                fx = true;
                                break;
                            }
                            i1++;
                        }
                    }
                }
                else
                {
                    // Empty cells are marked too, so only occupied, uncounted cells enter the
                    // tests above on later visits.
                    baMarked[System.Convert.ToInt32(x1.ToString() + y1.ToString())] = 1;
                }
            }
        }

        // The fleet is valid only with every counter exactly at its limit and no ship too many;
        // with one single missing, i1 stays 3 and the text becomes "Error".
        if (i1 == 4 && i2 == 3 && i3 == 2 && i4 == 1 && !fx)
        {
            CPanel1.text = "OK";
        }
        else
        {
            CPanel1.text = "Error";
        }
    }

    /// <summary>
    /// Counts an occupied cell as a one-cell ship and marks it dealt with; it is the last test
    /// tried for a cell.
    /// </summary>
    private static bool Is1CellPanel1(int x, int y, byte[] baMarked)
    {
        if (IsCellPanel1(x.ToString() + y.ToString()))
        {
            baMarked[System.Convert.ToInt32(x.ToString() + y.ToString())] = 1;
            return true;
        }

        return false;
    }

    /// <summary>
    /// True when the cell and its right neighbour (x + 1) are both occupied, marking both. It does
    /// not look at x + 2, so longer shapes have to be tried first, as MarkErrCellPanel1 does; from
    /// (2, 5) it checks 25 and 35.
    /// </summary>
    private static bool Is2byXCellPanel1(int x, int y, byte[] baMarked)
    {
        if (IsCellPanel1(x.ToString() + y.ToString()))
        {
            if (IsCellPanel1((x + 1).ToString() + y.ToString()))
            {
                baMarked[System.Convert.ToInt32(x.ToString() + y.ToString())] = 1;
                baMarked[System.Convert.ToInt32((x + 1).ToString() + y.ToString())] = 1;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The same for three cells x, x + 1 and x + 2; from (6, 0) it checks 60, 70 and 80.
    /// </summary>
    private static bool Is3byXCellPanel1(int x, int y, byte[] baMarked)
    {
        if (IsCellPanel1(x.ToString() + y.ToString()))
        {
            if (IsCellPanel1((x + 1).ToString() + y.ToString()))
            {
                if (IsCellPanel1((x + 2).ToString() + y.ToString()))
                {
                    baMarked[System.Convert.ToInt32(x.ToString() + y.ToString())] = 1;
                    baMarked[System.Convert.ToInt32((x + 1).ToString() + y.ToString())] = 1;
                    baMarked[System.Convert.ToInt32((x + 2).ToString() + y.ToString())] = 1;
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// The same for four cells in a row; from (0, 3) it checks 03, 13, 23 and 33, and the caller's
    /// x &lt; 7 bound keeps x + 3 on the board.
    /// </summary>
    private static bool Is4byXCellPanel1(int x, int y, byte[] baMarked)
    {
        if (IsCellPanel1(x.ToString() + y.ToString()))
        {
            if (IsCellPanel1((x + 1).ToString() + y.ToString()))
            {
                if (IsCellPanel1((x + 2).ToString() + y.ToString()))
                {
                    if (IsCellPanel1((x + 3).ToString() + y.ToString()))
                    {
                        baMarked[System.Convert.ToInt32(x.ToString() + y.ToString())] = 1;
                        baMarked[System.Convert.ToInt32((x + 1).ToString() + y.ToString())] = 1;
                        baMarked[System.Convert.ToInt32((x + 2).ToString() + y.ToString())] = 1;
                        baMarked[System.Convert.ToInt32((x + 3).ToString() + y.ToString())] = 1;
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Vertical counterpart of Is2byXCellPanel1, using y + 1; from (4, 8) it checks 48 and 49.
    /// </summary>
    private static bool Is2byYCellPanel1(int x, int y, byte[] baMarked)
    {
        if (IsCellPanel1(x.ToString() + y.ToString()))
        {
            if (IsCellPanel1(x.ToString() + (y + 1).ToString()))
            {
                baMarked[System.Convert.ToInt32(x.ToString() + y.ToString())] = 1;
                baMarked[System.Convert.ToInt32(x.ToString() + (y + 1).ToString())] = 1;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Three cells downward; from (1, 2) it checks 12, 13 and 14.
    /// </summary>
    private static bool Is3byYCellPanel1(int x, int y, byte[] baMarked)
    {
        if (IsCellPanel1(x.ToString() + y.ToString()))
        {
            if (IsCellPanel1(x.ToString() + (y + 1).ToString()))
            {
                if (IsCellPanel1(x.ToString() + (y + 2).ToString()))
                {
                    baMarked[System.Convert.ToInt32(x.ToString() + y.ToString())] = 1;
                    baMarked[System.Convert.ToInt32(x.ToString() + (y + 1).ToString())] = 1;
                    baMarked[System.Convert.ToInt32(x.ToString() + (y + 2).ToString())] = 1;
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Four cells downward; from (9, 6) it checks 96 to 99, allowed by the caller's y &lt; 7 bound.
    /// </summary>
    private static bool Is4byYCellPanel1(int x, int y, byte[] baMarked)
    {
        if (IsCellPanel1(x.ToString() + y.ToString()))
        {
            if (IsCellPanel1(x.ToString() + (y + 1).ToString()))
            {
                if (IsCellPanel1(x.ToString() + (y + 2).ToString()))
                {
                    if (IsCellPanel1(x.ToString() + (y + 3).ToString()))
                    {
                        baMarked[System.Convert.ToInt32(x.ToString() + y.ToString())] = 1;
                        baMarked[System.Convert.ToInt32(x.ToString() + (y + 1).ToString())] = 1;
                        baMarked[System.Convert.ToInt32(x.ToString() + (y + 2).ToString())] = 1;
                        baMarked[System.Convert.ToInt32(x.ToString() + (y + 3).ToString())] = 1;
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Maps the clicked name to its Panel2 cell in the same way as Panel1; does nothing once fStop
    /// is set.
    /// </summary>
    private static void Panel2(GameObject go)
    {
        if (fStop)
        {
            return;
        }

        foreach (GameCell C in CPanel2.LstC)
        {
            if (C.text == go.name)
            {
                Panel2(C);
                return;
            }
        }
    }

    /// <summary>
    /// Handles one player shot. Shots are refused until the Panel1 fleet is valid, and the first
    /// accepted shot starts the battle, which locks Panel1 and picks the computer's layout. A cell
    /// not yet shot (t null) counts as a shot, is checked against the layout and gets a hit or miss
    /// marker; unless that shot wins, the cell is marked as shot and stage "1" makes the computer
    /// reply.
    /// </summary>
    private static void Panel2(GameCell Ccell)
    {
        // Only the text "OK" written by MarkErrCellPanel1 lets a shot through; "Error" and null
        // both return here.
        if (CPanel1.text != "OK" || CPanel1.text == null)
        {
            return;
        }

        if (battle)
        {

        }
        else
        {
            // From here on Panel1 ignores clicks, until Refr clears battle.
            battle = true;
            GO.SetSprite(GO.ColorDarkViolet, lineGO);
            // Called only on this first shot, so baCellPanel2 keeps one layout for the whole game.
            SetCellPanel2();
        }

        // A cell already shot keeps t = "0" and is skipped, so clicking it again neither counts as
        // a shot nor triggers a computer shot.
        if (Ccell.t == null)
        {
            count++;
            SetCount();

            // The digits after "P2:" become the cell code, so "P2:37" becomes 37, the same 10·x +
            // y coding that the layout bytes are compared with.
            byte baClick = System.Convert.ToByte(Ccell.text.Replace("P2:", null));

            bool f = false;
            // Finds the first layout entry equal to the clicked code and overwrites it with 255.
            // Clicked codes are at most 99, so a used entry never matches again and CheckWin only
            // has to count 255s.
            for (int i = 0; i < baCellPanel2.Length; i++)
            {
                if (baCellPanel2[i] != 255)
                {
                    if (baClick == baCellPanel2[i])
                    {
                        baCellPanel2[i] = 255;
                        f = true;
                        break;
                    }
                }
            }

            if (f)
            {
                GO.SetSprite(GO.ColorDarkViolet, Ccell.k as GameObject);
                // The hit marker goes to the cell's own position; SetHeapRed moves it one unit
                // nearer the camera, from z = 3 to z = 2, so it draws over the cell.
                SetHeapRed((Ccell.k as GameObject).transform.position);
            }
            else
            {
                SetHeapSun((Ccell.k as GameObject).transform.position);
            }

            // A winning shot returns before the cell is marked and before stage is set, so the
            // computer does not reply to it.
            if (CheckWin())
            {
                return;
            }

            Ccell.t = "0";

            stage = "1";
        }
    }

    /// <summary>
    /// Picks one of the 20-byte layouts stored back to back in Res.pack and copies it. Random.Range
    /// with int arguments excludes its upper bound, so k runs from 0 to Length / 20 - 1; for k = 3
    /// the bytes pack[60] through pack[79] are copied. A new array is made for each game, so
    /// entries used up in the last game do not carry over.
    /// </summary>
    private static void SetCellPanel2()
    {
        int k = UnityEngine.Random.Range(0, Res.pack.Length / 20);
        baCellPanel2 = new byte[20];
        for (int i = 0; i < 20; i++)
        {
            baCellPanel2[i] = Res.pack[(k * 20) + i];
        }
    }

    /// <summary>
    /// Fires one computer shot at Panel1. It picks a cell code, trying a queued recommendation
    /// first, then a jump from the last hit, else a random cell, and repeats until the chosen cell
    /// is still unknown (255) in baAnswer. It then records a hit (0) or miss (2), places the
    /// matching marker, sets targetCoord, and sets stage to "3" if all 20 player cells are hit or
    /// to "2" for the analysis step.
    /// </summary>
    private static void Answer()
    {
        int i1 = 0;
        do
        {
            // A queued recommendation is used once: it and last_targetCoord are cleared on the
            // first pass, so if that cell is already known the loop's next pass takes a random
            // cell.
            if (recommCoord != 255)
            {
                i1 = recommCoord;
                recommCoord = 255;
                last_targetCoord = -1;
            }
            else if (last_targetCoord != -1)
            {
                // Range(0, 4) picks one of four directions and Range(2, 4) a distance of 2 or 3.
                // Changing the code by ±i2 moves along y, by ±10·i2 along x; from 45 with i = 2
                // and i2 = 3 the target is 75.
                int i = UnityEngine.Random.Range(0, 4);
                int i2 = UnityEngine.Random.Range(2, 4);
                if (i == 0)
                {
                    i1 = last_targetCoord + i2;
                }
                else if (i == 1)
                {
                    i1 = last_targetCoord - i2;
                }
                else if (i == 2)
                {
                    i1 = last_targetCoord + (i2 * 10);
                }
                else if (i == 3)
                {
                    i1 = last_targetCoord - (i2 * 10);
                }
                // A result outside 0 to 99 is replaced by a random cell; from 8 with i = 3 and i2
                // = 2 the result is -12, so a random cell is used.
                if (i1 < 0 || i1 > 99)
                {
                    i1 = UnityEngine.Random.Range(0, 100);
                }
                // Cleared after this one try, so any further pass of the loop picks randomly.
                last_targetCoord = -1;
            }
            else
            {
                i1 = UnityEngine.Random.Range(0, 100);
            }
        }
        while (baAnswer[i1] != 255);

        // Turns the code back into a grid position: 7 pads to "07", so x = 0 and y = 7, and the
        // marker goes to (-2 + 0.46·0, 4.05 - 0.46·7) = (-2, 0.83) at z = 1, before SetHeap moves
        // it one unit nearer.
        string s1 = System.Convert.ToString(i1).PadLeft(2, '0');
        int x = System.Convert.ToInt32(s1.Substring(0, 1));
        int y = System.Convert.ToInt32(s1.Substring(1, 1));
        Vector3 PosBal = new Vector3(xPanel1 + (d * x), yPanel1 - (d * y), 1);

        // Only occupied cells are returned, so a non-null result means the shot hit a placed fleet
        // cell.
        GameCell Ccell = SearchCellPanel1(s1);
        // Reset before the test, so a miss leaves -1 for Stage2 and RecommCoord to read.
        targetCoord = -1;
        if (Ccell != null)
        {
            SetHeapRed(PosBal);
            baAnswer[i1] = 0;
            // targetCoord is set only on a hit. Stage2 copies it to last_targetCoord and passes it
            // to RecommCoord, which queues the neighbours of the hit.
            targetCoord = i1;
        }
        else
        {
            SetHeapSun(PosBal);
            baAnswer[i1] = 2;
        }

        // A finished game skips the analysis by going to "3"; otherwise "2" runs OptimizeAnswer
        // and RecommCoord in the next frame.
        if (CheckAnswer())
        {
            stage = "3";
        }
        else
        {
            stage = "2";
        }
    }

    /// <summary>
    /// Marks every cell unknown; Answer picks only such cells, and MarkAnswer changes only such
    /// cells.
    /// </summary>
    private static void ClearAnswer()
    {
        for (int i = 0; i < baAnswer.Length; i++)
        {
            baAnswer[i] = 255;
        }
    }

    /// <summary>
    /// Same scan as IsCellPanel1 but returns the occupied cell itself, or null when the cell at
    /// that code is empty or the code matches no cell.
    /// </summary>
    private static GameCell SearchCellPanel1(string coord)
    {
        foreach (GameCell C in CPanel1.LstC)
        {
            if (C.t != null)
            {
                if (C.text.Replace("P1:", null) == coord)
                {
                    return C;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Counts the computer's hits, the 0 entries. 20 is the size of a valid fleet (4·1 + 3·2 + 2·3
    /// + 1·4), so reaching it ends the game: fStop blocks both boards and the divider returns to
    /// dark blue.
    /// </summary>
    private static bool CheckAnswer()
    {
        int iCount = 0;
        foreach (byte b in baAnswer)
        {
            if (b == 0)
            {
                iCount++;
            }
        }

        if (iCount == 20)
        {
            fStop = true;
            GO.SetSprite(GO.ColorDarkBlue, lineGO);
            return true;
        }

        return false;
    }

    /// <summary>
    /// The player wins once all 20 layout entries have been overwritten with 255 by Panel2; Win
    /// then sets fStop.
    /// </summary>
    private static bool CheckWin()
    {
        int iCount = 0;
        for (int i = 0; i < baCellPanel2.Length; i++)
        {
            if (baCellPanel2[i] == 255)
            {
                iCount++;
            }
        }

        if (iCount == 20)
        {
            Win();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Marks cells of the computer's shot map that, by the placement rules, cannot hold a ship,
    /// changing them from 255 to 1 so Answer no longer picks them. A first pass visits every hit
    /// and marks its diagonal neighbours, plus the cell beyond any line of four hits; each hit that
    /// produced such a line mark is added to LstUnknow. Later passes run only when the previous one
    /// recorded an exact count (1, then 2, then 3): the second records hits that begin a line of
    /// four hits, the third those beginning a line of three, and the last marks the straight
    /// neighbours of every hit never recorded.
    /// </summary>
    private static void OptimizeAnswer()
    {
        List<byte> LstUnknow = new List<byte>();
        // Every known cell is visited, but each branch acts only when that cell is a hit; misses
        // and marked cells pass through unchanged.
        for (int v = 0; v < baAnswer.Length; v++)
        {
            if (baAnswer[v] != 255)
            {
                // Turns the index into coordinates, so 40 becomes "40", x = 4 and y = 0, which
                // selects the y == 0 branch below.
                string ss = System.Convert.ToString(v).PadLeft(2, '0');
                int x = System.Convert.ToInt32(ss.Substring(0, 1));
                int y = System.Convert.ToInt32(ss.Substring(1, 1));
                // Corners first: 00 has the single diagonal 11, and a line of hits 00 to 30 along
                // x or 00 to 03 along y marks the fifth cell, 40 or 04.
                if (x == 0 && y == 0)
                {
                    if (baAnswer[0] == 0)
                    {
                        if (baAnswer[11] == 255)
                        {
                            MarkAnswer(11);
                        }

                        // Each condition requires the far cell to still be 255, so a line already
                        // closed off by a miss or an earlier mark is neither marked nor recorded
                        // again.
                        if (baAnswer[10] == 0 && baAnswer[20] == 0 && baAnswer[30] == 0 && baAnswer[40] == 255)
                        {
                            MarkAnswer(40);
                            LstUnknow.Add(0);
                        }

                        if (baAnswer[1] == 0 && baAnswer[2] == 0 && baAnswer[3] == 0 && baAnswer[4] == 255)
                        {
                            MarkAnswer(4);
                            LstUnknow.Add(0);
                        }
                    }
                }
                else if (x == 0 && y == 9)
                {
                    // Corner 09: diagonal 18; hits 09 to 39 along row 9 mark 49, and hits 09 to 06
                    // up column 0 mark 05.
                    if (baAnswer[9] == 0)
                    {
                        if (baAnswer[18] == 255)
                        {
                            MarkAnswer(18);
                        }

                        if (baAnswer[19] == 0 && baAnswer[29] == 0 && baAnswer[39] == 0 && baAnswer[49] == 255)
                        {
                            MarkAnswer(49);
                            LstUnknow.Add(9);
                        }

                        if (baAnswer[8] == 0 && baAnswer[7] == 0 && baAnswer[6] == 0 && baAnswer[5] == 255)
                        {
                            MarkAnswer(5);
                            LstUnknow.Add(9);
                        }
                    }
                }
                else if (x == 9 && y == 0)
                {
                    // Corner 90: diagonal 81; hits 90 to 60 along row 0 mark 50, and hits 90 to 93
                    // down column 9 mark 94.
                    if (baAnswer[90] == 0)
                    {
                        if (baAnswer[81] == 255)
                        {
                            MarkAnswer(81);
                        }

                        if (baAnswer[80] == 0 && baAnswer[70] == 0 && baAnswer[60] == 0 && baAnswer[50] == 255)
                        {
                            MarkAnswer(50);
                            LstUnknow.Add(90);
                        }

                        if (baAnswer[91] == 0 && baAnswer[92] == 0 && baAnswer[93] == 0 && baAnswer[94] == 255)
                        {
                            MarkAnswer(94);
                            LstUnknow.Add(90);
                        }
                    }
                }
                else if (x == 9 && y == 9)
                {
                    // Corner 99: diagonal 88; hits 99 to 69 along row 9 mark 59, and hits 99 to 96
                    // up column 9 mark 95.
                    if (baAnswer[99] == 0)
                    {
                        if (baAnswer[88] == 255)
                        {
                            MarkAnswer(88);
                        }

                        if (baAnswer[89] == 0 && baAnswer[79] == 0 && baAnswer[69] == 0 && baAnswer[59] == 255)
                        {
                            MarkAnswer(59);
                            LstUnknow.Add(99);
                        }

                        if (baAnswer[98] == 0 && baAnswer[97] == 0 && baAnswer[96] == 0 && baAnswer[95] == 255)
                        {
                            MarkAnswer(95);
                            LstUnknow.Add(99);
                        }
                    }
                }
                else if (x == 0) //one line
                {
                    // Column 0 with y from 1 to 8: the diagonals are 1(y-1) and 1(y+1), which for
                    // hit 03 are 12 and 14, and a line of hits 0y to 3y across the board is closed
                    // at 4y.
                    if (baAnswer[System.Convert.ToByte("0" + y.ToString())] == 0)
                    {
                        if (baAnswer[System.Convert.ToByte("1" + (y - 1).ToString())] == 255)
                        {
                            MarkAnswer(System.Convert.ToByte("1" + (y - 1).ToString()));
                        }

                        if (baAnswer[System.Convert.ToByte("1" + (y + 1).ToString())] == 255)
                        {
                            MarkAnswer(System.Convert.ToByte("1" + (y + 1).ToString()));
                        }

                        if (baAnswer[System.Convert.ToByte("1" + y.ToString())] == 0 && baAnswer[System.Convert.ToByte("2" + y.ToString())] == 0 && baAnswer[System.Convert.ToByte("3" + y.ToString())] == 0 && baAnswer[System.Convert.ToByte("4" + y.ToString())] == 255)
                        {
                            MarkAnswer(System.Convert.ToByte("4" + y.ToString()));
                            LstUnknow.Add(System.Convert.ToByte("0" + y.ToString()));
                        }

                        // Along the column, y < 6 lets hits 0y to 0(y+3) close at 0(y+4), and y >
                        // 3 looks the other way; hits 02, 03, 04 and 05 mark 06 from hit 02.
                        if (y < 6)
                        {
                            if (baAnswer[System.Convert.ToByte("0" + (y + 1).ToString())] == 0)
                            {
                                if (baAnswer[System.Convert.ToByte("0" + (y + 2).ToString())] == 0)
                                {
                                    if (baAnswer[System.Convert.ToByte("0" + (y + 3).ToString())] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte("0" + (y + 4).ToString())] == 255)
                                        {
                                            MarkAnswer(System.Convert.ToByte("0" + (y + 4).ToString()));
                                            LstUnknow.Add(System.Convert.ToByte("0" + y.ToString()));
                                        }
                                    }
                                }
                            }
                        }

                        if (y > 3)
                        {
                            if (baAnswer[System.Convert.ToByte("0" + (y - 1).ToString())] == 0)
                            {
                                if (baAnswer[System.Convert.ToByte("0" + (y - 2).ToString())] == 0)
                                {
                                    if (baAnswer[System.Convert.ToByte("0" + (y - 3).ToString())] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte("0" + (y - 4).ToString())] == 255)
                                        {
                                            MarkAnswer(System.Convert.ToByte("0" + (y - 4).ToString()));
                                            LstUnknow.Add(System.Convert.ToByte("0" + y.ToString()));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (x == 9) //one line
                {
                    // Column 9 mirrors column 0: the diagonals are 8(y-1) and 8(y+1), and hits 9y
                    // to 6y across the board close at 5y.
                    if (baAnswer[System.Convert.ToByte("9" + y.ToString())] == 0)
                    {
                        if (baAnswer[System.Convert.ToByte("8" + (y - 1).ToString())] == 255)
                        {
                            MarkAnswer(System.Convert.ToByte("8" + (y - 1).ToString()));
                        }

                        if (baAnswer[System.Convert.ToByte("8" + (y + 1).ToString())] == 255)
                        {
                            MarkAnswer(System.Convert.ToByte("8" + (y + 1).ToString()));
                        }

                        if (baAnswer[System.Convert.ToByte("8" + y.ToString())] == 0 && baAnswer[System.Convert.ToByte("7" + y.ToString())] == 0 && baAnswer[System.Convert.ToByte("6" + y.ToString())] == 0 && baAnswer[System.Convert.ToByte("5" + y.ToString())] == 255)
                        {
                            MarkAnswer(System.Convert.ToByte("5" + y.ToString()));
                            LstUnknow.Add(System.Convert.ToByte("9" + y.ToString()));
                        }

                        if (y < 6)
                        {
                            if (baAnswer[System.Convert.ToByte("9" + (y + 1).ToString())] == 0)
                            {
                                if (baAnswer[System.Convert.ToByte("9" + (y + 2).ToString())] == 0)
                                {
                                    if (baAnswer[System.Convert.ToByte("9" + (y + 3).ToString())] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte("9" + (y + 4).ToString())] == 255)
                                        {
                                            MarkAnswer(System.Convert.ToByte("9" + (y + 4).ToString()));
                                            LstUnknow.Add(System.Convert.ToByte("9" + y.ToString()));
                                        }
                                    }
                                }
                            }
                        }

                        if (y > 3)
                        {
                            if (baAnswer[System.Convert.ToByte("9" + (y - 1).ToString())] == 0)
                            {
                                if (baAnswer[System.Convert.ToByte("9" + (y - 2).ToString())] == 0)
                                {
                                    if (baAnswer[System.Convert.ToByte("9" + (y - 3).ToString())] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte("9" + (y - 4).ToString())] == 255)
                                        {
                                            MarkAnswer(System.Convert.ToByte("9" + (y - 4).ToString()));
                                            LstUnknow.Add(System.Convert.ToByte("9" + y.ToString()));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (y == 0) //one line
                {
                    // Row 0 with x from 1 to 8: the diagonals are (x+1)1 and (x-1)1, and hits x0
                    // to x3 down the board close at x4.
                    if (baAnswer[System.Convert.ToByte(x.ToString() + "0")] == 0)
                    {
                        if (baAnswer[System.Convert.ToByte((x + 1).ToString() + "1")] == 255)
                        {
                            MarkAnswer(System.Convert.ToByte((x + 1).ToString() + "1"));
                        }

                        if (baAnswer[System.Convert.ToByte((x - 1).ToString() + "1")] == 255)
                        {
                            MarkAnswer(System.Convert.ToByte((x - 1).ToString() + "1"));
                        }

                        if (baAnswer[System.Convert.ToByte(x.ToString() + "1")] == 0 && baAnswer[System.Convert.ToByte(x.ToString() + "2")] == 0 && baAnswer[System.Convert.ToByte(x.ToString() + "3")] == 0 && baAnswer[System.Convert.ToByte(x.ToString() + "4")] == 255)
                        {
                            MarkAnswer(System.Convert.ToByte(x.ToString() + "4"));
                            LstUnknow.Add(System.Convert.ToByte(x.ToString() + "0"));
                        }

                        // Along row 0, hits 20, 30, 40 and 50 mark 60 from 20 (x < 6) and 10 from
                        // 50 (x > 3), which adds both 20 and 50 to LstUnknow in this one call.
                        if (x < 6)
                        {
                            if (baAnswer[System.Convert.ToByte((x + 1).ToString() + "0")] == 0)
                            {
                                if (baAnswer[System.Convert.ToByte((x + 2).ToString() + "0")] == 0)
                                {
                                    if (baAnswer[System.Convert.ToByte((x + 3).ToString() + "0")] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte((x + 4).ToString() + "0")] == 255)
                                        {
                                            MarkAnswer(System.Convert.ToByte((x + 4).ToString() + "0"));
                                            LstUnknow.Add(System.Convert.ToByte(x.ToString() + "0"));
                                        }
                                    }
                                }
                            }
                        }

                        if (x > 3)
                        {
                            if (baAnswer[System.Convert.ToByte((x - 1).ToString() + "0")] == 0)
                            {
                                if (baAnswer[System.Convert.ToByte((x - 2).ToString() + "0")] == 0)
                                {
                                    if (baAnswer[System.Convert.ToByte((x - 3).ToString() + "0")] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte((x - 4).ToString() + "0")] == 255)
                                        {
                                            MarkAnswer(System.Convert.ToByte((x - 4).ToString() + "0"));
                                            LstUnknow.Add(System.Convert.ToByte(x.ToString() + "0"));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (y == 9) //one line
                {
                    // Row 9 mirrors row 0: the diagonals are (x+1)8 and (x-1)8, and hits x9 up to
                    // x6 close at x5.
                    if (baAnswer[System.Convert.ToByte(x.ToString() + "9")] == 0)
                    {
                        if (baAnswer[System.Convert.ToByte((x + 1).ToString() + "8")] == 255)
                        {
                            MarkAnswer(System.Convert.ToByte((x + 1).ToString() + "8"));
                        }

                        if (baAnswer[System.Convert.ToByte((x - 1).ToString() + "8")] == 255)
                        {
                            MarkAnswer(System.Convert.ToByte((x - 1).ToString() + "8"));
                        }

                        if (baAnswer[System.Convert.ToByte(x.ToString() + "8")] == 0 && baAnswer[System.Convert.ToByte(x.ToString() + "7")] == 0 && baAnswer[System.Convert.ToByte(x.ToString() + "6")] == 0 && baAnswer[System.Convert.ToByte(x.ToString() + "5")] == 255)
                        {
                            MarkAnswer(System.Convert.ToByte(x.ToString() + "5"));
                            LstUnknow.Add(System.Convert.ToByte(x.ToString() + "9"));
                        }

                        if (x < 6)
                        {
                            if (baAnswer[System.Convert.ToByte((x + 1).ToString() + "9")] == 0)
                            {
                                if (baAnswer[System.Convert.ToByte((x + 2).ToString() + "9")] == 0)
                                {
                                    if (baAnswer[System.Convert.ToByte((x + 3).ToString() + "9")] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte((x + 4).ToString() + "9")] == 255)
                                        {
                                            MarkAnswer(System.Convert.ToByte((x + 4).ToString() + "9"));
                                            LstUnknow.Add(System.Convert.ToByte(x.ToString() + "9"));
                                        }
                                    }
                                }
                            }
                        }

                        if (x > 3)
                        {
                            if (baAnswer[System.Convert.ToByte((x - 1).ToString() + "9")] == 0)
                            {
                                if (baAnswer[System.Convert.ToByte((x - 2).ToString() + "9")] == 0)
                                {
                                    if (baAnswer[System.Convert.ToByte((x - 3).ToString() + "9")] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte((x - 4).ToString() + "9")] == 255)
                                        {
                                            MarkAnswer(System.Convert.ToByte((x - 4).ToString() + "9"));
                                            LstUnknow.Add(System.Convert.ToByte(x.ToString() + "9"));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Interior hit: its four diagonals are marked first, for hit 35 the cells 44,
                    // 46, 24 and 26, and then the four line directions are tested under the same <
                    // 6 and > 3 bounds.
                    if (baAnswer[System.Convert.ToByte(x.ToString() + y.ToString())] == 0)
                    {
                        if (baAnswer[System.Convert.ToByte((x + 1).ToString() + (y - 1).ToString())] == 255)
                        {
                            MarkAnswer(System.Convert.ToByte((x + 1).ToString() + (y - 1).ToString()));
                        }

                        if (baAnswer[System.Convert.ToByte((x + 1).ToString() + (y + 1).ToString())] == 255)
                        {
                            MarkAnswer(System.Convert.ToByte((x + 1).ToString() + (y + 1).ToString()));
                        }

                        if (baAnswer[System.Convert.ToByte((x - 1).ToString() + (y - 1).ToString())] == 255)
                        {
                            MarkAnswer(System.Convert.ToByte((x - 1).ToString() + (y - 1).ToString()));
                        }

                        if (baAnswer[System.Convert.ToByte((x - 1).ToString() + (y + 1).ToString())] == 255)
                        {
                            MarkAnswer(System.Convert.ToByte((x - 1).ToString() + (y + 1).ToString()));
                        }
                        
                        if (y < 6)
                        {
                            if (baAnswer[System.Convert.ToByte(x.ToString() + (y + 1).ToString())] == 0)
                            {
                                if (baAnswer[System.Convert.ToByte(x.ToString() + (y + 2).ToString())] == 0)
                                {
                                    if (baAnswer[System.Convert.ToByte(x.ToString() + (y + 3).ToString())] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte(x.ToString() + (y + 4).ToString())] == 255)
                                        {
                                            MarkAnswer(System.Convert.ToByte(x.ToString() + (y + 4).ToString()));
                                            LstUnknow.Add(System.Convert.ToByte(x.ToString() + y.ToString()));
                                        }
                                    }
                                }
                            }
                        }

                        if (y > 3)
                        {
                            if (baAnswer[System.Convert.ToByte(x.ToString() + (y - 1).ToString())] == 0)
                            {
                                if (baAnswer[System.Convert.ToByte(x.ToString() + (y - 2).ToString())] == 0)
                                {
                                    if (baAnswer[System.Convert.ToByte(x.ToString() + (y - 3).ToString())] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte(x.ToString() + (y - 4).ToString())] == 255)
                                        {
                                            MarkAnswer(System.Convert.ToByte(x.ToString() + (y - 4).ToString()));
                                            LstUnknow.Add(System.Convert.ToByte(x.ToString() + y.ToString()));
                                        }
                                    }
                                }
                            }
                        }

                        // Horizontal lines: hits 15, 25, 35 and 45 mark 55 from 15 because x = 1 <
                        // 6, and 05 from 45 because x = 4 > 3.
                        if (x < 6)
                        {
                            if (baAnswer[System.Convert.ToByte((x + 1).ToString() + y.ToString())] == 0)
                            {
                                if (baAnswer[System.Convert.ToByte((x + 2).ToString() + y.ToString())] == 0)
                                {
                                    if (baAnswer[System.Convert.ToByte((x + 3).ToString() + y.ToString())] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte((x + 4).ToString() + y.ToString())] == 255)
                                        {
                                            MarkAnswer(System.Convert.ToByte((x + 4).ToString() + y.ToString()));
                                            LstUnknow.Add(System.Convert.ToByte(x.ToString() + y.ToString()));
                                        }
                                    }
                                }
                            }
                        }

                        if (x > 3)
                        {
                            if (baAnswer[System.Convert.ToByte((x - 1).ToString() + y.ToString())] == 0)
                            {
                                if (baAnswer[System.Convert.ToByte((x - 2).ToString() + y.ToString())] == 0)
                                {
                                    if (baAnswer[System.Convert.ToByte((x - 3).ToString() + y.ToString())] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte((x - 4).ToString() + y.ToString())] == 255)
                                        {
                                            MarkAnswer(System.Convert.ToByte((x - 4).ToString() + y.ToString()));
                                            LstUnknow.Add(System.Convert.ToByte(x.ToString() + y.ToString()));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // The second pass runs only when the first recorded exactly one hit. For every other hit
        // followed by three more hits in a line, it passes the third of those to MarkAnswer and
        // records the starting hit in LstUnknow2. The bounds y < 7, y > 2, x < 7 and x > 2 keep
        // the third step on the board.
        if (LstUnknow.Count == 1)
        {
            List<byte> LstUnknow2 = new List<byte>();
            for (int v = 0; v < baAnswer.Length; v++)
            {
                if (baAnswer[v] != 255)
                {
                    string ss = System.Convert.ToString(v).PadLeft(2, '0');
                    int x = System.Convert.ToInt32(ss.Substring(0, 1));
                    int y = System.Convert.ToInt32(ss.Substring(1, 1));
                    if (x == 0 && y == 0)
                    {
                        if (baAnswer[0] == 0)
                        {
                            // Corner 00: lines through 10, 20, 30 or through 01, 02, 03; either
                            // one records 0, unless 0 is the hit already in LstUnknow.
                            if (baAnswer[10] == 0 && baAnswer[20] == 0 && baAnswer[30] == 0)
                            {
                                if (LstUnknow[0] != 0)
                                {
                                    MarkAnswer(30);
                                    LstUnknow2.Add(0);
                                }
                            }

                            if (baAnswer[1] == 0 && baAnswer[2] == 0 && baAnswer[3] == 0)
                            {
                                if (LstUnknow[0] != 0)
                                {
                                    MarkAnswer(3);
                                    LstUnknow2.Add(0);
                                }
                            }
                        }
                    }
                    else if (x == 0 && y == 9)
                    {
                        if (baAnswer[9] == 0)
                        {
                            if (baAnswer[19] == 0 && baAnswer[29] == 0 && baAnswer[39] == 0)
                            {
                                if (LstUnknow[0] != 9)
                                {
                                    MarkAnswer(39);
                                    LstUnknow2.Add(9);
                                }
                            }

                            if (baAnswer[8] == 0 && baAnswer[7] == 0 && baAnswer[6] == 0)
                            {
                                if (LstUnknow[0] != 9)
                                {
                                    MarkAnswer(6);
                                    LstUnknow2.Add(9);
                                }
                            }
                        }
                    }
                    else if (x == 9 && y == 0)
                    {
                        if (baAnswer[90] == 0)
                        {
                            if (baAnswer[80] == 0 && baAnswer[70] == 0 && baAnswer[60] == 0)
                            {
                                if (LstUnknow[0] != 90)
                                {
                                    MarkAnswer(60);
                                    LstUnknow2.Add(90);
                                }
                            }

                            if (baAnswer[91] == 0 && baAnswer[92] == 0 && baAnswer[93] == 0)
                            {
                                if (LstUnknow[0] != 90)
                                {
                                    MarkAnswer(93);
                                    LstUnknow2.Add(90);
                                }
                            }
                        }
                    }
                    else if (x == 9 && y == 9)
                    {
                        if (baAnswer[99] == 0)
                        {
                            if (baAnswer[89] == 0 && baAnswer[79] == 0 && baAnswer[69] == 0)
                            {
                                if (LstUnknow[0] != 99)
                                {
                                    MarkAnswer(69);
                                    LstUnknow2.Add(99);
                                }
                            }

                            if (baAnswer[98] == 0 && baAnswer[97] == 0 && baAnswer[96] == 0)
                            {
                                if (LstUnknow[0] != 99)
                                {
                                    MarkAnswer(96);
                                    LstUnknow2.Add(99);
                                }
                            }
                        }
                    }
                    else if (x == 0)
                    {
                        // Column 0: the line across is 1y, 2y, 3y; along the column y < 7 allows
                        // 0(y+1) to 0(y+3) and y > 2 the reverse, so for y = 2 only 03, 04 and 05
                        // are tested.
                        if (baAnswer[System.Convert.ToByte("0" + y.ToString())] == 0)
                        {
                            if (baAnswer[System.Convert.ToByte("1" + y.ToString())] == 0 && baAnswer[System.Convert.ToByte("2" + y.ToString())] == 0 && baAnswer[System.Convert.ToByte("3" + y.ToString())] == 0)
                            {
                                if (LstUnknow[0] != System.Convert.ToByte("0" + y.ToString()))
                                {
                                    MarkAnswer(System.Convert.ToByte("3" + y.ToString()));
                                    LstUnknow2.Add(System.Convert.ToByte("0" + y.ToString()));
                                }
                            }

                            if (y < 7)
                            {
                                if (baAnswer[System.Convert.ToByte("0" + (y + 1).ToString())] == 0)
                                {
                                    if (baAnswer[System.Convert.ToByte("0" + (y + 2).ToString())] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte("0" + (y + 3).ToString())] == 0)
                                        {
                                            if (LstUnknow[0] != System.Convert.ToByte("0" + y.ToString()))
                                            {
                                                MarkAnswer(System.Convert.ToByte("0" + (y + 3).ToString()));
                                                LstUnknow2.Add(System.Convert.ToByte("0" + y.ToString()));
                                            }
                                        }
                                    }
                                }
                            }

                            if (y > 2)
                            {
                                if (baAnswer[System.Convert.ToByte("0" + (y - 1).ToString())] == 0)
                                {
                                    if (baAnswer[System.Convert.ToByte("0" + (y - 2).ToString())] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte("0" + (y - 3).ToString())] == 0)
                                        {
                                            if (LstUnknow[0] != System.Convert.ToByte("0" + y.ToString()))
                                            {
                                                MarkAnswer(System.Convert.ToByte("0" + (y - 3).ToString()));
                                                LstUnknow2.Add(System.Convert.ToByte("0" + y.ToString()));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (x == 9)
                    {
                        if (baAnswer[System.Convert.ToByte("9" + y.ToString())] == 0)
                        {
                            if (baAnswer[System.Convert.ToByte("8" + y.ToString())] == 0 && baAnswer[System.Convert.ToByte("7" + y.ToString())] == 0 && baAnswer[System.Convert.ToByte("6" + y.ToString())] == 0)
                            {
                                if (LstUnknow[0] != System.Convert.ToByte("9" + y.ToString()))
                                {
                                    MarkAnswer(System.Convert.ToByte("6" + y.ToString()));
                                    LstUnknow2.Add(System.Convert.ToByte("9" + y.ToString()));
                                }
                            }

                            if (y < 7)
                            {
                                if (baAnswer[System.Convert.ToByte("9" + (y + 1).ToString())] == 0)
                                {
                                    if (baAnswer[System.Convert.ToByte("9" + (y + 2).ToString())] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte("9" + (y + 3).ToString())] == 0)
                                        {
                                            if (LstUnknow[0] != System.Convert.ToByte("9" + y.ToString()))
                                            {
                                                MarkAnswer(System.Convert.ToByte("9" + (y + 3).ToString()));
                                                LstUnknow2.Add(System.Convert.ToByte("9" + y.ToString()));
                                            }
                                        }
                                    }
                                }
                            }

                            if (y > 2)
                            {
                                if (baAnswer[System.Convert.ToByte("9" + (y - 1).ToString())] == 0)
                                {
                                    if (baAnswer[System.Convert.ToByte("9" + (y - 2).ToString())] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte("9" + (y - 3).ToString())] == 0)
                                        {
                                            if (LstUnknow[0] != System.Convert.ToByte("9" + y.ToString()))
                                            {
                                                MarkAnswer(System.Convert.ToByte("9" + (y - 3).ToString()));
                                                LstUnknow2.Add(System.Convert.ToByte("9" + y.ToString()));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (y == 0)
                    {
                        // Row 0 mirrors column 0 with the axes swapped: the line down is x1, x2,
                        // x3, and along the row x < 7 and x > 2 decide which directions are
                        // tested.
                        if (baAnswer[System.Convert.ToByte(x.ToString() + "0")] == 0)
                        {
                            if (baAnswer[System.Convert.ToByte(x.ToString() + "1")] == 0 && baAnswer[System.Convert.ToByte(x.ToString() + "2")] == 0 && baAnswer[System.Convert.ToByte(x.ToString() + "3")] == 0)
                            {
                                if (LstUnknow[0] != System.Convert.ToByte(x.ToString() + "0"))
                                {
                                    MarkAnswer(System.Convert.ToByte(x.ToString() + "3"));
                                    LstUnknow2.Add(System.Convert.ToByte(x.ToString() + "0"));
                                }
                            }

                            if (x < 7)
                            {
                                if (baAnswer[System.Convert.ToByte((x + 1).ToString() + "0")] == 0)
                                {
                                    if (baAnswer[System.Convert.ToByte((x + 2).ToString() + "0")] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte((x + 3).ToString() + "0")] == 0)
                                        {
                                            if (LstUnknow[0] != System.Convert.ToByte(x.ToString() + "0"))
                                            {
                                                MarkAnswer(System.Convert.ToByte((x + 3).ToString() + "0"));
                                                LstUnknow2.Add(System.Convert.ToByte(x.ToString() + "0"));
                                            }
                                        }
                                    }
                                }
                            }

                            if (x > 2)
                            {
                                if (baAnswer[System.Convert.ToByte((x - 1).ToString() + "0")] == 0)
                                {
                                    if (baAnswer[System.Convert.ToByte((x - 2).ToString() + "0")] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte((x - 3).ToString() + "0")] == 0)
                                        {
                                            if (LstUnknow[0] != System.Convert.ToByte(x.ToString() + "0"))
                                            {
                                                MarkAnswer(System.Convert.ToByte((x - 3).ToString() + "0"));
                                                LstUnknow2.Add(System.Convert.ToByte(x.ToString() + "0"));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (y == 9)
                    {
                        if (baAnswer[System.Convert.ToByte(x.ToString() + "9")] == 0)
                        {
                            if (baAnswer[System.Convert.ToByte(x.ToString() + "8")] == 0 && baAnswer[System.Convert.ToByte(x.ToString() + "7")] == 0 && baAnswer[System.Convert.ToByte(x.ToString() + "6")] == 0)
                            {
                                if (LstUnknow[0] != System.Convert.ToByte(x.ToString() + "9"))
                                {
                                    MarkAnswer(System.Convert.ToByte(x.ToString() + "6"));
                                    LstUnknow2.Add(System.Convert.ToByte(x.ToString() + "9"));
                                }
                            }

                            if (x < 7)
                            {
                                if (baAnswer[System.Convert.ToByte((x + 1).ToString() + "9")] == 0)
                                {
                                    if (baAnswer[System.Convert.ToByte((x + 2).ToString() + "9")] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte((x + 3).ToString() + "9")] == 0)
                                        {
                                            if (LstUnknow[0] != System.Convert.ToByte(x.ToString() + "9"))
                                            {
                                                MarkAnswer(System.Convert.ToByte((x + 3).ToString() + "9"));
                                                LstUnknow2.Add(System.Convert.ToByte(x.ToString() + "9"));
                                            }
                                        }
                                    }
                                }
                            }

                            if (x > 2)
                            {
                                if (baAnswer[System.Convert.ToByte((x - 1).ToString() + "9")] == 0)
                                {
                                    if (baAnswer[System.Convert.ToByte((x - 2).ToString() + "9")] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte((x - 3).ToString() + "9")] == 0)
                                        {
                                            if (LstUnknow[0] != System.Convert.ToByte(x.ToString() + "9"))
                                            {
                                                MarkAnswer(System.Convert.ToByte((x - 3).ToString() + "9"));
                                                LstUnknow2.Add(System.Convert.ToByte(x.ToString() + "9"));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Interior hit: all four directions under the < 7 and > 2 bounds; for hit
                        // 44 the lines are 45 to 47, 43 to 41, 54 to 74 and 34 to 14.
                        if (baAnswer[System.Convert.ToByte(x.ToString() + y.ToString())] == 0)
                        {
                            if (y < 7)
                            {
                                if (baAnswer[System.Convert.ToByte(x.ToString() + (y + 1).ToString())] == 0)
                                {
                                    if (baAnswer[System.Convert.ToByte(x.ToString() + (y + 2).ToString())] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte(x.ToString() + (y + 3).ToString())] == 0)
                                        {
                                            if (LstUnknow[0] != System.Convert.ToByte(x.ToString() + y.ToString()))
                                            {
                                                MarkAnswer(System.Convert.ToByte(x.ToString() + (y + 3).ToString()));
                                                LstUnknow2.Add(System.Convert.ToByte(x.ToString() + y.ToString()));
                                            }
                                        }
                                    }
                                }
                            }

                            if (y > 2)
                            {
                                if (baAnswer[System.Convert.ToByte(x.ToString() + (y - 1).ToString())] == 0)
                                {
                                    if (baAnswer[System.Convert.ToByte(x.ToString() + (y - 2).ToString())] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte(x.ToString() + (y - 3).ToString())] == 0)
                                        {
                                            if (LstUnknow[0] != System.Convert.ToByte(x.ToString() + y.ToString()))
                                            {
                                                MarkAnswer(System.Convert.ToByte(x.ToString() + (y - 3).ToString()));
                                                LstUnknow2.Add(System.Convert.ToByte(x.ToString() + y.ToString()));
                                            }
                                        }
                                    }
                                }
                            }

                            if (x < 7)
                            {
                                if (baAnswer[System.Convert.ToByte((x + 1).ToString() + y.ToString())] == 0)
                                {
                                    if (baAnswer[System.Convert.ToByte((x + 2).ToString() + y.ToString())] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte((x + 3).ToString() + y.ToString())] == 0)
                                        {
                                            if (LstUnknow[0] != System.Convert.ToByte(x.ToString() + y.ToString()))
                                            {
                                                MarkAnswer(System.Convert.ToByte((x + 3).ToString() + y.ToString()));
                                                LstUnknow2.Add(System.Convert.ToByte(x.ToString() + y.ToString()));
                                            }
                                        }
                                    }
                                }
                            }

                            if (x > 2)
                            {
                                if (baAnswer[System.Convert.ToByte((x - 1).ToString() + y.ToString())] == 0)
                                {
                                    if (baAnswer[System.Convert.ToByte((x - 2).ToString() + y.ToString())] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte((x - 3).ToString() + y.ToString())] == 0)
                                        {
                                            if (LstUnknow[0] != System.Convert.ToByte(x.ToString() + y.ToString()))
                                            {
                                                MarkAnswer(System.Convert.ToByte((x - 3).ToString() + y.ToString()));
                                                LstUnknow2.Add(System.Convert.ToByte(x.ToString() + y.ToString()));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The third pass runs only when the second recorded exactly two hits. It repeats the
            // scan with lines of two further hits, bounded by < 8 and > 1, skips any hit already
            // in LstUnknow or LstUnknow2, and records into LstUnknow3.
            if (LstUnknow2.Count == 2)
            {
                List<byte> LstUnknow3 = new List<byte>();
                for (int v = 0; v < baAnswer.Length; v++)
                {
                    if (baAnswer[v] != 255)
                    {
                        string ss = System.Convert.ToString(v).PadLeft(2, '0');
                        int x = System.Convert.ToInt32(ss.Substring(0, 1));
                        int y = System.Convert.ToInt32(ss.Substring(1, 1));
                        if (x == 0 && y == 0)
                        {
                            if (baAnswer[0] == 0)
                            {
                                // Corner 00 counts here with 10 and 20 hit, or with 01 and 02 hit.
                                if (baAnswer[10] == 0 && baAnswer[20] == 0)
                                {
                                    if (LstUnknow[0] != 0 && LstUnknow2[0] != 0 && LstUnknow2[1] != 0)
                                    {
                                        MarkAnswer(20);
                                        LstUnknow3.Add(0);
                                    }
                                }

                                if (baAnswer[1] == 0 && baAnswer[2] == 0)
                                {
                                    if (LstUnknow[0] != 0 && LstUnknow2[0] != 0 && LstUnknow2[1] != 0)
                                    {
                                        MarkAnswer(2);
                                        LstUnknow3.Add(0);
                                    }
                                }
                            }
                        }
                        else if (x == 0 && y == 9)
                        {
                            if (baAnswer[9] == 0)
                            {
                                if (baAnswer[19] == 0 && baAnswer[29] == 0)
                                {
                                    if (LstUnknow[0] != 9 && LstUnknow2[0] != 9 && LstUnknow2[1] != 9)
                                    {
                                        MarkAnswer(29);
                                        LstUnknow3.Add(9);
                                    }
                                }

                                if (baAnswer[8] == 0 && baAnswer[7] == 0)
                                {
                                    if (LstUnknow[0] != 9 && LstUnknow2[0] != 9 && LstUnknow2[1] != 9)
                                    {
                                        MarkAnswer(7);
                                        LstUnknow3.Add(9);
                                    }
                                }
                            }
                        }
                        else if (x == 9 && y == 0)
                        {
                            if (baAnswer[90] == 0)
                            {
                                if (baAnswer[80] == 0 && baAnswer[70] == 0)
                                {
                                    if (LstUnknow[0] != 90 && LstUnknow2[0] != 90 && LstUnknow2[1] != 90)
                                    {
                                        MarkAnswer(70);
                                        LstUnknow3.Add(90);
                                    }
                                }

                                if (baAnswer[91] == 0 && baAnswer[92] == 0)
                                {
                                    if (LstUnknow[0] != 90 && LstUnknow2[0] != 90 && LstUnknow2[1] != 90)
                                    {
                                        MarkAnswer(92);
                                        LstUnknow3.Add(90);
                                    }
                                }
                            }
                        }
                        else if (x == 9 && y == 9)
                        {
                            if (baAnswer[99] == 0)
                            {
                                if (baAnswer[89] == 0 && baAnswer[79] == 0)
                                {
                                    if (LstUnknow[0] != 99 && LstUnknow2[0] != 99 && LstUnknow2[1] != 99)
                                    {
                                        MarkAnswer(79);
                                        LstUnknow3.Add(99);
                                    }
                                }

                                if (baAnswer[98] == 0 && baAnswer[97] == 0)
                                {
                                    if (LstUnknow[0] != 99 && LstUnknow2[0] != 99 && LstUnknow2[1] != 99)
                                    {
                                        MarkAnswer(97);
                                        LstUnknow3.Add(99);
                                    }
                                }
                            }
                        }
                        else if (x == 0)
                        {
                            if (baAnswer[System.Convert.ToByte("0" + y.ToString())] == 0)
                            {
                                if (baAnswer[System.Convert.ToByte("1" + y.ToString())] == 0 && baAnswer[System.Convert.ToByte("2" + y.ToString())] == 0)
                                {
                                    if (LstUnknow[0] != System.Convert.ToByte("0" + y.ToString()) && LstUnknow2[0] != System.Convert.ToByte("0" + y.ToString()) && LstUnknow2[1] != System.Convert.ToByte("0" + y.ToString()))
                                    {
                                        MarkAnswer(System.Convert.ToByte("2" + y.ToString()));
                                        LstUnknow3.Add(System.Convert.ToByte("0" + y.ToString()));
                                    }
                                }

                                if (y < 8)
                                {
                                    if (baAnswer[System.Convert.ToByte("0" + (y + 1).ToString())] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte("0" + (y + 2).ToString())] == 0)
                                        {
                                            if (LstUnknow[0] != System.Convert.ToByte("0" + y.ToString()) && LstUnknow2[0] != System.Convert.ToByte("0" + y.ToString()) && LstUnknow2[1] != System.Convert.ToByte("0" + y.ToString()))
                                            {
                                                MarkAnswer(System.Convert.ToByte("0" + (y + 2).ToString()));
                                                LstUnknow3.Add(System.Convert.ToByte("0" + y.ToString()));
                                            }
                                        }
                                    }
                                }

                                if (y > 1)
                                {
                                    if (baAnswer[System.Convert.ToByte("0" + (y - 1).ToString())] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte("0" + (y - 2).ToString())] == 0)
                                        {
                                            if (LstUnknow[0] != System.Convert.ToByte("0" + y.ToString()) && LstUnknow2[0] != System.Convert.ToByte("0" + y.ToString()) && LstUnknow2[1] != System.Convert.ToByte("0" + y.ToString()))
                                            {
                                                MarkAnswer(System.Convert.ToByte("0" + (y - 2).ToString()));
                                                LstUnknow3.Add(System.Convert.ToByte("0" + y.ToString()));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (x == 9)
                        {
                            if (baAnswer[System.Convert.ToByte("9" + y.ToString())] == 0)
                            {
                                if (baAnswer[System.Convert.ToByte("8" + y.ToString())] == 0 && baAnswer[System.Convert.ToByte("7" + y.ToString())] == 0)
                                {
                                    if (LstUnknow[0] != System.Convert.ToByte("9" + y.ToString()) && LstUnknow2[0] != System.Convert.ToByte("9" + y.ToString()) && LstUnknow2[1] != System.Convert.ToByte("9" + y.ToString()))
                                    {
                                        MarkAnswer(System.Convert.ToByte("7" + y.ToString()));
                                        LstUnknow3.Add(System.Convert.ToByte("9" + y.ToString()));
                                    }
                                }

                                if (y < 8)
                                {
                                    if (baAnswer[System.Convert.ToByte("9" + (y + 1).ToString())] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte("9" + (y + 2).ToString())] == 0)
                                        {
                                            if (LstUnknow[0] != System.Convert.ToByte("9" + y.ToString()) && LstUnknow2[0] != System.Convert.ToByte("9" + y.ToString()) && LstUnknow2[1] != System.Convert.ToByte("9" + y.ToString()))
                                            {
                                                MarkAnswer(System.Convert.ToByte("9" + (y + 2).ToString()));
                                                LstUnknow3.Add(System.Convert.ToByte("9" + y.ToString()));
                                            }
                                        }
                                    }
                                }

                                if (y > 1)
                                {
                                    if (baAnswer[System.Convert.ToByte("9" + (y - 1).ToString())] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte("9" + (y - 2).ToString())] == 0)
                                        {
                                            if (LstUnknow[0] != System.Convert.ToByte("9" + y.ToString()) && LstUnknow2[0] != System.Convert.ToByte("9" + y.ToString()) && LstUnknow2[1] != System.Convert.ToByte("9" + y.ToString()))
                                            {
                                                MarkAnswer(System.Convert.ToByte("9" + (y - 2).ToString()));
                                                LstUnknow3.Add(System.Convert.ToByte("9" + y.ToString()));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (y == 0)
                        {
                            if (baAnswer[System.Convert.ToByte(x.ToString() + "0")] == 0)
                            {
                                if (baAnswer[System.Convert.ToByte(x.ToString() + "1")] == 0 && baAnswer[System.Convert.ToByte(x.ToString() + "2")] == 0)
                                {
                                    if (LstUnknow[0] != System.Convert.ToByte(x.ToString() + "0") && LstUnknow2[0] != System.Convert.ToByte(x.ToString() + "0") && LstUnknow2[1] != System.Convert.ToByte(x.ToString() + "0"))
                                    {
                                        MarkAnswer(System.Convert.ToByte(x.ToString() + "2"));
                                        LstUnknow3.Add(System.Convert.ToByte(x.ToString() + "0"));
                                    }
                                }

                                if (x < 8)
                                {
                                    if (baAnswer[System.Convert.ToByte((x + 1).ToString() + "0")] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte((x + 2).ToString() + "0")] == 0)
                                        {
                                            if (LstUnknow[0] != System.Convert.ToByte(x.ToString() + "0") && LstUnknow2[0] != System.Convert.ToByte(x.ToString() + "0") && LstUnknow2[1] != System.Convert.ToByte(x.ToString() + "0"))
                                            {
                                                MarkAnswer(System.Convert.ToByte((x + 2).ToString() + "0"));
                                                LstUnknow3.Add(System.Convert.ToByte(x.ToString() + "0"));
                                            }
                                        }
                                    }
                                }

                                if (x > 1)
                                {
                                    if (baAnswer[System.Convert.ToByte((x - 1).ToString() + "0")] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte((x - 2).ToString() + "0")] == 0)
                                        {
                                            if (LstUnknow[0] != System.Convert.ToByte(x.ToString() + "0") && LstUnknow2[0] != System.Convert.ToByte(x.ToString() + "0") && LstUnknow2[1] != System.Convert.ToByte(x.ToString() + "0"))
                                            {
                                                MarkAnswer(System.Convert.ToByte((x - 2).ToString() + "0"));
                                                LstUnknow3.Add(System.Convert.ToByte(x.ToString() + "0"));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (y == 9)
                        {
                            if (baAnswer[System.Convert.ToByte(x.ToString() + "9")] == 0)
                            {
                                if (baAnswer[System.Convert.ToByte(x.ToString() + "8")] == 0 && baAnswer[System.Convert.ToByte(x.ToString() + "7")] == 0)
                                {
                                    if (LstUnknow[0] != System.Convert.ToByte(x.ToString() + "9") && LstUnknow2[0] != System.Convert.ToByte(x.ToString() + "9") && LstUnknow2[1] != System.Convert.ToByte(x.ToString() + "9"))
                                    {
                                        MarkAnswer(System.Convert.ToByte(x.ToString() + "7"));
                                        LstUnknow3.Add(System.Convert.ToByte(x.ToString() + "9"));
                                    }
                                }

                                if (x < 8)
                                {
                                    if (baAnswer[System.Convert.ToByte((x + 1).ToString() + "9")] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte((x + 2).ToString() + "9")] == 0)
                                        {
                                            if (LstUnknow[0] != System.Convert.ToByte(x.ToString() + "9") && LstUnknow2[0] != System.Convert.ToByte(x.ToString() + "9") && LstUnknow2[1] != System.Convert.ToByte(x.ToString() + "9"))
                                            {
                                                MarkAnswer(System.Convert.ToByte((x + 2).ToString() + "9"));
                                                LstUnknow3.Add(System.Convert.ToByte(x.ToString() + "9"));
                                            }
                                        }
                                    }
                                }

                                if (x > 1)
                                {
                                    if (baAnswer[System.Convert.ToByte((x - 1).ToString() + "9")] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte((x - 2).ToString() + "9")] == 0)
                                        {
                                            if (LstUnknow[0] != System.Convert.ToByte(x.ToString() + "9") && LstUnknow2[0] != System.Convert.ToByte(x.ToString() + "9") && LstUnknow2[1] != System.Convert.ToByte(x.ToString() + "9"))
                                            {
                                                MarkAnswer(System.Convert.ToByte((x - 2).ToString() + "9"));
                                                LstUnknow3.Add(System.Convert.ToByte(x.ToString() + "9"));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (baAnswer[System.Convert.ToByte(x.ToString() + y.ToString())] == 0)
                            {
                                // Interior hit: for hit 81 the tests are 82, 83 downward and 71,
                                // 61 to the left, since y > 1 and x < 8 both fail.
                                if (y < 8)
                                {
                                    if (baAnswer[System.Convert.ToByte(x.ToString() + (y + 1).ToString())] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte(x.ToString() + (y + 2).ToString())] == 0)
                                        {
                                            if (LstUnknow[0] != System.Convert.ToByte(x.ToString() + y.ToString()) && LstUnknow2[0] != System.Convert.ToByte(x.ToString() + y.ToString()) && LstUnknow2[1] != System.Convert.ToByte(x.ToString() + y.ToString()))
                                            {
                                                MarkAnswer(System.Convert.ToByte(x.ToString() + (y + 2).ToString()));
                                                LstUnknow3.Add(System.Convert.ToByte(x.ToString() + y.ToString()));
                                            }
                                        }
                                    }
                                }

                                if (y > 1)
                                {
                                    if (baAnswer[System.Convert.ToByte(x.ToString() + (y - 1).ToString())] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte(x.ToString() + (y - 2).ToString())] == 0)
                                        {
                                            if (LstUnknow[0] != System.Convert.ToByte(x.ToString() + y.ToString()) && LstUnknow2[0] != System.Convert.ToByte(x.ToString() + y.ToString()) && LstUnknow2[1] != System.Convert.ToByte(x.ToString() + y.ToString()))
                                            {
                                                MarkAnswer(System.Convert.ToByte(x.ToString() + (y - 2).ToString()));
                                                LstUnknow3.Add(System.Convert.ToByte(x.ToString() + y.ToString()));
                                            }
                                        }
                                    }
                                }

                                if (x < 8)
                                {
                                    if (baAnswer[System.Convert.ToByte((x + 1).ToString() + y.ToString())] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte((x + 2).ToString() + y.ToString())] == 0)
                                        {
                                            if (LstUnknow[0] != System.Convert.ToByte(x.ToString() + y.ToString()) && LstUnknow2[0] != System.Convert.ToByte(x.ToString() + y.ToString()) && LstUnknow2[1] != System.Convert.ToByte(x.ToString() + y.ToString()))
                                            {
                                                MarkAnswer(System.Convert.ToByte((x + 2).ToString() + y.ToString()));
                                                LstUnknow3.Add(System.Convert.ToByte(x.ToString() + y.ToString()));
                                            }
                                        }
                                    }
                                }

                                if (x > 1)
                                {
                                    if (baAnswer[System.Convert.ToByte((x - 1).ToString() + y.ToString())] == 0)
                                    {
                                        if (baAnswer[System.Convert.ToByte((x - 2).ToString() + y.ToString())] == 0)
                                        {
                                            if (LstUnknow[0] != System.Convert.ToByte(x.ToString() + y.ToString()) && LstUnknow2[0] != System.Convert.ToByte(x.ToString() + y.ToString()) && LstUnknow2[1] != System.Convert.ToByte(x.ToString() + y.ToString()))
                                            {
                                                MarkAnswer(System.Convert.ToByte((x - 2).ToString() + y.ToString()));
                                                LstUnknow3.Add(System.Convert.ToByte(x.ToString() + y.ToString()));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The last pass runs only when the third recorded exactly three hits. Every hit
                // absent from all six recorded entries has its straight neighbours marked: two for
                // a corner, three on an edge and four inside, so hit 35 marks 36, 34, 45 and 25.
                if (LstUnknow3.Count == 3)
                {
                    for (int v1 = 0; v1 < baAnswer.Length; v1++)
                    {
                        if (baAnswer[v1] != 255)
                        {
                            string ss1 = System.Convert.ToString(v1).PadLeft(2, '0');
                            int x1 = System.Convert.ToInt32(ss1.Substring(0, 1));
                            int y1 = System.Convert.ToInt32(ss1.Substring(1, 1));
                            if (x1 == 0 && y1 == 0)
                            {
                                // Corner 00 marks its two straight neighbours, 10 and 01.
                                if (baAnswer[0] == 0 && LstUnknow[0] != 0 && LstUnknow2[0] != 0 && LstUnknow2[1] != 0 && LstUnknow3[0] != 0 && LstUnknow3[1] != 0 && LstUnknow3[2] != 0)
                                {
                                    MarkAnswer(10);
                                    MarkAnswer(1);
                                }
                            }
                            else if (x1 == 0 && y1 == 9)
                            {
                                if (baAnswer[9] == 0 && LstUnknow[0] != 9 && LstUnknow2[0] != 9 && LstUnknow2[1] != 9 && LstUnknow3[0] != 9 && LstUnknow3[1] != 9 && LstUnknow3[2] != 9)
                                {
                                    MarkAnswer(19);
                                    MarkAnswer(8);
                                }
                            }
                            else if (x1 == 9 && y1 == 0)
                            {
                                if (baAnswer[90] == 0 && LstUnknow[0] != 90 && LstUnknow2[0] != 90 && LstUnknow2[1] != 90 && LstUnknow3[0] != 90 && LstUnknow3[1] != 90 && LstUnknow3[2] != 90)
                                {
                                    MarkAnswer(80);
                                    MarkAnswer(91);
                                }
                            }
                            else if (x1 == 9 && y1 == 9)
                            {
                                if (baAnswer[99] == 0 && LstUnknow[0] != 99 && LstUnknow2[0] != 99 && LstUnknow2[1] != 99 && LstUnknow3[0] != 99 && LstUnknow3[1] != 99 && LstUnknow3[2] != 99)
                                {
                                    MarkAnswer(89);
                                    MarkAnswer(98);
                                }
                            }
                            else if (x1 == 0)
                            {
                                if (baAnswer[System.Convert.ToByte("0" + y1.ToString())] == 0 && LstUnknow[0] != System.Convert.ToByte("0" + y1.ToString()) && LstUnknow2[0] != System.Convert.ToByte("0" + y1.ToString()) && LstUnknow2[1] != System.Convert.ToByte("0" + y1.ToString()) && LstUnknow3[0] != System.Convert.ToByte("0" + y1.ToString()) && LstUnknow3[1] != System.Convert.ToByte("0" + y1.ToString()) && LstUnknow3[2] != System.Convert.ToByte("0" + y1.ToString()))
                                {
                                    // A column 0 hit marks the cell across and the cells above and
                                    // below it; hit 04 marks 14, 05 and 03.
                                    MarkAnswer(System.Convert.ToByte("1" + y1.ToString()));
                                    MarkAnswer(System.Convert.ToByte("0" + (y1 + 1).ToString()));
                                    MarkAnswer(System.Convert.ToByte("0" + (y1 - 1).ToString()));
                                }
                            }
                            else if (x1 == 9)
                            {
                                if (baAnswer[System.Convert.ToByte("9" + y1.ToString())] == 0 && LstUnknow[0] != System.Convert.ToByte("9" + y1.ToString()) && LstUnknow2[0] != System.Convert.ToByte("9" + y1.ToString()) && LstUnknow2[1] != System.Convert.ToByte("9" + y1.ToString()) && LstUnknow3[0] != System.Convert.ToByte("9" + y1.ToString()) && LstUnknow3[1] != System.Convert.ToByte("9" + y1.ToString()) && LstUnknow3[2] != System.Convert.ToByte("9" + y1.ToString()))
                                {
                                    MarkAnswer(System.Convert.ToByte("8" + y1.ToString()));
                                    MarkAnswer(System.Convert.ToByte("9" + (y1 + 1).ToString()));
                                    MarkAnswer(System.Convert.ToByte("9" + (y1 - 1).ToString()));
                                }
                            }
                            else if (y1 == 0)
                            {
                                if (baAnswer[System.Convert.ToByte(x1.ToString() + "0")] == 0 && LstUnknow[0] != System.Convert.ToByte(x1.ToString() + "0") && LstUnknow2[0] != System.Convert.ToByte(x1.ToString() + "0") && LstUnknow2[1] != System.Convert.ToByte(x1.ToString() + "0") && LstUnknow3[0] != System.Convert.ToByte(x1.ToString() + "0") && LstUnknow3[1] != System.Convert.ToByte(x1.ToString() + "0") && LstUnknow3[2] != System.Convert.ToByte(x1.ToString() + "0"))
                                {
                                    MarkAnswer(System.Convert.ToByte(x1.ToString() + "1"));
                                    MarkAnswer(System.Convert.ToByte((x1 + 1).ToString() + "0"));
                                    MarkAnswer(System.Convert.ToByte((x1 - 1).ToString() + "0"));
                                }
                            }
                            else if (y1 == 9)
                            {
                                if (baAnswer[System.Convert.ToByte(x1.ToString() + "9")] == 0 && LstUnknow[0] != System.Convert.ToByte(x1.ToString() + "9") && LstUnknow2[0] != System.Convert.ToByte(x1.ToString() + "9") && LstUnknow2[1] != System.Convert.ToByte(x1.ToString() + "9") && LstUnknow3[0] != System.Convert.ToByte(x1.ToString() + "9") && LstUnknow3[1] != System.Convert.ToByte(x1.ToString() + "9") && LstUnknow3[2] != System.Convert.ToByte(x1.ToString() + "9"))
                                {
                                    MarkAnswer(System.Convert.ToByte(x1.ToString() + "8"));
                                    MarkAnswer(System.Convert.ToByte((x1 + 1).ToString() + "9"));
                                    MarkAnswer(System.Convert.ToByte((x1 - 1).ToString() + "9"));
                                }
                            }
                            else
                            {
                                if (baAnswer[System.Convert.ToByte(x1.ToString() + y1.ToString())] == 0 && LstUnknow[0] != System.Convert.ToByte(x1.ToString() + y1.ToString()) && LstUnknow2[0] != System.Convert.ToByte(x1.ToString() + y1.ToString()) && LstUnknow2[1] != System.Convert.ToByte(x1.ToString() + y1.ToString()) && LstUnknow3[0] != System.Convert.ToByte(x1.ToString() + y1.ToString()) && LstUnknow3[1] != System.Convert.ToByte(x1.ToString() + y1.ToString()) && LstUnknow3[2] != System.Convert.ToByte(x1.ToString() + y1.ToString()))
                                {
                                    MarkAnswer(System.Convert.ToByte(x1.ToString() + (y1 + 1).ToString()));
                                    MarkAnswer(System.Convert.ToByte(x1.ToString() + (y1 - 1).ToString()));
                                    MarkAnswer(System.Convert.ToByte((x1 + 1).ToString() + y1.ToString()));
                                    MarkAnswer(System.Convert.ToByte((x1 - 1).ToString() + y1.ToString()));
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Marks an unknown cell as excluded (1). Hits (0), misses (2) and earlier marks stay as they
    /// are, so every pass may call this on any cell without erasing earlier results.
    /// </summary>
    private static void MarkAnswer(int i)
    {
        if (baAnswer[i] == 255)
        {
            baAnswer[i] = 1;
        }
    }

    /// <summary>
    /// Updates the queue of up to four cells Answer should try next: recommCoord, then Add1 to
    /// Add3, with 255 meaning an empty slot. It first counts the computer's hits as ships by size.
    /// After a miss it moves the queue forward one slot; after a hit, and only while the four, both
    /// threes and all three twos have not yet been seen, it fills the queue with the hit's free
    /// straight neighbours in the order -10, -1, +1, +10.
    /// </summary>
    private static void RecommCoord(int targetCoord)
    {
        // Snapshot of all 100 cells with their state and digits, used below to test whether a
        // neighbour is still unknown.
        GameCell CLstCoordAnswerRecomm = CreateCLstCoordAnswerRecomm();

        byte[] baLstTarget = CreateBAtargetLstCoordAnswerRecomm(CLstCoordAnswerRecomm);

        int i1 = 0;
        int i2 = 0;
        int i3 = 0;
        int i4 = 0;

        // Each hit index is tried in turn; CheckAnswerRecomm uses up the whole group starting
        // there and returns its size, or -1 for a hit already used, so every hit adds to at most
        // one counter. Hits [25, 35, 45, 70] give one three (25 to 45) and one single (70).
        for (int i = 0; i < baLstTarget.Length; i++)
        {
            int i0 = CheckAnswerRecomm(i, baLstTarget);

            if (i0 == 1)
            {
                i1++;
            }
            else if (i0 == 2)
            {
                i2++;
            }
            else if (i0 == 3)
            {
                i3++;
            }
            else if (i0 == 4)
            {
                i4++;
            }
        }

        // On a miss with a queued cell, the next entry moves up and Answer fires at recommCoord on
        // the following turn. With an empty queue nothing changes and Answer uses its other
        // choices.
        if (recommCoordAdd1 != 255 && targetCoord == -1)
        {
            recommCoord = recommCoordAdd1;
            recommCoordAdd1 = recommCoordAdd2;
            recommCoordAdd2 = recommCoordAdd3;
            recommCoordAdd3 = 255;
        }
        else if (targetCoord != -1)
        {
            // Neighbours are queued only while some larger ship is still uncounted. The byte casts
            // wrap below zero, so 5 - 10 = -5 becomes 251, and codes above 99 such as 95 + 10 =
            // 105 match no cell, so IsFreeCoordAnswerRecomm turns both kinds down.
            if (i4 < 1 || i3 < 2 || i2 < 3)
            {
                // The nested tests fill slots in order without gaps: the first free neighbour
                // becomes recommCoord and each later free one the next slot. For hit 45 with only
                // 35 and 46 free, recommCoord = 35 and Add1 = 46.
                if (IsFreeCoordAnswerRecomm((byte)(targetCoord - 10), CLstCoordAnswerRecomm))
                {
                    recommCoord = (byte)(targetCoord - 10);
                    if (IsFreeCoordAnswerRecomm((byte)(targetCoord - 1), CLstCoordAnswerRecomm))
                    {
                        recommCoordAdd1 = (byte)(targetCoord - 1);
                        if (IsFreeCoordAnswerRecomm((byte)(targetCoord + 1), CLstCoordAnswerRecomm))
                        {
                            recommCoordAdd2 = (byte)(targetCoord + 1);
                            if (IsFreeCoordAnswerRecomm((byte)(targetCoord + 10), CLstCoordAnswerRecomm))
                            {
                                recommCoordAdd3 = (byte)(targetCoord + 10);
                            }
                        }
                        else if (IsFreeCoordAnswerRecomm((byte)(targetCoord + 10), CLstCoordAnswerRecomm))
                        {
                            recommCoordAdd2 = (byte)(targetCoord + 10);
                        }
                    }
                    else if (IsFreeCoordAnswerRecomm((byte)(targetCoord + 1), CLstCoordAnswerRecomm))
                    {
                        recommCoordAdd1 = (byte)(targetCoord + 1);
                        if (IsFreeCoordAnswerRecomm((byte)(targetCoord + 10), CLstCoordAnswerRecomm))
                        {
                            recommCoordAdd2 = (byte)(targetCoord + 10);
                        }
                    }
                    else if (IsFreeCoordAnswerRecomm((byte)(targetCoord + 10), CLstCoordAnswerRecomm))
                    {
                        recommCoordAdd1 = (byte)(targetCoord + 10);
                    }
                }
                else if (IsFreeCoordAnswerRecomm((byte)(targetCoord - 1), CLstCoordAnswerRecomm))
                {
                    recommCoord = (byte)(targetCoord - 1);
                    if (IsFreeCoordAnswerRecomm((byte)(targetCoord + 1), CLstCoordAnswerRecomm))
                    {
                        recommCoordAdd1 = (byte)(targetCoord + 1);
                        if (IsFreeCoordAnswerRecomm((byte)(targetCoord + 10), CLstCoordAnswerRecomm))
                        {
                            recommCoordAdd2 = (byte)(targetCoord + 10);
                        }
                    }
                    else if (IsFreeCoordAnswerRecomm((byte)(targetCoord + 10), CLstCoordAnswerRecomm))
                    {
                        recommCoordAdd1 = (byte)(targetCoord + 10);
                    }
                }
                else if (IsFreeCoordAnswerRecomm((byte)(targetCoord + 1), CLstCoordAnswerRecomm))
                {
                    recommCoord = (byte)(targetCoord + 1);
                    if (IsFreeCoordAnswerRecomm((byte)(targetCoord + 10), CLstCoordAnswerRecomm))
                    {
                        recommCoordAdd1 = (byte)(targetCoord + 10);
                    }
                }
                else if (IsFreeCoordAnswerRecomm((byte)(targetCoord + 10), CLstCoordAnswerRecomm))
                {
                    recommCoord = (byte)(targetCoord + 10);
                }
            }
        }
    }

    /// <summary>
    /// Builds a new list of 100 entries, one per code in ascending order, each holding the baAnswer
    /// state in n and the digits x and y in k and l; code 7 is stored with x = 0 and y = 7.
    /// </summary>
    private static GameCell CreateCLstCoordAnswerRecomm()
    {
        GameCell t1 = new GameCell();

        for (int i = 0; i < baAnswer.Length; i++)
        {
            string ss = System.Convert.ToString(i).PadLeft(2, '0');
            int x = System.Convert.ToInt32(ss.Substring(0, 1));
            int y = System.Convert.ToInt32(ss.Substring(1, 1));
            t1.C = new GameCell
            {
                n = baAnswer[i],
                k = x,
                l = y,
            };
        }

        return t1;
    }

    /// <summary>
    /// True when the code b names a cell whose state is 255. The code is rebuilt from the stored
    /// digits, so x = 3 and y = 7 give "37" and 37, which means b must use the same 10·x + y
    /// coding.
    /// </summary>
    private static bool IsFreeCoordAnswerRecomm(byte b, GameCell CLstCoordAnswerRecomm)
    {
        foreach (GameCell C in CLstCoordAnswerRecomm.LstC)
        {
            if ((byte)(C.n) == 255)
            {
                if (b == System.Convert.ToByte((int)C.k + "" + (int)C.l))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Collects the codes of all hit cells (state 0) in ascending order, so each run of hits is met
    /// at its smallest code, its leftmost or topmost cell, before its other cells.
    /// </summary>
    private static byte[] CreateBAtargetLstCoordAnswerRecomm(GameCell CLstCoordAnswerRecomm)
    {
        List<byte> t1 = new List<byte>();

        foreach (GameCell C in CLstCoordAnswerRecomm.LstC)
        {
            if ((byte)(C.n) == 0)
            {
                t1.Add(System.Convert.ToByte(System.Convert.ToString((int)C.k) + System.Convert.ToString((int)C.l)));
            }
        }

        return t1.ToArray();
    }

    /// <summary>
    /// Measures the group of hits starting at ba[i]: it follows +10 steps (along x) first,
    /// otherwise +1 steps (along y), for up to three further hits. Each member found is set to 255
    /// in ba, and the length 1 to 4 is returned, or -1 when ba[i] was used up earlier. The length
    /// is capped by position: the last entry is always a single, the second last at most two, the
    /// third last at most three.
    /// </summary>
    private static int CheckAnswerRecomm(int i, byte[] ba)
    {
        if (ba[i] == 255)
        {
            return -1;
        }
        else if (i == ba.Length - 1)
        {
            ba[i] = 255;
            return 1;
        }
        else if (i == ba.Length - 2)
        {
            // With ba = [45, 55], at i = 0 the code 55 is present, so it is used up along with 45
            // and 2 is returned.
            if (IsCoordAnswerRecomm(System.Convert.ToByte(ba[i] + 10), ba))
            {
                MarkCoordAnswerRecomm(System.Convert.ToByte(ba[i] + 10), ba);
                ba[i] = 255;
                return 2;
            }
            else if (IsCoordAnswerRecomm(System.Convert.ToByte(ba[i] + 1), ba))
            {
                MarkCoordAnswerRecomm(System.Convert.ToByte(ba[i] + 1), ba);
                ba[i] = 255;
                return 2;
            }
            else
            {
                ba[i] = 255;
                return 1;
            }
        }
        else if (i == ba.Length - 3)
        {
            if (IsCoordAnswerRecomm(System.Convert.ToByte(ba[i] + 10), ba))
            {
                if (IsCoordAnswerRecomm(System.Convert.ToByte(ba[i] + 20), ba))
                {
                    MarkCoordAnswerRecomm(System.Convert.ToByte(ba[i] + 20), ba);
                    MarkCoordAnswerRecomm(System.Convert.ToByte(ba[i] + 10), ba);
                    ba[i] = 255;
                    return 3;
                }
                else
                {
                    MarkCoordAnswerRecomm(System.Convert.ToByte(ba[i] + 10), ba);
                    ba[i] = 255;
                    return 2;
                }
            }
            else if (IsCoordAnswerRecomm(System.Convert.ToByte(ba[i] + 1), ba))
            {
                if (IsCoordAnswerRecomm(System.Convert.ToByte(ba[i] + 2), ba))
                {
                    MarkCoordAnswerRecomm(System.Convert.ToByte(ba[i] + 2), ba);
                    MarkCoordAnswerRecomm(System.Convert.ToByte(ba[i] + 1), ba);
                    ba[i] = 255;
                    return 3;
                }
                else
                {
                    MarkCoordAnswerRecomm(System.Convert.ToByte(ba[i] + 1), ba);
                    ba[i] = 255;
                    return 2;
                }
            }
            else
            {
                ba[i] = 255;
                return 1;
            }
        }
        else
        {
            // With ba = [3, 4, 5, 6, 80], from 3 the code 13 is absent but 4, 5 and 6 are present,
            // so all four are used up and 4 is returned.
            if (IsCoordAnswerRecomm(System.Convert.ToByte(ba[i] + 10), ba))
            {
                if (IsCoordAnswerRecomm(System.Convert.ToByte(ba[i] + 20), ba))
                {
                    if (IsCoordAnswerRecomm(System.Convert.ToByte(ba[i] + 30), ba))
                    {
                        MarkCoordAnswerRecomm(System.Convert.ToByte(ba[i] + 30), ba);
                        MarkCoordAnswerRecomm(System.Convert.ToByte(ba[i] + 20), ba);
                        MarkCoordAnswerRecomm(System.Convert.ToByte(ba[i] + 10), ba);
                        ba[i] = 255;
                        return 4;
                    }
                    else
                    {
                        MarkCoordAnswerRecomm(System.Convert.ToByte(ba[i] + 20), ba);
                        MarkCoordAnswerRecomm(System.Convert.ToByte(ba[i] + 10), ba);
                        ba[i] = 255;
                        return 3;
                    }
                }
                else
                {
                    MarkCoordAnswerRecomm(System.Convert.ToByte(ba[i] + 10), ba);
                    ba[i] = 255;
                    return 2;
                }
            }
            else if (IsCoordAnswerRecomm(System.Convert.ToByte(ba[i] + 1), ba))
            {
                if (IsCoordAnswerRecomm(System.Convert.ToByte(ba[i] + 2), ba))
                {
                    if (IsCoordAnswerRecomm(System.Convert.ToByte(ba[i] + 3), ba))
                    {
                        MarkCoordAnswerRecomm(System.Convert.ToByte(ba[i] + 3), ba);
                        MarkCoordAnswerRecomm(System.Convert.ToByte(ba[i] + 2), ba);
                        MarkCoordAnswerRecomm(System.Convert.ToByte(ba[i] + 1), ba);
                        ba[i] = 255;
                        return 4;
                    }
                    else
                    {
                        MarkCoordAnswerRecomm(System.Convert.ToByte(ba[i] + 2), ba);
                        MarkCoordAnswerRecomm(System.Convert.ToByte(ba[i] + 1), ba);
                        ba[i] = 255;
                        return 3;
                    }
                }
                else
                {
                    MarkCoordAnswerRecomm(System.Convert.ToByte(ba[i] + 1), ba);
                    ba[i] = 255;
                    return 2;
                }
            }
            else
            {
                ba[i] = 255;
                return 1;
            }
        }
    }

    /// <summary>
    /// Linear search over the hit codes; used entries hold 255, while the codes searched are at
    /// most 99 + 30 = 129, so used entries never match.
    /// </summary>
    private static bool IsCoordAnswerRecomm(byte b, byte[] ba)
    {
        for (int i = 0; i < ba.Length; i++)
        {
            if (b == ba[i])
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Uses up only the first entry equal to b; each hit code appears once in the list, so that is
    /// the only one.
    /// </summary>
    private static void MarkCoordAnswerRecomm(byte b, byte[] ba)
    {
        for (int i = 0; i < ba.Length; i++)
        {
            if (b == ba[i])
            {
                ba[i] = 255;
                break;
            }
        }
    }

    /// <summary>
    /// Places a miss marker one unit nearer the camera than pos. It reuses the first pooled sprite
    /// not on a board, t not "1"; only when all are in use does it create a new one named sun plus
    /// iSun, so the pool grows to the largest number of misses shown at once.
    /// </summary>
    private static void SetHeapSun(Vector3 pos)
    {
        foreach (GameCell C in CHeapSun.LstC)
        {
            if (C.t != "1")
            {
                (C.k as GameObject).transform.position = new Vector3(pos.x, pos.y, pos.z - 1);
                C.t = "1";
                return;
            }
        }

        string text = "sun" + iSun.ToString();

        iSun++;

        CHeapSun.C = new GameCell
        {
            text = text,
            t = "1",
            k = GO.CreateSprite(text, Res.sun, new Vector3(pos.x, pos.y, pos.z - 1), new Vector3(1.2f, 1.2f, 1), false),
        };
    }

    /// <summary>
    /// Takes every miss marker off the boards by moving it to posHeap and setting t to "0", which
    /// frees it for reuse; the sprites are kept, not destroyed.
    /// </summary>
    private static void ResetHeapSun()
    {
        foreach (GameCell C in CHeapSun.LstC)
        {
            (C.k as GameObject).transform.position = posHeap;
            C.t = "0";
        }
    }

    /// <summary>
    /// Hit-marker counterpart of SetHeapSun, drawing from CHeapRed and naming new sprites red0,
    /// red1 and so on.
    /// </summary>
    private static void SetHeapRed(Vector3 pos)
    {
        foreach (GameCell C in CHeapRed.LstC)
        {
            if (C.t != "1")
            {
                (C.k as GameObject).transform.position = new Vector3(pos.x, pos.y, pos.z - 1);
                C.t = "1";
                return;
            }
        }

        string text = "red" + iRed.ToString();

        iRed++;

        CHeapRed.C = new GameCell
        {
            text = text,
            t = "1",
            k = GO.CreateSprite(text, Res.red, new Vector3(pos.x, pos.y, pos.z - 1), new Vector3(1.2f, 1.2f, 1), false),
        };

    }

    /// <summary>
    /// Parks every hit marker at posHeap and frees it for the next game, as ResetHeapSun does for
    /// misses.
    /// </summary>
    private static void ResetHeapRed()
    {
        foreach (GameCell C in CHeapRed.LstC)
        {
            (C.k as GameObject).transform.position = posHeap;
            C.t = "0";
        }
    }


    /// <summary>
    /// Escape and Q both end the application through Application.Quit, which has no effect when
    /// running inside the Unity editor.
    /// </summary>
    private static void Escape()
    {
        Application.Quit();
    }

    private static void Quit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Opens an external page through Application.OpenURL, the same action as the backspace button;
    /// the game keeps its state.
    /// </summary>
    private static void Backspace()
    {
        Application.OpenURL("https://portal.example/GP/GamePortal/index.html");
    }

    /// <summary>
    /// Opens a second external page, the action of the question button and of the question-mark
    /// key.
    /// </summary>
    private static void Question()
    {
        Application.OpenURL("https://portal.example/Pg/Index/PgF-PgFGP_SeaBattleAbout-GP");
    }

    /// <summary>
    /// Starts a new game without rebuilding the scene: clears battle and fStop so both boards
    /// accept clicks, zeroes and redraws the counter, empties and whitens both grids, parks all
    /// markers, resets the divider, forgets every computer shot and empties the recommendation
    /// queue. The fleet must be placed again, and shots stay blocked until the check writes "OK".
    /// </summary>
    private static void Refr()
    {
        battle = false;
        fStop = false;
        count = 0;
        // count is zeroed first, so the counter shows 00.
        SetCount();
        GO.OFFwin();
        ClearPanel1();
        ClearPanel2();
        ResetHeapSun();
        ResetHeapRed();
        GO.SetSprite(GO.ColorDarkBlue, lineGO);
        ClearAnswer();
        recommCoord = 255;
        recommCoordAdd1 = 255;
        recommCoordAdd2 = 255;
        recommCoordAdd3 = 255;
        last_targetCoord = -1;
    }

    /// <summary>
    /// Freezes both boards; Panel2 has already skipped setting stage for the winning shot, so the
    /// computer does not reply.
    /// </summary>
    private static void Win()
    {
        fStop = true;
        GO.ONwin();
    }

    /// <summary>
    /// Writes count as two digits: 7 becomes "07", so the tens digit 0 goes to Ccount.LstC[1] at x
    /// = 1.75 and the units digit 7 to LstC[0] at x = 2.
    /// </summary>
    private static void SetCount()
    {
        string sss = System.Convert.ToString(count).PadLeft(2, '0');
        GO.SetSprite(LstCif[System.Convert.ToInt32(sss.Substring(0, 1))], Ccount.LstC[1].k as GameObject);
        GO.SetSprite(LstCif[System.Convert.ToInt32(sss.Substring(1, 1))], Ccount.LstC[0].k as GameObject);
    }

    /// <summary>
    /// Creates the 100 player cells under the names "P1:" + x + y, with y as the outer loop, so the
    /// list order is row by row with x increasing, the order the fleet check scans in. Cell (x, y)
    /// sits at (-2 + 0.46x, 4.05 - 0.46y, 3), so (9, 9) lands at (2.14, -0.09).
    /// </summary>
    private static void CreatePanel1()
    {
        // null rather than "OK" keeps Panel2 shots blocked until a valid fleet has been placed.
        CPanel1.text = null;

        for (int y = 0; y < 10; y++)
        {
            for (int x = 0; x < 10; x++)
            {
                Vector3 posCell = new Vector3(xPanel1 + (d * x), yPanel1 - (d * y), 3);
                string word = CPanel1.t + ":" + x.ToString() + y.ToString();
                CPanel1.C = new GameCell
                {
                    text = word,
                    k = GO.CreateSprite(word, GO.ColorWhite, posCell, 41, 41, true)
                };
            }
        }
    }

    /// <summary>
    /// Empties and whitens every Panel1 cell, which also removes any dark violet left by the fleet
    /// check; the check is not rerun here, so the text stays null.
    /// </summary>
    private static void ClearPanel1()
    {
        CPanel1.text = null;

        foreach (GameCell C in CPanel1.LstC)
        {
            C.t = null;
            GO.SetSprite(GO.ColorWhite, C.k as GameObject);
        }
    }

    /// <summary>
    /// Builds the same grid for the computer's sea, 4.65 units lower, with rows from y = -0.6 down
    /// to -4.74; its cells stay empty until shot.
    /// </summary>
    private static void CreatePanel2()
    {
        CPanel2.text = null;

        for (int y = 0; y < 10; y++)
        {
            for (int x = 0; x < 10; x++)
            {
                Vector3 posCell = new Vector3(xPanel2 + (d * x), yPanel2 - (d * y), 3);
                string word = CPanel2.t + ":" + x.ToString() + y.ToString();
                CPanel2.C = new GameCell
                {
                    text = word,
                    k = GO.CreateSprite(word, GO.ColorWhite, posCell, 41, 41, true)
                };
            }
        }
    }

    /// <summary>
    /// Sets every shot mark back to null and every colour to white, so all Panel2 cells can be shot
    /// again.
    /// </summary>
    private static void ClearPanel2()
    {
        CPanel2.text = null;

        foreach (GameCell C in CPanel2.LstC)
        {
            C.t = null;
            GO.SetSprite(GO.ColorWhite, C.k as GameObject);
        }
    }

    /// <summary>
    /// Sets up the scene camera: finds "Main Camera" by name, throws when it is absent (Start
    /// catches this), then places it at (0, 0, -10), makes it orthographic and clears to the solid
    /// colour GO.Color_bg.
    /// </summary>
    private static void InitCamera()
    {
        GameObject goCamera = GameObject.Find("Main Camera");
        if (goCamera == null)
        {
            throw new System.Exception("Camera is absent");
        }
        else
        {
            goCamera.isStatic = true;
            goCamera.transform.position = beginCamera;
            Camera camera = goCamera.GetComponent<Camera>();
            camera.orthographic = true;
            camera.clearFlags = CameraClearFlags.SolidColor;
            camera.backgroundColor = GO.Color_bg;
        }
    }
}
