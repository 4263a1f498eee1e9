/*
 * A shot fired by BasicTower with the tower's attack type. Each frame it flies toward the target
 * given to Seek; it destroys itself on reaching the target, or when the target is gone.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    private Transform target;

    public AttackType attackType;

    public float speed = 10f;

    public void Seek(Transform _target)
    {
        target = _target;
    }

    void Update()
    {
        if (target == null)
        {
            Destroy(gameObject);
            return;
        }

        Vector3 dir = target.position - transform.position;
        float distanceThisFrame = speed * Time.deltaTime;
        if (dir.magnitude <= distanceThisFrame)
        {
            Destroy(gameObject);
            return;
        }
        transform.position += dir.normalized * distanceThisFrame;
    }
}
