/*
 * For the OnOtherClicked condition only, tweens this object horizontally away from the manager's
 * push-away point, easing in over 85% of the level load delay.
 */
using UnityEngine;

public class MachineTransitionTweenPushAway : MachineDisplay
{
    [SerializeField]
    private float pushAwayAmountX = 400;
    
    public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
    {
        if (condition != UpdateCondition.OnOtherClicked)
        {
            return;
        }

        Vector3 pushAwayDirection = transform.position - MachineTransitionTweenManager.Instance.GetPushAwayPoint().position;
        // Only the sign of the x offset is used, so an object exactly level with the point goes
        // negative. The target's x is pushAwayAmountX times that sign, and y and z come from the
        // offset.
        int directionX = pushAwayDirection.x > 0 ? 1 : -1;
        TweenPosition tween = TweenPosition.Begin(gameObject,
            LevelManager.Instance.loadLevelDelay*.85f, 
            new Vector3(pushAwayAmountX * directionX, pushAwayDirection.y, pushAwayDirection.z));
        tween.method = UITweener.Method.EaseIn;
    }
}
