/*
 * Builds and runs the 7 by 7 letter grid for a word-search battle. ReloadGrid and ShuffleWords
 * rebuild the slot objects with SetupGrid. PlaceWords then lays each of BattleController's words
 * along one of eight straight lines and fills the remaining slots with random letters, and the
 * rebuild repeats until every word fits. During play, StartTouchTracking, SetTrackingTarget and a
 * mouse-button release seen in Update form a drag from one slot to another. A straight drag
 * highlights the slots under the line, and the string they spell is matched against the words.
 * Changes to the pause flag, checked in Update, hide and show the grid.
 */
using UnityEngine;
using System.Collections.Generic;

public class GridController : MonoBehaviour
{

    /// <summary>
    /// Pause state from the previous frame, so Update reacts only when pausing starts or ends.
    /// </summary>
    bool wasPaused = false;
    public BattleController battleController;
    public GameObject letterPrefab;
    /// <summary>
    /// Slot where the current drag began. While it is null, ValidMove fails and no word is checked.
    /// </summary>
    private GameObject touchTrackingStart;
    private GameObject touchTrackingEnd;
    private GameObject container;
    private int ESCAPE_COUNT_LIMIT = 1000;

    /// <summary>
    /// Filler letters; Awake fills the default list with the 26 letters 'a' to 'z'.
    /// </summary>
    private List<char> defaultAvailableLetters = new List<char>();
    private List<char> availableLetters = new List<char>();

    /// <summary>
    /// Slot objects indexed [row][column]. As SetupGrid builds them, row 0 is the top row and
    /// column 0 the left one.
    /// </summary>
    public List<List<GameObject>> objectGird = new List<List<GameObject>>();
    /// <summary>
    /// Only slots that carry a LetterSlot component are listed here; this list is used to clear
    /// selection highlights.
    /// </summary>
    private List<LetterSlot> letterSlotList = new List<LetterSlot>();

    /// <summary>
    /// Side length of the grid. Local coordinates run from -widthHeight/2 to +widthHeight/2, which
    /// is -3 to 3 for 7.
    /// </summary>
    private int widthHeight = 7;

    void Awake()
    {
        for (int i = 0; i < 26; i++)
        {
            defaultAvailableLetters.Add((char)(97 + i));
        }
        // Both fields refer to the same list until SetAvailableLetters supplies another one.
        availableLetters = defaultAvailableLetters;

        GetContainer();
    }

    public void SetAvailableLetters(List<char> availableLetters)
    {
        // A null list falls back to the full alphabet.
        if (availableLetters == null)
        {
            this.availableLetters = defaultAvailableLetters;
        }
        else
        {
            this.availableLetters = availableLetters;
        }
    }

