/*
 * An enemy that keeps the EnemyData behaviour but deactivates itself right after initialization,
 * so it waits inactive until it is spawned.
 */
using UnityEngine;

public class EnemyBoom : EnemyData {
    protected override void Start()
    {
        base.Start();
        gameObject.SetActive(false);
    }
    protected override void Update()
    {
        base.Update();
    }
    protected override void OnTriggerEnter2D(Collider2D other)
    {
        base.OnTriggerEnter2D(other);
    }
}
