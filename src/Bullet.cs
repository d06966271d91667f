/*
 * Moves one projectile in one of several modes and turns it into a short explosion when it touches
 * certain tagged colliders. Plain bullets get a single physics impulse from MoveBullet, and Update
 * then turns the sprite to follow the velocity. Laser bullets slide left at speedBullet. RPG and
 * sniper bullets slide along dirBullet, which RPG bullets copy in Start from the first
 * Watch_Tower_RPG found. On a hit, OnTriggerEnter2D puts boomEfect just above the bullet, Update
 * drifts it left, and Bullet_Return restores the bullet after one second and parks its parentObj
 * at the position recorded in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bullet : MonoBehaviour
{
    /// <summary>
    /// Explosion object shown on impact. It is placed 0.2 units above the hit point and moves left
    /// while efectboomMove is true.
    /// </summary>
    public GameObject boomEfect;
    [HideInInspector]
    public float speedBullet;
    /// <summary>
    /// Update checks isLaze, then isRPG, then isSniper, so if several are set only the first one
    /// counts. With none set, the bullet relies on Rigidbody2D physics.
    /// </summary>
    public bool isLaze;
    public bool isRPG;
    public bool isSniper;
    /// <summary>
    /// Chooses which list of tags in OnTriggerEnter2D ends the bullet. The "Ground" tag ends it
    /// either way.
    /// </summary>
    public bool isBulletPlayer;
    private Rigidbody2D rb;
    private Player player;
    private BoxCollider2D box2D;
    private SpriteRenderer bodyBullet;
    private Watch_Tower_RPG watch_Tower_RPG;
    [HideInInspector]
    public Vector3 dirBullet;
    private Vector3 rememberPos_Boom;
    /// <summary>
    /// Bullet_Return deactivates this object and moves it back once the explosion ends, then puts
    /// the bullet at the object's position.
    /// </summary>
    public GameObject parentObj;
    /// <summary>
    /// World position taken once in Awake. Every return sends parentObj back here, not to wherever
    /// the bullet was last fired from.
    /// </summary>
    private Vector3 posFirst;
    public AudioSource boomAudi;
    /// <summary>
    /// True from the moment of impact until Bullet_Return finishes. While it is true, Update moves
    /// boomEfect left at 2 units per second.
    /// </summary>
    private bool efectboomMove;
    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        player = FindObjectOfType<Player>();
        bodyBullet = GetComponent<SpriteRenderer>();
        posFirst = transform.position;
        efectboomMove = false;
    }

  
    /// <summary>
    /// Every RPG bullet takes its direction from the first Watch_Tower_RPG the scene search finds,
    /// and only once. box2D is fetched here, and Bullet_Return depends on it.
    /// </summary>
    void Start()
    {
        if (isRPG)
        {
            watch_Tower_RPG = FindObjectOfType<Watch_Tower_RPG>();
            dirBullet = watch_Tower_RPG.dirShoot;
        }
        box2D = GetComponent<BoxCollider2D>();
    }

    void Update()
    {
        // Physics moves bullets that have no mode flag, so Update only keeps their sprite aligned
        // with their flight.
        if (isLaze == false && isRPG == false && isSniper == false)
        {
            LockRotationBullet();
        }
        else if (isLaze)
        {
            MoveLaze();
        }
        else if (isRPG)
        {
            MoveRPG(dirBullet);
        }
        else if (isSniper)
        {
            MoveRPG(dirBullet);
        }

        if (efectboomMove)
        {
            boomEfect.transform.Translate(Vector3.left * 2 * Time.deltaTime);
        }
    }

    /// <summary>
    /// The impulse is the vector from pos to dir times speedBullet, so the spacing of the two
    /// transforms also sets the speed. For example, pos (0,0), dir (1,0.5) and speed 8 give an
    /// impulse of (8,4).
    /// </summary>
    public void MoveBullet(Transform pos , Transform dir)
    {
        rb.AddForce(new Vector2(-pos.position.x + dir.position.x, -pos.position.y + dir.position.y) * speedBullet, ForceMode2D.Impulse);
    }
    /// <summary>
    /// Vector3.left is local here, so the laser bullet travels along its own rotated left side at
    /// speedBullet units per second.
    /// </summary>
    public void MoveLaze()
    {
        transform.Translate(Vector3.left * speedBullet * Time.deltaTime);
    }
    public void MoveRPG(Vector3 direction)
    {
        transform.Translate(direction * speedBullet * Time.deltaTime);
    }
    /// <summary>
    /// Keeps the x and y Euler angles and replaces only z, so the sprite points along its current
    /// velocity.
    /// </summary>
    public void LockRotationBullet()
    {
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, Rotation());
    }
    private float Rotation()
    {
        // Vertical motion is handled on its own: positive y gives 90 degrees. Zero or negative y,
        // including a bullet at rest, gives -90.
        if (rb.velocity.x == 0)
        {
            if(rb.velocity.y > 0)
            {
                return 90;
            }
            else
            {
                return -90;
            }
        }
        else
        {
            // The velocity angle in degrees. For example, (3,3) gives 45 and (-1,0) gives 180.
            return Mathf.Atan2(rb.velocity.y, rb.velocity.x) * 180 / Mathf.PI;
        }
    }
    /// <summary>
    /// Every matching tag runs the same four steps: remember the position, place the explosion,
    /// start its drift, and start Bullet_Return. The one exception is LimitSpace on enemy bullets.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Ground")
        {
            rememberPos_Boom = transform.position;

            boomEfect.transform.position = rememberPos_Boom + new Vector3(0, 0.2f, 0);

            efectboomMove = true;
            // Bullet_Return turns off the collider before its first wait, and that part runs
            // inside StartCoroutine. So no further trigger can fire during the one-second
            // explosion.
            StartCoroutine(Bullet_Return(1));
        }

        // Player bullets stop on enemy bullets of any damage tag, EMP_Enemy, Enemy and
        // LimitBulletPlayer.
        if(isBulletPlayer == true)
        {
            if (other.gameObject.tag == "BulletEnemy_D1")
            {
                rememberPos_Boom = transform.position;

                boomEfect.transform.position = rememberPos_Boom + new Vector3(0, 0.2f, 0);

                efectboomMove = true;
                StartCoroutine(Bullet_Return(1));
            }
            else if(other.gameObject.tag == "BulletEnemy_D10")
            {
                rememberPos_Boom = transform.position;

                boomEfect.transform.position = rememberPos_Boom + new Vector3(0, 0.2f, 0);

                efectboomMove = true;
                StartCoroutine(Bullet_Return(1));
            }
            else if (other.gameObject.tag == "BulletEnemy_D20")
            {
                rememberPos_Boom = transform.position;

                boomEfect.transform.position = rememberPos_Boom + new Vector3(0, 0.2f, 0);

                efectboomMove = true;
                StartCoroutine(Bullet_Return(1));
            }
            else if (other.gameObject.tag == "BulletEnemy_D30")
            {
                rememberPos_Boom = transform.position;

                boomEfect.transform.position = rememberPos_Boom + new Vector3(0, 0.2f, 0);

                efectboomMove = true;
                StartCoroutine(Bullet_Return(1));
            }
            else if (other.gameObject.tag == "BulletEnemy_D60")
            {
                rememberPos_Boom = transform.position;

                boomEfect.transform.position = rememberPos_Boom + new Vector3(0, 0.2f, 0);

                efectboomMove = true;
                StartCoroutine(Bullet_Return(1));
            }
            else if (other.gameObject.tag == "BulletEnemy_D90")
            {
                rememberPos_Boom = transform.position;

                boomEfect.transform.position = rememberPos_Boom + new Vector3(0, 0.2f, 0);

                efectboomMove = true;
                StartCoroutine(Bullet_Return(1));
            }
            else if (other.gameObject.tag == "EMP_Enemy")
            {
                rememberPos_Boom = transform.position;

                boomEfect.transform.position = rememberPos_Boom + new Vector3(0, 0.2f, 0);

                efectboomMove = true;
                StartCoroutine(Bullet_Return(1));
            }
            else if (other.gameObject.tag == "Enemy")
            {
                rememberPos_Boom = transform.position;

                boomEfect.transform.position = rememberPos_Boom + new Vector3(0, 0.2f, 0);

                efectboomMove = true;
                StartCoroutine(Bullet_Return(1));
            }
            else if (other.gameObject.tag == "LimitBulletPlayer")
            {
                rememberPos_Boom = transform.position;

                boomEfect.transform.position = rememberPos_Boom + new Vector3(0, 0.2f, 0);

                efectboomMove = true;
                StartCoroutine(Bullet_Return(1));
            }
        }
        else
        {
            // Enemy bullets stop on the laser, player and UAV bullets, the shield, the kill-all
            // area, the player and the space limits.
            if (other.gameObject.tag == "Laze")
            {
                rememberPos_Boom = transform.position;

                boomEfect.transform.position = rememberPos_Boom + new Vector3(0, 0.2f, 0);

                efectboomMove = true;
                StartCoroutine(Bullet_Return(1));
            }
            else if (other.gameObject.tag == "BulletPlayer")
            {
                rememberPos_Boom = transform.position;

                boomEfect.transform.position = rememberPos_Boom + new Vector3(0, 0.2f, 0);

                efectboomMove = true;
                StartCoroutine(Bullet_Return(1));
            }
            else if (other.gameObject.tag == "Bullet_UAV")
            {
                rememberPos_Boom = transform.position;

                boomEfect.transform.position = rememberPos_Boom + new Vector3(0, 0.2f, 0);

                efectboomMove = true;
                StartCoroutine(Bullet_Return(1));
            }
            else if (other.gameObject.tag == "Shield")
            {
                rememberPos_Boom = transform.position;

                boomEfect.transform.position = rememberPos_Boom + new Vector3(0, 0.2f, 0);

                efectboomMove = true;
                StartCoroutine(Bullet_Return(1));
            }
            else if (other.gameObject.tag == "KillAll")
            {
                rememberPos_Boom = transform.position;

                boomEfect.transform.position = rememberPos_Boom + new Vector3(0, 0.2f, 0);

                efectboomMove = true;
                StartCoroutine(Bullet_Return(1));
            }
            else if (other.gameObject.tag == "Player")
            {
                rememberPos_Boom = transform.position;

                boomEfect.transform.position = rememberPos_Boom + new Vector3(0, 0.2f, 0);

                efectboomMove = true;
                StartCoroutine(Bullet_Return(1));
            }
           else if (other.gameObject.tag == "LimitSpace")
            {
                 // Only this object is turned off. There is no explosion, parentObj stays active,
                 // and the position is not reset to posFirst.
                 gameObject.SetActive(false);
               
            }
            else if (other.gameObject.tag == "LimitBulletPlayer")
            {
                rememberPos_Boom = transform.position;

                boomEfect.transform.position = rememberPos_Boom + new Vector3(0, 0.2f, 0);

                efectboomMove = true;
                StartCoroutine(Bullet_Return(1));
            }
        }
    }
    /// <summary>
    /// Everything before the yield runs in the frame of the hit: the sprite and collider are hidden
    /// and the explosion is shown. Everything after it restores the bullet. The sound is only
    /// enabled when sound is on and the game is not stopped.
    /// </summary>
    IEnumerator Bullet_Return(float _time)
    {
        bodyBullet.enabled = false;
        boomEfect.SetActive(true);
        box2D.enabled = false;
        if(Sound_Manager.isPlaySound == true && player.isStopGame == false)
        {
            boomAudi.enabled = true;
        }
        // WaitForSeconds uses scaled time, so the return pauses while Time.timeScale is 0.
        yield return new WaitForSeconds(_time);
        bodyBullet.enabled = true;
        boomEfect.SetActive(false);
        efectboomMove = false;
        box2D.enabled = true;
        boomAudi.enabled = false;
        parentObj.transform.position = posFirst;
        // The parent is moved first, so the bullet ends up at posFirst together with its parent.
        transform.position = parentObj.transform.position;
        parentObj.SetActive(false);

    }
  
}
