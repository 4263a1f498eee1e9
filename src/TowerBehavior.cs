/*
 * Holds a tower's static attack, a current attack type and the conditions built by
 * Button.implementBehavior.
 */
using System.Collections.Generic;
using UnityEngine;

public class TowerBehavior : ScriptableObject {
	protected const int DEFAULT_FIRE_RATE = 1;
    protected const AttackType DEFAULT_ATTACK_TYPE = AttackType.NONE;
    
    public AttackType staticAttackType;
    protected AttackType currentAttackType;
    protected List<Condition> conditions;

    public void setAttackType(AttackType type) {
        this.currentAttackType = type;
    }

    public AttackType getAttackType() {
        return this.currentAttackType;
    }

    public void addCondition(Condition condition) {
        this.conditions.Add(condition);
    }

    public List<Condition> getConditions() {
        return this.conditions;
    }

    /// <summary>
    /// Unity calls Awake when CreateInstance makes the object, so the conditions list exists before
    /// the first addCondition.
    /// </summary>
    void Awake() {
        this.currentAttackType = AttackType.NONE;
        this.conditions = new List<Condition>();
    }
}
