/*
 * Holds one goal definition (id, tier, weight, reward options, a range string and named
 * parameters) and turns it into a concrete goal. setUp randomly picks a goal value from the range
 * and a reward from the reward list. getSerializableObject and parseSerializableObject save and
 * restore that picked state, with challenge id, goal value and reward stored as strings. Restoring
 * checks that the saved id and tier match this definition.
 */
using System.Collections.Generic;
using System;

using UnityEngine;

[Serializable]
public class GoalInfo {

	[SerializeField]
	private string _identifier;

	[SerializeField]
	private int _tier;

	public int challengeId;

	public decimal[] rewards;

	[SerializeField]
	private int _weight;

	/// <summary>
	/// Either "min-max", a comma list such as "100,250,500", or a single number; setUp interprets
	/// it.
	/// </summary>
	[SerializeField]
	private string range;
	
	
	[SerializeField]
	private GoalUIType _uiType;

	[SerializeField]
	private bool _firstGoal;
	
	[SerializeField]
	private string[] _conditions;

	[SerializeField]
	private string _description;

	[SerializeField]
	private string _buttonDescription;
	
	[SerializeField]
	private string _defaultDescription;

	/// <summary>
	/// Values start as null in the constructor and are filled later; _parameterKeys keeps the names
	/// in the order given.
	/// </summary>
	[SerializeField]
	private Dictionary<string, object> _parameters;

	[SerializeField]
	private List<string> _parameterKeys;

	private decimal _goalValue;
	private decimal _currentReward;



	/// <summary>
	/// A non-empty rewards array takes precedence over the single reward, so rewards always holds
	/// at least one entry. Null or empty parameter names are skipped.
	/// </summary>
	public GoalInfo(string id, int tier, int weight = 10, decimal reward = 0, decimal[] rewards = null, string range = "1", bool firstGoal = false, GoalUIType uiType = GoalUIType.Text, string[] parameters = null, string[] conditions = null, string defaultDescription = "",bool forceTest=false, string buttonDesc="") {

		_identifier = id;
		_tier = tier;
		_weight = weight;
		
		if (rewards != null && rewards.Length > 0) {
			this.rewards = rewards;
		}
		else {
			this.rewards = new decimal[]{reward};
		}

		this.range = range;
		_firstGoal = firstGoal;
		_uiType = uiType;
		_defaultDescription = defaultDescription;
		_conditions = conditions;
		_parameters = new Dictionary<string, object>();
		_parameterKeys = new List<string>();
		
		if (parameters != null && parameters.Length > 0) {
			for (int i = 0; i < parameters.Length; i++) {				
			
				if (parameters[i]!=null && parameters[i].Length > 0) {
					_parameters.Add(parameters[i], null);
					_parameterKeys.Add(parameters[i]);
				}
			}
		}		

		this.forceTest = forceTest;
		_buttonDescription = buttonDesc;
	}

	public string identifier {
		get {
			return _identifier;
		}
	}

	public bool isAvailable {
		get;
		set;
	}

	public bool completed {
		get;
		set;
	}

	public int weight {
		get {
			return _weight;
		}
	}

	public string description {
		get {
			return _description;
		}
		set {
			_description = value;
		}
	}

	public string buttonDescription {
		get {
			return _buttonDescription;
		}
		set {
			_buttonDescription = value;
		}
	}

	public int tier {
		get {
			return _tier;
		}
	}

	public bool firstGoal {
		get {
			return _firstGoal;
		}
	}

	public GoalUIType uiType {
		get {
			return _uiType;
		}
	}

	public string defaultDescription {
		get {
			return _defaultDescription;
		}
	}

	public string[] conditions {
		get {
			return _conditions;
		}
	}	

	public Dictionary<string, object> parameters {
		get {
			return _parameters;
		}
	}

	public decimal currentReward {
		get {
			return _currentReward;
		}
	}

	public decimal currentGoalValue {
		get {
			return _goalValue;
		}
	}

	public List<string> ParameterKeys {
		get {
			return _parameterKeys;
		}
	}

	public bool forceTest {
		get;
		set;
	}	

