/*
 * Runs the player vehicle. It charges and fires the gun from mouse or touch input, tracks
 * distance, health and death, and keeps money and best distance in PlayerPrefs. While the button
 * is held, the gun swings up to a limit and back down, and forceShoot rises and falls with it.
 * Releasing fires a pooled bullet with that force, unless SkillPlayer's laser is active. CheckUp
 * and CheckDown triggers set flags that coroutines, started every frame, use to ease x back to its
 * start and to tilt the body. PlayerHealth lowers health through DownHealthPlayer. At zero,
 * PlayerDie shuts the player down, saves progress and, after five seconds, shows an ad and the
 * game-over panel and stops time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Its interstitial is shown five seconds after death.
    /// </summary>
    public GoogleMobileAdsDemoScript admob;
    [HideInInspector]
    public int myMoney;
    [HideInInspector]
    public int moneyCurrent_Real;
    [HideInInspector]
    public float distanceLong_Player;
    [HideInInspector]
    public float bestDistance_Player;
    [HideInInspector]
    public bool isNewBest;
    public int healthPlayer = 100;
    // Quay gun
    public GameObject gun;
    public GameObject laze;
    /// <summary>
    /// Start sets this to 30 and forceShoot_Max to 8, which replaces any inspector values.
    /// </summary>
    public float speedRotation;
    /// <summary>
    /// State of the gun after touch: 2 means no touch yet, 0 means held, and 1 means released, so
    /// the gun falls back at double speed.
    /// </summary>
    private int downGun_InStopTouch = 2;

    // Point Shoot
    public Transform posShoot;
    /// <summary>
    /// Passed to the bullet pool together with posShoot each time a shot is fired.
    /// </summary>
    public Transform posShoot_Dir;

    // Efect
    public GameObject smokeEfect;
    public GameObject shootEffect;
    public GameObject die_Efect;
   
    // Sprite Body
    private SpriteRenderer bodyPlayer;

    // Force shoot
    [HideInInspector]
    public float forceShoot;
    public float forceShoot_Max;
    /// <summary>
    /// Set once the gun reaches the top of its swing. Holding then lowers both the angle and the
    /// force until the gun is back at zero.
    /// </summary>
    private bool upGunMax;

    // Pool bullet
    PoolManager poolBullet;

    // Set position player
    private bool setUpPositionPlayer;
    /// <summary>
    /// Start x position. SetUpPositionPlayer eases the player back toward it.
    /// </summary>
    private float _xFirst;

    // Set Down Rotation Player
    private Ray2D _DirRay;
    private RaycastHit2D hit;
    /// <summary>
    /// Lets the CheckDown angle be sampled once per tilt. It becomes true again after the tilt's
    /// half-second wait.
    /// </summary>
    private bool checkRayCast = true;
    private bool changeAngle;
    private float angle;

    // Skill player
    private SkillPlayer skillPlayer;

    //Skin Gun Player
    [HideInInspector]
    public bool useSkin;

    // Collider Player
    [HideInInspector]
    public bool playerDie;
    private BoxCollider2D box2D;
    private Rigidbody2D rb2D;

    // Sound
    public AudioClip shootClip;
    public AudioSource moveAudi;
    public AudioClip dieAudi;
    

    // Check Stop Game
    public bool isStopGame;

    // Inteface
    private UI_Manager uI_Manager;

    /// <summary>
    /// Only Tutuariall_Controller reads this, from "FirstTimePlay".
    /// </summary>
    private int firstTimePlay;

    /// <summary>
    /// Runs before Start, so moneyCurrent_Real copies the saved money. Keys that are missing read
    /// as 0.
    /// </summary>
    private void Awake()
    {
        myMoney = PlayerPrefs.GetInt("My_Money");
        bestDistance_Player = PlayerPrefs.GetFloat("BestDistance"); 
    }
    void Start()
    {
        isStopGame = false;
        isNewBest = false;
        moneyCurrent_Real = myMoney;
        shootEffect.SetActive(false);
        forceShoot_Max = 8;
        speedRotation = 30;
        poolBullet = GetComponent<PoolManager>();
        _xFirst = transform.position.x;
        skillPlayer = GetComponent<SkillPlayer>();
        bodyPlayer = GetComponent<SpriteRenderer>();
        useSkin = false;
        laze.transform.position = new Vector3(posShoot.position.x - 0.05f, posShoot.position.y + 0.1f, posShoot.position.z);
        uI_Manager = FindObjectOfType<UI_Manager>();
        playerDie = false;
        box2D = GetComponent<BoxCollider2D>();
        rb2D = GetComponent<Rigidbody2D>();
        if (Sound_Manager.isPlaySound == false)
        {
            moveAudi.enabled = false;
        }

    }

    // Update is called once per frame
    void Update()
    {
        // PlayerDie sets playerDie before its first yield, so the frame after death returns here.
        // No further death coroutines start, and the death sequence runs only once.
        if (playerDie == true)
        {
            return;
        }

        if (useSkin == false)
        {
            ControllerGun_Player();
        }

        
        // These are started anew every frame. The part before each first yield runs at once, so
        // the easing and tilting happen once per frame. The flag resets after the waits come from
        // copies started earlier.
        StartCoroutine(SetUpPositionPlayer());
        StartCoroutine(SetDownRotationPlayer());
        StartCoroutine(PlayerDie());

        if (isStopGame == false)
        {
            // 2.5 m a second: 0.05 a frame at 50 frames a second.
            distanceLong_Player += 2.5f * Time.deltaTime;
        }
        if (healthPlayer <= 0)
        {
            healthPlayer = 0;
        }

        if (Sound_Manager.isPlaySound == true && isStopGame == false)
        {
            moveAudi.enabled = true;
        }
        else if (Sound_Manager.isPlaySound == false || isStopGame == true)
        {
            moveAudi.enabled = false;
        }

        // The A key turns sound back on. Nothing here turns it off.
        if (Input.GetKeyDown(KeyCode.A))
        {
            Sound_Manager.isPlaySound = true;
        }

    }

    private void ControllerGun_Player()
    {
        // Check Up Gun và Down Gun

        if (Input.GetMouseButtonDown(0))
        {
            upGunMax = false;
        }
        // Force grows 0.09 per frame, not per second, so the charge depends on frame rate.
        // Starting from 0, it is added while the value is 8 or less: 89 frames reach about 8.01,
        // and then it stops growing.
        if (Input.GetMouseButton(0))
        {
            downGun_InStopTouch = 0;
            if (upGunMax == false)
            {
                if (forceShoot <= forceShoot_Max)
                {
                    forceShoot += 0.09f;
                }
                gun.transform.Rotate(new Vector3(0, 0, 1) * speedRotation * Time.deltaTime);

                // localRotation.z is a quaternion component, not an angle. A value of 0.7 is about
                // sin(44.4°), so the swing turns at roughly 89 degrees.
                if (gun.transform.localRotation.z >= 0.7f)
                {
                    upGunMax = true;
                }
            }
            else
            {
                if (forceShoot >= 0)
                {
                    forceShoot -= 0.09f;
                }
                gun.transform.Rotate(new Vector3(0, 0, -1) * speedRotation * Time.deltaTime);


                if (gun.transform.localRotation.z <= 0f)
                {
                    upGunMax = false;
                }
            }
        }
        // PlayerShoot reads forceShoot before its first yield, so it gets the charged value even
        // though forceShoot is reset to 0 right after.
        if (Input.GetMouseButtonUp(0))
        {
            if (skillPlayer.useSkill_Laze == false)
            {
                StartCoroutine(PlayerShoot());
            }
            downGun_InStopTouch = 1;
            forceShoot = 0;
        }
        
        // After release, the gun swings down at twice the normal speed until its quaternion z
        // reaches 0.
        if (downGun_InStopTouch == 1)
        {
            if (gun.transform.localRotation.z > 0)
            {
                gun.transform.Rotate(new Vector3(0, 0, -1) * speedRotation * 2 * Time.deltaTime);
            }

        }

        // While the laser skill is on, the beam follows the muzzle and the gun's rotation every
        // frame.
        if (skillPlayer.useSkill_Laze == true)
        {
            laze.transform.position = new Vector3(posShoot.position.x - 0.05f, posShoot.position.y + 0.19f, posShoot.position.z);

            laze.transform.rotation = gun.transform.rotation;
        }
    }
    /// <summary>
    /// Fires one pooled bullet and shows the muzzle flash for 0.2 seconds. The shot sound plays at
    /// the camera only when sound is on and the game is running.
    /// </summary>
    IEnumerator PlayerShoot()
    {
        poolBullet.GetObjPool(posShoot.position, gun.transform.localRotation, forceShoot, posShoot, posShoot_Dir);
        shootEffect.SetActive(true);
        if(Sound_Manager.isPlaySound == true && isStopGame == false)
        {
            AudioSource.PlayClipAtPoint(shootClip, Camera.main.transform.position);
        }
        yield return new WaitForSeconds(0.2f);
        shootEffect.SetActive(false);
    }
    /// <summary>
    /// Each frame moves x by a deltaTime fraction of the gap to _xFirst. At 60 fps that is about
    /// 1/60 of the remaining distance per frame. One second later, that coroutine copy clears the
    /// flag.
    /// </summary>
    IEnumerator SetUpPositionPlayer()
    {
        if (setUpPositionPlayer == true)
        {
            transform.position = new Vector3(Mathf.Lerp(transform.position.x, _xFirst, 1 * Time.deltaTime), transform.position.y, transform.position.z);
            yield return new WaitForSeconds(1);
            setUpPositionPlayer = false;
        }
        else
        {
            yield return null;
        }
    }
    /// <summary>
    /// Casts a ray to the right from one unit below the player. The first CheckDown hit stores the
    /// angle between that object's world position, seen as a vector from the origin, and up.
    /// </summary>
    IEnumerator SetDownRotationPlayer()
    {
        _DirRay.origin = new Vector2(transform.position.x, transform.position.y - 1);
        _DirRay.direction = new Vector2(1, 0);

        RaycastHit2D hit = Physics2D.Raycast(_DirRay.origin, _DirRay.direction);
        if (hit.collider != null && hit.collider.tag == "CheckDown" && checkRayCast == true)
        {
            angle = Vector3.Angle(hit.collider.gameObject.transform.position, Vector3.up);
            checkRayCast = false;
        }
        if (changeAngle == true)
        {
            // The target z is -π plus angle in radians, because EulerRotation takes radians. For
            // example, angle 90 gives -π/2, or -90°.
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.EulerRotation(0, 0, -Mathf.PI + angle * Mathf.PI / 180), 0.7f * Time.deltaTime);
            yield return new WaitForSeconds(0.5f);
            changeAngle = false;
            checkRayCast = true;
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "CheckUp")
        {
            setUpPositionPlayer = true;

        }
        else if (other.gameObject.tag == "CheckDown")
        {
            changeAngle = true;
            // The CheckDown object is turned off, so it can start only one tilt and no longer
            // blocks the raycast.
            other.gameObject.SetActive(false);
        }
    }
    public IEnumerator PlayerDie()
    {
        if(healthPlayer <= 0)
        {
            healthPlayer = 0;
            die_Efect.SetActive(true);
            bodyPlayer.enabled = false;
            gun.SetActive(false);
            playerDie = true;
            // Clearing the tag stops tag checks elsewhere from treating this object as "Player",
            // such as enemy bullets exploding on it.
            gameObject.tag = "Untagged";
            rb2D.isKinematic = true;
            box2D.enabled = false;
            smokeEfect.SetActive(false);
            PlayerPrefs.SetInt("My_Money", myMoney);
            laze.SetActive(false);
            moveAudi.volume = 0;
            uI_Manager.buttonPause.SetActive(false);
            // The best distance is saved to PlayerPrefs only when this run beats it.
            if (bestDistance_Player < distanceLong_Player)
            {
                bestDistance_Player = distanceLong_Player;
                PlayerPrefs.SetFloat("BestDistance", distanceLong_Player);
                isNewBest = true;
            }
            if(Sound_Manager.isPlaySound == true && isStopGame == false)
            {
                AudioSource.PlayClipAtPoint(dieAudi, Camera.main.transform.position);
            }
            // This wait uses scaled time and finishes before timeScale is set to 0 below.
            yield return new WaitForSeconds(5);
            admob.ShowInterstitial();
            isStopGame = true;
            uI_Manager.panelGameOver.SetActive(true);
            uI_Manager.Achievement_Player();
            Time.timeScale = 0f;
        }

    }
    /// <summary>
    /// Shows "- n" under the health display. The text is cleared half a second after each call.
    /// </summary>
    public void DownHealthPlayer(int down)
    {
        healthPlayer -= down;
        // Interface
        uI_Manager.healthDown_Interface.text = "- " + down;
        Invoke("StopDownHealthPlayer_Interface", 0.5f);
    }
    public void StopDownHealthPlayer_Interface()
    {
        uI_Manager.healthDown_Interface.text = null;
    }
    public void Tutuariall_Controller()
    {
        firstTimePlay = PlayerPrefs.GetInt("FirstTimePlay");
    }
    /// <summary>
    /// Updates the best distance only in memory. PlayerPrefs is written only in PlayerDie.
    /// </summary>
    public void NewBest_Distance()
    {
        if(distanceLong_Player > bestDistance_Player)
        {
            bestDistance_Player = distanceLong_Player;
        }
    }
}
