/// <summary>
/// Subclasses implement LoadDefinition and register goals through AddGoal, which forwards them to
/// the DailyGoalsManager singleton, fetched on first use.
/// </summary>
public abstract class GoalSet {

    private DailyGoalsManager dgm;

	public abstract void LoadDefinition();
	
	protected GoalSet() {
		
	}
	
	protected void AddGoal(GoalInfo goalInfo) {

        if (dgm == null)
        {
            dgm = MonoSingletonSelfGenerating<DailyGoalsManager>.Instance;
        }

        dgm.AddGoal(goalInfo);
	}

}