	/// <summary>
	/// "5-10" yields an integer from 5 to 10, since the +1 makes the exclusive upper bound of
	/// Random.Range reachable. "100,250,500" picks one entry with equal chance. A leading '-' fails
	/// the IndexOf &gt; 0 test, so "-5" is parsed as a single value.
	/// </summary>
	public void setUp() {

		if (range.IndexOf('-') > 0) {

			// The limit of 2 splits only at the first dash.
			string[] range_parts = range.Split(new char[]{'-'},2);
			if(range_parts.Length == 2)
			{
				_goalValue = UnityEngine.Random.Range(int.Parse(range_parts[0]), int.Parse(range_parts[1])+1);
			}
		}
		else if (range.IndexOf(',') > 0) {

			// pick between the valid list
			string[] value_parts = range.Split(new char[]{','});

			if (value_parts.Length > 0) {

				int random_index = UnityEngine.Random.Range(0, value_parts.Length);
				_goalValue = decimal.Parse(value_parts[random_index]);
			}
		}
		else {
			_goalValue = decimal.Parse(range);	
		}

		completed = false;		
		// The reward is drawn uniformly from rewards; completed is cleared so a re-set goal starts
		// fresh.
		_currentReward = rewards[UnityEngine.Random.Range(0, rewards.Length)];
	}

	public const string goal_id_key = "goal_id";
	public const string goal_tier_key = "goal_tier";
	public const string goal_challenge_id_key = "challenge_id";
	public const string goal_goalvalue_key = "goal_goalvalue";
	public const string goal_reward_key = "goal_reward";
	public const string goal_parameters_key = "goal_parameters";
	public const string goal_completed_key = "goal_completed";

	/// <summary>
	/// Challenge id, goal value and reward are written as strings, while tier and completed keep
	/// their types; parameters is the live dictionary, not a copy.
	/// </summary>
	public Dictionary<string, object> getSerializableObject() {

		Dictionary<string, object> serialized = new Dictionary<string, object>();

		serialized.Add(goal_id_key, identifier);
		serialized.Add(goal_tier_key, tier);
		serialized.Add(goal_challenge_id_key, challengeId.ToString());
		serialized.Add(goal_goalvalue_key, _goalValue.ToString());
		serialized.Add(goal_reward_key, _currentReward.ToString());
		serialized.Add(goal_completed_key, completed);
		if (_parameters != null) {
			serialized.Add(goal_parameters_key, _parameters);
		}

		return serialized;
	}

	/// <summary>
	/// If an id is present it must match this goal's id and tier, compared as strings, or nothing
	/// is applied. Every key is optional; parameters are copied into a new dictionary, and
	/// completed must hold a bool.
	/// </summary>
	public void parseSerializableObject(Dictionary<string, object> objectGoalInfo) {

		if (objectGoalInfo.ContainsKey(goal_id_key)) {		
			if (!objectGoalInfo.ContainsKey(goal_tier_key) || objectGoalInfo[goal_id_key].ToString() != identifier || objectGoalInfo[goal_tier_key].ToString() != tier.ToString()) {
				Debug.LogError("EV: SerializableObjectInfo does not coincide with GoalInfo Definition");
				return;
			}
		}

		if (objectGoalInfo.ContainsKey(goal_challenge_id_key)) {
			string value = objectGoalInfo[goal_challenge_id_key].ToString();
			challengeId = int.Parse(value);
		}

		if (objectGoalInfo.ContainsKey(goal_goalvalue_key)) {
			string value = objectGoalInfo[goal_goalvalue_key].ToString();
			_goalValue = decimal.Parse(value);
		}

		if (objectGoalInfo.ContainsKey(goal_reward_key)) {
			string value = objectGoalInfo[goal_reward_key].ToString();
			_currentReward = decimal.Parse(value);
		}

		if (objectGoalInfo.ContainsKey(goal_parameters_key)) {

			var objectParameters = objectGoalInfo[goal_parameters_key] as Dictionary<string, object>;
			if (objectParameters != null) {
				_parameters = new Dictionary<string, object>();
				foreach (KeyValuePair<string, object> objParam in objectParameters) {
					_parameters.Add(objParam.Key, objParam.Value);
				}
			}
		}

		if (objectGoalInfo.ContainsKey(goal_completed_key)) {
			completed = (bool)objectGoalInfo[goal_completed_key];
		}
	}

	public override string ToString() {
		return "id:" + identifier + " cid:" + challengeId + " tier:" + tier + " weight:" + weight + " range:" + range + " reward[0]:" + rewards[0];
	}
}
