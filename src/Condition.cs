/*
 * Holds one chosen ConditionType and the ordered actions to take for it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Condition : ScriptableObject
{
    public ConditionType type;
    public List<ActionType> actions = new List<ActionType>();
}
