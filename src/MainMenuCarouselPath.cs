/*
 * Builds a row of path dots under this object at Start and lights a number of them at the front of
 * the row. Dot positions are either random heights at fixed x steps or copied from one of the
 * preset paths under presetsRoot. Dots are tinted on a cyan-to-magenta gradient. numLightedNoDelay
 * and numLighted decide how many dots light at once and how many light one by one, each delay
 * growing by delayPerDot. UpdatePathPoints reruns the lighting on dots that already exist. Both
 * counters are decremented in place, so they must be set again before each run.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainMenuCarouselPath : MonoBehaviour
{
    public enum PathCreationMethod
    {
        GenerateFromCode,
        UsePresetPaths
    }

    public PathCreationMethod pathCreationMethod;

    public int numOfPathPoints = 9;
    public float xDist = 33.0f;

    public MainMenuCarouselPathDot pathPointPrefab;

    public Vector2 randomY = new Vector2(-10f, 10f);
    public string currSpriteName = "box_trough";
    public string toggleSpriteName = "box_button";
    public Transform presetsRoot;
    public bool isLastItem;
    [HideInInspector]
    public bool tweenScalePathDots = true;
    [HideInInspector]
    public bool recentreOnDots = true;
    [HideInInspector]
    public int numLighted;
    [HideInInspector]
    public int numLightedNoDelay;
    [HideInInspector]
    public float extraDelay;
    [HideInInspector]
    public float delayPerDot;
    [HideInInspector]
    public bool lastDot;
    public List<MainMenuCarouselPathDot> pathPointsList = new List<MainMenuCarouselPathDot>();
    public bool useGradientColor = true;

    /// <summary>
    /// Shared by every instance: each GetPath call moves it on by one and wraps to 0 at
    /// presetsRoot.childCount, so successive paths take successive presets.
    /// </summary>
    private static int pathSequenceIndex = -1;
    private int chosenPath = 0;
    private Color[] colors;

    void Start()
    {
        GetColors();
        if (pathCreationMethod == PathCreationMethod.UsePresetPaths)
        {
            GetPath();
        }

        float tempDelay = extraDelay;
        // Integer division centres an odd count: with 9 points and xDist 33, x runs from -132 to
        // 132. With 8 points it runs from -132 to 99.
        float x = 0.0f - (xDist * (numOfPathPoints / 2));

        // Trace: with numLightedNoDelay 3 and numLighted 2, dots 0 and 1 light at once. The flag
        // then restores numLighted to 2, so dots 2 and 3 light after extraDelay and extraDelay
        // plus delayPerDot. With numLightedNoDelay 0 and numLighted 3, only dots 0 and 1 light,
        // both delayed.
        numLighted--;
        bool noDelayDidShow = (numLightedNoDelay > 0) ? true : false;
        numLightedNoDelay--;

        for (int j = 0; j < numOfPathPoints; j++)
        {
            GameObject newObj = NGUITools.AddChild(gameObject, pathPointPrefab.gameObject);
            MainMenuCarouselPathDot pathDot = newObj.GetComponent<MainMenuCarouselPathDot>();

            pathDot.gameObject.name = "PathPoint_" + j;
            if (pathCreationMethod == PathCreationMethod.GenerateFromCode)
            {
                pathDot.transform.localPosition = new Vector3(x, UnityEngine.Random.Range(randomY.x, randomY.y), 0);
            }
            else if (pathCreationMethod == PathCreationMethod.UsePresetPaths)
            {
                pathDot.transform.localPosition = GetPointFromChosenPath(j);
            }

            x += xDist;
            pathDot.gameObject.GetComponentInChildren<UISprite>().spriteName = currSpriteName;
            // The dot checks whether this parent is active before it adds an arrow.
            pathDot.mainParent = transform.parent.gameObject;
            pathPointsList.Add(pathDot);

            if (useGradientColor)
            {
                // colors was sized to numOfPathPoints by GetColors at the top of Start.
                pathDot.dotToggleOn.color = colors[j];
            }

            if (numLightedNoDelay > 0)
            {
                ToggleSprite(j, true, 0, false);
                numLightedNoDelay--;
            }
            else if (numLighted > 0 || noDelayDidShow)
            {
                if (noDelayDidShow)
                {
                    numLighted++;
                    noDelayDidShow = false;
                }
                // The delayed dot lit while numLighted is 1 is the last one lit, so it is the one
                // that gets the arrow.
                if (lastDot && numLighted == 1)
                {
                    ToggleSprite(j, true, tempDelay, true);
                }
                else
                {
                    ToggleSprite(j, true, tempDelay);
                }
                tempDelay += delayPerDot;
                numLighted--;
            }
        }
    }


    /// <summary>
    /// Works only on dots already in pathPointsList, so Start must have run first. It still calls
    /// GetPath, which moves the shared preset index on, but it does not move the dots.
    /// </summary>
    public void UpdatePathPoints()
    {
        Debug.LogError("UpdatePathPoints needs to be upgraded to use MachineDisplay, as ButtonLevelLoaders no longer exist");
        GetColors();
        if (pathCreationMethod == PathCreationMethod.UsePresetPaths)
        {
            GetPath();
        }

        float tempDelay = extraDelay;
        float x = 0.0f - (xDist * (numOfPathPoints/2));

        numLighted--;
        bool noDelayDidShow = (numLightedNoDelay > 0) ? true : false;
        numLightedNoDelay--;

        for (int j = 0; j < numOfPathPoints; j++)
        {

            if (numLightedNoDelay > 0)
            {
                ToggleSprite(j, true, 0, false);
                numLightedNoDelay--;
            }
            else if (numLighted > 0 || noDelayDidShow)
            {
                if (noDelayDidShow)
                {
                    numLighted++;
                    noDelayDidShow = false;
                }
                if (lastDot && numLighted == 1)
                {
                    ToggleSprite(j, true, tempDelay, true);
                }
                else
                {
                    ToggleSprite(j, true, tempDelay);
                }
                tempDelay += delayPerDot;
                numLighted--;
            }
        }
    }

    private void GetPath()
    {
        pathSequenceIndex++;
        if (pathSequenceIndex >= presetsRoot.childCount)
        {
            pathSequenceIndex = 0;
        }
        chosenPath = pathSequenceIndex;
    }

    private Vector3 GetPointFromChosenPath(int index)
    {
        // Each preset path needs at least numOfPathPoints children, because GetChild throws on an
        // out-of-range index.
        return presetsRoot.GetChild(chosenPath).GetChild(index).localPosition;
    }

    public void ToggleSprite(int i, bool toggleOn, float delay = 0, bool toggleArrow = false)
    {
        // On a previous stage, the dot lights immediately with no delay and no recentring, and the
        // menu buttons are unlocked without animation.
        if (toggleOn && MonoSingleton<GameControlUI>.Instance.isPreviousStage)
        {
            pathPointsList[i].togglePathDot(true, 0, toggleArrow, tweenScalePathDots, false);
            MonoSingleton<MenuFlatDraggable>.Instance.UnlockButtonsWithoutAnim();
        }
        else if (toggleOn && !MonoSingleton<GameControlUI>.Instance.isPreviousStage)
        {
            pathPointsList[i].togglePathDot(true, delay, toggleArrow, tweenScalePathDots, recentreOnDots);
        }
        else
        {
            pathPointsList[i].togglePathDot(false);
        }
    }

    public void ResetPathDots()
    {
        for (int i = 0; i < pathPointsList.Count; i++)
        {
            pathPointsList[i].togglePathDot(false);
        }
    }

    private void GetColors()
    {
        colors = new Color[numOfPathPoints];
        Debug.LogError("GetColors: ButtonLevelLoaders no longer exist");
        var startColor = Color.cyan;
        var endColor = Color.magenta;
        for (int i = 0; i < numOfPathPoints; i++)
        {
            // t falls from 1 toward 1/n and Lerp runs from magenta to cyan, so dot 0 is pure cyan.
            // With 9 points the last dot uses t = 1/9, close to magenta but never pure magenta.
            float lerpValue = 1f - ((float)i / numOfPathPoints);
            colors[i] = Color.Lerp(endColor, startColor, lerpValue);
        }
    }
}