    private GameObject GetContainer()
    {
        // The container is created once and reused. Every slot is parented to it, so deactivating
        // it hides the whole grid.
        if (container == null)
        {
            container = new GameObject("container");
            container.AddComponent<FadeObjectInOut>();
            FadeObjectInOut fadeObjectInOut = container.GetComponent<FadeObjectInOut>();

            if (fadeObjectInOut != null)
            {
                fadeObjectInOut.fadeInOnEnable = true;
                fadeObjectInOut.fadeInOnStart = true;

            }
            // The container sits at this object's origin with unit scale, so slot local positions
            // map directly to grid coordinates.
            container.transform.parent = this.transform;
            container.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            container.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
        return container;
    }

    public void ReloadGrid()
    {
        SetupGrid();
        EnableGrid();
        // PlaceWords has filled the grid even when it fails. The recursion rebuilds all slots and
        // tries again until every word fits.
        if (!PlaceWords())
        {
            ReloadGrid();
        }
    }

    protected void SetupGrid()
    {

        // Old slots are forgotten and destroyed before new ones are built, so no stale slot stays
        // in the selection list.
        letterSlotList.Clear();

        //Destroy old letters
        if (objectGird != null)
        {
            foreach (List<GameObject> row in objectGird)
            {
                foreach (GameObject gameObj in row)
                {
                    Destroy(gameObj);
                }
            }
        }

        // A fresh row list is used, so the loop below indexes only the new objects.
        objectGird = new List<List<GameObject>>();

        // Integer division gives 7 / 2 = 3, so both ranges run from -3 to 3 and yield 7 positions
        // each.
        int minWidth = widthHeight / 2 * -1;
        int maxWidth = widthHeight / 2;

        int minHeight = widthHeight / 2 * -1;
        int maxHeight = widthHeight / 2;


        // Rows are added from the highest y down, which puts the top row at index 0.
        for (int y = maxHeight; y >= minHeight; y--)
        {
            List<GameObject> leterList = new List<GameObject>();
            objectGird.Add(leterList);
            for (int x = minWidth; x <= maxWidth; x++)
            {
                GameObject newGridObject = (GameObject)Instantiate(letterPrefab, new Vector3(0, 0, 0), Quaternion.identity);
                newGridObject.transform.parent = GetContainer().transform;
                newGridObject.transform.position = new Vector3(0, 0, 0);
                // The final placement is relative to the container; for example, row 0, column 0
                // sits at (-3, 3).
                newGridObject.transform.localPosition = new Vector3(x, y, 0);
                newGridObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                objectGird[objectGird.Count-1].Add(newGridObject);
                // A prefab without LetterSlot still fills the row, but it is neither wired to this
                // controller nor selectable.
                if (newGridObject.GetComponent<LetterSlot>() != null)
                {
                    newGridObject.GetComponent<LetterSlot>().gridController = this;
                    letterSlotList.Add(newGridObject.GetComponent<LetterSlot>());
                }
            }
        }
    }

    public void ShuffleWords()
    {
        SetupGrid();
        bool wordsPlaced = PlaceWords();

        // This loops instead of recursing and does not re-enable the grid. Each word's OnShuffle
        // runs only after a complete placement.
        while (!wordsPlaced)
        {
            SetupGrid();
            wordsPlaced = PlaceWords();
        }
        foreach (Word word in battleController.GetWords())
        {
            word.OnShuffle();
        }
    }

    private bool PlaceWords()
    {
        bool wordsPlaced = false;

        int wordTotal = 0;
        // Words are placed in list order, so earlier words constrain the cells left for later
        // ones.
        foreach (Word word in battleController.GetWords())
        {
            // Slots of an earlier grid are dropped, so the word holds only this grid's slots.
            word.LetterSlots.Clear();
            if (PlaceWord(word))
            {
                wordTotal++;
            }
        }
        // Success requires every word to be placed. Words that did fit stay written even if one
        // failed; callers then rebuild the whole grid.
        if (wordTotal == battleController.GetWords().Count)
        {
            wordsPlaced = true;
        }

        //Fill empty spaces
        int letterCount = 0;
        // Every slot still without a letter gets a random one from availableLetters, and letters
        // written by placed words are kept. The filling happens whether or not all words fit.
        for (int x = 0; x < widthHeight; x++)
        {
            for (int y = 0; y < widthHeight; y++)
            {
                int letterIndex = Random.Range(0, availableLetters.Count);
                char word = availableLetters[letterIndex];

                if (objectGird[x][y].GetComponent<LetterSlot>() != null && objectGird[x][y].GetComponent<LetterSlot>().GetChar() == null)
                {
                    objectGird[x][y].GetComponent<LetterSlot>().SetChar("" + word);
                }
                letterCount++;
                if (letterCount >= 26)
                {
                    letterCount = 0;
                }
            }
        }
        return wordsPlaced;
    }

    private bool PlaceWord(Word word)
    {
        bool wordPlaceSuccessful = false;
        int counter = 0;
        Vector2 startingPoint = Vector2.zero;

        // Directions are drawn at random, each at most once. Direction 1 or 2 is horizontal, 3 or
        // 4 vertical, and 5 to 8 the two diagonal kinds, each with a +1 or -1 column step.
        List<int> directions = new List<int>(new int[] { 1, 2, 3, 4, 5, 6, 7, 8 });

        //Attempt all directions
        while (directions.Count > 0 && !wordPlaceSuccessful)
        {

            // All 49 starting cells are listed again for each new direction.
            List<Vector2> availableStartingPoints = new List<Vector2>();
            for (int x = 0; x < widthHeight; x++)
            {
                for (int y = 0; y < widthHeight; y++)
                {
                    Vector2 tempVector = new Vector2(x, y);
                    availableStartingPoints.Add(tempVector);
                }
            }

            // With 8 directions and 49 cells, each drawn without repeats, a word gets at most 392
            // attempts before PlaceWord returns false.
            int directionIndex = Random.Range(0, directions.Count);
            int currentDirection = directions[directionIndex];
            directions.RemoveAt(directionIndex);


            //Attempt all locations
            while (!wordPlaceSuccessful)
            {
                counter = Random.Range(0, availableStartingPoints.Count);
                startingPoint = availableStartingPoints[counter];
                availableStartingPoints.RemoveAt(counter);

                if (currentDirection == 1)
                {
                    wordPlaceSuccessful = PlaceWordH(word, (int)startingPoint.x, (int)startingPoint.y, 1);
                }
                else if (currentDirection == 2)
                {
                    wordPlaceSuccessful = PlaceWordH(word, (int)startingPoint.x, (int)startingPoint.y, -1);
                }
                else if (currentDirection == 3)
                {
                    wordPlaceSuccessful = PlaceWordV(word, (int)startingPoint.x, (int)startingPoint.y, 1);
                }
                else if (currentDirection == 4)
                {
                    wordPlaceSuccessful = PlaceWordV(word, (int)startingPoint.x, (int)startingPoint.y, -1);
                }
                else if (currentDirection == 5)
                {
                    wordPlaceSuccessful = PlaceWordDUp(word, (int)startingPoint.x, (int)startingPoint.y, 1);
                }
                else if (currentDirection == 6)
                {
                    wordPlaceSuccessful = PlaceWordDUp(word, (int)startingPoint.x, (int)startingPoint.y, -1);
                }
                else if (currentDirection == 7)
                {
                    wordPlaceSuccessful = PlaceWordDDown(word, (int)startingPoint.x, (int)startingPoint.y, 1);
                }
                else if (currentDirection == 8)
                {
                    wordPlaceSuccessful = PlaceWordDDown(word, (int)startingPoint.x, (int)startingPoint.y, -1);
                }
                
                // Once every cell has been tried for this direction, control returns to the outer
                // loop, which picks the next remaining direction.
                if (availableStartingPoints.Count <= 0)
                {
                    break;
                }
            }
        }
        return wordPlaceSuccessful;
    }

    private bool PlaceWordH(Word word, int startingX, int startingY, int direction)
    {
        string value = word.Value;
        // Every attempt may reverse the word on its own, so a placed word can read either way.
        if (RandomBool())
        {
            value = ReverseString(value);
        }

        bool wordPlaceSuccessful = false;

        // Candidate slots are gathered first and written only after they all fit.
        List<LetterSlot> tempSlots = new List<LetterSlot>();

        //Check slots first
        if (direction == 1)
        {
            int counter = 0;
            // Walks right along row startingY and stops at the grid edge. For example, a 4-letter
            // word starting at column 5 reaches only columns 5 and 6, gathers 2 slots and fails.
            for (int x = startingX; x < startingX + value.Length && x < widthHeight; counter++, x++)
            {
                LetterSlot letterSlot = objectGird[startingY][x].GetComponent<LetterSlot>();
                if (letterSlot.GetChar() != null && letterSlot.GetChar().ToUpper() != value[counter].ToString().ToUpper())
                {
                    // A slot holding a different letter (case ignored) is skipped, so the count
                    // falls short and the attempt fails. A slot already holding the same letter is
                    // shared, which lets words cross.
                    continue;
                }
                tempSlots.Add(letterSlot);
            }
        }
        else
        {
            int counter = 0;
            // Covers the value.Length columns that end just before startingX; for example,
            // startingX 4 and length 3 covers columns 1 to 3. If that range would begin below
            // column 0, the loop does not run and nothing is gathered.
            for (int x = startingX - value.Length; x < startingX && x >= 0; counter++, x++)
            {
                LetterSlot letterSlot = objectGird[startingY][x].GetComponent<LetterSlot>();
                if (letterSlot.GetChar() != null && letterSlot.GetChar().ToUpper() != value[counter].ToString().ToUpper())
                {
                    continue;
                }
                tempSlots.Add(letterSlot);
            }
        }

        // Letters are written only when every cell fits, so a failed attempt leaves the grid
        // unchanged.
        wordPlaceSuccessful = (tempSlots.Count == value.Length);


        //Place characters for word
        if (wordPlaceSuccessful)
        {
            for (int i = 0; i < tempSlots.Count; i++)
            {
                if (tempSlots[i] != null)
                {
                    // value[i] matches tempSlots[i] because slots were gathered in the same order
                    // the characters were read.
                    tempSlots[i].SetChar("" + value[i]);
                    // Placed slots are appended to the word's list, which PlaceWords empties for
                    // each new grid.
                    word.LetterSlots.Add(tempSlots[i]);
                }
            }
        }
        return wordPlaceSuccessful;
    }

    private bool PlaceWordV(Word word, int startingX, int startingY, int direction)
    {
        string value = word.Value;
        if (RandomBool())
        {
            value = ReverseString(value);
        }

        bool wordPlaceSuccessful = false;

        List<LetterSlot> tempSlots = new List<LetterSlot>();

        //Check slots first
        if (direction == 1)
        {
            int counter = 0;
            // Same walk as PlaceWordH but down column startingX, toward higher row indices, which
            // are lower on screen.
            for (int y = startingY; y < startingY + value.Length && y < widthHeight; counter++, y++)
            {
                LetterSlot letterSlot = objectGird[y][startingX].GetComponent<LetterSlot>();
                if (letterSlot.GetChar() != null && letterSlot.GetChar().ToUpper() != value[counter].ToString().ToUpper())
                {
                    continue;
                }
                tempSlots.Add(letterSlot);
            }
        }
        else
        {
            int counter = 0;
            // Covers the value.Length rows that end just before startingY; if that range would
            // start above row 0, nothing is gathered.
            for (int y = startingY - value.Length; y < startingY && y >= 0; counter++, y++)
            {
                LetterSlot letterSlot = objectGird[y][startingX].GetComponent<LetterSlot>();
                if (letterSlot.GetChar() != null && letterSlot.GetChar().ToUpper() != value[counter].ToString().ToUpper())
                {
                    continue;
                }
                tempSlots.Add(letterSlot);
            }
        }

        wordPlaceSuccessful = (tempSlots.Count == value.Length);


        //Place characters for word
        if (wordPlaceSuccessful)
        {
            for (int i = 0; i < tempSlots.Count; i++)
            {
                if (tempSlots[i] != null)
                {
                    tempSlots[i].SetChar("" + value[i]);
                    // Placed slots go onto the word's list, which PlaceWords empties before each
                    // new grid.
                    word.LetterSlots.Add(tempSlots[i]);
                }
            }
        }
        return wordPlaceSuccessful;
    }

    private bool PlaceWordDUp(Word word, int startingX, int startingY, int direction)
    {
        string value = word.Value;
        if (RandomBool())
        {
            value = ReverseString(value);
        }

        bool wordPlaceSuccessful = false;

        List<LetterSlot> tempSlots = new List<LetterSlot>();

        //Check slots first

        int x = startingX;
        int y = startingY;


        // Each step moves to one lower row index (up on screen) and one column right for direction
        // 1, or left otherwise. Leaving the grid ends the walk; for example, a 3-letter word
        // starting in row 1 fits only 2 cells and fails.
        for (int i = 0; i < value.Length; i++)
        {
            // The bounds check comes before indexing, so a walk off the edge stops without reading
            // outside the rows.
            if (x >= 0 && x < widthHeight && y >= 0 && y < widthHeight)
            {
                LetterSlot letterSlot = objectGird[y][x].GetComponent<LetterSlot>();
                if (letterSlot.GetChar() != null && letterSlot.GetChar().ToUpper() != value[i].ToString().ToUpper())
                {
                    //Word does not fit
                }
                else
                {
                    tempSlots.Add(letterSlot);
                }
            }
            else
            {
                //Attempt does not fit
                break;
            }
            y--;
            if (direction == 1)
            {
                x++;
            }
            else
            {
                x--;
            }
        }

        wordPlaceSuccessful = (tempSlots.Count == value.Length);


        //Place characters for word
        if (wordPlaceSuccessful)
        {
            for (int i = 0; i < tempSlots.Count; i++)
            {
                if (tempSlots[i] != null)
                {
                    tempSlots[i].SetChar("" + value[i]);
                    word.LetterSlots.Add(tempSlots[i]);
                }
            }
        }
        return wordPlaceSuccessful;
    }

    private bool PlaceWordDDown(Word word, int startingX, int startingY, int direction)
    {
        string value = word.Value;
        if (RandomBool())
        {
            value = ReverseString(value);
        }

        bool wordPlaceSuccessful = false;

        List<LetterSlot> tempSlots = new List<LetterSlot>();

        //Check slots first

        int x = startingX;
        int y = startingY;


        // Mirror of PlaceWordDUp: each step goes one row index down the screen, with the same
        // column stepping and edge rule.
        for (int i = 0; i < value.Length; i++)
        {
            if (x >= 0 && x < widthHeight && y >= 0 && y < widthHeight)
            {
                LetterSlot letterSlot = objectGird[y][x].GetComponent<LetterSlot>();
                if (letterSlot.GetChar() != null && letterSlot.GetChar().ToUpper() != value[i].ToString().ToUpper())
                {
                    //Word does not fit
                }
                else
                {
                    tempSlots.Add(letterSlot);
                }
            }
            else
            {
                //Attempt does not fit
                break;
            }
            y++;
            if (direction == 1)
            {
                x++;
            }
            else
            {
                x--;
            }
        }

        wordPlaceSuccessful = (tempSlots.Count == value.Length);


        //Place characters for word
        if (wordPlaceSuccessful)
        {
            for (int i = 0; i < tempSlots.Count; i++)
            {
                if (tempSlots[i] != null)
                {
                    tempSlots[i].SetChar("" + value[i]);
                    word.LetterSlots.Add(tempSlots[i]);
                }
            }
        }
        return wordPlaceSuccessful;
    }

    public void StartTouchTracking(GameObject obj)
    {
        touchTrackingStart = null;
        touchTrackingEnd = null;

        // A new drag discards any end point left from the previous one.
        touchTrackingStart = obj;
    }

    private bool ValidMove(GameObject endPoint)
    {
        bool isValid = false;
        //Validation
        if (touchTrackingStart != null && endPoint != null)
        {
            // World positions are rounded to whole units before rows, columns and diagonals are
            // compared.
            float startingX = Mathf.Round(touchTrackingStart.transform.position.x);
            float endingX = Mathf.Round(endPoint.transform.position.x);

            float startingY = Mathf.Round(touchTrackingStart.transform.position.y);
            float endingY = Mathf.Round(endPoint.transform.position.y);

            float rise = Mathf.Abs(startingY - endingY);
            float run = Mathf.Abs(startingX - endingX);

            //H, V, D
            if (startingY == endingY || startingX == endingX || run == rise)
            {
                isValid = true;
            }
        }

        return isValid;
    }

    private void EndTouchTracking()
    {
        // Highlights are cleared first, so none remain after release.
        UnselectedLetterSlots();

        // A release with no valid end point, or with no drag start, checks no word.
        bool isValid = ValidMove(touchTrackingEnd);
        if (isValid)
        {
            CheckForWords();
        }

        touchTrackingStart = null;
        touchTrackingEnd = null;
    }

    public void SetTrackingTarget(GameObject obj)
    {
        // Targets off a straight line are ignored, so the last valid end point and its highlights
        // stay.
        if (ValidMove(obj))
        {
            UnselectedLetterSlots();

            touchTrackingEnd = obj;

            List<LetterSlot> letterSlotList = GetSelectedLetterSlots();


            foreach (LetterSlot letterSlot in letterSlotList)
            {
                if (letterSlot != null)
                {
                    letterSlot.Selected = true;
                }
            }
        }
    }


    private void UnselectedLetterSlots()
    {
        foreach (LetterSlot letterSlot in letterSlotList)
        {
            if (letterSlot != null)
            {
                letterSlot.Selected = false;
            }
        }
    }

    private List<LetterSlot> GetSelectedLetterSlots()
    {
        List<LetterSlot> selectedSlotList = new List<LetterSlot>();
        // Both ends are set whenever this runs, since callers reach it only after ValidMove. It
        // gathers every collider on the LetterSlots layer along the segment, and the order of the
        // hits array sets the letter order used by CheckForWords.
        RaycastHit2D[] hitObjs = Physics2D.LinecastAll(touchTrackingStart.transform.position, touchTrackingEnd.transform.position, 1 << LayerMask.NameToLayer("LetterSlots"));

        if (hitObjs != null)
        {
            for (int i = 0; i < hitObjs.Length; i++)
            {
                RaycastHit2D hit = hitObjs[i];
                if (hit.collider != null && hit.collider.gameObject != null)
                {
                    LetterSlot letterSlot = hit.collider.gameObject.GetComponent<LetterSlot>();
                    if (letterSlot != null)
                    {
                        selectedSlotList.Add(letterSlot);
                    }
                }
            }
        }
        return selectedSlotList;
    }

    private void CheckForWords()
    {
        string word = string.Empty;

        List<LetterSlot> selectedSlotList = GetSelectedLetterSlots();

        foreach (LetterSlot letterSlot in selectedSlotList)
        {
            if (letterSlot != null)
            {
                // The selected slots' characters are joined in hit order; a null character adds
                // nothing to the string.
                word += letterSlot.GetChar();
            }
        }

        //Check to see if word exists
        foreach (Word w in battleController.GetWords())
        {
            // The comparison ignores case. Words already found are skipped, so a later word with
            // the same value can still match.
            if (word.ToUpper() == w.Value.ToUpper())
            {
                if (!w.Found)
                {
                    foreach (LetterSlot letterSlot in selectedSlotList)
                    {
                        if (letterSlot != null)
                        {
                            letterSlot.Found = true;
                        }
                    }

                    bool wordSuccess = true;

                    if (wordSuccess)
                    {
                        // The break means a drag credits at most one word.
                        battleController.WordFound(w, null);
                        break;
                    }
                }
            }
        }
    }

    private void UpdateTouchTracking()
    {
        // A button release is ignored while the game is over, paused, or the battle has ended.
        if (!GameController.GetGameController().GetGameStatus().isGameOver && !GameController.GetGameController().GetGameStatus().isPaused && !GameController.GetGameController().GetGameStatus().isBattleOver)
        {
            if (Input.GetMouseButtonUp(0))
            {
                EndTouchTracking();
            }
        }
    }

    void Update()
    {
        if(GameController.GetGameController().GetGameStatus().gameStarted)
        {
            UpdateTouchTracking();
        }

        if (GameController.GetGameController().GetGameStatus().isPaused)
        {
            // The grid is hidden once, on the frame pausing starts, and shown again on the frame
            // it ends.
            if (!wasPaused)
            {
                DisableGrid();
            }
        } else if (wasPaused)
        {
            EnableGrid();
        }

        wasPaused = GameController.GetGameController().GetGameStatus().isPaused;
    }

    public void DisableGrid()
    {
        // The fade component is looked up on this object, not on the container. Without one, the
        // container is simply deactivated.
        FadeObjectInOut fadeObject = gameObject.GetComponent<FadeObjectInOut>();
        if (fadeObject != null)
        {
            fadeObject.FadeOut();
        } else
        {
            GetContainer().SetActive(false);
        }
    }

    public void EnableGrid()
    {
        FadeObjectInOut fadeObject = gameObject.GetComponent<FadeObjectInOut>();
        if (fadeObject != null)
        {
            fadeObject.FadeIn();
        }
        // The container is activated in every case, which undoes the fallback in DisableGrid.
        GetContainer().SetActive(true);
    }

    #region random utils
    public static string ReverseString(string s)
    {
        char[] arr = s.ToCharArray();
        System.Array.Reverse(arr);
        return new string(arr);
    }

    public static bool RandomBool()
    {
        // Random.value lies in [0, 1], so this is true about half the time.
        return Random.value > 0.5f;
    }
    #endregion
}
