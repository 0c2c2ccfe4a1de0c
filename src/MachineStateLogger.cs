/*
 * Logs each payload-driven update as an error message, with the display root's machine name, the
 * payload, the condition and the level definition found for that machine.
 */
using UnityEngine;

public class MachineStateLogger : MachineDisplay
{
    public override void UpdateDisplay(MachineStatePayload machineInfo, UpdateCondition condition)
    {
        Debug.LogError(this + " UPDATING DISPLAY. displayRoot=" + displayRoot + " - " + displayRoot.MachineName + " \n... machineInfo = " + machineInfo.ToString() + " \n... condition = " + condition);
        LevelDefinition levelDef = LevelManager.getLevelDefinition(displayRoot.MachineName);
        Debug.LogError(string.Format("LevelDefinition for {0}: {1}", displayRoot.MachineName, levelDef));
    }
}
