/*
 * Fills a row of labels with consecutive machine levels and the extra bonus each level grants. The
 * MachineLeveling component comes from InstantiatorManager, either as a direct result or later
 * through onMachineLeveling. doRefresh runs on enable and again when that callback arrives, and
 * does nothing while the component is still missing. AnimateInfoTip opens the tip offset one level
 * back.
 */
using UnityEngine;

public class MachineLevelingInfoTip : MonoBehaviour
{
    public MachineLevelingInfoTipRow[] rows;
    public bool getMachineNoFromCurrentLevel;
    public string machineName;
    public TweenPosition tweenPosition;
    public Collider buttonCollider;

    private int machineLvl;
    private MachineLeveling machineLeveling;
    private bool showPreviousLevels;

    /*Monobehaviour functions*/
    #region
    void Awake()
    {
        machineLeveling = InstantiatorManager.GetInstanceOfType("MachineLeveling", false, onMachineLeveling) as MachineLeveling;
    }
    void onMachineLeveling(Component comp)
    {
        machineLeveling = comp as MachineLeveling;
        doRefresh();
    }
    void doRefresh()
    {
        if(machineLeveling == null)
        {
            return;
        }
        // With showPreviousLevels set, the rows start one level lower. For a machine at level 5
        // with three rows, the tip shows 4, 5, 6 instead of 5, 6, 7.
        machineLvl = !showPreviousLevels ? machineLeveling.getMachineLevel(machineName) : machineLeveling.getMachineLevel(machineName) - 1;
        Debug.Log("machineLvl = " + machineLvl);
        for (int i = 0; i < rows.Length; i++)
        {
            rows[i].levelNumber.text = (machineLvl + i).ToString();
            rows[i].levelCollectValue.text = machineLeveling.getExtraBonusAtLev(machineLvl + i).ToString(Game.numberFormatInt);
            Debug.Log("machineLvl = " + machineLeveling.getExtraBonusAtLev(machineLvl + i).ToString(Game.numberFormatInt));
        }
    }
    void OnDisable()
    {
        buttonCollider.enabled = true;
        // The offset lasts only until the tip is disabled, so a plain enable shows levels from the
        // current one.
        showPreviousLevels = false;
    }
    void OnEnable()
    {
        // The opening button cannot be clicked while the tip is enabled; OnDisable turns it back
        // on.
        buttonCollider.enabled = false;
        if(tweenPosition)
        {
            tweenPosition.Reset();
        }
        if (getMachineNoFromCurrentLevel)
        {
            machineName = Game.levelName;
        }
        doRefresh();
    }

    #endregion
    //Public Functions

    public void AnimateInfoTip()
    {
        Debug.Log("Animate info tip!");
        // The flag is set before ShowWindow, so a refresh run while the window is shown uses the
        // lower starting level.
        showPreviousLevels = true;
        OtherWindowsManager.Instance.ShowWindow(gameObject);
        tweenPosition.Play(true);
    }
}
