/*
 * Shows and hides the front-end menus and the in-game UI. While the front end is showing, it runs
 * a per-frame loop that lets the player swipe between horizontally laid-out screens. Position is
 * kept in anchor units, one unit per screen: 0 is the leftmost screen and -(count-1) the
 * rightmost. A drag moves the panel directly; on release it eases toward destinationPos, and the
 * navigation button for the rounded destination is highlighted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScreenManager : MonoBehaviour {
    public bool IsShowingFrontEnd { get; private set; }

    [SerializeField] private GameObject frontEndScreens;
    [SerializeField] private GameObject bottomNavigation;
    [SerializeField] private GameObject tutorialObj;
    [SerializeField] private GameObject gameScreen;
    [SerializeField] private GameObject gemCounter;

    [SerializeField] private float snapSpeed = 4;
    [SerializeField] private float minDistanceToJump = 0.01f;
    [SerializeField] private float distanceToStartDrag = 0.1f;
    [SerializeField] private float screenDistanceNeededToChange = 0.33f;

    private RectTransform frontEndRect;
    private float currentPos, destinationPos;
    /// <summary>
    /// Anchor width is captured in Start and reused so anchorMax always stays the same distance
    /// from anchorMin.
    /// </summary>
    private float deltaBetweenMinMax;

    [SerializeField] private List<Btn_FrontEndNavigation> buttonListLeftToRight;

    private void Start() {
        frontEndRect = frontEndScreens.GetComponent<RectTransform>();
        deltaBetweenMinMax = frontEndRect.anchorMax.x - frontEndRect.anchorMin.x;
        currentPos = frontEndRect.anchorMin.x;
        destinationPos = currentPos;
        CheckActiveButton();
    }

    public void HideGameUI(bool isHidden) {
        gameScreen.SetActive(!isHidden);
        gemCounter.SetActive(!isHidden);
    }

    /// <summary>
    /// The loop starts only when the flag was false, so a repeated call cannot run two
    /// FrontEndRoutine loops. Turning off clears the flag, which ends the loop on its next frame.
    /// </summary>
    public void ShowFrontEndScreens(bool isOn) {
        if (isOn) {
            HideGameUI(false);
            // HideGameUI(false) has just activated gameScreen, so this turns it back off while the
            // gem counter stays visible.
            gameScreen.SetActive(false);
            tutorialObj.SetActive(false);
            Chests.Manager.SetStartScreenChestAnim();
            Core.PlayerStats.UpdateUI();

            frontEndScreens.SetActive(true);
            bottomNavigation.SetActive(true);

            if (!IsShowingFrontEnd) {
                IsShowingFrontEnd = true;
                StartCoroutine(FrontEndRoutine());
            }
        } else {
            HideGameUI(false);
            frontEndScreens.SetActive(false);
            bottomNavigation.SetActive(false);

            IsShowingFrontEnd = false;
        }
    }

    private IEnumerator FrontEndRoutine() {
        while (IsShowingFrontEnd) {
            // Each press starts a DragRoutine that lasts until release. Snapping is suspended
            // meanwhile by the GetMouseButton check below.
            if (Input.GetMouseButtonDown(0)) {
                StartCoroutine(DragRoutine());
            }

            if (!Input.GetMouseButton(0)) {
                // A Lerp with a fixed fraction approaches its target ever more slowly, so within
                // minDistanceToJump the position jumps to the target exactly.
                if (Mathf.Abs(currentPos - destinationPos) < minDistanceToJump) {
                    currentPos = destinationPos;
                } else {
                    currentPos = Mathf.Lerp(currentPos, destinationPos, Time.deltaTime * snapSpeed);
                }

                frontEndRect.anchorMin = new Vector2(currentPos, 0);
                frontEndRect.anchorMax = new Vector2(currentPos + deltaBetweenMinMax, 1);
            }

            CheckActiveButton();

            yield return null;
        }
    }

    private IEnumerator DragRoutine() {
        // Pointer x is divided by screen width, so one full-width swipe equals one screen in
        // anchor units.
        float posLastFrame = Input.mousePosition.x / Screen.width;
        float startPos = currentPos;
        bool isDragging = false;

        while (Input.GetMouseButton(0)) {
            float fingerPos = Input.mousePosition.x / Screen.width;
            if (!isDragging) {
                // posLastFrame stays at the press position until dragging starts. The drag
                // therefore begins only after the pointer travels more than distanceToStartDrag of
                // the screen width, and smaller movements move nothing.
                if (Mathf.Abs(fingerPos - posLastFrame) > distanceToStartDrag) {
                    isDragging = true;
                }
            }

            if (isDragging) {
                float move = fingerPos - posLastFrame;


                // A move that would carry the panel past either end is dropped entirely rather
                // than clamped.
                if (currentPos + move <= 0 &&
                    currentPos + move >= -(buttonListLeftToRight.Count - 1)
                ) {
                    currentPos += move;
                }

                frontEndRect.anchorMin = new Vector2(currentPos, 0);
                frontEndRect.anchorMax = new Vector2(currentPos + deltaBetweenMinMax, 1);

                posLastFrame = fingerPos;

                destinationPos = startPos;

                // With the default 0.33 and a start of -1: reaching -0.6 targets 0, and reaching
                // -1.4 targets -2. Anything in between returns the panel to -1.
                if (currentPos > startPos + screenDistanceNeededToChange) {
                    destinationPos = startPos + 1;
                } else if (currentPos < startPos - screenDistanceNeededToChange) {
                    destinationPos = startPos - 1;
                }
            }

            CheckActiveButton();

            yield return null;
        }
    }

    public void GotoScreenAtPosition(float pos) {
        foreach (Btn_FrontEndNavigation btn in buttonListLeftToRight) {
            btn.MakeInactive();
        }

        destinationPos = pos;
    }


    /// <summary>
    /// Rounds destinationPos and negates it to index the button list: -2 becomes index 2, so the
    /// third button lights. Every button is made inactive first.
    /// </summary>
    public void CheckActiveButton() {
        int activeButtonIndex = Mathf.RoundToInt(destinationPos);
        activeButtonIndex *= -1;

        foreach (Btn_FrontEndNavigation btn in buttonListLeftToRight) {
            btn.MakeInactive();
        }

        buttonListLeftToRight[activeButtonIndex].MakeActive();
    }
}
