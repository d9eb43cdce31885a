/*
 * Shows help pages as a horizontal strip that can be swiped. Start creates one page for each
 * sprite, each the size of this rect. Every frame, Update passes touches to HandleTouch, or the
 * mouse as finger 10 when there is no touch. A gesture that starts inside the area drags the
 * strip. On release it changes page when the drag is longer than a seventh of the screen width,
 * and otherwise snaps back. Update then eases the strip toward the target position and the
 * indicator row follows.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpPageRow : MonoBehaviour {
    public GameObject HelpPagePrefab;
    public HelpPageIndicatorRow helpPageIndicatorRow;
    public Sprite[] spriteArray;
    int numberOfPages = 6;
    GridLayoutGroup gridLayoutGroupComponent;
    
    Vector3 endPosition = Vector3.zero;
    RectTransform rectTransformComponent;
    GameObject[] helpGridGameObjectArray;
    
    float beginX, deltaX, swipeThreshold;
    bool isBeginInArea;
    int beginIndex;
    
    float width, height;
    Vector3 currentLocalPosition;

    int pageNumber;
    bool movingAnimation;
    
    void Awake()
    {
        
    }
    
    // Use this for initialization
    public void Start()
    {
        // Integer division: a 1080 width gives a threshold of 154.
        swipeThreshold = Screen.width / 7;
        SetNumberOfPages(spriteArray.Length);
        rectTransformComponent = GetComponent<RectTransform>();

        width = rectTransformComponent.rect.width;
        height = rectTransformComponent.rect.height;
        helpGridGameObjectArray = new GameObject[numberOfPages];
        
        gridLayoutGroupComponent = GetComponent<GridLayoutGroup>();
        gridLayoutGroupComponent.cellSize = new Vector2(width, height);
        for (int i = 0; i < numberOfPages; i++)
        {
            helpGridGameObjectArray[i] = Instantiate(HelpPagePrefab);
            helpGridGameObjectArray[i].transform.SetParent(transform, false);
            Image[] children = helpGridGameObjectArray[i].GetComponentsInChildren<Image>();
            children[0].sprite = spriteArray[i];
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        foreach (Touch touch in Input.touches)
        {
            HandleTouch(touch.fingerId, touch.position, touch.phase);
        }
        
        // In the frame the button goes down, both Began and Moved run. Moved then sees a delta of
        // 0.
        if (Input.touchCount == 0)
        {
            if (Input.GetMouseButtonDown(0))
            {
                HandleTouch(10, Input.mousePosition, TouchPhase.Began);
            }
            if (Input.GetMouseButton(0))
            {
                HandleTouch(10, Input.mousePosition, TouchPhase.Moved);
            }
            if (Input.GetMouseButtonUp(0))
            {
                HandleTouch(10, Input.mousePosition, TouchPhase.Ended);
            }
        }
        if (movingAnimation)
        {
            // Each frame the strip moves 10 * deltaTime of the remaining distance, about 17% at 60
            // frames per second. Unity's Vector3 == compares with a small tolerance, so the
            // animation does stop.
            rectTransformComponent.localPosition = Vector3.Lerp(rectTransformComponent.localPosition, endPosition, 10 * Time.deltaTime);
            if (rectTransformComponent.localPosition == endPosition)
            {
                movingAnimation = false;
            }
        }
    }
    
    public void SetNumberOfPages(int numberOfPages) {
        this.numberOfPages = numberOfPages;
    }

    public void SetPageNumber(int pageNumber) {
        this.pageNumber = pageNumber;
        // The resting x is pageNumber * width. For example, page 2 with a width of 800 rests at
        // 1600.
        currentLocalPosition = new Vector3(pageNumber * width, 0);
        movingAnimation = true;
        endPosition = currentLocalPosition;
        helpPageIndicatorRow.SetPageNumber(pageNumber);
    }
    
    void HandleTouch(int touchFingerId, Vector3 touchPosition, TouchPhase touchPhase) {
        switch (touchPhase)
        {
            case TouchPhase.Began:
                if (IsInArea(touchPosition.x, touchPosition.y))
            {
                isBeginInArea = true;
                beginX = touchPosition.x;
                deltaX = 0;
            }
            else
            {
                isBeginInArea = false;
            }
                break;
            case TouchPhase.Moved:
                if (isBeginInArea)
            {
                deltaX = touchPosition.x - beginX;
                // The drag offset is measured from the current page's resting position, not from
                // where the strip is now.
                rectTransformComponent.localPosition = new Vector3(currentLocalPosition.x + deltaX, currentLocalPosition.y);
            }
                break;
            case TouchPhase.Ended:
                if (isBeginInArea)
            {
                // Dragging right past the threshold calls SwipeLeft, which goes to the next page
                // and raises the target x by one width.
                if (deltaX > swipeThreshold)
                {
                    SwipeLeft();
                }
                else if (deltaX < -1 * swipeThreshold)
                {
                    SwipeRight();
                }
                else
                {
                    BackToInitialPosition();
                }
            }
            break;
        }
    }
    
    void SwipeRight()
    {
        // At the first or last page a swipe cannot go further, so the strip returns to its resting
        // position.
        if (pageNumber == 0)
        {
            BackToInitialPosition();
            return;
        }
        SetPageNumber(pageNumber - 1);
    }
    
    void SwipeLeft()
    {
        if (pageNumber == numberOfPages - 1)
        {
            BackToInitialPosition();
            return;
        }
        SetPageNumber(pageNumber + 1);
    }

    void BackToInitialPosition()
    {
        movingAnimation = true;
        endPosition = currentLocalPosition;
    }
    
    /// <summary>
    /// Tests against the rect's world position plus or minus half its size. x is shifted by width *
    /// pageNumber to offset the strip's displacement while a page other than 0 is shown.
    /// </summary>
    public bool IsInArea(float x, float y)
    {
        RectTransform rectTransform = rectTransformComponent;
        float left = rectTransform.position.x - rectTransform.rect.width / 2;
        float right = rectTransform.position.x + rectTransform.rect.width / 2;
        float top = rectTransform.position.y + rectTransform.rect.height / 2;
        float bottom = rectTransform.position.y - rectTransform.rect.height / 2;
        x += rectTransform.rect.width * pageNumber;
        if (left < x && x < right && y < top && bottom < y)
        {
            return true;
        }
        return false;
    }
}
