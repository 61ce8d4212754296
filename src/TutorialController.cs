/*
 * Picks one tutorial hint for the loaded level and shows its arrow or circle along with an
 * animated pointer. Setting any of the three flag properties hides the pointer holder, whatever
 * value is assigned.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour
{
    [SerializeField]
    private GameObject horizontalArrow;

    [SerializeField]
    private GameObject verticalArrow;

    [SerializeField]
    private GameObject circle;

    [SerializeField]
    private GameObject hand;

    [SerializeField]
    private GameObject pointerHolder;

    private bool isSwipeTutorial;
    private bool isTapTutorial;
    private bool isSwipeUpTutorial;
    private int levelIndex;

    private CollisionDetector collisionDetector;
    private PointerAnimation pointerSwipe;
    private ResizeAnimation handTap;

    public bool IsSwipeTutorial
    {
        get
        {
            return isSwipeTutorial;
        }

        set
        {
            isSwipeTutorial = value;
            OnPropertyChanged();
        }
    }
    
    public bool IsTapTutorial
    {
        get
        {
            return isTapTutorial;
        }

        set
        {
            isTapTutorial = value;
            OnPropertyChanged();
        }
    }

    public bool IsSwipeUpTutorial
    {
        get
        {
            return isSwipeUpTutorial;
        }

        set
        {
            isSwipeUpTutorial = value;
            OnPropertyChanged();
        }
    }

    private void Awake()
    {
        // The true argument finds the PointerAnimation even on an inactive child.
        pointerSwipe = GetComponentInChildren<PointerAnimation>(true);
        handTap = hand.GetComponent<ResizeAnimation>();
        Load();
    }

    private void OnPropertyChanged()
    {
        // Runs on every assignment, true or false; Load sets the fields directly, so it does not
        // hide the holder it has just shown.
        pointerHolder.SetActive(false);
    }

    private void Load()
    {
        levelIndex = DataHelper.LevelIndex;
        // Level 1 in any mode, and level 2 in Classic, get the swipe-left hint.
        if (levelIndex == 1 || (DataHelper.GameMode == GameMode.Classic && levelIndex == 2))
        {
            isSwipeTutorial = true;
            pointerHolder.SetActive(true);
            pointerSwipe.SwipeLeft();
            horizontalArrow.SetActive(true);
        }
        else if (levelIndex != 9 && levelIndex != 10)
        {
            isTapTutorial = true;
            pointerHolder.SetActive(true);
            handTap.Play();
            pointerSwipe.FadeIn();
            circle.SetActive(true);
        }
        else
        {
            isSwipeUpTutorial = true;
            pointerHolder.SetActive(true);
            pointerSwipe.SwipeUp();
            verticalArrow.SetActive(true);
        }
    }
}
