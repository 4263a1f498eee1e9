/*
 * Tower that fires at the nearest enemy within range, with an attack type chosen by the player's
 * program. Start schedules UpdateTarget every 0.2 seconds and takes this tower's TowerBehavior
 * from GameManager. Each frame, Update checks the behaviour's conditions against the nearest
 * enemy, which may change currentAttackType, then fires when the cooldown runs out. Shoot creates
 * a bullet carrying the current attack type and aims it at the target.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BasicTower : MonoBehaviour
{
    public Transform target;

    /// <summary>
    /// Starts at 0, so the tower shoots on the first frame it has a target.
    /// </summary>
    private float fireCountdown = 0f;

    private GameObject nearestEnemy;

    public AttackType currentAttackType;

    private AttackType originalAttackType;
    private List<Condition> conditionsToCheck;
    private TowerBehavior behavior;

    [Header("Attributes")]
    public float range = 5f;

    [Header("Unity Setup Fields")]
    public string enemyTag = "Enemy";

    public float fireRate = 1f;

    public Transform firePoint;

    [Header("Prefabs")]
    public GameObject bulletPrefab;

    public PlayerNumber player;

    // Use this for initialization
    void Start() {
        // First call at once, then every 0.2 seconds; target and nearestEnemy change only there,
        // so Update acts on data up to 0.2 seconds old.
        this.InvokeRepeating("UpdateTarget", 0f, 0.2f);

        // Singleplayer
        if (GameManager.instance.currentGameMode == GameMode.SINGLE_PLAYER) {
            // FirstOrDefault gives null on an empty list, leaving behavior unset for the check
            // below.
            behavior = GameManager.instance.towerBehaviors.FirstOrDefault();
        }

        // Multiplayer
        else {
            switch (player) {
                case PlayerNumber.PLAYER_ONE:
                    // Player one uses the first stored behaviour and player two the second;
                    // ElementAt throws if the list is too short.
                    behavior = GameManager.instance.towerBehaviors.ElementAt(0);
                    break;
                case PlayerNumber.PLAYER_TWO:
                    behavior = GameManager.instance.towerBehaviors.ElementAt(1);
                    break;
            }
        }

        if (behavior) {
            originalAttackType = behavior.getAttackType();
            conditionsToCheck = behavior.getConditions();
        }
    }

    void Update() {
        // nearestEnemy is kept even when out of range, so conditions are evaluated before the
        // enemy can be targeted.
        if (nearestEnemy != null) {
            Enemy e = nearestEnemy.GetComponent<Enemy>();
            if (e) checkConditions(e);
        }
        // if there is no target don't anything just return
        if (target == null)
            return;

        // If the countdown is at 0 or less
        if (fireCountdown <= 0f) {
            Shoot();
            // Example: fireRate 2 gives a 0.5 second cooldown.
            fireCountdown = 1f / fireRate;
        }

        // Count down by the time passed since the last frame
        fireCountdown -= Time.deltaTime;
    }

    /// <summary>
    /// Applies the condition's actions in order, so the last change action in the list decides the
    /// attack type.
    /// </summary>
    private void executeActions(Condition condition) {
        foreach (ActionType actionType in condition.actions) {
            switch (actionType) {
                case ActionType.CHANGE_TO_ARROW:
                    currentAttackType = AttackType.ARROW;
                    break;
                case ActionType.CHANGE_TO_MAGIC:
                    currentAttackType = AttackType.MAGIC;
                    break;
                case ActionType.CHANGE_TO_RANDOM:
                    currentAttackType = AttackType.RANDOM;
                    break;
            }
        }
    }

    /// <summary>
    /// Every condition is tested and each match runs its actions, so a later match overrides an
    /// earlier one. Example: conditions soldier to arrow and wizard to magic, nearest a wizard,
    /// gives MAGIC; a strong enemy matches none and falls back to staticAttackType.
    /// </summary>
    private void checkConditions(Enemy nearestEnemy) {
        bool noMatches = true;
        foreach (Condition condition in conditionsToCheck) {
            bool meetsCondition = false;
            switch (condition.type) {
                case ConditionType.ENEMY_IS_SOLIDER:
                    meetsCondition = (nearestEnemy.type == EnemyType.SOLDIER);
                    break;
                case ConditionType.ENEMY_IS_WIZARD:
                    meetsCondition = (nearestEnemy.type == EnemyType.WIZARD);
                    break;
                case ConditionType.ENEMY_IS_STRONG:
                    meetsCondition = (nearestEnemy.type == EnemyType.STRONG);
                    break;
            }
            if (meetsCondition) {
                noMatches = false;
                executeActions(condition);
            }
        }
        if (noMatches) {
            currentAttackType = behavior.staticAttackType;
        }
    }

    private void Shoot() {
        // With NONE nothing is fired, but Update still resets the cooldown.
        if (currentAttackType != AttackType.NONE) {
            // This creates an instance of the bullet object and sets it as a child
            GameObject bulletGO = Instantiate(bulletPrefab, firePoint.position, firePoint.rotation);
            Bullet bullet = bulletGO.GetComponent<Bullet>();
            bullet.attackType = currentAttackType;

            // Only seek the target if the object has a Bullet script
            if (bullet != null)
                bullet.Seek(target);
        }
    }

    /// <summary>
    /// Scans every object tagged enemyTag for the smallest distance; Vector2.Distance ignores z.
    /// </summary>
    void UpdateTarget()
    {
        GameObject[] enemies = GameObject.FindGameObjectsWithTag(enemyTag);
        float shortestDistance = Mathf.Infinity;
        nearestEnemy = null;

        foreach (GameObject enemy in enemies)
        {
            float distanceToEnemy = Vector2.Distance(transform.position, enemy.transform.position);

            if (distanceToEnemy < shortestDistance)
            {
                nearestEnemy = enemy;
                shortestDistance = distanceToEnemy;
            }
        }

        // Range is inclusive. Example: range 5, nearest enemy at 4.9 becomes the target, at 5.1
        // the target is cleared.
        if (nearestEnemy != null && shortestDistance <= range)
        {
            target = nearestEnemy.transform;
        }
        else
        {
            target = null;
        }
    }
    
}
