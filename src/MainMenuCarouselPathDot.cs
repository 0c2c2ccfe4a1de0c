/*
 * One path dot whose lit sprite turns on after a delay through Invoke. When lit, it can recentre
 * the menu on itself and add an arrow that disables itself after a set time.
 */
using UnityEngine;

public class MainMenuCarouselPathDot : MonoBehaviour
{
    public TweenScale dotToggleTweenScale;
    public UISprite dotNormal;
    public UISprite dotToggleOn;
    public GameObject dotArrow;
	
	[HideInInspector]
	public GameObject mainParent;

    private bool showArrow;
    private bool recentreOnDot;
    public float disableArrowTime = 5.0f;
    private bool tweenScaleDot = true;

    public void togglePathDot(bool toggleOn, float delay = 0, bool arrow = false, bool tweenScale = true, bool recentre = true)
    {
        if (toggleOn)
        {
            // Options are kept in fields because Invoke passes no arguments, so a second call
            // before the delay ends overwrites them for any call still pending.
            showArrow = arrow;
            tweenScaleDot = tweenScale;
            recentreOnDot = recentre;
            Invoke("setActiveToggleOn", delay);
        }
        else
        {
            // Turning off is immediate and does not cancel a pending setActiveToggleOn.
            NGUITools.SetActive(dotToggleOn.gameObject, false);
        }
    }

    private void setActiveToggleOn()
    {
        if (recentreOnDot)
        {
            MonoSingleton<MenuFlatDraggable>.Instance.centerOnTarget.RecenterOnGameObject(dotToggleOn.gameObject);
        }
        NGUITools.SetActive(dotToggleOn.gameObject, true);
        dotToggleTweenScale.enabled = tweenScaleDot;
        // The arrow is added only while mainParent is active, but OnLastDotReached fires whenever
        // an arrow was requested.
        if (showArrow && mainParent.activeSelf)
        {
            addArrowToShow();
        }
        if (showArrow)
        {
            MonoSingleton<MenuFlatDraggable>.Instance.OnLastDotReached();
        }
    }

    public void addArrowToShow()
    {
        GameObject arrowObj = NGUITools.AddChild(gameObject, dotArrow);
        DisableSelfTimer disableSelfTimer = arrowObj.GetComponentInChildren<DisableSelfTimer>();
        disableSelfTimer.time = disableArrowTime;
    }
}
